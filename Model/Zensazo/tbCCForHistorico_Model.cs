/*
 * Data row of auto-properties with no behaviour; values come from whoever fills it, and none is
 * computed from another. Its members mirror tbCCCliHistorico_Model, with inFornecedor in place of
 * inCliente and inEntidade and without moRetencao, teCodigo_Unico or nuPontosUsados. Code that
 * copies between the two classes must skip those members. Unset members read as 0, false, null or
 * DateTime.MinValue, depending on their type.
 */
using System;

namespace Model.Zensazo
{
    public class tbCCForHistorico_Model
    {
        public int inCodigo { get; set; }

        public string teDocTipo { get; set; }

        public int inDocNumero { get; set; }

        public int inFornecedor { get; set; }

        public string teDocNumExterno { get; set; }

        public DateTime dhDatEmissao { get; set; }

        public DateTime dhDatVencimento { get; set; }

        public int byConPagamento { get; set; }

        public string teDescricao { get; set; }

        public int byFuncionario { get; set; }

        public int inViatura { get; set; }

        public int byRubrica { get; set; }

        public string meImprimir { get; set; }

        public decimal moCredito { get; set; }

        public decimal moDebito { get; set; }

        public decimal moBruto { get; set; }

        public decimal moLiquido { get; set; }

        public bool loDesLiquido { get; set; }

        public decimal nuDesPercentagem { get; set; }

        public decimal moDesValor { get; set; }

        public decimal moTotal { get; set; }

        /// <summary>
        /// moValPago is a separate decimal from moTotal, and nothing here keeps loLiquidado
        /// consistent with the two.
        /// </summary>
        public decimal moValPago { get; set; }

        public bool loLiquidacao { get; set; }

        public bool loLiquidado { get; set; }

        public int inOrdem { get; set; }

        public bool loLetras { get; set; }

        public string teLetTipo { get; set; }

        public int inLetNumero { get; set; }

        public string teLetConta { get; set; }

        public int byLetSeccao { get; set; }

        public int byOperador_Numero { get; set; }

        public string teOperador_Nome { get; set; }

        public string teOperador_Chave { get; set; }

        public string teValor_Extenso { get; set; }

        public string teComplementar_Tipo { get; set; }

        public int inComplementar_Numero { get; set; }

        public string teContrapartida_Tipo { get; set; }

        public int inContrapartida_Numero { get; set; }

        public DateTime dhData_Liquidacao { get; set; }

        public int inTesouraria_Numero { get; set; }

        public int byFilial { get; set; }

        public DateTime dhData_Execucao { get; set; }

        public bool loMensagem_Imprime { get; set; }

        /// <summary>
        /// teDocumento_Fornecedor is a free string, independent of teDocNumExterno and inDocNumero.
        /// </summary>
        public string teDocumento_Fornecedor { get; set; }

        public int inExportacao { get; set; }

        public bool loPredatados { get; set; }

        public bool loInapto { get; set; }

        public int byTipo { get; set; }

        public int inMoeda { get; set; }

        /// <summary>
        /// nuCambio is a decimal like the amount fields, so multiplying an amount by it needs no
        /// cast and stays in decimal arithmetic.
        /// </summary>
        public decimal nuCambio { get; set; }

        public DateTime dhData_Transferencia { get; set; }

    }
}
