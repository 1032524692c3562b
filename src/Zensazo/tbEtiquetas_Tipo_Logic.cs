/*
 * Lists label types through tbEtiquetas_Tipo_Dal, passing the id and description filters, optional
 * paging values and the path of tbEtiquetas_Tipo.sql.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
   public class tbEtiquetas_Tipo_Logic
    {
        tbEtiquetas_Tipo_Dal tbEtiquetasTipo_Dal;
        /// <summary>
        /// Mapped from the current request even when the connection string is supplied, so every
        /// instance needs HttpContext.Current.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");
        public tbEtiquetas_Tipo_Logic()
        {
            tbEtiquetasTipo_Dal = new tbEtiquetas_Tipo_Dal(new Configuracoes_Logic().
                DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }
     
        public tbEtiquetas_Tipo_Logic(string con)
        {
            tbEtiquetasTipo_Dal = new tbEtiquetas_Tipo_Dal(con);
        }
        /// <summary>
        /// The nullable pagina and numeroRegistos are forwarded as given, and the DAL decides what
        /// null means.
        /// </summary>
        public List<tbEtiquetas_Tipo_Model> DevolveRegistos(int id, string descricao, int? pagina, int? numeroRegistos)
        {
            var pesquisa = this.pastaFicheirosSql + @"tbEtiquetas_Tipo.sql";

            return tbEtiquetasTipo_Dal.DevolveRegistos(id, descricao, pagina, numeroRegistos, pesquisa);
        }

    }
}
