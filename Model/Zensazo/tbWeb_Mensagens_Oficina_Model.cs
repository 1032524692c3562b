/*
 * Plain record of a code, inCliente, a document type text and number, a message, a DateTime and a
 * loLida flag; nothing is validated.
 */
using System;

namespace Model.Zensazo
{
    public class tbWeb_Mensagens_Oficina_Model
    {
        public int inCodigo { get; set; }

        public int inCliente { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public string teMensagem { get; set; }

        public DateTime dhData { get; set; }

        public bool loLida { get; set; }
    }
}
