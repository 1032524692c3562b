/*
 * Keeps the pairs of state and user group in tbWeb_DEstadosGruposUtilizadores, with a paged and
 * filtered read, an insert and a delete by Id. The read builds one SQL text and runs it twice:
 * once wrapped in COUNT(*) for the total, and once paged for the rows.
 */
using System;
using System.Collections.Generic;
using Model.Devolucoes;

namespace Dal.Devolucoes
{
    public class tbWeb_DEstadosGruposUtilizadores_Dal
    {
        private readonly string con;

        public tbWeb_DEstadosGruposUtilizadores_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// 0 filters nothing; totalRegistos counts every match, whatever the page.
        /// </summary>
        public List<tbWeb_DEstadosGruposUtilizadores_Model> DevolveRegistos(int id, int estado, int gruposUtilizador, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            string sql = "SELECT Id, Estado, GrupoUtilizador FROM tbWeb_DEstadosGruposUtilizadores WHERE (@id = 0 OR Id = @id) AND (@estado = 0 OR Estado = @estado) " +
                "AND (@grupoUtilizador = 0 OR GrupoUtilizador = @grupoUtilizador) ORDER BY Id LIMIT @inicio, @numeroRegistos";
            // The argument gruposUtilizador is bound as @grupoUtilizador, the name the SQL uses.
            var parametros = BaseDados.Parametros(("id", id), ("estado", estado), ("grupoUtilizador", gruposUtilizador));
            // Counted on a copy of the parameters with null paging, so parametros keeps its own
            // paging values for the page read below.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<tbWeb_DEstadosGruposUtilizadores_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// A state is given to a group once: a second time comes back false with the database's message.
        /// </summary>
        public bool NovoRegisto(tbWeb_DEstadosGruposUtilizadores_Model model, out string saiMensagem)
        {
            // Id is left out of the insert, so the table supplies it; only Estado and
            // GrupoUtilizador are read from the model.
            return BaseDados.Escreve(con, "INSERT INTO tbWeb_DEstadosGruposUtilizadores (Estado, GrupoUtilizador) VALUES (@Estado, @GrupoUtilizador)", BaseDados.Parametros(model), out saiMensagem);
        }

        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_DEstadosGruposUtilizadores WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Registo inexistente");
        }
    }
}
