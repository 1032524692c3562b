/*
 * Manages predefined tasks through a paged listing that also counts every match, and through fixed
 * insert, update and delete statements. The listing reads the SQL file once and uses that text for
 * both the count and the page.
 */
using System;
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbTarefas_Predefinidas_Dal
    {
        private readonly string con;

        public tbTarefas_Predefinidas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// A null or 0 code and an empty description filter nothing; totalRegistos counts every match, whatever the page.
        /// </summary>
        public List<tbTarefas_Predefinidas_Model> DevolveRegistos(int? inCodigo, string teDescricao, string ficheiroSql, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            var parametros = BaseDados.Parametros(("inCodigo", inCodigo), ("teDescricao", teDescricao ?? ""));
            // The file's query becomes a derived table named registos, since a subquery in FROM
            // must be named; the count is given a copy of parametros, so the paging set for it
            // stays out of the page query below.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<tbTarefas_Predefinidas_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        public bool AdicionaRegisto(tbTarefas_Predefinidas_Model modelo, out int saiId, out string saiMensagem)
        {
            // The insert binds teDescricao and nuTempo only; the new key comes back in saiId and
            // the bool reports whether the write succeeded.
            return BaseDados.EscreveNovo(con, "INSERT INTO tbTarefas_Predefinidas (teDescricao, nuTempo) VALUES (@teDescricao, @nuTempo)", BaseDados.Parametros(modelo),
                out saiId, out saiMensagem);
        }

        public bool EditaRegisto(tbTarefas_Predefinidas_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbTarefas_Predefinidas SET teDescricao = @teDescricao, nuTempo = @nuTempo WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(modelo), out saiMensagem, "Tarefa inexistente: " + modelo.inCodigo);
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbTarefas_Predefinidas WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "Tarefa inexistente: " + inCodigo);
        }
    }
}
