/*
 * Forwards employee task lookups, inserts, updates and deletes to a tbFuncionarios_Tarefas_Dal
 * created with each instance. Lookups carry the code, employee, document type and number, a start
 * and end date, a description and a group, followed by the tbFuncionarios_Tarefas.sql path.
 * Inserts return the DAL's int and the other writes a success flag, each with an out message.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbFuncionarios_Tarefas_Logic
    {
        /// <summary>
        /// A current HTTP request is needed at construction, or this initializer throws.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        readonly tbFuncionarios_Tarefas_Dal tbFuncionarios_TarefasDal = new tbFuncionarios_Tarefas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        /// <summary>
        /// Both dates are non-nullable, so a caller has to pass a start and an end value.
        /// </summary>
        public List<tbFuncionarios_Tarefas_Model> DevolveRegistos(int inCodigo, int inFuncionario, string teDocumento_Tipo, int inDocumento_Numero, DateTime dhData_Inicio, DateTime dhData_Fim, string teDescricao, int inGrupo)
        {
            string fich = pastaFicheirosSql + "tbFuncionarios_Tarefas.sql";
            return tbFuncionarios_TarefasDal.DevolveRegistos(inCodigo, inFuncionario, teDocumento_Tipo, inDocumento_Numero, dhData_Inicio, dhData_Fim, teDescricao, inGrupo, fich);
        }

        public int InsereRegisto(tbFuncionarios_Tarefas_Model modelo, out string saiMensagem)
        {
            return tbFuncionarios_TarefasDal.InsereRegisto(modelo, out saiMensagem);
        }

        public bool AlteraRegisto(tbFuncionarios_Tarefas_Model modelo, out string saiMensagem)
        {
            return tbFuncionarios_TarefasDal.AlteraRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            return tbFuncionarios_TarefasDal.ApagaRegisto(inCodigo, out saiMensagem);
        }
    }
}
