/*
 * Queries and updates the parts table tbArtigos: a filtered, paged listing with two counts, plain
 * exports, single-article lookups, existence checks, and updates of price, location, activity or
 * the whole record. The listing builds one WHERE clause and reuses it, with one parameter
 * dictionary, for the total count, the distinct vehicle count and the page itself. Every update
 * here also sets loAlterado = 1.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Gestoc;
using Model.Sucata;
using Model.Zensazo;

namespace Dal.Sucata
{
    public class ArtigosDal
    {
        /// <summary>
        /// Column list for the paged listing, aliased to the model's property names; IFNULL turns a
        /// missing family or subfamily into 0.
        /// </summary>
        private const string Listagem = "SELECT a.inNumero AS Id, a.teReferencia AS Referencia, a.teReferencia_Segunda AS ReferenciaSegunda, a.teDesignacao AS Designacao, " +
            "IFNULL(a.inFamilia, 0) AS IdFamilia, IFNULL(a.inSubFamilia, 0) AS IdSubFamilia, a.moPreco_Venda AS Preco, a.nuStock_Real AS Stock, a.teLocalizacao AS Localizacao, " +
            "a.loInactivo AS Inativo FROM tbArtigos a ";
        private readonly string con;

        public ArtigosDal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0, null numbers and empty texts filter nothing; mostraInativos null or true keeps the inactive parts. idPublicado keeps the
        /// parts published there, idNaoPublicado those not published there; livre is looked for in reference, designation and location.
        /// nrViaturas counts the vehicles the listed parts came from.
        /// </summary>
        public List<ArtigosListagemModel> DevolveListagemArtigos(int id, string referencia, string referenciaSegunda, int? idFamilia, int? idSubFamilia, string marca,
            string modelo, int? pagina, int? nRecords, int? qtdMin, int? qtdMax, int? precoMin, int? precoMax, int? inLocalizacao, int? idPublicado, int? idNaoPublicado,
            bool? mostraInativos, string livre, out int totalRegistos, out int nrViaturas)
        {
            // Each condition is switched off by its empty value, so a null precoMin, for instance,
            // makes the first half of its OR true for every row. The reference fields match by
            // prefix: referencia 'AB' finds 'AB123' but not 'XAB'. A mostraInativos of false is
            // the only value that drops rows with loInactivo set.
            const string filtro = "WHERE (@id = 0 OR a.inNumero = @id) AND (@referencia = '' OR a.teReferencia LIKE CONCAT(@referencia, '%')) " +
                "AND (@referenciaSegunda = '' OR a.teReferencia_Segunda LIKE CONCAT(@referenciaSegunda, '%')) AND (@idFamilia IS NULL OR a.inFamilia = @idFamilia) " +
                "AND (@idSubFamilia IS NULL OR a.inSubFamilia = @idSubFamilia) AND (@marca = '' OR a.teMarca_Auto = @marca) AND (@modelo = '' OR a.teModelo_Auto = @modelo) " +
                "AND (@qtdMin IS NULL OR a.nuStock_Real >= @qtdMin) AND (@qtdMax IS NULL OR a.nuStock_Real <= @qtdMax) " +
                "AND (@precoMin IS NULL OR a.moPreco_Venda >= @precoMin) AND (@precoMax IS NULL OR a.moPreco_Venda <= @precoMax) " +
                "AND (@inLocalizacao IS NULL OR a.inLocalizacao = @inLocalizacao) AND (@mostraInativos IS NULL OR @mostraInativos = 1 OR a.loInactivo = 0) " +
                "AND (@idPublicado IS NULL OR EXISTS (SELECT 1 FROM tbWebS_PublicacoesArtigos p WHERE p.inArtigo = a.inNumero AND p.inPublicacao = @idPublicado)) " +
                "AND (@idNaoPublicado IS NULL OR NOT EXISTS (SELECT 1 FROM tbWebS_PublicacoesArtigos p WHERE p.inArtigo = a.inNumero AND p.inPublicacao = @idNaoPublicado)) " +
                "AND (@livre = '' OR CONCAT_WS(' ', a.teReferencia, a.teDesignacao, a.teLocalizacao) LIKE CONCAT('%', @livre, '%')) ";
            // Null texts become empty strings so that they hit the '' tests above, while nullable
            // numbers go in as they are so that they hit the IS NULL tests.
            var parametros = BaseDados.Parametros(("id", id), ("referencia", referencia ?? ""), ("referenciaSegunda", referenciaSegunda ?? ""), ("idFamilia", idFamilia),
                ("idSubFamilia", idSubFamilia), ("marca", marca ?? ""), ("modelo", modelo ?? ""), ("qtdMin", qtdMin), ("qtdMax", qtdMax), ("precoMin", precoMin),
                ("precoMax", precoMax), ("inLocalizacao", inLocalizacao), ("idPublicado", idPublicado), ("idNaoPublicado", idNaoPublicado),
                ("mostraInativos", mostraInativos), ("livre", livre ?? ""));
            // Counts every article that passes the filter, without paging.
            totalRegistos = System.Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbArtigos a " + filtro, parametros));
            // Joins each part to the vehicles it is recorded under in tbViaturas_Pecas and counts
            // distinct plates, so a plate with ten matching parts counts once and parts with no
            // vehicle row add nothing.
            nrViaturas = System.Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(DISTINCT v.teMatricula) FROM tbViaturas_Pecas v JOIN tbArtigos a ON a.inNumero = v.inArtigo " + filtro, parametros));
            // Newest article first. The two counts above run before Paginacao is called on the
            // same dictionary, and LIMIT takes @inicio and @numeroRegistos from the dictionary
            // that call returns.
            return BaseDados.DevolveLista<ArtigosListagemModel>(con, Listagem + filtro + "ORDER BY a.inNumero DESC LIMIT @inicio, @numeroRegistos",
                parametros.Paginacao(pagina, nRecords));
        }

        /// <summary>
        /// Returns all active articles, including those with zero stock, by id ascending and
        /// without paging.
        /// </summary>
        public List<ArtigosListagemExcelModel> DevolveListagemArtigosExcel()
        {
            return BaseDados.DevolveLista<ArtigosListagemExcelModel>(con, "SELECT inNumero AS Id, teReferencia AS Referencia, teDesignacao AS Designacao, " +
                "moPreco_Venda AS Preco, nuStock_Real AS Stock FROM tbArtigos WHERE loInactivo = 0 ORDER BY inNumero");
        }

        /// <summary>
        /// The active parts in stock, as the MilAnuncios listing takes them.
        /// </summary>
        public List<ArtigosMilAnunciosModel> DevolveListagemArtigosMilAnuncios()
        {
            // A stock of zero or less keeps an active article out.
            return BaseDados.DevolveLista<ArtigosMilAnunciosModel>(con, "SELECT inNumero AS Id, teReferencia AS Referencia, teDesignacao AS Designacao, " +
                "moPreco_Venda AS Preco, nuStock_Real AS Stock FROM tbArtigos WHERE loInactivo = 0 AND nuStock_Real > 0 ORDER BY inNumero");
        }

        public bool AtualizaRegisto(tbArtigos_Model artigo, ref string saiMensagem)
        {
            // Writes every listed column from the model, so a field left unset in artigo is
            // written as it stands. For inNumero 42 the message passed is 'Artigo inexistente:
            // 42'.
            bool resultado = BaseDados.Escreve(con, "UPDATE tbArtigos SET moPreco_Venda = @moPreco_Venda, teReferencia = @teReferencia, teReferencia_Segunda = @teReferencia_Segunda, " +
                "inFamilia = @inFamilia, inSubFamilia = @inSubFamilia, nuStock_Real = @nuStock_Real, teLocalizacao = @teLocalizacao, teReferencia_Primeira = @teReferencia_Primeira, " +
                "teAlteracao_Dados = @teAlteracao_Dados, inLocalizacao = @inLocalizacao, loStock = @loStock, byArtigo_Stock_Tipo = @byArtigo_Stock_Tipo, byIva = @byIva, " +
                "teUnidade = @teUnidade, teDesignacao = @teDesignacao, loInactivo = @loInactivo, meObservacoes = @meObservacoes, teReferencia_Quarta = @teReferencia_Quarta, " +
                "loAlterado = 1 WHERE inNumero = @inNumero", BaseDados.Parametros(artigo), out string mensagem, "Artigo inexistente: " + artigo.inNumero);
            // saiMensagem is replaced on every call with what Escreve reported, whatever the
            // caller passed in.
            saiMensagem = mensagem;
            return resultado;
        }

        /// <summary>
        /// Null when no article has the id.
        /// </summary>
        public ArtigosModel DevolveRegisto(int inArtigo)
        {
            // The LEFT JOIN to tbIva keeps an article whose VAT code has no row there, giving it
            // TaxaIva 0.
            return BaseDados.DevolveLista<ArtigosModel>(con, "SELECT a.inNumero AS Id, a.teReferencia_Primeira AS Referencia1, a.teDesignacao AS Descricao, " +
                "IFNULL(a.inFamilia, 0) AS IdFamilia, IFNULL(a.inSubFamilia, 0) AS IdSubFamilia, a.moPreco_Venda AS Preco, IFNULL(i.nuTaxa, 0) AS TaxaIva, " +
                "a.nuStock_Real AS Stock FROM tbArtigos a LEFT JOIN tbIva i ON i.byCodigo = a.byIva WHERE a.inNumero = @inArtigo",
                BaseDados.Parametros(("inArtigo", inArtigo))).FirstOrDefault();
        }

        public bool ExistePreco(int inArtigo)
        {
            // Returns false both when the article doesn't exist and when its price is zero or
            // negative.
            return System.Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbArtigos WHERE inNumero = @inArtigo AND moPreco_Venda > 0",
                BaseDados.Parametros(("inArtigo", inArtigo)))) > 0;
        }

        public bool ExisteReferencia(string referencia)
        {
            // Matches teReferencia exactly and counts inactive articles too.
            return System.Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbArtigos WHERE teReferencia = @referencia",
                BaseDados.Parametros(("referencia", referencia)))) > 0;
        }

        public bool ExisteStock(int id)
        {
            // Returns false for a missing article or for one with a stock of zero or less.
            return System.Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbArtigos WHERE inNumero = @id AND nuStock_Real > 0",
                BaseDados.Parametros(("id", id)))) > 0;
        }

        /// <summary>
        /// Deactivates the parts that came from the vehicle with this plate (their reference).
        /// </summary>
        public bool InativaArtigo(string teReferencia, out string saiMensagem)
        {
            // Every article with that exact reference is updated, not just one.
            return BaseDados.Escreve(con, "UPDATE tbArtigos SET loInactivo = 1, loAlterado = 1 WHERE teReferencia = @teReferencia",
                BaseDados.Parametros(("teReferencia", teReferencia)), out saiMensagem);
        }

        public bool AlteraPreco(int inArtigo, decimal preco, out string saiMensagem)
        {
            // Only the price and the changed flag are written.
            return BaseDados.Escreve(con, "UPDATE tbArtigos SET moPreco_Venda = @preco, loAlterado = 1 WHERE inNumero = @inArtigo",
                BaseDados.Parametros(("inArtigo", inArtigo), ("preco", preco)), out saiMensagem, "Artigo inexistente: " + inArtigo);
        }

        public bool AlteraLocalizaco(int inArtigo, string localizacao, int inLocalizacao, ref string saiMensagem)
        {
            // The free-text location and its code are written together in one update.
            bool resultado = BaseDados.Escreve(con, "UPDATE tbArtigos SET teLocalizacao = @localizacao, inLocalizacao = @inLocalizacao, loAlterado = 1 WHERE inNumero = @inArtigo",
                BaseDados.Parametros(("inArtigo", inArtigo), ("localizacao", localizacao), ("inLocalizacao", inLocalizacao)), out string mensagem, "Artigo inexistente: " + inArtigo);
            saiMensagem = mensagem;
            return resultado;
        }
    }
}
