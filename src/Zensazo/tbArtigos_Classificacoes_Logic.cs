/*
 * Queries article classifications through a data-access object, with the connection taken from
 * configuration or from the caller. The filtered list runs a query file from the web app's query
 * folder; the autocomplete list takes no file.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbArtigos_Classificacoes_Logic
    {
        tbArtigos_Classificacoes_Dal tbArtigosClassificacoesDal;
        /// <summary>
        /// Like every field initializer, this runs before the chosen constructor, so both
        /// constructors need a current HTTP request.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public tbArtigos_Classificacoes_Logic()
        {
            tbArtigosClassificacoesDal =
                new tbArtigos_Classificacoes_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }
        public tbArtigos_Classificacoes_Logic(string con)
        {
            tbArtigosClassificacoesDal = new tbArtigos_Classificacoes_Dal(con);
        }
        public List<tbArtigos_Classificacoes_Model> DevolveRegistos(int id, string designacao, int? pagina, int? numeroRegistos)
        {
            string ficheiroSql = pastaFicheirosSql + "tbArtigos_Classificacoes.sql";
            // Page and page size are nullable and passed through as given.
            return tbArtigosClassificacoesDal.DevolveRegistos(id, designacao, pagina, numeroRegistos, ficheiroSql);
        }
        public List<tbArtigos_Classificacoes_ModelAutoComplete> DevolveRegistosAutoComplete()
        {
            return tbArtigosClassificacoesDal.DevolveRegistosAutoComplete();
        }
    }
}
