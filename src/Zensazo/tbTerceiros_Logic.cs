/*
 * Reads, adds and updates third-party records through the data layer, either over the configured
 * Zensazo connection or over one given by the caller. Reads pass name, tax-number and paging
 * filters together with the path of tbTerceiros.sql.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    public class tbTerceiros_Logic
    {
        private tbTerceiros_Dal tbTerceirosDal;
        /// <summary>
        /// Mapped from the current web request when the instance is created, so construction needs
        /// HttpContext.Current.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        private string con = "";
        public tbTerceiros_Logic()
        {
            // The connection string comes from the configuration key Global_ConnectionZensazo.
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbTerceirosDal = new tbTerceiros_Dal(con);
        }

        /// <summary>
        /// Uses the given connection string instead of configuration.
        /// </summary>
        public tbTerceiros_Logic(string con)
        {
            this.con = con;
            tbTerceirosDal = new tbTerceiros_Dal(con);
        }

        /// <summary>
        /// pagina and numeroRegistos are nullable and passed to the data layer as they are,
        /// together with the other filters.
        /// </summary>
        public List<tbTerceiros_Model> DevolveRegistos(int id, string teNome, string teContribuinte, int? pagina, int? numeroRegistos)
        {

            string ficheiroSql = pastaFicheirosSql + "tbTerceiros.sql";

            return tbTerceirosDal.DevolveRegistos(id, teNome, teContribuinte, pagina, numeroRegistos, ficheiroSql);
        }

        public int AdicionaRegisto(tbTerceiros_Model modelo, out string saiMensagem)
        {
            return tbTerceirosDal.AdicionaRegisto(modelo, out saiMensagem);
        }


        public bool AtualizaRegisto(tbTerceiros_Model modelo, out string saiMensagem)
        {
            return tbTerceirosDal.AtualizaRegisto(modelo, out saiMensagem);
        }
    }
}
