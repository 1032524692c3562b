/*
 * Holds one occupation period of an employee: occupation code and description, start time, an end
 * time that may be null, and a linked document type and number.
 */
using System;

namespace Model.OfiMaster
{
    public class OfiUltimaOcupacao
    {
        public int inCodigo { get; set; }

        public int inFuncionario { get; set; }

        public int inOcupacao { get; set; }

        public string teDescricao { get; set; }

        public DateTime dhInicio { get; set; }

        public DateTime? dhFim { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }
    }
}
