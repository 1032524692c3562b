/*
 * Plain record of a code, two operator numbers (byOperador_Envio, byOperador_Destino), a text, a
 * DateTime and a loLida flag; it has no logic.
 */
using System;

namespace Model.Zensazo
{
    public class tbWeb_Mensagens_Model
    {
        public int inCodigo { get; set; }

        public int byOperador_Envio { get; set; }

        public int byOperador_Destino { get; set; }

        public string teMensagem { get; set; }

        public DateTime dhData { get; set; }

        public bool loLida { get; set; }
    }
}
