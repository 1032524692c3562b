/*
 * Lists sales channel records by designacao and id through tbCanal_Venda_Dal and
 * tbCanal_Venda.sql. Both the connection and the folder are resolved when the object is built,
 * which needs a web request.
 */
using System.Collections.Generic;
using Model.Zensazo;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.Zensazo
{
    public class tbCanal_Venda_Logic
    {
        Dal.Zensazo.tbCanal_Venda_Dal tbCanalVendaDal = new Dal.Zensazo.tbCanal_Venda_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public List<tbCanal_Venda_Model> DevolveRegistos(string designacao, int id)
        {
            string sIniFile = pastaFicheirosSql + "tbCanal_Venda.sql";
            return tbCanalVendaDal.DevolveRegistos(designacao, id, sIniFile);
        }
    }

}
