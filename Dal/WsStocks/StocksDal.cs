/*
 * Builds one list of stock movements from sales and purchase lines. Each side joins its lines to
 * their headers, and to tbArtigos for the reference, then filters by the given document types and
 * by date. The two sides are merged with UNION ALL into one ordered list.
 */
using System;
using System.Collections.Generic;
using Model.WsStocks;

namespace Dal.WsStocks
{
    public class StocksDal
    {
        private readonly string con;

        public StocksDal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The stock movements of the days between the dates: lines of the sales documents given (origin "V", quantity
        /// out, negative) and of the purchase documents given (origin "C", quantity in), by date.
        /// </summary>
        public List<StocksModel> DevolveRegistos(DateTime dataIni, DateTime dataFim, List<string> documentosVenda, List<string> documentosCompra)
        {
            // The second SELECT takes its column names from the first. The LEFT JOIN keeps a line
            // whose article is missing, with a null teReferencia. FIND_IN_SET matches whole items
            // of the comma-joined type list, so "FA" does not match "FAC", and neither list may be
            // null, since string.Join throws on null. DATE() on both sides makes the range whole
            // days inclusive: a dataFim of 10:00 still takes a document issued at 23:00 that day.
            // The ORDER BY covers the whole union, putting 'C' before 'V' at the same timestamp.
            return BaseDados.DevolveLista<StocksModel>(con,
                "SELECT 'V' AS teOrigem, c.teDocumento_Tipo, c.inDocumento_Numero, c.dhData_Emissao AS dhData, l.inArtigo, a.teReferencia, -l.nuQuantidade AS nuQuantidade " +
                "FROM tbVendas_Linhas l JOIN tbVendas_Cabecalhos c ON c.teDocumento_Tipo = l.teDocumento_Tipo AND c.inDocumento_Numero = l.inDocumento_Numero " +
                "LEFT JOIN tbArtigos a ON a.inNumero = l.inArtigo " +
                "WHERE FIND_IN_SET(c.teDocumento_Tipo, @documentosVenda) AND DATE(c.dhData_Emissao) BETWEEN DATE(@dataIni) AND DATE(@dataFim) " +
                "UNION ALL " +
                "SELECT 'C', c.teDocumento_Tipo, c.inDocumento_Numero, c.dhData_Emissao, l.inArtigo, a.teReferencia, l.nuQuantidade " +
                "FROM tbCompras_Linhas l JOIN tbCompras_Cabecalhos c ON c.teDocumento_Tipo = l.teDocumento_Tipo AND c.inDocumento_Numero = l.inDocumento_Numero " +
                "LEFT JOIN tbArtigos a ON a.inNumero = l.inArtigo " +
                "WHERE FIND_IN_SET(c.teDocumento_Tipo, @documentosCompra) AND DATE(c.dhData_Emissao) BETWEEN DATE(@dataIni) AND DATE(@dataFim) " +
                "ORDER BY dhData, teOrigem, teDocumento_Tipo, inDocumento_Numero, inArtigo",
                BaseDados.Parametros(("dataIni", dataIni), ("dataFim", dataFim),
                    ("documentosVenda", string.Join(",", documentosVenda)), ("documentosCompra", string.Join(",", documentosCompra))));
        }
    }
}
