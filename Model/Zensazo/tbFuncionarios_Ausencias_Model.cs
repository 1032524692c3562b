/*
 * Holds inCodigo, inFuncionario, inMotivo beside its own string teMotivo, two DateTimes and the
 * flags loAprovado and loRejeitado. Both flags start false, and nothing keeps them exclusive.
 */
using System;

namespace Model.Zensazo
{
    public class tbFuncionarios_Ausencias_Model
    {
        public int inCodigo { get; set; }

        public int inFuncionario { get; set; }

        public int inMotivo { get; set; }

        public string teMotivo { get; set; }

        public DateTime dhData_Inicio { get; set; }

        public DateTime dhData_Fim { get; set; }

        public string teObservacoes { get; set; }

        public bool loAprovado { get; set; }

        public bool loRejeitado { get; set; }
    }
}
