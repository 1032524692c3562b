/*
 * Reads and writes articles. The long search passes every argument through Filtros to build named
 * parameters for a SQL file, then runs that file twice: once unpaged to count the matches and once
 * for the requested page. The direct reads share the Artigo select, which adds the brand
 * description and the VAT rate. Each insert and update sets loAlterado to 1, and
 * DevolveArtigosAlterados reads back the articles carrying that flag.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbArtigos_Dal
    {
        /// <summary>
        /// The writable columns, separated by exactly ", ". NovoRegisto builds its value list by
        /// replacing that separator, and Atualiza splits the text on commas, so a name added here
        /// goes into both the insert and the full update.
        /// </summary>
        private const string Colunas = "teReferencia, teDesignacao, teCodigo, inFamilia, inSubFamilia, inMarca, moPreco_Custo, moPreco_Venda, moPreco_Revenda, " +
            "moPreco_Primeiro, moPreco_Segundo, moPreco_Terceiro, loStock, loInactivo, loServico_Interno, loServico_Externo, loGenerico, loSuspenso, loDestaque, " +
            "loCozinha, byArtigo_Stock_Tipo, byIva, teUnidade, teReferencia_Segunda, teCatalogo_Referencia1, teCatalogo_Referencia2, teCatalogo_Referencia3, " +
            "teCatalogo_Referencia4, teCatalogo_Referencia5, teCodigo_Barras, teMarca_Auto, teModelo_Auto, teVidro_Tipo, teReferencia_Tecdoc, teReferencia_Primeira, " +
            "teReferencia_Quarta, teAlteracao_Dados, meObservacoes, loEcoValor, loNumero_Serie, moPreco_Custo_Medio, nuPeso, nuStock_Real, nuRequisicoes";
        /// <summary>
        /// LEFT JOINs keep articles that have no brand or VAT row, which then get a null
        /// description and rate. inGrupo is also returned as inArtigo_Grupo, the name the updates
        /// write from. The trailing space lets a WHERE follow directly.
        /// </summary>
        private const string Artigo = "SELECT a.*, a.inGrupo AS inArtigo_Grupo, m.teDescricao AS teMarca_Descricao, i.nuTaxa AS nmTaxaIva FROM tbArtigos a LEFT JOIN tbMarcas m ON m.inCodigo = a.inMarca " +
            "LEFT JOIN tbIva i ON i.byCodigo = a.byIva ";
        private readonly string con;

        public tbArtigos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Null flags, ids 0 or null and empty texts filter nothing. The reference matches from its start, anywhere when
        /// referenciaContida, whole only when referenciaUnica; tipoStock 1 keeps the articles with stock, 2 those without.
        /// campoOrdenacao teDesignacao or inNumero sorts by that column, anything else by reference.
        /// </summary>
        public List<tbArtigos_Model> DevolveRegistos(int idArtigo, string referencia, bool? inativo, bool? servicoInterno, bool? servicoExterno, int? idFamilia,
            int? idSubFamilia, int? idMarca, string idMarcaAuto, string idModeloAuto, string idTipoVidro, int? pagina, int? numeroRegistos, bool? generico, bool? suspenso,
            string campoOrdenacao, bool? destaque, bool? referenciaContida, int? tipoStock, string designacao, bool ordenacaoAscedente, bool? referenciaUnica,
            string referencia2, string teMarca, string catalogoReferencia1, string catalogoReferencia2, string catalogoReferencia3, string catalogoReferencia4,
            string catalogoReferencia5, string ficheiroSql, string teCodigoBarras, bool? loCozinha, out int totalPaginas)
        {
            // Runs the same search with ordenacaoIgualReferencia null, which Filtros sends as
            // false.
            return DevolveRegistosV2(idArtigo, referencia, inativo, servicoInterno, servicoExterno, idFamilia, idSubFamilia, idMarca, idMarcaAuto, idModeloAuto, idTipoVidro,
                pagina, numeroRegistos, generico, suspenso, campoOrdenacao, destaque, referenciaContida, tipoStock, designacao, ordenacaoAscedente, referenciaUnica,
                referencia2, teMarca, catalogoReferencia1, catalogoReferencia2, catalogoReferencia3, catalogoReferencia4, catalogoReferencia5, ficheiroSql, teCodigoBarras,
                loCozinha, out totalPaginas, null);
        }

        /// <summary>
        /// As DevolveRegistos; with ordenacaoIgualReferencia the articles whose reference is the one searched come first.
        /// </summary>
        public List<tbArtigos_Model> DevolveRegistosV2(int idArtigo, string referencia, bool? inativo, bool? servicoInterno, bool? servicoExterno, int? idFamilia,
            int? idSubFamilia, int? idMarca, string idMarcaAuto, string idModeloAuto, string idTipoVidro, int? pagina, int? numeroRegistos, bool? generico, bool? suspenso,
            string campoOrdenacao, bool? destaque, bool? referenciaContida, int? tipoStock, string designacao, bool ordenacaoAscedente, bool? referenciaUnica,
            string referencia2, string teMarca, string catalogoReferencia1, string catalogoReferencia2, string catalogoReferencia3, string catalogoReferencia4,
            string catalogoReferencia5, string ficheiroSql, string teCodigoBarras, bool? loCozinha, out int totalPaginas, bool? ordenacaoIgualReferencia)
        {
            var parametros = Filtros(idArtigo, referencia, inativo, servicoInterno, servicoExterno, idFamilia, idSubFamilia, idMarca, idMarcaAuto, idModeloAuto, idTipoVidro,
                generico, suspenso, campoOrdenacao, destaque, referenciaContida, tipoStock, designacao, ordenacaoAscedente, referenciaUnica, referencia2, teMarca,
                catalogoReferencia1, catalogoReferencia2, catalogoReferencia3, catalogoReferencia4, catalogoReferencia5, teCodigoBarras, loCozinha, ordenacaoIgualReferencia);
            // The SQL file is read once and reused for both the count and the page.
            string sql = BaseDados.LeSql(ficheiroSql);
            // The count runs on a copy because Paginacao writes into the dictionary it is called
            // on, as the next lines rely on. The copy keeps the unpaged settings out of
            // parametros, and the total is the length of the full unpaged list.
            int total = BaseDados.DevolveLista<tbArtigos_Model>(con, sql, new Dictionary<string, object>(parametros).Paginacao(null, null)).Count;
            parametros.Paginacao(pagina, numeroRegistos);
            // After Paginacao, the page size sits under "numeroRegistos" as an int, and
            // int.MaxValue is handled as a single unlimited page.
            int tamanho = (int)parametros["numeroRegistos"];
            // Page counts round up: 45 matches at 20 a page give (45 + 19) / 20 = 3. With a size
            // of int.MaxValue that sum would overflow, so the result is one page, or zero pages
            // when nothing matches.
            totalPaginas = tamanho == int.MaxValue ? (total > 0 ? 1 : 0) : (total + tamanho - 1) / tamanho;
            return BaseDados.DevolveLista<tbArtigos_Model>(con, sql, parametros);
        }

        /// <summary>
        /// The articles with these numbers; an empty list gives none.
        /// </summary>
        public List<tbArtigos_Model> DevolveRegistos(List<int> idArtigo, string ficheiroSql)
        {
            // A null or empty list returns an empty list without querying.
            if (idArtigo == null || !idArtigo.Any())
                return new List<tbArtigos_Model>();
            // Every filter is set to neutral and the order is inNumero ascending, so only the ids
            // list narrows the result.
            var parametros = Filtros(0, "", null, null, null, null, null, null, "", "", "", null, null, "inNumero", null, null, null, "", true, null, "", "", "", "", "", "", "", "", null, null);
            // Filtros leaves "ids" empty; here it becomes a comma list, so 3, 7 and 12 give
            // "3,7,12".
            parametros["ids"] = string.Join(",", idArtigo);
            // No paging is applied, so every listed article comes back in one list.
            return BaseDados.DevolveLista<tbArtigos_Model>(con, BaseDados.LeSql(ficheiroSql), parametros.Paginacao(null, null));
        }

        /// <summary>
        /// The article if it is a generic one, or null.
        /// </summary>
        public tbArtigos_Model DevolveArtigoGenerico(int inNumero, string ficheiroSql)
        {
            // The number together with generico true narrows the search to that generic article,
            // and a page of one row from page one returns at most one.
            var parametros = Filtros(inNumero, "", null, null, null, null, null, null, "", "", "", true, null, "", null, null, null, "", true, null, "", "", "", "", "", "", "", "", null, null);
            return BaseDados.DevolveLista<tbArtigos_Model>(con, BaseDados.LeSql(ficheiroSql), parametros.Paginacao(1, 1)).FirstOrDefault();
        }

        public tbArtigoStock_Model DevolveStokcArtigo(int inNumero)
        {
            // Only the stock columns are read, into the smaller stock model; the result is null
            // for an unknown number.
            return BaseDados.DevolveLista<tbArtigoStock_Model>(con, "SELECT inNumero, loStock, nuStock_Real, nuRequisicoes FROM tbArtigos WHERE inNumero = @inNumero",
                BaseDados.Parametros(("inNumero", inNumero))).FirstOrDefault();
        }

        public bool AlteraStockArtigo(tbArtigoStock_Model model, out string saiMensagem)
        {
            // Writes only real stock and requisitions, and flags the article as changed so
            // DevolveArtigosAlterados picks it up.
            return BaseDados.Escreve(con, "UPDATE tbArtigos SET nuStock_Real = @nuStock_Real, nuRequisicoes = @nuRequisicoes, loAlterado = 1 WHERE inNumero = @inNumero",
                BaseDados.Parametros(model), out saiMensagem, "Artigo inexistente: " + model.inNumero);
        }

        /// <summary>
        /// Active articles whose reference is the one given, or starts with it when pesquisaParcial.
        /// </summary>
        public List<tbArtigosSimplificado_Model> DevolveArtigosReferencia(string referencia, bool? pesquisaParcial)
        {
            // With @parcial false the LIKE branch is off and only an exact reference matches.
            // Sorting by number after reference gives equal references a fixed order.
            return BaseDados.DevolveLista<tbArtigosSimplificado_Model>(con, Artigo + "WHERE a.loInactivo = 0 AND (a.teReferencia = @referencia OR " +
                "(@parcial AND a.teReferencia LIKE CONCAT(@referencia, '%'))) ORDER BY a.teReferencia, a.inNumero",
                BaseDados.Parametros(("referencia", referencia ?? ""), ("parcial", pesquisaParcial.GetValueOrDefault())));
        }

        public List<tbArtigos_Model> DevolveArtigosAlterados()
        {
            return BaseDados.DevolveLista<tbArtigos_Model>(con, Artigo + "WHERE a.loAlterado = 1 ORDER BY a.inNumero");
        }

        /// <summary>
        /// The articles that have a catalogue (tecdoc) reference.
        /// </summary>
        public List<tbArtigos_Model> DevolveArtigosTecdoc()
        {
            // COALESCE makes a null reference and an empty one both count as missing.
            return BaseDados.DevolveLista<tbArtigos_Model>(con, Artigo + "WHERE COALESCE(a.teReferencia_Tecdoc, '') <> '' ORDER BY a.inNumero");
        }

        /// <summary>
        /// idMarca is the catalogue's brand id, matched through tbMarcas.inTecdoc as Querys/Tecdoc/ArtigosEquivalencias.sql does.
        /// </summary>
        public List<tbArtigos_Model> DevolveArtigoTecdoc(string refTecdoc, int idMarca)
        {
            // The brand filter is on the joined tbMarcas row, so an article without a brand gets a
            // null there and never matches.
            return BaseDados.DevolveLista<tbArtigos_Model>(con, Artigo + "WHERE a.teReferencia_Tecdoc = @refTecdoc AND m.inTecdoc = @idMarca ORDER BY a.inNumero",
                BaseDados.Parametros(("refTecdoc", refTecdoc ?? ""), ("idMarca", idMarca)));
        }

        public tbArtigos_Model DevolveRegisto_Tecdoc(int idMarca, string refereciaC2)
        {
            // The arguments are passed in the reverse order of DevolveArtigoTecdoc's. The result
            // is the first match by article number, or null.
            return DevolveArtigoTecdoc(refereciaC2, idMarca).FirstOrDefault();
        }

        /// <summary>
        /// Active articles whose reference or designation holds the text; existeStock keeps those with stock in the branch's
        /// warehouse (filial 0: any warehouse).
        /// </summary>
        public List<tbArtigos_Model> DevolveRegistos_AutoComplete(string pesquisa, bool? existeStock, int filial)
        {
            // A null existeStock counts as false, which skips the stock check. Branch 0 accepts
            // stock in any warehouse, and at most 20 rows come back, ordered by reference.
            return BaseDados.DevolveLista<tbArtigos_Model>(con, Artigo + "WHERE a.loInactivo = 0 AND (a.teReferencia LIKE CONCAT('%', @pesquisa, '%') OR " +
                "a.teDesignacao LIKE CONCAT('%', @pesquisa, '%')) AND (NOT @existeStock OR EXISTS (SELECT 1 FROM tbStocks s WHERE s.inArtigo = a.inNumero " +
                "AND (@filial = 0 OR s.byArmazem = @filial) AND s.nuStock > 0)) ORDER BY a.teReferencia LIMIT 20",
                BaseDados.Parametros(("pesquisa", pesquisa), ("existeStock", existeStock.GetValueOrDefault()), ("filial", filial)));
        }

        public tbArtigos_Model DevolveRegistoInNumero(int inNumero)
        {
            return BaseDados.DevolveLista<tbArtigos_Model>(con, Artigo + "WHERE a.inNumero = @inNumero", BaseDados.Parametros(("inNumero", inNumero))).FirstOrDefault();
        }

        /// <summary>
        /// The new article's number, or 0 with the reason in saiMensagem.
        /// </summary>
        public int NovoRegisto(tbArtigos_Model modelo, out string saiMensagem)
        {
            // The leading "@" covers the first name, and Replace puts "@" after every separator,
            // so "teReferencia, teDesignacao" becomes "@teReferencia, @teDesignacao". Group,
            // location and the changed flag follow.
            BaseDados.EscreveNovo(con, "INSERT INTO tbArtigos (" + Colunas + ", inGrupo, inLocalizacao, teLocalizacao, loAlterado) VALUES (@" + Colunas.Replace(", ", ", @") +
                ", @inArtigo_Grupo, @inLocalizacao, @teLocalizacao, 1)",
                BaseDados.Parametros(modelo), out int numero, out saiMensagem);
            return numero;
        }

        public bool AtualizaRegisto(tbArtigos_Model modelo, out string saiMensagem)
        {
            // The group is written from inArtigo_Grupo, the alias Artigo reads it under. The
            // ready-made "=" entry keeps Atualiza from building @inGrupo.
            return Atualiza(modelo, Colunas + ", inGrupo = @inArtigo_Grupo", out saiMensagem);
        }

        /// <summary>
        /// Writes what the point of sale edits: designation, sale prices and the kitchen flag.
        /// </summary>
        public bool AtualizaRegisto_Pos(tbArtigos_Model modelo, out string saiMensagem)
        {
            // Only these four columns are written; the rest of the row keeps its values.
            return Atualiza(modelo, "teDesignacao, moPreco_Venda, moPreco_Revenda, loCozinha", out saiMensagem);
        }

        public bool AtivaArtigos(List<int> ids, out string saiMensagem)
        {
            // The ids travel as one comma string for FIND_IN_SET; a null list becomes an empty
            // string, which matches no article.
            return BaseDados.Escreve(con, "UPDATE tbArtigos SET loInactivo = 0, loAlterado = 1 WHERE FIND_IN_SET(inNumero, @ids)",
                BaseDados.Parametros(("ids", string.Join(",", ids ?? new List<int>()))), out saiMensagem, "Nenhum artigo a ativar.");
        }

        public bool ApagaArtigo(int inNumero, out string saiMensagem)
        {
            // Removes the row outright; unlike the writes above, it sets no changed flag.
            return BaseDados.Escreve(con, "DELETE FROM tbArtigos WHERE inNumero = @inNumero", BaseDados.Parametros(("inNumero", inNumero)), out saiMensagem,
                "Artigo inexistente: " + inNumero);
        }

        private bool Atualiza(tbArtigos_Model modelo, string colunas, out string saiMensagem)
        {
            // Each plain name becomes "name = @name", and an entry that already holds "=" is kept
            // as given. For example, "teDesignacao, inGrupo = @inArtigo_Grupo" gives "teDesignacao
            // = @teDesignacao, inGrupo = @inArtigo_Grupo".
            var atribuicoes = string.Join(", ", colunas.Split(',').Select(c => c.Trim()).Select(c => c.Contains("=") ? c : c + " = @" + c));
            // loAlterado = 1 is added to every update built here, and the row is chosen by
            // inNumero.
            return BaseDados.Escreve(con, "UPDATE tbArtigos SET " + atribuicoes + ", loAlterado = 1 WHERE inNumero = @inNumero", BaseDados.Parametros(modelo), out saiMensagem,
                "Artigo inexistente: " + modelo.inNumero);
        }

        private static Dictionary<string, object> Filtros(int idArtigo, string referencia, bool? inativo, bool? servicoInterno, bool? servicoExterno, int? idFamilia,
            int? idSubFamilia, int? idMarca, string idMarcaAuto, string idModeloAuto, string idTipoVidro, bool? generico, bool? suspenso, string campoOrdenacao,
            bool? destaque, bool? referenciaContida, int? tipoStock, string designacao, bool ordenacaoAscedente, bool? referenciaUnica, string referencia2, string teMarca,
            string catalogoReferencia1, string catalogoReferencia2, string catalogoReferencia3, string catalogoReferencia4, string catalogoReferencia5,
            string teCodigoBarras, bool? loCozinha, bool? ordenacaoIgualReferencia)
        {
            // Every search argument becomes a parameter, so each SQL file can bind the full set.
            // Nullable flags and ids stay null and null texts become "". referenciaContida,
            // referenciaUnica and ordenacaoIgualReferencia become false when null. The sort
            // direction goes under the key "ordenacaoAscendente".
            return BaseDados.Parametros(("idArtigo", idArtigo), ("ids", ""), ("referencia", referencia ?? ""), ("inativo", inativo), ("servicoInterno", servicoInterno),
                ("servicoExterno", servicoExterno), ("idFamilia", idFamilia), ("idSubFamilia", idSubFamilia), ("idMarca", idMarca), ("idMarcaAuto", idMarcaAuto ?? ""),
                ("idModeloAuto", idModeloAuto ?? ""), ("idTipoVidro", idTipoVidro ?? ""), ("generico", generico), ("suspenso", suspenso), ("campoOrdenacao", campoOrdenacao ?? ""),
                ("destaque", destaque), ("referenciaContida", referenciaContida.GetValueOrDefault()), ("tipoStock", tipoStock), ("designacao", designacao ?? ""),
                ("ordenacaoAscendente", ordenacaoAscedente), ("referenciaUnica", referenciaUnica.GetValueOrDefault()), ("referencia2", referencia2 ?? ""), ("teMarca", teMarca ?? ""),
                ("catalogoReferencia1", catalogoReferencia1 ?? ""), ("catalogoReferencia2", catalogoReferencia2 ?? ""), ("catalogoReferencia3", catalogoReferencia3 ?? ""),
                ("catalogoReferencia4", catalogoReferencia4 ?? ""), ("catalogoReferencia5", catalogoReferencia5 ?? ""), ("teCodigoBarras", teCodigoBarras ?? ""),
                ("loCozinha", loCozinha), ("ordenacaoIgualReferencia", ordenacaoIgualReferencia.GetValueOrDefault()));
        }
    }
}
