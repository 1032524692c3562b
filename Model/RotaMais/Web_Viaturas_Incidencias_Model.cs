/*
 * Holds a record keyed by teMatricula, with an int inMotivo, an int byOperador, a dhData DateTime
 * and free teObservacoes text.
 */
using System;

namespace Model.RotaMais
{
    public class Web_Viaturas_Incidencias_Model
    {
        public int inCodigo { get; set; }

        public string teMatricula { get; set; }

        public int inMotivo { get; set; }

        public int byOperador { get; set; }

        public DateTime dhData { get; set; }

        public string teObservacoes { get; set; }
    }
}
