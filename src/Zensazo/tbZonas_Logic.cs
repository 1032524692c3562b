/*
 * Reads zone records through a data-access object, passing the paging values and the SQL file
 * path; it keeps no connection string of its own, only the object built from it.
 */
using Dal.Zensazo;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    public class tbZonas_Logic
    {
        private tbZonas_Dal tbZonasDal;
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        //Constructor
        public tbZonas_Logic()
        {
            // The configured connection string is handed straight to the data-access object and is
            // not stored.
            tbZonasDal = new tbZonas_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbZonas_Logic(string con)
        {
            tbZonasDal = new tbZonas_Dal(con);
        }

        public List<tbZonas_Model> DevolveRegistos(int byCodigo, string descricao, int? pagina, int? numeroRegistos)
        {
            string sql = pastaFicheirosSql + "tbZonas.sql";

            return tbZonasDal.DevolveRegistos(byCodigo, descricao, pagina, numeroRegistos, sql);
        }
    }
}
