/*
 * Holds a document type and number with a short byOperador and a dhCriacao DateTime. Here
 * byOperador is short, while in Web_Viaturas_Model it is int.
 */
using System;

namespace Model.RotaMais
{
    public class Web_Viaturas_Documentos_Temp_Model
    {
        public int inCodigo { get; set; }

        public short byOperador { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public DateTime dhCriacao { get; set; }
    }
}
