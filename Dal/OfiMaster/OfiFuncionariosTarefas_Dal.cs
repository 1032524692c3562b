/*
 * Reads employee tasks through SQL files, either within a period or the open ones for one
 * employee. It closes a task with a direct update on tbFuncionarios_Tarefas.
 */
using System;
using System.Collections.Generic;
using Model.OfiMaster;

namespace Dal.OfiMaster
{
    public class OfiFuncionariosTarefas_Dal
    {
        private readonly string con;

        public OfiFuncionariosTarefas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Tasks that overlap the period; no document types, branch 0 or employee 0 filter nothing.
        /// </summary>
        public List<OfiFuncionariosTarefas_Model> DevolveRegistos(List<string> documentos, int filial, int funcionario, DateTime dataInicio, DateTime dataFim, string ficheiroSql)
        {
            // Document types go as one comma-separated text; a null list is sent as an empty text.
            return BaseDados.DevolveLista<OfiFuncionariosTarefas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("documentos", string.Join(",", documentos ?? new List<string>())), ("filial", filial), ("funcionario", funcionario),
                    ("dataInicio", dataInicio), ("dataFim", dataFim)));
        }

        /// <summary>
        /// Only the employee filter is bound; which tasks count as open is decided by the SQL file.
        /// </summary>
        public List<OfiFuncionariosTarefas_Model> TarefasEmAberto_DevolveRegistos(int funcionario, string ficheiroSql)
        {
            return BaseDados.DevolveLista<OfiFuncionariosTarefas_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("funcionario", funcionario)));
        }

        /// <summary>
        /// Closes an open task.
        /// </summary>
        public bool AtualizaTarefa(int tarefa, out string saiMensagem)
        {
            // The loConcluida = 0 condition means a task already closed is not updated again. That
            // case, like an unknown id, is reported with the given message.
            return BaseDados.Escreve(con, "UPDATE tbFuncionarios_Tarefas SET loConcluida = 1 WHERE inCodigo = @tarefa AND loConcluida = 0",
                BaseDados.Parametros(("tarefa", tarefa)), out saiMensagem, "A tarefa não existe ou já está concluída.");
        }
    }
}
