/*
 * Wide row of auto-properties with no logic. Several id members sit next to matching text members:
 * teConta with teConDescricao, inEntNumero with teEntNome, bySeccao with teSecDescricao, byRubrica
 * with teRubDescricao, and byGrupo with teGruDescricao. Nothing here keeps each pair in step. Its
 * DateTime members are not nullable and read DateTime.MinValue when unset.
 */
using System;

namespace Model.Zensazo
{
    public class tbConMovimentos_Model
    {
        public string teMovTipo { get; set; }

        public int inMovNumero { get; set; }

        public string teMovNumExterno { get; set; }

        public string teDescricao { get; set; }

        public string teConta { get; set; }

        public string teConDescricao { get; set; }

        public string teEntTipo { get; set; }

        public int inEntNumero { get; set; }

        public string teEntNome { get; set; }

        public string teComplementares { get; set; }

        public decimal moDebito { get; set; }

        public decimal moCredito { get; set; }

        /// <summary>
        /// moSaldo is its own setter and is not computed here from moDebito and moCredito.
        /// </summary>
        public decimal moSaldo { get; set; }

        public decimal moNumerario { get; set; }

        public bool loEfectivo { get; set; }

        public DateTime dhDatEfectivacao { get; set; }

        public int inAleDias { get; set; }

        public bool loReconciliado { get; set; }

        public int inDocReconciliacao { get; set; }

        /// <summary>
        /// The lo flags are independent bools; loCaixa, loBancos and loTransferencia also appear
        /// with the same names on tbConDocumentos_Model.
        /// </summary>
        public bool loDebitar { get; set; }

        public bool loCaixa { get; set; }

        public bool loBancos { get; set; }

        public bool loTransferencia { get; set; }

        public bool loTransferido { get; set; }

        public bool loPagamento { get; set; }

        public bool loDocumentado { get; set; }

        public bool loDevolvido { get; set; }

        public DateTime dhData { get; set; }

        public DateTime dhData_Execucao { get; set; }

        public DateTime dhDatDocumento { get; set; }

        public DateTime dhDatMovimento { get; set; }

        public DateTime dhDatValor { get; set; }

        /// <summary>
        /// Type-plus-number pairs recur: teCabTipo and inCabNumero, teDocTipo and inDocNumero,
        /// teDevTipo and inDevNumero, teLetTipo and inLetNumero, teCCTipo and inCCNumero, and
        /// teTransferencia_Tipo and inTransferencia_Numero.
        /// </summary>
        public string teCabTipo { get; set; }

        public int inCabNumero { get; set; }

        public string teDocTipo { get; set; }

        public int inDocNumero { get; set; }

        public string teDevTipo { get; set; }

        public int inDevNumero { get; set; }

        public int byOperador { get; set; }

        public int byPerfil { get; set; }

        public bool loLetra { get; set; }

        public string teLetTipo { get; set; }

        public int inLetNumero { get; set; }

        public int inViatura { get; set; }

        public int byFuncionario { get; set; }

        public int inCatDias { get; set; }

        public int inCCNumero { get; set; }

        public string teCCTipo { get; set; }

        public int byFilial { get; set; }

        public int inDocDocumentacao { get; set; }

        /// <summary>
        /// dhHora is a full DateTime, so it carries a date part as well, and nothing here ties it
        /// to dhData.
        /// </summary>
        public DateTime dhHora { get; set; }

        public string teTransferencia_Tipo { get; set; }

        public int inTransferencia_Numero { get; set; }

        public int inExportacao { get; set; }

        public bool loInapto { get; set; }

        public int inMoeda { get; set; }

        /// <summary>
        /// nuCambio and nuCambio_Actual are separate decimals, and this class does not convert any
        /// amount with either.
        /// </summary>
        public decimal nuCambio { get; set; }

        public decimal nuCambio_Actual { get; set; }

        public int bySeccao { get; set; }

        public string teSecDescricao { get; set; }

        public int byRubrica { get; set; }

        public string teRubDescricao { get; set; }

        public int byGrupo { get; set; }

        public string teGruDescricao { get; set; }
    }
}
