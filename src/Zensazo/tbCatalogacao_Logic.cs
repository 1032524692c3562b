/*
 * Forwards catalog-to-article queries to tbCatalogacao_Dal together with the path of
 * tbCatalogacao.sql. The folder is resolved through HttpContext.Current, so objects can only be
 * built during a web request.
 */
using System.Collections.Generic;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbCatalogacao_Logic
    {
        tbCatalogacao_Dal tbCatalogacaoDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public tbCatalogacao_Logic()
        {
            tbCatalogacaoDal = new Dal.Zensazo.tbCatalogacao_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }
        public tbCatalogacao_Logic(string con)
        {
            tbCatalogacaoDal = new Dal.Zensazo.tbCatalogacao_Dal(con);
        }

        /// <summary>
        /// Both ids are passed as given, so how a zero or unmatched id is handled depends on the
        /// Dal's query.
        /// </summary>
        public List<tbCatalogacao_Model> DevolveRegistos(int inCatalogo, int inArtigo)
        {
            //O código só pode ser referente a uma listagem ou consulta neste caso
            string sIniFile = pastaFicheirosSql + "tbCatalogacao.sql";
            return tbCatalogacaoDal.DevolveRegistos(inCatalogo, inArtigo, sIniFile);
        }
    }
}
