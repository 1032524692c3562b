/*
 * Wraps tbCCForPendentes_Dal: the filtered listing adds the path of tbCCForPendentes.sql, and
 * inserts and the highest-code lookup go straight to the Dal. The SQL folder is resolved from the
 * web app or, with no request, from the application base directory.
 */
using System;
using System.Collections.Generic;
using Dal.Zensazo;
using Model.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.Zensazo
{
    public class tbCCForPendentes_Logic
    {
        private Dal.Zensazo.tbCCForPendentes_Dal tbCCForPendentesDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current == null ? System.AppDomain.CurrentDomain.BaseDirectory + "Querys/Zensazo/" : System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public tbCCForPendentes_Logic()
        {
            tbCCForPendentesDal = new Dal.Zensazo.tbCCForPendentes_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbCCForPendentes_Logic(string con)
        {
            tbCCForPendentesDal = new Dal.Zensazo.tbCCForPendentes_Dal(con);
        }

        /// <summary>
        /// Unlike the client version, this takes no entity id. Only byTipo, the type list, the date
        /// range, idFilial and paging reach the Dal.
        /// </summary>
        public List<tbCCForPendentes_Model> DevolveRegistos(int byTipo, List<string> tiposDoc, DateTime? dataInicio, DateTime? dataFim, int idFilial, int? pagina, int? numeroRegistos)
        {
            string sIniFile = pastaFicheirosSql + "tbCCForPendentes.sql";
            return tbCCForPendentesDal.DevolveRegistos( byTipo, tiposDoc, dataInicio, dataFim, idFilial, pagina, numeroRegistos, sIniFile);
        }



        public bool AdicionaRegisto(tbCCForPendentes_Model modelo, out string saiMensagem)
        {
            return tbCCForPendentesDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public int GetMaxInCodigo()
        {
            return tbCCForPendentesDal.GetMaxInCodigo();
        }
    }
}
