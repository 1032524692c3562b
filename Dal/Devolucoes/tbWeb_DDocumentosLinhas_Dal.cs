/*
 * Reads paged lines from one of three sales-line tables. Each line is joined to its header in
 * tbVendas_Cabecalhos for the issue date and the client, and to tbArtigos for the reference and
 * description. The three public methods differ only in the table name they pass to the private
 * Devolve. Devolve builds one SQL text and runs it twice with the same filter parameters: once
 * wrapped in COUNT(*) for the total, and once paged for the rows.
 */
using System;
using System.Collections.Generic;
using Model.Devolucoes;

namespace Dal.Devolucoes
{
    /// <summary>
    /// The lines of the client's invoices (tbVendas_Linhas), delivery notes (tbVendas_Guias_Linhas) and orders
    /// (tbVendas_Encomendas_Linhas), with their header's issue date and the article's reference.
    /// </summary>
    public class tbWeb_DDocumentosLinhas_Dal
    {
        /// <summary>
        /// Connection string passed to every BaseDados call; the constructor sets it once.
        /// </summary>
        private readonly string con;

        public tbWeb_DDocumentosLinhas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The types in tipoDocumentos (all when empty), number 0, empty type or search, client 0 and DateTime.MinValue
        /// filter nothing; the search is part of the article's reference, the date the earliest issue day.
        /// totalRegistos counts every match, whatever the page.
        /// </summary>
        private List<tbWeb_DDocumentosLinhas_Model> Devolve(string tabela, List<string> tipoDocumentos, int numeroDocumento, string tipoDocumento, string pesquisa, int idCliente,
            DateTime dataEmissao, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            // Only the three public methods below call this, each with a fixed table name, because
            // tabela is pasted into the SQL text rather than bound. The inner JOIN drops lines
            // whose header is absent. The LEFT JOIN keeps lines whose article is missing, with a
            // null reference and description, but a non-empty pesquisa then excludes them, since
            // LIKE on null never matches. The ordering ends with l.inCodigo so that rows sharing a
            // date, type and number keep one order from page to page.
            string sql = "SELECT l.teDocumento_Tipo AS TipoDocumento, l.inDocumento_Numero AS NumeroDocumento, c.dhData_Emissao AS DataEmissao, l.inArtigo AS IdArtigo, " +
                "a.teReferencia AS Referencia, a.teDesignacao AS Descricao, l.nuQuantidade AS Quantidade FROM " + tabela + " l " +
                "JOIN tbVendas_Cabecalhos c ON c.teDocumento_Tipo = l.teDocumento_Tipo AND c.inDocumento_Numero = l.inDocumento_Numero " +
                "LEFT JOIN tbArtigos a ON a.inNumero = l.inArtigo WHERE (@tipos = '' OR FIND_IN_SET(l.teDocumento_Tipo, @tipos) > 0) " +
                "AND (@numeroDocumento = 0 OR l.inDocumento_Numero = @numeroDocumento) AND (@tipoDocumento = '' OR l.teDocumento_Tipo = @tipoDocumento) " +
                "AND (@pesquisa = '' OR a.teReferencia LIKE CONCAT('%', @pesquisa, '%')) AND (@idCliente = 0 OR c.inEntidade = @idCliente) " +
                "AND (@dataEmissao IS NULL OR c.dhData_Emissao >= @dataEmissao) ORDER BY c.dhData_Emissao DESC, l.teDocumento_Tipo, l.inDocumento_Numero, l.inCodigo " +
                "LIMIT @inicio, @numeroRegistos";
            // A list holding X and Y becomes "X,Y" for FIND_IN_SET, which matches whole items
            // only; a null or empty list gives "". A date other than DateTime.MinValue loses its
            // time part, so 15:30 becomes midnight and lines issued earlier that same day still
            // match.
            var parametros = BaseDados.Parametros(("tipos", string.Join(",", tipoDocumentos ?? new List<string>())), ("numeroDocumento", numeroDocumento), ("tipoDocumento", tipoDocumento ?? ""),
                ("pesquisa", pesquisa ?? ""), ("idCliente", idCliente), ("dataEmissao", dataEmissao == DateTime.MinValue ? (object)null : dataEmissao.Date));
            // The count wraps the same text, LIMIT included, and is paged with nulls on a copy of
            // the parameters, which leaves parametros for the caller's page.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<tbWeb_DDocumentosLinhas_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        public List<tbWeb_DDocumentosLinhas_Model> DevolveRegistos(List<string> tipoDocumentos, int numeroDocumento, string tipoDocumento, string pesquisa, int idCliente, DateTime dataEmissao,
            int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            return Devolve("tbVendas_Linhas", tipoDocumentos, numeroDocumento, tipoDocumento, pesquisa, idCliente, dataEmissao, pagina, numeroRegistos, out totalRegistos);
        }

        public List<tbWeb_DDocumentosLinhas_Model> DevolveRegistos_Guias(List<string> tipoDocumentos, int numeroDocumento, string tipoDocumento, string pesquisa, int idCliente, DateTime dataEmissao,
            int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            return Devolve("tbVendas_Guias_Linhas", tipoDocumentos, numeroDocumento, tipoDocumento, pesquisa, idCliente, dataEmissao, pagina, numeroRegistos, out totalRegistos);
        }

        public List<tbWeb_DDocumentosLinhas_Model> DevolveRegistos_Encomendas(List<string> tipoDocumentos, int numeroDocumento, string tipoDocumento, string pesquisa, int idCliente, DateTime dataEmissao,
            int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            return Devolve("tbVendas_Encomendas_Linhas", tipoDocumentos, numeroDocumento, tipoDocumento, pesquisa, idCliente, dataEmissao, pagina, numeroRegistos, out totalRegistos);
        }
    }
}
