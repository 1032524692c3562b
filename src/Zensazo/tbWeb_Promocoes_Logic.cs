/*
 * Forwards promotion reads, inserts, updates and deletes to a data-access object created once per
 * instance with its connection string. Reads filter by record and a date range and are paged, with
 * the page count returned through totalPaginas.
 */
using Dal.Zensazo;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    public class tbWeb_Promocoes_Logic
    {
        private tbWeb_Promocoes_Dal tbPromcoesDal;
        /// <summary>
        /// Resolved at construction, so instances need an active HTTP request.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        string  con = "";
        public tbWeb_Promocoes_Logic()
        {
            // Reads the connection string from configuration under Global_ConnectionZensazo; the
            // second constructor skips this lookup for callers that already hold one.
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbPromcoesDal = new tbWeb_Promocoes_Dal(con);
        }

        public tbWeb_Promocoes_Logic(string con)
        {
            this.con = con;
            tbPromcoesDal = new tbWeb_Promocoes_Dal(con);
        }

        public List<tbWeb_Promocoes_Model> DevolveRegistos(int inRegisto, DateTime dataIni, DateTime dataFim, int? pagina, int? numeroRegistos, out int totalPaginas)
        {
            string sql = pastaFicheirosSql + "tbWeb_Promocoes.sql";

            return tbPromcoesDal.DevolveRegistos(inRegisto, dataIni, dataFim, pagina, numeroRegistos, out totalPaginas, sql);
        }

        public int AdicionaRegisto(tbWeb_Promocoes_Model modelo, out string saiMensagem)
        {
            return tbPromcoesDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool AtualizaRegisto(tbWeb_Promocoes_Model modelo, out string saiMensagem)
        {
            return tbPromcoesDal.AtualizaRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(int inCodigo, out string saiM)
        {
            return tbPromcoesDal.ApagaRegisto(inCodigo, out saiM);
        }
    }
}
