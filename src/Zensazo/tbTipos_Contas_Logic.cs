/*
 * Lists account types by id and description, with optional paging, through the data layer and
 * tbTipos_Contas.sql. The connection comes from configuration or from the caller.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    public class tbTipos_Contas_Logic
    {
        private tbTipos_Contas_Dal tbTiposContasDal;

        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        /// <summary>
        /// Reads the connection string from the configuration key Global_ConnectionZensazo.
        /// </summary>
        public tbTipos_Contas_Logic()
        {
            tbTiposContasDal = new tbTipos_Contas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        /// <summary>
        /// Uses the caller's connection string; the SQL folder is still mapped from the current web
        /// request.
        /// </summary>
        public tbTipos_Contas_Logic(string con)
        {
            tbTiposContasDal = new tbTipos_Contas_Dal(con);
        }

        public List<tbTipos_Contas_Model> DevolveRegistos(int id, string descricao, int? pagina, int? numeroRegistos)
        {

            // Paging values stay nullable and go to the data layer unchanged.
            var ficheiroSql = pastaFicheirosSql + "tbTipos_Contas.sql";

            return tbTiposContasDal.DevolveRegistos(id, descricao, pagina, numeroRegistos, ficheiroSql);
        }
    }
}
