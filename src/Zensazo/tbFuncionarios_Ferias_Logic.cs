/*
 * Passes holiday records between callers and a tbFuncionarios_Ferias_Dal created with each
 * instance. Both read methods take the same filters and use the same tbFuncionarios_Ferias.sql
 * path; they differ only in which DAL method they call. Insertion returns an int from the DAL,
 * while updates and deletes return a success flag. Every write reports its message through the out
 * parameter.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbFuncionarios_Ferias_Logic
    {
        /// <summary>
        /// This is built in a field initializer from HttpContext.Current, so an instance can only
        /// be created while an HTTP request is being handled.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        Dal.Gestoc.tbFuncionarios_Ferias_Dal tbFuncionarios_FeriasDal = new Dal.Gestoc.tbFuncionarios_Ferias_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        /// <summary>
        /// Nullable filters are handed on as null, and totalRegistos is whatever count the DAL
        /// sets.
        /// </summary>
        public List<tbFuncionarios_Ferias_Model> DevolveRegistos(int inCodigo, int? inFuncionario, DateTime dataIni, DateTime dataFim, int? pagina, int? numeroRegistos, bool? loAprovado, bool? loRejeitado, out int totalRegistos)
        {
            string FicheiroSql = pastaFicheirosSql + "tbFuncionarios_Ferias.sql";
            return tbFuncionarios_FeriasDal.DevolveRegistos(inCodigo, inFuncionario, dataIni, dataFim, pagina, numeroRegistos, loAprovado, loRejeitado, out totalRegistos, FicheiroSql);
        }

        public List<tbFuncionarios_Ferias_Model> DevolveRegistosExisteFerias(int inCodigo, int? inFuncionario, DateTime dataIni, DateTime dataFim, int? pagina, int? numeroRegistos, bool? loAprovado, bool? loRejeitado, out int totalRegistos)
        {
            string FicheiroSql = pastaFicheirosSql + "tbFuncionarios_Ferias.sql";
            return tbFuncionarios_FeriasDal.DevolveRegistosExisteFerias(inCodigo, inFuncionario, dataIni, dataFim, pagina, numeroRegistos, loAprovado, loRejeitado, out totalRegistos, FicheiroSql);
        }

        public int InsereRegisto(tbFuncionarios_Ferias_Model model, out string saiMensagem)
        {
            return tbFuncionarios_FeriasDal.InsereRegisto(model, out saiMensagem);
        }

        public bool AlteraRegisto(tbFuncionarios_Ferias_Model model, out string saiMensagem)
        {
            return tbFuncionarios_FeriasDal.AlteraRegisto(model, out saiMensagem);
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            return tbFuncionarios_FeriasDal.ApagaRegisto(inCodigo, out saiMensagem);
        }
        /// <summary>
        /// Unlike ApagaRegisto, this delete passes the employee code along with the record code.
        /// </summary>
        public bool ApagaRegistoFuncionario(int inCodigo, int inFuncionario, out string saiMensagem)
        {
            return tbFuncionarios_FeriasDal.ApagaRegistoFuncionario(inCodigo, inFuncionario,out saiMensagem);
        }
    }
}
