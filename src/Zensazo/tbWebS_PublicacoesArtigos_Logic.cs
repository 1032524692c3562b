/*
 * Exposes publication queries for articles: the records for one article or for many, and lists of
 * article ids that the Dal selects for publishing or for removal. There is one method per channel,
 * named by its suffix. Every method is a direct call to the Dal, which the constructor creates
 * from the configured Global_ConnectionGestoc string or from one supplied by the caller.
 */
using Model.Gestoc;
using System;
using System.Collections.Generic;

namespace Logic.Zensazo
{
    public class tbWebS_PublicacoesArtigos_Logic
    {
        private Dal.Gestoc.tbWebS_PublicacoesArtigos_Dal tbWebSPublicacoesDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");
        private string con = "";
        public tbWebS_PublicacoesArtigos_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbWebSPublicacoesDal = new Dal.Gestoc.tbWebS_PublicacoesArtigos_Dal(con);
        }

        public tbWebS_PublicacoesArtigos_Logic(string con)
        {
            this.con = con;
            tbWebSPublicacoesDal = new Dal.Gestoc.tbWebS_PublicacoesArtigos_Dal(con);
        }

        /// <summary>
        /// The list overload fetches records for many article ids in one Dal call. The int overload
        /// below uses the Dal's single-article query but still returns a list.
        /// </summary>
        public List<tbWebS_PublicacoesArtigos_Model> DevolveRestigos(List<int> idArtigo)
        {
            return tbWebSPublicacoesDal.DevolveRegistos(idArtigo);
        }

        public List<tbWebS_PublicacoesArtigos_Model> DevolveRestigos(int idArtigo)
        {
            return tbWebSPublicacoesDal.DevolveRegisto(idArtigo);
        }

        public List<int> DevolveArtigoPublicarStd()
        {
            return tbWebSPublicacoesDal.DevolveArtigoPublicarStd();
        }

        public List<int> DevolveArtigoPublicarCustoJusto()
        {
            return tbWebSPublicacoesDal.DevolveArtigoPublicarCustoJusto();
        }

        public List<int> DevolveArtigoPublicarEbay()
        {
            return tbWebSPublicacoesDal.DevolveArtigoPublicarEbay();
        }

        public List<int> DevolveArtigosRemoverStd()
        {
            return tbWebSPublicacoesDal.DevolveArtigosRemoverStd();
        }

        public List<int> DevolveArtigosRemoverCustoJusto()
        {
            return tbWebSPublicacoesDal.DevolveArtigosRemoverCustoJusto();
        }

        public List<int> DevolveArtigosRemoverEbay()
        {
            return tbWebSPublicacoesDal.DevolveArtigosRemoverEbay();
        }

        /// <summary>
        /// Unlike the other id lists, this method returns pairs of ints, passed on exactly as the
        /// Dal builds them.
        /// </summary>
        public List<Tuple<int, int>> DevolveArtigoRemoverStock()
        {
            return tbWebSPublicacoesDal.DevolveArtigoRemoverStock();          
        }
    }
}
