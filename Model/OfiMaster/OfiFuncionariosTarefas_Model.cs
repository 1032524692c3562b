/*
 * Holds the same fields as tbFuncionarios_Tarefas_Model except inGrupo, plus a string teNome and a
 * bool loConcluida. It has no constructor that copies from another type.
 */
using System;

namespace Model.OfiMaster
{
    public class OfiFuncionariosTarefas_Model
    {
        public int inCodigo { get; set; }

        public int inFuncionario { get; set; }

        public string teNome { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public DateTime dhData_Inicio { get; set; }

        public DateTime dhData_Fim { get; set; }

        public string teDescricao { get; set; }

        public bool loConcluida { get; set; }
    }
}
