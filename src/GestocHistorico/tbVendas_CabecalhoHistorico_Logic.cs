/*
 * Writes sales header records to the history data layer. The connection string is either read from
 * the Global_ConnectionGestoc configuration record or passed in by the caller.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Dal.GestocHistorico;
using Logic.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Model.GestocHistorico;

namespace Logic.GestocHistorico
{
    public class tbVendas_CabecalhoHistorico_Logic
    {
        private tbVendas_CabecalhoHistorico_Dal tbVendasCabecalhosHistoricoDal;
        /// <summary>
        /// Outside an HTTP request HttpContext.Current is null, so the folder falls back to the
        /// process working directory, which lets the class be built in non-web code.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current == null ? System.IO.Directory.GetCurrentDirectory() : System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");
        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();
        private string con = "";
        public tbVendas_CabecalhoHistorico_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;

            tbVendasCabecalhosHistoricoDal = new tbVendas_CabecalhoHistorico_Dal(con);
        }

        public tbVendas_CabecalhoHistorico_Logic(string con)
        {
            this.con = con;
            tbVendasCabecalhosHistoricoDal = new tbVendas_CabecalhoHistorico_Dal(con);
        }

        /// <summary>
        /// Returns the data layer's integer result and message exactly as they come back.
        /// </summary>
        public int AdicionaRegisto(tbVendas_CabecalhoHistorico_Model modelo, out string saiMensagem, List<Tuple<int, decimal>> meiosPagamento)
        {
            return tbVendasCabecalhosHistoricoDal.AdicionaRegisto(modelo, out saiMensagem);
        }
    }
}
