using System;
using System.Collections.Generic;
using System.Linq;
using Model.Gestoc;

namespace Dal.Gestoc
{
    /// <summary>
    /// Articles published on the web channels. A publication's inProtocolo names its channel:
    /// 1 StandVirtual (the standard one, loStd), 2 CustoJusto (loCustoJusto), 3 eBay (loEbay).
    /// An article's stock is the stock of its catalogue applications.
    /// </summary>
    public class tbWebS_PublicacoesArtigos_Dal
    {
        private readonly string con;

        private const string Selecao = "SELECT inArtigo, inPublicacao, teCodigo, teUtilizador, dhData FROM tbWebS_PublicacoesArtigos ";

        private const string Stock = "(SELECT COALESCE(SUM(c.nuStock), 0) FROM tbWebS_CatalogosArtigos c WHERE c.inArtigo = {0})";

        public tbWebS_PublicacoesArtigos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The publications of every article in the list; an empty list finds none.
        /// </summary>
        public List<tbWebS_PublicacoesArtigos_Model> DevolveRegistos(List<int> inArtigos)
        {
            if (inArtigos == null || inArtigos.Count == 0) return new List<tbWebS_PublicacoesArtigos_Model>();
            var parametros = BaseDados.Parametros(inArtigos.Select((a, i) => ("a" + i, (object)a)).ToArray());
            return BaseDados.DevolveLista<tbWebS_PublicacoesArtigos_Model>(con,
                Selecao + "WHERE inArtigo IN (@" + string.Join(", @", parametros.Keys) + ") ORDER BY inArtigo, inPublicacao", parametros);
        }

        public List<tbWebS_PublicacoesArtigos_Model> DevolveRegisto(int inArtigo)
        {
            return BaseDados.DevolveLista<tbWebS_PublicacoesArtigos_Model>(con, Selecao + "WHERE inArtigo = @inArtigo ORDER BY inPublicacao",
                BaseDados.Parametros(("inArtigo", inArtigo)));
        }

        /// <summary>
        /// Null when the article is not on the publication.
        /// </summary>
        public tbWebS_PublicacoesArtigos_Model DevolveRegisto(int inArtigo, int inPublicacao)
        {
            return BaseDados.DevolveLista<tbWebS_PublicacoesArtigos_Model>(con, Selecao + "WHERE inArtigo = @inArtigo AND inPublicacao = @inPublicacao",
                BaseDados.Parametros(("inArtigo", inArtigo), ("inPublicacao", inPublicacao))).FirstOrDefault();
        }

        /// <summary>
        /// An article already on the publication is refused with the database's message.
        /// </summary>
        public bool AdiconarRegisto(tbWebS_PublicacoesArtigos_Model model, ref string saiMensagem)
        {
            bool resultado = BaseDados.Escreve(con, "INSERT INTO tbWebS_PublicacoesArtigos (inArtigo, inPublicacao, teCodigo, teUtilizador, dhData) " +
                "VALUES (@inArtigo, @inPublicacao, @teCodigo, @teUtilizador, @dhData)", BaseDados.Parametros(model), out string mensagem);
            saiMensagem = mensagem;
            return resultado;
        }

        public bool ApagaRegisto(tbWebS_PublicacoesArtigos_Model model, ref string saiMensagem)
        {
            bool resultado = BaseDados.Escreve(con, "DELETE FROM tbWebS_PublicacoesArtigos WHERE inArtigo = @inArtigo AND inPublicacao = @inPublicacao",
                BaseDados.Parametros(model), out string mensagem, "O artigo " + model.inArtigo + " não está na publicação " + model.inPublicacao + ".");
            saiMensagem = mensagem;
            return resultado;
        }

        /// <summary>
        /// (article, advert code) of the StandVirtual adverts whose article changed since it was published.
        /// </summary>
        public List<Tuple<int, string>> DevolveArtigosAlterarStd()
        {
            return BaseDados.DevolveLista<tbWebS_PublicacoesArtigos_Model>(con, "SELECT pa.inArtigo, pa.teCodigo FROM tbWebS_PublicacoesArtigos pa " +
                "JOIN tbWebS_Publicacoes p ON p.inCodigo = pa.inPublicacao AND p.inProtocolo = 1 JOIN tbArtigos a ON a.inNumero = pa.inArtigo " +
                "WHERE a.loAlterado = 1 ORDER BY pa.inArtigo").Select(p => Tuple.Create(p.inArtigo, p.teCodigo)).ToList();
        }

