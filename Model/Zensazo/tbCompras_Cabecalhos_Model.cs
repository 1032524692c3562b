/*
 * Header row of auto-properties with no logic. Its four DateTime members are not nullable, so
 * unset ones read DateTime.MinValue. moTotal_Mercadoria and moTotal_Liquido are stored values that
 * nothing here computes.
 */
using System;

namespace Model.Zensazo
{
    public class tbCompras_Cabecalhos_Model
    {
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public int inFornecedor { get; set; }
        public string teNome { get; set; }
        public string teContribuinte { get; set; }
        public string teMorada { get; set; }
        /// <summary>
        /// teCodigo_Postal is a string here, while tbClientes_Model keeps inCodigo_Postal as an
        /// int, so copying between them needs a conversion.
        /// </summary>
        public string teCodigo_Postal { get; set; }
        public string teMatricula { get; set; }
        public DateTime dhData_Emissao { get; set; }
        public DateTime dhData_Vencimento { get; set; }
        public DateTime dhData_Execucao { get; set; }
        public DateTime dhData_Alteracao { get; set; }
        public int byCondicao_Pagamento { get; set; }
        public decimal moTotal_Mercadoria { get; set; }
        public decimal moTotal_Liquido { get; set; }
        public int byFilial { get; set; }
        public int byArmazem { get; set; }
        public int byTipo { get; set; }
        public int byOperador { get; set; }
        public string teSerie { get; set; }
        public string teCodigo_Unico { get; set; }
        public string teDocumento_Fornecedor { get; set; }
        public int inExportacao { get; set; }
        public int inEstado { get; set; }
        public bool loFaturado { get; set; }
        /// <summary>
        /// inFecho_Numero and teFecho_Tipo follow the same number-plus-type pattern as
        /// inDocumento_Numero and teDocumento_Tipo.
        /// </summary>
        public int inFecho_Numero { get; set; }
        public string teFecho_Tipo { get; set; }
        public string teUrl_Encomenda { get; set; }
        public int inNumero_Giaf { get; set; }
        public int nmMeioLiquidacao { get; set; }
        /// <summary>
        /// The six guia-prefixed strings are free text, and no link to inFornecedor, teNome,
        /// teMorada or teCodigo_Postal above is enforced here.
        /// </summary>
        public string guiaMoradaOrigem { get; set; }
        public string guiaCodigoPostalOrigem { get; set; }
        public string guiaNomeOrigem { get; set; }
        public string guiaMoradaDestino { get; set; }
        public string guiaCodigoPostalDestino { get; set; }
        public string guiaNomeDestino { get; set; }
    }
}
