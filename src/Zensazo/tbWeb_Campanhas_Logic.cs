/*
 * Passes campaign reads and writes to a data-access object bound to one connection string, adding
 * only the SQL file location for reads; every result and message comes back from that object
 * unchanged.
 */
using Dal.Zensazo;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    public class tbWeb_Campanhas_Logic
    {
        private tbWeb_Campanhas_Dal tbWebCampanhasDal;
        /// <summary>
        /// Evaluated before either constructor body runs, so an instance can only be created while
        /// an HTTP request is active; outside one HttpContext.Current is null and construction
        /// throws.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        string  con = "";
        public tbWeb_Campanhas_Logic()
        {
            // Reads the connection string stored under the settings key Global_ConnectionZensazo
            // each time an instance is built.
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbWebCampanhasDal = new tbWeb_Campanhas_Dal(con);
        }

        public tbWeb_Campanhas_Logic(string con)
        {
            this.con = con;
            tbWebCampanhasDal = new tbWeb_Campanhas_Dal(con);
        }

        public List<tbWeb_Campanhas_Model> DevolveRegistos(int inRegisto, int inMarca, DateTime dataIni, DateTime dataFim, DateTime entreDatas, int? pagina, int? numeroRegistos, out int totalPaginas)
        {
            var sSQL = this.pastaFicheirosSql + "tbWeb_Campanhas.sql";

            return tbWebCampanhasDal.DevolveRegistos(inRegisto, inMarca, dataIni, dataFim, entreDatas, pagina, numeroRegistos, out totalPaginas, sSQL);
        }

        public int AdicionaRegisto(tbWeb_Campanhas_Model modelo, out string saiMensagem)
        {
            return tbWebCampanhasDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool AtualizaRegisto(tbWeb_Campanhas_Model modelo, out string saiMensagem)
        {
            return tbWebCampanhasDal.AtualizaRegisto(modelo, out saiMensagem);
        }
    }
}
