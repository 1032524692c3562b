/*
 * Auto-properties with no logic. teCodigo and the other strings default to null, inNumerador and
 * byTipo default to 0, and the flags default to false.
 */
using System;

namespace Model.Zensazo
{
    public class tbCCForDocumentos_Model
    {
        public string teCodigo { get; set; }
        public string teDescricao { get; set; }
        public int byTipo { get; set; }
        public string teDocumento_Fiscal { get; set; }
        public string teSerie { get; set; }
        public int inNumerador { get; set; }
        public string teNumExterno { get; set; }
        public string teFiliais_Numeradores { get; set; }
        /// <summary>
        /// The flags are independent setters, so this class does not prevent combinations such as
        /// loCredito with loDebito, or loStock_Entrada without loStock_Movimenta.
        /// </summary>
        public bool loCredito { get; set; }
        public bool loDebito { get; set; }
        public bool loFinanceiro { get; set; }
        public bool loPendente { get; set; }
        public bool loConMeiPagamento { get; set; }
        public string teRequisicao_Documento { get; set; }
        public string teDocumentos_Liquidacao { get; set; }
        public bool loStock_Movimenta { get; set; }
        public bool loStock_Entrada { get; set; }
        public bool loPedidos_Movimenta { get; set; }
        public bool loPedidos_Entrada { get; set; }
    }
}
