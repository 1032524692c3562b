/*
 * Passes filters and paging values for agenda time records to AgendaTempos_Dal, along with the
 * path of AgendaTempos_DevolveRegistos.sql. Both list methods use that same SQL file. The
 * connection string and query folder are resolved when the instance is built, so a live
 * HttpContext is needed.
 */
using Model.Agenda;
using System;
using System.Collections.Generic;
using Dal.Agenda;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using System.Web;

namespace Logic.Agenda
{
    public class AgendaTempos_Logic
    {
        #region Declaracoes

        private readonly AgendaTempos_Dal agendaTemposDal = new AgendaTempos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        /// <summary>
        /// HttpContext.Current is null outside a web request, so constructing this class there
        /// throws.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Agenda/");

        #endregion

        #region Devolve

        public List<Agenda_Tempos_Model> DevolveRegistos(int byFilial, DateTime dhInicio, DateTime dhFim, string pesquisa, int inFuncionario,
            int inDocumento_Numero, string teDocumento_Tipo, int pagina, int registosPPagina)
        {
           

            string pasta = pastaFicheirosSql + "AgendaTempos_DevolveRegistos.sql";

            return agendaTemposDal.DevolveRegistos(byFilial, dhInicio, dhFim, pesquisa, inFuncionario, inDocumento_Numero,
                teDocumento_Tipo, pagina, registosPPagina, pasta);
        }

        /// <summary>
        /// Differs from DevolveRegistos in two ways: the document number is a string, and the call
        /// goes to the DAL's DevolveRegistosOcupacoes.
        /// </summary>
        public List<Agenda_Tempos_Model> DevolveRegistosOcupacaoes(int byFilial, DateTime dhInicio, DateTime dhFim, string pesquisa, int inFuncionario,
            string inDocumento_Numero, string teDocumento_Tipo, int pagina, int registosPPagina)
        {
            string pasta = pastaFicheirosSql + "AgendaTempos_DevolveRegistos.sql";

            return agendaTemposDal.DevolveRegistosOcupacoes(byFilial, dhInicio, dhFim, pesquisa, inFuncionario, inDocumento_Numero,
                teDocumento_Tipo, pagina, registosPPagina, pasta);
        }

        #endregion       
    }
}
