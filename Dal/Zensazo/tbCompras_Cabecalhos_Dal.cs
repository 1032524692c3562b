/*
 * Reads and writes purchase document headers of tbCompras_Cabecalhos. Each of the three list
 * methods fills a few filters and hands them to Devolve. Devolve merges them over a full set of
 * neutral values, counts the matches of the .sql query and returns one sorted page of it. The
 * insert and the full update build their column lists from the model's properties, and the writes
 * are keyed by document type and number. Direct queries join headers to their lines to find who
 * sold an article and the latest purchase, and read GIAF order numbers for a batch of documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCompras_Cabecalhos_Dal
    {
        private readonly string con;

        /// <summary>
        /// The header's own columns (nm* and guia* are the caller's working values, not stored).
        /// </summary>
        private static readonly string[] Colunas = typeof(tbCompras_Cabecalhos_Model).GetProperties().Select(p => p.Name)
            .Where(n => !n.StartsWith("nm") && !n.StartsWith("guia")).ToArray();

        /// <summary>
        /// Only these names can reach ORDER BY. campoOrdenacao is matched against this list and is
        /// never put into the SQL itself.
        /// </summary>
        private static readonly string[] Ordenacoes = { "dhData_Emissao", "dhData_Execucao", "inDocumento_Numero", "teDocumento_Tipo", "teNome", "moTotal_Liquido", "inEstado" };

        public tbCompras_Cabecalhos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Runs tbCompras_Cabecalhos.sql with every filter given; the others filter nothing (0, '', null, DateTime.MinValue).
        /// </summary>
        private List<tbCompras_Cabecalhos_Model> Devolve(string ficheiroSql, Dictionary<string, object> filtros, string campoOrdenacao, bool ascendente, int pagina, int registosPPagina, out int totalRegistos)
        {
            // Every parameter the .sql file uses has a neutral default, so callers pass only the
            // filters they set. incluiEstados defaults to 1 with an empty estados list.
            var valores = new Dictionary<string, object> { { "estados", "" }, { "incluiEstados", 1 }, { "documentos", "" }, { "inDocumento_Numero", 0 }, { "dataExecucaoInicio", null },
                { "dataExecucaoFim", null }, { "dataAlteracao", null }, { "dataEmissaoInicio", null }, { "dataEmissaoFim", null }, { "matricula", "" }, { "nif", "" }, { "fornecedor", "" },
                { "documentoFaturado", null }, { "byFilial", null }, { "byOperador", null }, { "idEstado", null }, { "teCodigo_Postal", "" }, { "precoMin", null }, { "precoMax", null } };
            // Caller values replace the defaults. A DateTime equal to MinValue becomes null, so an
            // unset date behaves like the defaults.
            foreach (var f in filtros) valores[f.Key] = f.Value is DateTime d && d == DateTime.MinValue ? null : f.Value;
            var sql = BaseDados.LeSql(ficheiroSql);
            // The count runs on valores before any paging is added, so it counts every match and
            // not one page.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") contagem", valores));
            // The name is trimmed and compared ignoring case, so ' tenome ' picks teNome. A null,
            // empty or unknown name falls back to dhData_Emissao.
            var campo = Ordenacoes.FirstOrDefault(c => c.Equals(campoOrdenacao?.Trim(), StringComparison.OrdinalIgnoreCase)) ?? "dhData_Emissao";
            // Type and number follow the chosen column, so ties keep a fixed order from page to
            // page. @inicio and @numeroRegistos come with the paging that Paginacao adds to
            // valores.
            return BaseDados.DevolveLista<tbCompras_Cabecalhos_Model>(con, "SELECT * FROM (" + sql + ") cabecalhos ORDER BY " + campo + (ascendente ? " ASC" : " DESC") +
                ", teDocumento_Tipo, inDocumento_Numero LIMIT @inicio, @numeroRegistos", valores.Paginacao(pagina, registosPPagina));
        }

        /// <summary>
        /// incluiEstados keeps the listed states (false leaves them out). Sorted by campoOrdenacao (a column name; the
        /// issue date when unknown), descending unless ordenacao is ASC or ordemAscendente is true. totalPaginas counts
        /// the pages of registosPPagina rows (1 with no page size).
        /// </summary>
        public List<tbCompras_Cabecalhos_Model> DevolveRegistos(List<int> estados, bool incluiEstados, List<string> documentos, DateTime dataExecucaoInicio, DateTime dataExecucaoFim, DateTime dataAlteracao,
            int inDocumento_Numero, string matricula, string ficheiroSql, int pagina, int registosPPagina, out int totalPaginas, string nif, bool? documentoFaturado, int? byFilial, bool? ordemAscendente,
            int? byOperador, string teCodigo_Postal, int? precoMin, int? precoMax, string campoOrdenacao, string ordenacao)
        {
            // Lists become comma texts, so states 1, 3 and 5 become '1,3,5'; null lists give an
            // empty text.
            var filtros = new Dictionary<string, object> { { "estados", string.Join(",", estados ?? new List<int>()) }, { "incluiEstados", incluiEstados ? 1 : 0 },
                { "documentos", string.Join(",", documentos ?? new List<string>()) }, { "dataExecucaoInicio", dataExecucaoInicio }, { "dataExecucaoFim", dataExecucaoFim },
                { "dataAlteracao", dataAlteracao }, { "inDocumento_Numero", inDocumento_Numero }, { "matricula", matricula ?? "" }, { "nif", nif ?? "" },
                { "documentoFaturado", documentoFaturado }, { "byFilial", byFilial }, { "byOperador", byOperador }, { "teCodigo_Postal", teCodigo_Postal ?? "" },
                { "precoMin", precoMin }, { "precoMax", precoMax } };
            // Either flag asks for ascending order, and 'asc' in any case or with spaces counts.
            var ascendente = ordemAscendente == true || "ASC".Equals(ordenacao?.Trim(), StringComparison.OrdinalIgnoreCase);
            var lista = Devolve(ficheiroSql, filtros, campoOrdenacao, ascendente, pagina, registosPPagina, out int total);
            // Ceiling division: 45 rows at 20 per page give (45 + 19) / 20 = 3 pages. 0 rows still
            // give 1 page, and so does a page size of 0.
            totalPaginas = registosPPagina > 0 ? Math.Max(1, (total + registosPPagina - 1) / registosPPagina) : 1;
            return lista;
        }

        /// <summary>
        /// documento is a document type; fornecedor a supplier code or part of its name. Newest first.
        /// </summary>
        public List<tbCompras_Cabecalhos_Model> DevolveRegistosV2(string documento, DateTime dataEmissaoInicio, DateTime dataEmissaoFim, int pagina, int registosPPagina, string ficheiroSql,
            out int totalRegistos, string fornecedor, int? byFilial, int? idEstado)
        {
            // An empty sort field falls back to dhData_Emissao and false makes it descending. The
            // single document type goes in as the documentos value.
            return Devolve(ficheiroSql, new Dictionary<string, object> { { "documentos", documento ?? "" }, { "dataEmissaoInicio", dataEmissaoInicio }, { "dataEmissaoFim", dataEmissaoFim },
                { "fornecedor", fornecedor ?? "" }, { "byFilial", byFilial }, { "idEstado", idEstado } }, "", false, pagina, registosPPagina, out totalRegistos);
        }

        /// <summary>
        /// One header by type and number; null when there is none.
        /// </summary>
        public tbCompras_Cabecalhos_Model DevolveRegistosId(string documento, int nrDoc, string ficheiroSql)
        {
            // Asks for page 1 with one row per page and discards the count.
            return Devolve(ficheiroSql, new Dictionary<string, object> { { "documentos", documento ?? "" }, { "inDocumento_Numero", nrDoc } }, "", false, 1, 1, out _).FirstOrDefault();
        }

        public bool AdicionaRegisto(tbCompras_Cabecalhos_Model modelo, bool executaProcedureNULL, ref string saiMensagem)
        {
            // Inserts every stored column from Colunas, each value taken from the model property
            // of the same name.
            var ok = BaseDados.Escreve(con, "INSERT INTO tbCompras_Cabecalhos (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")",
                BaseDados.Parametros(modelo), out string mensagem);
            // saiMensagem changes only when the insert fails; on success it keeps the caller's
            // value.
            if (!ok) saiMensagem = mensagem;
            return ok;
        }

        public bool AlteraRegisto(tbCompras_Cabecalhos_Model modelo, out string saiMensagem)
        {
            // Skip(2) leaves the first two entries of Colunas, in the model's property order, out
            // of SET. The row is found by type and number.
            return BaseDados.Escreve(con, "UPDATE tbCompras_Cabecalhos SET " + string.Join(", ", Colunas.Skip(2).Select(c => c + " = @" + c)) +
                " WHERE teDocumento_Tipo = @teDocumento_Tipo AND inDocumento_Numero = @inDocumento_Numero", BaseDados.Parametros(modelo), out saiMensagem,
                Inexistente(modelo.teDocumento_Tipo, modelo.inDocumento_Numero));
        }

        public bool AlteraCampoFechoTipo(int inDocumento_Numero, string teDocumento_Tipo, int inFecho_Numero, string teFecho_Tipo, out string saiMensagem)
        {
            // The key parameters are named tipo and numero, apart from the two fecho values being
            // written.
            return BaseDados.Escreve(con, "UPDATE tbCompras_Cabecalhos SET inFecho_Numero = @inFecho_Numero, teFecho_Tipo = @teFecho_Tipo WHERE teDocumento_Tipo = @tipo AND inDocumento_Numero = @numero",
                BaseDados.Parametros(("inFecho_Numero", inFecho_Numero), ("teFecho_Tipo", teFecho_Tipo), ("tipo", teDocumento_Tipo), ("numero", inDocumento_Numero)), out saiMensagem,
                Inexistente(teDocumento_Tipo, inDocumento_Numero));
        }

        /// <summary>
        /// The suppliers that sold the article in documents of the given types, newest purchase first.
        /// </summary>
        public List<tbCompras_Fornecedores> DevolveFornecedores(List<string> documentos, int inArtigo)
        {
            // Gives one row per matching line, so a supplier that sold the article several times
            // appears once per line. FIND_IN_SET with an empty type list matches nothing.
            return BaseDados.DevolveLista<tbCompras_Fornecedores>(con,
                "SELECT c.inFornecedor, c.teNome, c.teDocumento_Tipo, c.inDocumento_Numero, c.dhData_Emissao, l.moPreco_Unitario_Liquido FROM tbCompras_Cabecalhos c " +
                "JOIN tbCompras_Linhas l ON l.teDocumento_Tipo = c.teDocumento_Tipo AND l.inDocumento_Numero = c.inDocumento_Numero " +
                "WHERE l.inArtigo = @inArtigo AND FIND_IN_SET(c.teDocumento_Tipo, @documentos) > 0 ORDER BY c.dhData_Emissao DESC, c.inDocumento_Numero DESC",
                BaseDados.Parametros(("inArtigo", inArtigo), ("documentos", string.Join(",", documentos ?? new List<string>()))));
        }

        public List<ComprasCabecalhos_Simplificado_Model> DevolveRegistos_Simplificado(int inDocumentoNumero, string teDocumentoTipo)
        {
            // Returns every header with this number and type; a null type is compared as an empty
            // string.
            return BaseDados.DevolveLista<ComprasCabecalhos_Simplificado_Model>(con,
                "SELECT inDocumento_Numero, byArmazem, teDocumento_Tipo FROM tbCompras_Cabecalhos WHERE inDocumento_Numero = @numero AND teDocumento_Tipo = @tipo",
                BaseDados.Parametros(("numero", inDocumentoNumero), ("tipo", teDocumentoTipo ?? "")));
        }

        /// <summary>
        /// The newest purchase of the article into the warehouse; null when it was never bought there.
        /// </summary>
        public ComprasDocMaisRecenteModel DevolveDocCompraMaisRecenteIdArtigo(int idArtigo, int byArmazem)
        {
            // Ties on the issue date go to the higher document number, and LIMIT 1 keeps that
            // single line.
            return BaseDados.DevolveLista<ComprasDocMaisRecenteModel>(con,
                "SELECT c.teDocumento_Tipo, c.inDocumento_Numero, c.dhData_Emissao, c.inFornecedor, c.teNome, l.moPreco_Unitario_Liquido FROM tbCompras_Cabecalhos c " +
                "JOIN tbCompras_Linhas l ON l.teDocumento_Tipo = c.teDocumento_Tipo AND l.inDocumento_Numero = c.inDocumento_Numero " +
                "WHERE l.inArtigo = @idArtigo AND c.byArmazem = @byArmazem ORDER BY c.dhData_Emissao DESC, c.inDocumento_Numero DESC LIMIT 1",
                BaseDados.Parametros(("idArtigo", idArtigo), ("byArmazem", byArmazem))).FirstOrDefault();
        }

        public bool GuardaUrlEncomendaTornevan(int inDocNumero, string teDocTipo, string url, out string saiMensagem)
        {
            // Only teUrl_Encomenda changes; the last argument is the Inexistente text for that
            // type and number.
            return BaseDados.Escreve(con, "UPDATE tbCompras_Cabecalhos SET teUrl_Encomenda = @url WHERE teDocumento_Tipo = @tipo AND inDocumento_Numero = @numero",
                BaseDados.Parametros(("url", url), ("tipo", teDocTipo), ("numero", inDocNumero)), out saiMensagem, Inexistente(teDocTipo, inDocNumero));
        }

        /// <summary>
        /// The GIAF order numbers of the given documents (type, number); documents not found are left out.
        /// </summary>
        public List<ComprasCabecalhosNrGiafModel> DevolveNrEncomendasGiaf(List<Tuple<string, int>> docs)
        {
            // Each document becomes 'type/number', so ('FT', 12) and ('NC', 3) give 'FT/12,NC/3'.
            // The SQL builds the same text for each row with CONCAT, so the two can be compared.
            var chaves = string.Join(",", (docs ?? new List<Tuple<string, int>>()).Select(d => d.Item1 + "/" + d.Item2));
            return BaseDados.DevolveLista<ComprasCabecalhosNrGiafModel>(con,
                "SELECT teDocumento_Tipo, inDocumento_Numero, inNumero_Giaf FROM tbCompras_Cabecalhos WHERE FIND_IN_SET(CONCAT(teDocumento_Tipo, '/', inDocumento_Numero), @chaves) > 0 " +
                "ORDER BY teDocumento_Tipo, inDocumento_Numero", BaseDados.Parametros(("chaves", chaves)));
        }

        /// <summary>
        /// The shared does-not-exist text for the writes keyed by type and number.
        /// </summary>
        private static string Inexistente(string tipo, int numero)
        {
            return "Não existe nenhum documento " + tipo + " " + numero + ".";
        }
    }
}
