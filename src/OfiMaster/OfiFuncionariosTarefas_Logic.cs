/*
 * Passes employee task queries and one task update through to OfiFuncionariosTarefas_Dal, adding
 * the path of the SQL file that each query reads. The DAL is created once in a constructor and
 * every method reuses it. It runs either on the connection string from the
 * "Global_ConnectionGestoc" setting or on one the caller supplies.
 */
using Dal.OfiMaster;
using Model.OfiMaster;
using System;
using System.Collections.Generic;
using System.Web;

namespace Logic.OfiMaster
{
    public class OfiFuncionariosTarefas_Logic
    {
        private OfiFuncionariosTarefas_Dal OfiFuncionariosTarefasDal;
        /// <summary>
        /// Set when the object is built, before either constructor body runs. With no HTTP request
        /// (HttpContext.Current null) it uses the application base directory; inside a request it
        /// maps ~/Querys/OfiMaster/ on the server. The trailing slash lets file names be appended
        /// directly.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current == null ? AppDomain.CurrentDomain.BaseDirectory + "Querys/OfiMaster/" : HttpContext.Current.Server.MapPath("~/Querys/OfiMaster/");
        string con = "";

        public OfiFuncionariosTarefas_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            OfiFuncionariosTarefasDal = new OfiFuncionariosTarefas_Dal(con);
        }

        /// <summary>
        /// Skips the configuration lookup, so the caller decides which database the DAL uses.
        /// </summary>
        public OfiFuncionariosTarefas_Logic(string con)
        {
            this.con = con;
            OfiFuncionariosTarefasDal = new OfiFuncionariosTarefas_Dal(con);
        }

        public List<OfiFuncionariosTarefas_Model> DevolveRegistos(List<string> documentos, int filial, int funcionario, DateTime dataInicio, DateTime dataFim)
        {
            string caminhoFicheiroQuery = pastaFicheirosSql + "OfiFuncionariosTarefas.sql";
            return OfiFuncionariosTarefasDal.DevolveRegistos(documentos, filial, funcionario, dataInicio, dataFim, caminhoFicheiroQuery);
        }

        public List<OfiFuncionariosTarefas_Model> TarefasEmAberto_DevolveRegistos(int funcionario)
        {
            string caminhoFicheiroQuery = pastaFicheirosSql + "OfiFuncionariosTarefasEmAberto.sql";
            return OfiFuncionariosTarefasDal.TarefasEmAberto_DevolveRegistos(funcionario, caminhoFicheiroQuery);
        }

        /// <summary>
        /// Takes no SQL file path, unlike the read methods; the result and the text in saiMensagem
        /// both come straight from the DAL.
        /// </summary>
        public bool AtualizaTarefa(int tarefa, out string saiMensagem)
        {
            return OfiFuncionariosTarefasDal.AtualizaTarefa(tarefa, out saiMensagem);
        }
    }
}