        /// <summary>
        /// Keeps the advert ids that StandVirtual lists now, in place of the previous listing.
        /// </summary>
        public bool InsereListagemStd(List<string> codigos, out string saiMensagem)
        {
            if (!BaseDados.Escreve(con, "DELETE FROM tbWebS_ListagemStd", null, out saiMensagem)) return false;
            foreach (var codigo in codigos)
                if (!BaseDados.Escreve(con, "INSERT INTO tbWebS_ListagemStd (teCodigo) VALUES (@teCodigo)", BaseDados.Parametros(("teCodigo", codigo)), out saiMensagem))
                    return false;
            return true;
        }

        public List<int> DevolveArtigoPublicarStd() { return Publicar(1, "loStd"); }

        public List<int> DevolveArtigoPublicarCustoJusto() { return Publicar(2, "loCustoJusto"); }

        public List<int> DevolveArtigoPublicarEbay() { return Publicar(3, "loEbay"); }

        public List<int> DevolveArtigosRemoverStd() { return Remover(1, "loStd"); }

        public List<int> DevolveArtigosRemoverCustoJusto() { return Remover(2, "loCustoJusto"); }

        public List<int> DevolveArtigosRemoverEbay() { return Remover(3, "loEbay"); }

        /// <summary>
        /// (article, publication) of every publication whose article has no stock left.
        /// </summary>
        public List<Tuple<int, int>> DevolveArtigoRemoverStock()
        {
            return BaseDados.DevolveLista<tbWebS_PublicacoesArtigos_Model>(con, "SELECT pa.inArtigo, pa.inPublicacao FROM tbWebS_PublicacoesArtigos pa " +
                "WHERE " + string.Format(Stock, "pa.inArtigo") + " <= 0 ORDER BY pa.inArtigo, pa.inPublicacao")
                .Select(p => Tuple.Create(p.inArtigo, p.inPublicacao)).ToList();
        }

        /// <summary>
        /// Articles whose subfamily definition allows the channel, with images and stock, not yet on
        /// any publication of the channel.
        /// </summary>
        private List<int> Publicar(int inProtocolo, string canal)
        {
            return Artigos("SELECT a.inNumero AS inArtigo FROM tbArtigos a " +
                "JOIN tbWebS_CatalogosDefinicoes d ON d.inFamilia = a.inFamilia AND d.inSubFamilia = a.inSubFamilia AND d." + canal + " = 1 " +
                "WHERE EXISTS (SELECT 1 FROM tbWebS_ArtigosImagens i WHERE i.inArtigo = a.inNumero) " +
                "AND " + string.Format(Stock, "a.inNumero") + " > 0 " +
                "AND NOT EXISTS (SELECT 1 FROM tbWebS_PublicacoesArtigos pa JOIN tbWebS_Publicacoes p ON p.inCodigo = pa.inPublicacao " +
                "WHERE pa.inArtigo = a.inNumero AND p.inProtocolo = @inProtocolo) ORDER BY a.inNumero", inProtocolo);
        }

        /// <summary>
        /// Articles on a publication of the channel whose subfamily definition no longer allows it.
        /// </summary>
        private List<int> Remover(int inProtocolo, string canal)
        {
            return Artigos("SELECT DISTINCT pa.inArtigo FROM tbWebS_PublicacoesArtigos pa " +
                "JOIN tbWebS_Publicacoes p ON p.inCodigo = pa.inPublicacao AND p.inProtocolo = @inProtocolo " +
                "LEFT JOIN tbArtigos a ON a.inNumero = pa.inArtigo " +
                "LEFT JOIN tbWebS_CatalogosDefinicoes d ON d.inFamilia = a.inFamilia AND d.inSubFamilia = a.inSubFamilia " +
                "WHERE COALESCE(d." + canal + ", 0) = 0 ORDER BY pa.inArtigo", inProtocolo);
        }

        private List<int> Artigos(string sql, int inProtocolo)
        {
            return BaseDados.DevolveLista<tbWebS_PublicacoesArtigos_Model>(con, sql, BaseDados.Parametros(("inProtocolo", inProtocolo))).Select(p => p.inArtigo).ToList();
        }
    }
}
