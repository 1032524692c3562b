/*
 * Returns the ordering of a list of product requests by running the ArtigosOrdenacao.sql query
 * through OrdenacaoArtigosDal.
 */
using System.Collections.Generic;
using Dal.Tecdoc;

namespace Logic.Tecdoc
{
    public class OrdenacaoArtigosLogic
    {
        private string con = "";
        /// <summary>
        /// Needs an active HTTP request when the object is built, because HttpContext.Current
        /// supplies the path mapping.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Tecdoc/");

        public OrdenacaoArtigosLogic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
        }

        public OrdenacaoArtigosLogic(string connection)
        {
            con = connection;
        }

        /// <summary>
        /// The DAL's result is passed back unchanged, with no filtering or enrichment.
        /// </summary>
        public List<Model.Tecdoc.OrdenacaoProdutosResponse> DevolveEquivalencias(List<Model.Tecdoc.OrdenacaoProdutosRequest> request)
        {
            OrdenacaoArtigosDal _ordenacaoArtigosDal = new OrdenacaoArtigosDal(con);
            var caminhoFicheiro = pastaFicheirosSql + "ArtigosOrdenacao.sql";
            var listaArtigos = _ordenacaoArtigosDal.DevolveOrdenacao(request, caminhoFicheiro);
            return listaArtigos;
        }
    }
}
