/*
 * Wraps tbCCForHistorico_Dal: listings add the path of tbCCForHistorico.sql, while inserts and the
 * highest-code lookup call the Dal directly. The SQL folder falls back to the application base
 * directory when no web request is active.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System;
using System.Collections.Generic;

namespace Logic.Zensazo
{
    public class tbCCForHistorico_Logic
    {
        private Dal.Zensazo.tbCCForHistorico_Dal tbCCForHistoricoDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current == null ? System.AppDomain.CurrentDomain.BaseDirectory + "Querys/Zensazo/" : System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public tbCCForHistorico_Logic()
        {
            tbCCForHistoricoDal = new Dal.Zensazo.tbCCForHistorico_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbCCForHistorico_Logic(string con)
        {
            tbCCForHistoricoDal = new Dal.Zensazo.tbCCForHistorico_Dal(con);
        }

        /// <summary>
        /// The SQL file path is sent to the Dal before idDocTbFiles, unlike in the parameter list
        /// here. The text the Dal reports back through saiQuery is handed to the caller unchanged.
        /// </summary>
        public List<tbCCForHistorico_Model> DevolveRegistos(int inCliente, List<string> tiposDoc, DateTime? dataInicio, DateTime? dataFim, int idFilial, int? pagina, int? numeroRegistos, string idDocTbFiles, out string saiQuery)
        {
            string sIniFile = pastaFicheirosSql + "tbCCForHistorico.sql";
            return tbCCForHistoricoDal.DevolveRegistos(inCliente, tiposDoc, dataInicio, dataFim, idFilial, pagina, numeroRegistos, sIniFile, idDocTbFiles, out saiQuery);
            
        }

        /// <summary>
        /// Unlike the client-side classes, this has one insert path with no configuration switch.
        /// </summary>
        public bool AdicionaRegisto(tbCCForHistorico_Model modelo, out string saiMensagem)
        {
            return tbCCForHistoricoDal.AdicionaRegisto(modelo, out saiMensagem);
        }
        public int GetMaxInCodigo()
        {
            return tbCCForHistoricoDal.GetMaxInCodigo();
        }
    }
}
