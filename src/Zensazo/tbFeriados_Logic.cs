/*
 * Reads and maintains holidays through tbFeriados_Dal. The three queries take their SQL file from
 * the request-mapped folder. Add, change and delete pass the model or code straight to the DAL and
 * return its message in saiM.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    /// <summary>
    /// Logic layer for holidays.
    /// </summary>
    public class tbFeriados_Logic
    {
        /// <summary>
        /// Built for each instance from the Global_ConnectionZensazo setting. There is no
        /// constructor that takes a connection string, and the folder field needs a current HTTP
        /// request.
        /// </summary>
        readonly tbFeriados_Dal tbFeriadosDal = new tbFeriados_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);

        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");

        public List<tbFeriados_Model> DevolveRegistos(int inCodigo, DateTime dhData_Feriado, string teDescricao)
        {
            var pesquisa = pastaFicheirosSql + @"tbFeriados.sql";
            return tbFeriadosDal.DevolveRegistos(inCodigo, dhData_Feriado, teDescricao, pesquisa);
        }

        /// <summary>
        /// Uses the same tbFeriados.sql file as DevolveRegistos, with both range dates passed to
        /// the DAL.
        /// </summary>
        public List<tbFeriados_Model> DevolveRegistosIntervaloDatas(DateTime dataInicio, DateTime dataFim)
        {
            var pesquisa = pastaFicheirosSql + @"tbFeriados.sql";
            return tbFeriadosDal.DevolveRegistosIntervaloDatas(dataInicio, dataFim, pesquisa);
        }

        public tbFeriados_Model DevolveRegistoUnico(DateTime dhData_Feriado)
        {
            // The single-date lookup reads a separate file, tbFeriadoUnico.sql.
            var pesquisa = pastaFicheirosSql + @"tbFeriadoUnico.sql";
            return tbFeriadosDal.DevolveRegistoUnico(dhData_Feriado, pesquisa);
        }

        public int AdicionaRegisto(tbFeriados_Model model, out string saiM)
        {
            return tbFeriadosDal.AdicionaRegisto(model, out saiM);
        }

        public bool AlteraRegisto(tbFeriados_Model model, out string saiM)
        {
            return tbFeriadosDal.AlteraRegisto(model, out saiM);
        }

        public bool ApagaRegisto(int inCodigo, out string saiM)
        {
            return tbFeriadosDal.ApagaRegisto(inCodigo, out saiM);
        }
    }
}
