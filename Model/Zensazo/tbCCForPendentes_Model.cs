/*
 * Data row with auto-properties only. moValor, moLiquido, moPendente and moPago are independent
 * settable decimals, so nothing here keeps them arithmetically consistent. Its members and types
 * match tbCCCliPendentes_Model, except that inFornecedor stands where that class has inCliente and
 * inEntidade. Non-nullable DateTime members read DateTime.MinValue when never set.
 */
using System;

namespace Model.Zensazo
{
    public class tbCCForPendentes_Model
    {
        public int inCodigo { get; set; }

        public string teDocTipo { get; set; }

        public int inDocNumero { get; set; }

        public string teDocNumExterno { get; set; }

        public string teConta { get; set; }

        public int bySeccao { get; set; }

        public int inFornecedor { get; set; }

        public DateTime dhDatEmissao { get; set; }

        public DateTime dhDatVencimento { get; set; }

        public string teDescricao { get; set; }

        public decimal moValor { get; set; }

        public decimal moLiquido { get; set; }

        public decimal moPendente { get; set; }

        public int inOrdem { get; set; }

        public string teDocumentos_Liquidacao { get; set; }

        public bool loLetras { get; set; }

        public decimal moPago { get; set; }

        public int byFilial { get; set; }

        public DateTime dhData_Execucao { get; set; }

        public bool loPredatados { get; set; }

        public int byTipo { get; set; }

        public int inMoeda { get; set; }

        public decimal nuCambio { get; set; }
    }
}
