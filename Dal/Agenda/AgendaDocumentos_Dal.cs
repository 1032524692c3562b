using System;
using System.Collections.Generic;
using System.Linq;
using Model.Agenda;

namespace Dal.Agenda
{
    public class AgendaDocumentos_Dal
    {
        private readonly string con;

        private class Estado
        {
            public string teDescricao { get; set; }
        }

        public AgendaDocumentos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Empty lists, zeros, empty texts and DateTime.MinValue filter nothing; the dates bound the entry date (both days
        /// included). With no page size every row comes back on one page.
        /// </summary>
        public List<AgendaDocumento_Model> DevolveDocumentos(List<int> estados, bool excluiFechados, List<string> documentos, DateTime dataInicio,
            DateTime dataFim, int docNum, string matricula, int pagina, int registosPPagina, int filial, out int totalPaginas, out int totalRegistos,
            string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            var parametros = BaseDados.Parametros(("estados", string.Join(",", estados ?? new List<int>())), ("excluiFechados", excluiFechados),
                ("documentos", string.Join(",", documentos ?? new List<string>())), ("dataInicio", dataInicio == DateTime.MinValue ? (object)null : dataInicio.Date),
                ("dataFim", dataFim == DateTime.MinValue ? (object)null : dataFim.Date.AddDays(1)), ("inDocumento_Numero", docNum),
                ("teMatricula", matricula ?? ""), ("byFilial", filial)).Paginacao(pagina, registosPPagina);
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") documentos", parametros));
            totalPaginas = registosPPagina > 0 ? (totalRegistos + registosPPagina - 1) / registosPPagina : (totalRegistos > 0 ? 1 : 0);
            return BaseDados.DevolveLista<AgendaDocumento_Model>(con, sql + " LIMIT @inicio, @numeroRegistos", parametros);
        }

        /// <summary>
        /// The descriptions of the given states (all of them for an empty list).
        /// </summary>
        public List<string> DevolveEstadosDocumentos(List<int> estados)
        {
            return BaseDados.DevolveLista<Estado>(con, "SELECT teDescricao FROM tbViaturas_Estados " +
                "WHERE (@estados = '' OR FIND_IN_SET(inCodigo, @estados) > 0) ORDER BY inCodigo",
                BaseDados.Parametros(("estados", string.Join(",", estados ?? new List<int>())))).Select(x => x.teDescricao).ToList();
        }

        public List<AgendaViatura_Model> DevolveViaturas(string matricula, string ficheiroSql)
        {
            return BaseDados.DevolveLista<AgendaViatura_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("teMatricula", matricula ?? "")));
        }

        /// <summary>
        /// Checks that the database answers.
        /// </summary>
        public void Teste()
        {
            BaseDados.Escalar(con, "SELECT 1");
        }

        /// <summary>
        /// False when no vehicle has that plate.
        /// </summary>
        public bool Viatura_AutorizaTransmissaoDados(bool autoriza, string matricula)
        {
            return BaseDados.Executa(con, "UPDATE tbViaturas SET loAutorizo_Transmissao_Dados = @autoriza WHERE teMatricula = @teMatricula",
                BaseDados.Parametros(("autoriza", autoriza), ("teMatricula", matricula))) > 0;
        }
    }
}
