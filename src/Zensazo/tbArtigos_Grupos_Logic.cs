/*
 * Lists article groups filtered by id and designation, with optional paging, by passing a query
 * file path and the filters to a data-access object; the connection comes from configuration or
 * from the caller.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbArtigos_Grupos_Logic
    {
        tbArtigos_Grupos_Dal tbArtigosGruposDal;
        /// <summary>
        /// Resolved per instance before the constructor runs, so it needs a current HTTP request.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        public tbArtigos_Grupos_Logic()
        {
            tbArtigosGruposDal = new tbArtigos_Grupos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }
        public tbArtigos_Grupos_Logic(string con)
        {
            tbArtigosGruposDal = new tbArtigos_Grupos_Dal(con);
        }
        public List<tbArtigos_Grupos_Model> DevolveRegistos(int id, string designacao, int? pagina, int? numeroRegistos)
        {
            string ficheiroSql = pastaFicheirosSql + "tbArtigos_Grupos.sql";
            return tbArtigosGruposDal.DevolveRegistos(id, designacao, pagina, numeroRegistos, ficheiroSql);
        }
    }
}
