/*
 * Keeps the allowed transitions in tbWeb_DEstadosIncidenciaFlow. Each row holds a from-state
 * (Estado), an incident type, a target state (Flow) and a user group. The read filters on any mix
 * of these, counts all matches with a COUNT(*) around the same SQL, and then returns one page.
 * Insert and delete by Id are the only writes, so a transition is changed by deleting one row and
 * adding another.
 */
using System;
using System.Collections.Generic;
using Model.Devolucoes;

namespace Dal.Devolucoes
{
    public class tbWeb_DEstadosIncidenciaFlow_Dal
    {
        private readonly string con;

        public tbWeb_DEstadosIncidenciaFlow_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The states (flow) that a user group may move an incident type (incidencia) to from a state; 0 filters nothing.
        /// totalRegistos counts every match, whatever the page.
        /// </summary>
        public List<tbWeb_DEstadosIncidenciaFlow_Model> DevolveRegistos(int id, int estado, int incidencia, int flow, int grupoUtilizador, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            string sql = "SELECT Id, Estado, TipoIncidencia, Flow, GrupoUtilizador FROM tbWeb_DEstadosIncidenciaFlow " +
                "WHERE (@id = 0 OR Id = @id) AND (@estado = 0 OR Estado = @estado) AND (@incidencia = 0 OR TipoIncidencia = @incidencia) " +
                "AND (@flow = 0 OR Flow = @flow) AND (@grupoUtilizador = 0 OR GrupoUtilizador = @grupoUtilizador) ORDER BY Id LIMIT @inicio, @numeroRegistos";
            // Each int is bound under the name its placeholder uses; for example, incidencia feeds
            // @incidencia, which is compared with TipoIncidencia.
            var parametros = BaseDados.Parametros(("id", id), ("estado", estado), ("incidencia", incidencia), ("flow", flow), ("grupoUtilizador", grupoUtilizador));
            // Same COUNT(*) wrapping as the page query, run on a copy of the parameters with null
            // paging, which leaves parametros for the page.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<tbWeb_DEstadosIncidenciaFlow_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        public bool NovoRegisto(tbWeb_DEstadosIncidenciaFlow_Model estado, out string saiMensagem)
        {
            // Id is not inserted; the other four columns come from the model's properties of the
            // same names.
            return BaseDados.Escreve(con, "INSERT INTO tbWeb_DEstadosIncidenciaFlow (Estado, TipoIncidencia, Flow, GrupoUtilizador) VALUES (@Estado, @TipoIncidencia, @Flow, @GrupoUtilizador)",
                BaseDados.Parametros(estado), out saiMensagem);
        }

        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_DEstadosIncidenciaFlow WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Registo inexistente");
        }
    }
}
