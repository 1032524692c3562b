/*
 * Holds int and string references, a DateTime, a description string and two decimal amounts,
 * moValor and moSaldo. Nothing here derives either amount from the other.
 */
using System;
namespace Model.Gestoc
{
    public class tbGaveta_Movimentos_Model
    {
        public int inCodigo { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public int inFilial { get; set; }

        public int inCaixa { get; set; }

        public int byOperador { get; set; }

        public DateTime dhData { get; set; }

        public string teDescricao { get; set; }

        public decimal moValor { get; set; }

        public decimal moSaldo { get; set; }
    }
}
