/*
 * Holds one document type's settings: a code and description, process and account fields, series
 * and numbering, boolean behaviour flags, load and unload places, and printed texts.
 */
namespace Model.Zensazo
{
    public class tbCCCliDocumentos_Model
    {
        public string teCodigo { get; set; }

        public string teDescricao { get; set; }

        public int byTipo { get; set; }

        public int byProcesso { get; set; }

        public string teTipo_Conta { get; set; }

        public string teDocumento_Fiscal { get; set; }

        public string teSerie { get; set; }

        /// <summary>
        /// A single int beside the teFiliais_Numeradores string; nothing here relates the two.
        /// </summary>
        public int inNumerador { get; set; }

        public string teNumExterno { get; set; }

        public string teFiliais_Numeradores { get; set; }

        /// <summary>
        /// Each lo flag is an independent bool: nothing stops loCredito and loDebito from both
        /// being true, or loStock_Entrada from being set while loStock_Movimenta is false.
        /// </summary>
        public bool loCredito { get; set; }

        public bool loDebito { get; set; }

        public bool loFinanceiro { get; set; }

        public bool loPendente { get; set; }

        public bool loCredito_Limite { get; set; }

        public bool loConMeiPagamento { get; set; }

        public bool loAssinatura { get; set; }

        public string teRequisicao_Documento { get; set; }

        public string teDocumentos_Liquidacao { get; set; }

        public bool loStock_Movimenta { get; set; }

        public bool loStock_Entrada { get; set; }

        public bool loRequisicoes_Movimenta { get; set; }

        public bool loRequisicoes_Entrada { get; set; }

        public string teLocal_Carga { get; set; }

        public string teLocal_Descarga { get; set; }

        /// <summary>
        /// meMensagem, meRosto and meGarantia are plain strings, null until set, with no length
        /// limit enforced here.
        /// </summary>
        public string meMensagem { get; set; }

        public bool loMensagem_Imprime { get; set; }

        public string meRosto { get; set; }

        public string meGarantia { get; set; }

        public int inRubrica_Mercadorias { get; set; }

        public bool loTransporte_Imprime { get; set; }
    }
}
