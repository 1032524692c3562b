/*
 * Reads, counts and writes sales-document headers keyed by document type and number. Most listings
 * pass through Filtros, which turns optional arguments into the full parameter set of a query read
 * from a file, and then through Pagina, which counts the matches before returning one page;
 * Paginas turns that count into pages. Updates to an existing header go through Altera, which
 * always targets the key pair and passes a text naming it. The remaining queries are fixed SQL
 * that uses MySQL functions such as FIND_IN_SET over the comma lists built by Lista, read into the
 * private row shapes Numero and Documento.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.OfiMaster;
using Model.Zensazo;

namespace Dal.Zensazo
{
    /// <summary>
    /// Sales-document headers (invoices, delivery notes, orders, quotes...), one per (teDocumento_Tipo, inDocumento_Numero).
    /// Every property of the model whose name does not start with "nm" is a column.
    /// </summary>
    public class tbVendas_Cabecalhos_Dal
    {
        /// <summary>
        /// Filters by name prefix, so a property named nmX is left out of every INSERT and UPDATE
        /// built here; the array is computed once for the type and shared by all instances.
        /// </summary>
        private static readonly string[] Colunas = typeof(tbVendas_Cabecalhos_Model).GetProperties().Select(p => p.Name).Where(n => !n.StartsWith("nm")).ToArray();
        /// <summary>
        /// The key pair of a header; the update methods remove it from the SET list, so the key is
        /// used only to find the row.
        /// </summary>
        private static readonly string[] Chave = { "teDocumento_Tipo", "inDocumento_Numero" };

        private readonly string con;

        public tbVendas_Cabecalhos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Both null and DateTime.MinValue become a database null, so callers can pass a default
        /// date to mean no date; plain DateTime arguments convert implicitly to DateTime?.
        /// </summary>
        private static object Data(DateTime? data)
        {
            return data == null || data == DateTime.MinValue ? (object)null : data.Value;
        }

        private static string Lista<T>(IEnumerable<T> valores)
        {
            // Joins the values into the comma list that FIND_IN_SET reads, e.g. [1, 3] gives
            // '1,3'; both null and an empty list give ''.
            return valores == null ? "" : string.Join(",", valores);
        }

        /// <summary>
        /// Every filter of tbVendas_Cabecalhos.sql; the defaults filter nothing.
        /// </summary>
        private static Dictionary<string, object> Filtros(IEnumerable<int> estados = null, bool incluiEstados = true, IEnumerable<string> documentos = null,
            DateTime? dataExecucaoInicio = null, DateTime? dataExecucaoFim = null, DateTime? dataAlteracao = null, DateTime? dataInicio = null, DateTime? dataFim = null,
            int? inDocumento_Numero = null, string matricula = "", string nif = "", string contacto = "", int? idEntidade = null, int? idCliente = null,
            bool? documentoFaturado = null, int? byFilial = null, bool? ordemAscendente = null, string meTrabalhos_Efectuar = "", int? byOperador = null,
            string teCodigo_Postal = "", string teEmail = "", int? precoMin = null, int? precoMax = null, string campoOrdenacao = "", string ordenacao = "",
            string cliente = "", int? idEstado = null)
        {
            // An explicit ordemAscendente wins; otherwise only 'ASC' in any letter case gives
            // true, so 'asc' gives true, while '' and 'DESC' give false.
            bool ascendente = ordemAscendente ?? string.Equals(ordenacao, "ASC", StringComparison.OrdinalIgnoreCase);
            // inDocumento_Numero, idEntidade and idCliente turn null into 0, while byFilial,
            // byOperador, documentoFaturado, precoMin, precoMax and idEstado stay null, so the
            // query meets two forms of 'no filter'.
            return BaseDados.Parametros(("estados", Lista(estados)), ("incluiEstados", incluiEstados), ("documentos", Lista(documentos)),
                ("dataExecucaoInicio", Data(dataExecucaoInicio)), ("dataExecucaoFim", Data(dataExecucaoFim)), ("dataAlteracao", Data(dataAlteracao)),
                ("dataInicio", Data(dataInicio)), ("dataFim", Data(dataFim)), ("inDocumento_Numero", inDocumento_Numero.GetValueOrDefault()),
                ("matricula", matricula ?? ""), ("nif", nif ?? ""), ("contacto", contacto ?? ""), ("idEntidade", idEntidade.GetValueOrDefault()),
                ("idCliente", idCliente.GetValueOrDefault()), ("documentoFaturado", documentoFaturado), ("byFilial", byFilial), ("ascendente", ascendente),
                ("meTrabalhos_Efectuar", meTrabalhos_Efectuar ?? ""), ("byOperador", byOperador), ("teCodigo_Postal", teCodigo_Postal ?? ""),
                ("teEmail", teEmail ?? ""), ("precoMin", precoMin), ("precoMax", precoMax), ("campoOrdenacao", campoOrdenacao ?? ""),
                ("cliente", cliente ?? ""), ("idEstado", idEstado));
        }

        /// <summary>
        /// One page of the headers and the number of rows that the filters give.
        /// </summary>
        private List<tbVendas_Cabecalhos_Model> Pagina(string ficheiroSql, Dictionary<string, object> parametros, int? pagina, int? numeroRegistos, out int total)
        {
            // The file is read once, and the same text serves both the count and the page.
            string sql = BaseDados.LeSql(ficheiroSql);
            // The filtered query is wrapped as a derived table aliased registos, as a subquery in
            // FROM must be named; the count gets a copy of parametros, so its own paging values do
            // not reach the page query.
            total = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<tbVendas_Cabecalhos_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        private static int Paginas(int total, int? numeroRegistos)
        {
            // Ceiling division: 45 rows in pages of 20 give (45 + 19) / 20 = 3, and 0 rows give 0;
            // a null or non-positive size gives 1.
            return numeroRegistos.GetValueOrDefault() > 0 ? (total + numeroRegistos.Value - 1) / numeroRegistos.Value : 1;
        }

        /// <summary>
        /// incluiEstados keeps the given states (false leaves them out); an empty list, DateTime.MinValue, zeros, nulls and empty
        /// texts filter nothing; a page size of 0 gives every row. totalPaginas counts the pages of registosPPagina rows.
        /// </summary>
        public List<tbVendas_Cabecalhos_Model> DevolveRegistos(List<int> estados, bool incluiEstados, List<string> documentos, DateTime dataExecucaoInicio, DateTime dataExecucaoFim,
            DateTime dataAlteracao, DateTime dataInicio, DateTime dataFim, int inDocumento_Numero, string matricula, string ficheiroSql, int pagina, int registosPPagina, out int totalPaginas,
            string nif, string contacto, int idEntidade, int idCliente, bool? documentoFaturado, int? byFilial, bool? ordemAscendente, string meTrabalhos_Efectuar, int? byOperador,
            string teCodigo_Postal, string teEmail, int? precoMin, int? precoMax, string campoOrdenacao, string ordenacao)
        {
            // Delegates the query to DevolveRegistosTotalRegistos, then turns its row count into
            // pages using the same registosPPagina.
            var lista = DevolveRegistosTotalRegistos(estados, incluiEstados, documentos, dataExecucaoInicio, dataExecucaoFim, dataAlteracao, dataInicio, dataFim, inDocumento_Numero, matricula,
                ficheiroSql, pagina, registosPPagina, out int total, nif, contacto, idEntidade, idCliente, documentoFaturado, byFilial, ordemAscendente, meTrabalhos_Efectuar, byOperador,
                teCodigo_Postal, teEmail, precoMin, precoMax, campoOrdenacao, ordenacao);
            totalPaginas = Paginas(total, registosPPagina);
            return lista;
        }

        public List<tbVendas_Cabecalhos_Model> DevolveRegistosTotalRegistos(List<int> estados, bool incluiEstados, List<string> documentos, DateTime dataExecucaoInicio, DateTime dataExecucaoFim,
            DateTime dataAlteracao, DateTime dataInicio, DateTime dataFim, int inDocumento_Numero, string matricula, string ficheiroSql, int pagina, int registosPPagina, out int totalRegistos,
            string nif, string contacto, int idEntidade, int idCliente, bool? documentoFaturado, int? byFilial, bool? ordemAscendente, string meTrabalhos_Efectuar, int? byOperador,
            string teCodigo_Postal, string teEmail, int? precoMin, int? precoMax, string campoOrdenacao, string ordenacao)
        {
            // The plain DateTime and int arguments pass to Filtros as DateTime? and int?, where
            // DateTime.MinValue still reads as no date and 0 is the value that null numbers would
            // become anyway.
            return Pagina(ficheiroSql, Filtros(estados, incluiEstados, documentos, dataExecucaoInicio, dataExecucaoFim, dataAlteracao, dataInicio, dataFim, inDocumento_Numero, matricula,
                nif, contacto, idEntidade, idCliente, documentoFaturado, byFilial, ordemAscendente, meTrabalhos_Efectuar, byOperador, teCodigo_Postal, teEmail, precoMin, precoMax,
                campoOrdenacao, ordenacao), pagina, registosPPagina, out totalRegistos);
        }

        public List<tbVendas_Cabecalhos_Model> DevolveRegistosEncomendasSites(int idEntidade, int? idCliente, int? byFilial, List<string> documentos, DateTime? dataInicio, DateTime? dataFim,
            int? inDocumento_Numero, int? pagina, int? numeroRegistos, out int totalPaginas, string ordenacao, string ficheiroSql)
        {
            // Named arguments leave every other filter at its default, so the state, registration
            // and text filters stay empty; ordenacao alone picks the direction, because
            // ordemAscendente stays null.
            var lista = Pagina(ficheiroSql, Filtros(documentos: documentos, dataInicio: dataInicio, dataFim: dataFim, inDocumento_Numero: inDocumento_Numero, idEntidade: idEntidade,
                idCliente: idCliente, byFilial: byFilial, ordenacao: ordenacao), pagina, numeroRegistos, out int total);
            // totalPaginas uses numeroRegistos as given, so a null size gives 1 page whatever the
            // count.
            totalPaginas = Paginas(total, numeroRegistos);
            return lista;
        }

        /// <summary>
        /// cliente matches the client's name or number.
        /// </summary>
        public List<tbVendas_Cabecalhos_Model> DevolveRegistosV2(string documento, DateTime dataEmissaoInicio, DateTime dataEmissaoFim, string matricula, string ficheiroSql, int pagina,
            int registosPPagina, out int totalRegistos, int? byFilial, string cliente, int? idEstado)
        {
            // An empty or null documento sends no types, which Lista turns into ''; any other
            // value sends a list holding that one type.
            return Pagina(ficheiroSql, Filtros(documentos: string.IsNullOrEmpty(documento) ? null : new[] { documento }, dataInicio: dataEmissaoInicio, dataFim: dataEmissaoFim,
                matricula: matricula, byFilial: byFilial, cliente: cliente, idEstado: idEstado), pagina, registosPPagina, out totalRegistos);
        }

        public List<tbVendas_Cabecalhos_Model> DevolveRegistosOrs(List<string> documentos, DateTime dataEntradaInicio, DateTime dataEntradaFim, int inDocumento_Numero, string matricula,
            string cliente, string ficheiroSql, int pagina, int registosPPagina, int? byFilial, out int totalRegistos, string trabalhosEfetuar)
        {
            // The entry dates map onto the dataInicio and dataFim filters, and trabalhosEfetuar
            // onto meTrabalhos_Efectuar; no state or sort filter is set.
            return Pagina(ficheiroSql, Filtros(documentos: documentos, dataInicio: dataEntradaInicio, dataFim: dataEntradaFim, inDocumento_Numero: inDocumento_Numero, matricula: matricula,
                cliente: cliente, byFilial: byFilial, meTrabalhos_Efectuar: trabalhosEfetuar), pagina, registosPPagina, out totalRegistos);
        }

        public tbVendas_Cabecalhos_Model DevolveRegistoTipoNrDoc(string documento, int inDocumento_Numero, string ficheiroSql)
        {
            // Paginacao(1, 1) asks for the first page of one row, and FirstOrDefault yields null
            // when no header has that type and number.
            return BaseDados.DevolveLista<tbVendas_Cabecalhos_Model>(con, BaseDados.LeSql(ficheiroSql),
                Filtros(documentos: new[] { documento }, inDocumento_Numero: inDocumento_Numero).Paginacao(1, 1)).FirstOrDefault();
        }

        public List<VendasCabecalhos_Simplificado_Model> DevolveRegistos_Simplificado(int inDocumentoNumero, string teDocumentoTipo)
        {
            // Uses fixed SQL rather than a file and returns the matching rows as a list, though
            // the key pair allows at most one.
            return BaseDados.DevolveLista<VendasCabecalhos_Simplificado_Model>(con, "SELECT * FROM tbVendas_Cabecalhos WHERE inDocumento_Numero = @n AND teDocumento_Tipo = @t",
                BaseDados.Parametros(("n", inDocumentoNumero), ("t", teDocumentoTipo)));
        }

        /// <summary>
        /// Whether a document of tipoDoc was closed into the given document.
        /// </summary>
        public bool VerificaExisteDocumentoFecho(string tipoDoc, string tipoDocFecho, int nrDocFecho)
        {
            // Counts the headers of tipoDoc whose closing fields point at the given document; any
            // count above 0 means true.
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = @t AND teFecho_Tipo = @ft AND inFecho_Numero = @fn",
                BaseDados.Parametros(("t", tipoDoc), ("ft", tipoDocFecho), ("fn", nrDocFecho)))) > 0;
        }

        /// <summary>
        /// The header takes the number given in the model; false with the database's message when refused.
        /// With executaProcedureNULL null texts are written as ''.
        /// </summary>
        public bool AdicionaRegisto(tbVendas_Cabecalhos_Model modelo, bool executaProcedureNULL, ref string saiMensagem)
        {
            // Binds every property of the model before the loop below replaces nulls; the loop
            // relies on parametros holding a key for each string property, because Dictionary's
            // indexer throws KeyNotFoundException for a missing one.
            var parametros = BaseDados.Parametros(modelo);
            if (executaProcedureNULL)
                foreach (var p in typeof(tbVendas_Cabecalhos_Model).GetProperties().Where(p => p.PropertyType == typeof(string) && parametros[p.Name] == null))
                    parametros[p.Name] = "";
            // Only Colunas appear in the statement, so any nm values in parametros go unused; the
            // key comes from the model, not from the database.
            return BaseDados.Escreve(con, "INSERT INTO tbVendas_Cabecalhos (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")", parametros, out saiMensagem);
        }

        private bool Altera(string colunas, Dictionary<string, object> parametros, out string saiMensagem)
        {
            // Every caller must put teDocumento_Tipo and inDocumento_Numero in parametros: the
            // WHERE binds them, and the text built here reads them through the indexer, giving
            // 'Documento inexistente: T 10' for type T and number 10.
            return BaseDados.Escreve(con, "UPDATE tbVendas_Cabecalhos SET " + colunas + " WHERE teDocumento_Tipo = @teDocumento_Tipo AND inDocumento_Numero = @inDocumento_Numero",
                parametros, out saiMensagem, "Documento inexistente: " + parametros["teDocumento_Tipo"] + " " + parametros["inDocumento_Numero"]);
        }

        /// <summary>
        /// Every column of the header.
        /// </summary>
        public bool AlteraRegisto(tbVendas_Cabecalhos_Model modelo, out string saiMensagem)
        {
            // Except removes the key pair from the SET, which reads like 'teNome = @teNome,
            // teMatricula = @teMatricula, ...', with one entry per non-nm column.
            return Altera(string.Join(", ", Colunas.Except(Chave).Select(c => c + " = @" + c)), BaseDados.Parametros(modelo), out saiMensagem);
        }

        /// <summary>
        /// The header's columns but its signature and QR code, which only the signing writes.
        /// </summary>
        public bool AlteraRegistoZensazo(tbVendas_Cabecalhos_Model modelo, out string saiMensagem)
        {
            // Leaves out the teAssinatura* columns, inVersao, the teQrCode* columns and blQrCode,
            // so those keep their stored values.
            return Altera(string.Join(", ", Colunas.Except(Chave).Where(c => !c.StartsWith("teAssinatura") && c != "inVersao" && !c.StartsWith("teQrCode") && c != "blQrCode")
                .Select(c => c + " = @" + c)), BaseDados.Parametros(modelo), out saiMensagem);
        }

        /// <summary>
        /// Keeps the QR text and the image read from the file.
        /// </summary>
        public bool AlteraRegistoQrCode(tbVendas_Cabecalhos_Model modelo, string qrCode, string ficheiroImagem, ref string saiMensagem)
        {
            // The image file is read before the update runs, so a missing or unreadable file
            // throws from File.ReadAllBytes instead of returning false.
            return Altera("teQrCode = @qr, blQrCode = @imagem", BaseDados.Parametros(("teDocumento_Tipo", modelo.teDocumento_Tipo), ("inDocumento_Numero", modelo.inDocumento_Numero),
                ("qr", qrCode), ("imagem", System.IO.File.ReadAllBytes(ficheiroImagem))), out saiMensagem);
        }

        public bool AlteraDataInicioFimPrevistaEntrega(int nrDoc, string tipoDoc, DateTime dataInicio, DateTime dataFim, DateTime dataPrevistaEntrega, out string saiMensagem)
        {
            // Each date goes through Data, so DateTime.MinValue clears that column to null instead
            // of writing the minimum date.
            return Altera("dhData_Inicio = @i, dhData_Fim = @f, dhData_Prevista_Entrega = @e", BaseDados.Parametros(("teDocumento_Tipo", tipoDoc), ("inDocumento_Numero", nrDoc),
                ("i", Data(dataInicio)), ("f", Data(dataFim)), ("e", Data(dataPrevistaEntrega))), out saiMensagem);
        }

        /// <summary>
        /// The document into which this one was closed (e.g. the invoice of an order).
        /// </summary>
        public bool AlteraCampoFechoTipo(int inDocumento_Numero, string teDocumento_Tipo, int inFecho_Numero, string teFecho_Tipo, out string saiMensagem)
        {
            // Sets the closing type and number on the document named by its type and number;
            // VerificaExisteDocumentoFecho and DevolveDocumentosPeloFecho read these two columns.
            return Altera("inFecho_Numero = @fn, teFecho_Tipo = @ft", BaseDados.Parametros(("teDocumento_Tipo", teDocumento_Tipo), ("inDocumento_Numero", inDocumento_Numero),
                ("fn", inFecho_Numero), ("ft", teFecho_Tipo)), out saiMensagem);
        }

        public bool AlteraObservacoes(int inDocumento_Numero, string teDocumento_Tipo, string teObservacao, out string saiMensagem)
        {
            return Altera("teObservacoes = @o", BaseDados.Parametros(("teDocumento_Tipo", teDocumento_Tipo), ("inDocumento_Numero", inDocumento_Numero), ("o", teObservacao)), out saiMensagem);
        }

        public bool GuardaUrlFaturaTornevan(int inDocNumero, string teDocTipo, string url, out string saiMensagem)
        {
            // Stores the invoice URL in teUrl_Fatura of one header, going through Altera like the
            // other single-column updates.
            return Altera("teUrl_Fatura = @u", BaseDados.Parametros(("teDocumento_Tipo", teDocTipo), ("inDocumento_Numero", inDocNumero), ("u", url)), out saiMensagem);
        }

        public bool ApagaCabecalho(tbVendas_Cabecalhos_Model modelo, out string saiMensagem)
        {
            // Only the key pair of the model is used; its other fields play no part.
            return BaseDados.Escreve(con, "DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = @teDocumento_Tipo AND inDocumento_Numero = @inDocumento_Numero",
                BaseDados.Parametros(("teDocumento_Tipo", modelo.teDocumento_Tipo), ("inDocumento_Numero", modelo.inDocumento_Numero)), out saiMensagem,
                "Documento inexistente: " + modelo.teDocumento_Tipo + " " + modelo.inDocumento_Numero);
        }

        /// <summary>
        /// Documents of the given types in the given states (empty lists count all), with the registration when given.
        /// </summary>
        public int DevolveNumeroRegistos(List<string> tiposDoc, List<int> estados, string matricula)
        {
            // Each test is skipped when its text is empty, and null lists or a null matricula
            // become '', so DevolveNumeroRegistos(null, null, null) counts every header; estados
            // [2, 5] becomes '2,5', and FIND_IN_SET then matches inEstado 2 or 5.
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbVendas_Cabecalhos WHERE (@tipos = '' OR FIND_IN_SET(teDocumento_Tipo, @tipos) > 0) " +
                "AND (@estados = '' OR FIND_IN_SET(inEstado, @estados) > 0) AND (@matricula = '' OR teMatricula = @matricula)",
                BaseDados.Parametros(("tipos", Lista(tiposDoc)), ("estados", Lista(estados)), ("matricula", matricula ?? ""))));
        }

        private int Conta(string coluna, string valor, string teDocumento)
        {
            // coluna is spliced into the statement text rather than bound, so it must be a column
            // name from this class; the three callers pass teContribuinte, teTelefone and teEmail.
            // A null or empty teDocumento counts every type.
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbVendas_Cabecalhos WHERE " + coluna + " = @v AND (@d = '' OR teDocumento_Tipo = @d)",
                BaseDados.Parametros(("v", valor), ("d", teDocumento ?? ""))));
        }

        public int DevolveNumeroRegistosByContribuinte(string contribuinte, string teDocumento)
        {
            return Conta("teContribuinte", contribuinte, teDocumento);
        }

        public int DevolveNumeroRegistosByContacto(string contacto, string teDocumento)
        {
            // Contact numbers are matched against teTelefone.
            return Conta("teTelefone", contacto, teDocumento);
        }

        public int DevolveNumeroRegistosByEmail(string email, string teDocumento)
        {
            return Conta("teEmail", email, teDocumento);
        }

        /// <summary>
        /// Repair orders in the given states and types, of the branch, with the employee's time on them up to dataFim.
        /// </summary>
        public List<OfiOr_Model> DevolveRegistos_OrPendentesTempos(List<int> estados, List<string> documentos, string pesquisa, int filial, DateTime dataFim, int funcionario, string ficheiroSql)
        {
            // The lists go as comma texts from Lista and dataFim goes through Data, so
            // DateTime.MinValue is sent as null; a null pesquisa becomes ''.
            return BaseDados.DevolveLista<OfiOr_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("estados", Lista(estados)), ("documentos", Lista(documentos)), ("pesquisa", pesquisa ?? ""), ("filial", filial), ("dataFim", Data(dataFim)),
                    ("funcionario", funcionario)));
        }

        /// <summary>
        /// The latest sales line of the article in the warehouse for the client (0 for any).
        /// </summary>
        public VendasDocMaisRecenteModel DevolveDocVendaMaisRecenteIdArtigo(int idArtigo, int byArmazem, int idEntidade)
        {
            // Joins each line to its header on the key pair, then sorts by emission date and
            // document number, newest first, so LIMIT 1 keeps a single line even when two share a
            // date; FirstOrDefault gives null when none match.
            return BaseDados.DevolveLista<VendasDocMaisRecenteModel>(con,
                "SELECT c.teDocumento_Tipo, c.inDocumento_Numero, c.dhData_Emissao, l.nuQuantidade, l.moPreco_Unitario_Descontado FROM tbVendas_Linhas l " +
                "JOIN tbVendas_Cabecalhos c ON c.teDocumento_Tipo = l.teDocumento_Tipo AND c.inDocumento_Numero = l.inDocumento_Numero " +
                "WHERE l.inArtigo = @a AND l.byArmazem = @b AND (@e = 0 OR c.inEntidade = @e) ORDER BY c.dhData_Emissao DESC, c.inDocumento_Numero DESC LIMIT 1",
                BaseDados.Parametros(("a", idArtigo), ("b", byArmazem), ("e", idEntidade))).FirstOrDefault();
        }

        /// <summary>
        /// Which of the documents of tipoDoc have lines bought through the purchase document type docCompras.
        /// </summary>
        public List<int> DevolveNrDocumentoQueVieramCompras(string tipoDoc, List<int> listaNrDocs, string docCompras)
        {
            // The alias Valor fills Numero.Valor, and DISTINCT keeps one entry per document
            // however many of its lines match; an empty or null listaNrDocs gives '', so
            // FIND_IN_SET matches nothing.
            return BaseDados.DevolveLista<Numero>(con, "SELECT DISTINCT inDocumento_Numero AS Valor FROM tbVendas_Linhas WHERE teDocumento_Tipo = @t " +
                "AND FIND_IN_SET(inDocumento_Numero, @n) > 0 AND teCompra_Tipo = @c", BaseDados.Parametros(("t", tipoDoc), ("n", Lista(listaNrDocs)), ("c", docCompras)))
                .Select(n => n.Valor).ToList();
        }

        /// <summary>
        /// (number, type, purchase document type) of the orders among the given ones whose lines were all bought through
        /// documentoComprasEncomenda, when they are not yet in the satisfied state.
        /// </summary>
        public List<Tuple<int, string, string>> DevolveDocumentosEncomendasComprasSatisfeita(string documentoComprasEncomenda, List<string> tiposDoc, List<int> numerosDoc, int inEstadoSatisfeito)
        {
            // The NOT EXISTS drops any order with a line whose teCompra_Tipo (null read as '')
            // differs from documentoComprasEncomenda, so an order with no lines in
            // tbVendas_Encomendas_Linhas passes too. The third tuple item is always
            // documentoComprasEncomenda, echoed back as Compra.
            return BaseDados.DevolveLista<Documento>(con, "SELECT c.inDocumento_Numero AS Numero, c.teDocumento_Tipo AS Tipo, @c AS Compra FROM tbVendas_Cabecalhos c " +
                "WHERE FIND_IN_SET(c.teDocumento_Tipo, @t) > 0 AND FIND_IN_SET(c.inDocumento_Numero, @n) > 0 AND c.inEstado <> @s " +
                "AND NOT EXISTS (SELECT 1 FROM tbVendas_Encomendas_Linhas l WHERE l.teEncomenda_Tipo = c.teDocumento_Tipo AND l.inEncomenda_Numero = c.inDocumento_Numero " +
                "AND COALESCE(l.teCompra_Tipo, '') <> @c)",
                BaseDados.Parametros(("c", documentoComprasEncomenda), ("t", Lista(tiposDoc)), ("n", Lista(numerosDoc)), ("s", inEstadoSatisfeito)))
                .Select(d => Tuple.Create(d.Numero, d.Tipo, d.Compra)).ToList();
        }

        /// <summary>
        /// Invoices (of the invoicing types given, or docFaturacao) that closed repair orders, with the order's data.
        /// </summary>
        public List<VendasOrsFaturadasModel> DevolveFaturasOrsFaturadas(string cliente, string nif, DateTime? dataEmissaoInicial, DateTime? dataEmissaoFinal, List<string> docsfaturacao,
            string docFaturacao, int? nrDocFaturacao, string docGiaf, int? page, int? nRegistos, out int totalRegistos)
        {
            // The self-join pairs each invoice f with every order o closed into it, so an invoice
            // that closed three orders gives three rows; the end day is kept whole by comparing
            // against midnight of the following day.
            string sql = "SELECT f.teDocumento_Tipo, f.inDocumento_Numero, f.dhData_Emissao, f.teNome, f.teContribuinte, f.moTotal_Liquido, " +
                "o.teDocumento_Tipo AS teOr_Tipo, o.inDocumento_Numero AS inOr_Numero, o.teMatricula FROM tbVendas_Cabecalhos f " +
                "JOIN tbVendas_Cabecalhos o ON o.teFecho_Tipo = f.teDocumento_Tipo AND o.inFecho_Numero = f.inDocumento_Numero " +
                "WHERE (@tipos = '' OR FIND_IN_SET(f.teDocumento_Tipo, @tipos) > 0) AND (@tipo = '' OR f.teDocumento_Tipo = @tipo) AND (@numero IS NULL OR f.inDocumento_Numero = @numero) " +
                "AND (@cliente = '' OR f.teNome LIKE CONCAT('%', @cliente, '%')) AND (@nif = '' OR f.teContribuinte = @nif) " +
                "AND (@dataInicial IS NULL OR f.dhData_Emissao >= DATE(@dataInicial)) AND (@dataFinal IS NULL OR f.dhData_Emissao < DATE_ADD(DATE(@dataFinal), INTERVAL 1 DAY)) " +
                "AND (@giaf = '' OR o.teDocumento_Tipo = @giaf) ORDER BY f.dhData_Emissao DESC, f.inDocumento_Numero DESC LIMIT @inicio, @numeroRegistos";
            // The LIMIT reads @inicio and @numeroRegistos, which these parameters lack and
            // Paginacao adds, so both statements below need it.
            var parametros = BaseDados.Parametros(("tipos", Lista(docsfaturacao)), ("tipo", docFaturacao ?? ""), ("numero", nrDocFaturacao), ("cliente", cliente ?? ""), ("nif", nif ?? ""),
                ("dataInicial", Data(dataEmissaoInicial)), ("dataFinal", Data(dataEmissaoFinal)), ("giaf", docGiaf ?? ""));
            // The count wraps the whole statement, LIMIT included, as the derived table registos,
            // on a copy paged with Paginacao(null, null).
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<VendasOrsFaturadasModel>(con, sql, parametros.Paginacao(page, nRegistos));
        }

        /// <summary>
        /// (type, number) of the documents closed into the given one.
        /// </summary>
        public List<Tuple<string, int>> DevolveDocumentosPeloFecho(string tefechoTipo, int inFechoNumero)
        {
            // Results come sorted by type, then by number; Documento.Compra stays unset here, as
            // the query has no Compra column.
            return BaseDados.DevolveLista<Documento>(con, "SELECT teDocumento_Tipo AS Tipo, inDocumento_Numero AS Numero FROM tbVendas_Cabecalhos WHERE teFecho_Tipo = @t AND inFecho_Numero = @n " +
                "ORDER BY teDocumento_Tipo, inDocumento_Numero", BaseDados.Parametros(("t", tefechoTipo), ("n", inFechoNumero))).Select(d => Tuple.Create(d.Tipo, d.Numero)).ToList();
        }

        /// <summary>
        /// Row shape for queries that alias a single integer column as Valor.
        /// </summary>
        private class Numero
        {
            public int Valor { get; set; }
        }

        /// <summary>
        /// Row shape whose properties match the aliases Numero, Tipo and Compra used by the
        /// tuple-returning queries.
        /// </summary>
        private class Documento
        {
            public int Numero { get; set; }

            public string Tipo { get; set; }

            public string Compra { get; set; }
        }
    }
}
