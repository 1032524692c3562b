/*
 * Builds a data-layer object on a connection string, either read from the configuration record
 * "Global_ConnectionZensazo" or passed in by the caller. Listing calls are forwarded to it along
 * with the tbCentros_Custo.sql path.
 */
using System.Collections.Generic;
using System.Web;
using Model.Zensazo;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
namespace Logic.Zensazo
{
    /// <summary>
    /// Lists cost centres using the SQL template file under Querys/Zensazo.
    /// </summary>
    public class tbCentros_Custo_Logic
    {
        private tbCentros_Custo_Dal tbCentros_CustoDal;
        /// <summary>
        /// Resolved when the object is built, so a current HTTP request is required.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        private string con = "";
        public tbCentros_Custo_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbCentros_CustoDal = new tbCentros_Custo_Dal(con);
        }
        public tbCentros_Custo_Logic(string con)
        {
            this.con = con;
            tbCentros_CustoDal = new tbCentros_Custo_Dal(con);
        }
        public List<tbCentros_Custo_Model> DevolveRegistos()
        {
            string caminho = pastaFicheirosSql + "tbCentros_Custo.sql";
            return tbCentros_CustoDal.DevolveRegistos(caminho);
        }
    }
}
