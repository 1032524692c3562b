/*
 * Links states to incident types in tbWeb_DEstadosIncidencia, joining each row to tbWeb_DEstados
 * for the state's description. Seleccao holds the shared SELECT and LEFT JOIN, and both reads
 * append their own clauses to it. One read is filtered and paged with a COUNT(*) total; the other
 * is narrowed through tbWeb_DEstadosGruposUtilizadores to the states a user group is allowed.
 * Insert, update and delete by Id complete the class.
 */
using System;
using System.Collections.Generic;
using Model.Devolucoes;

namespace Dal.Devolucoes
{
    public class tbWeb_DEstadosIncidencia_Dal
    {
        private readonly string con;

        /// <summary>
        /// Ends with a space so a WHERE or JOIN can be appended directly. The LEFT JOIN keeps a
        /// link whose state row is missing, with a null DescricaoEstado.
        /// </summary>
        private const string Seleccao = "SELECT ei.Id, ei.Estado, ei.TipoIncidencia, e.Descricao AS DescricaoEstado FROM tbWeb_DEstadosIncidencia ei " +
            "LEFT JOIN tbWeb_DEstados e ON e.Id = ei.Estado ";

        public tbWeb_DEstadosIncidencia_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The states of an incident type (incidencia); 0 filters nothing. totalRegistos counts every match, whatever the page.
        /// </summary>
        public List<tbWeb_DEstadosIncidencia_Model> DevolveRegistos(int id, int estado, int incidencia, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            // Sorted by incident type first, so a page keeps each type's states together in Id
            // order.
            string sql = Seleccao + "WHERE (@id = 0 OR ei.Id = @id) AND (@estado = 0 OR ei.Estado = @estado) AND (@incidencia = 0 OR ei.TipoIncidencia = @incidencia) " +
                "ORDER BY ei.TipoIncidencia, ei.Id LIMIT @inicio, @numeroRegistos";
            var parametros = BaseDados.Parametros(("id", id), ("estado", estado), ("incidencia", incidencia));
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<tbWeb_DEstadosIncidencia_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The states of an incident type that the user group may use.
        /// </summary>
        public List<tbWeb_DEstadosIncidencia_Model> DevolveRegistos_GrupoUtilizador(int tipoIncidencia, int grupoUtilizador)
        {
            // The inner JOIN keeps only states that have a row for this group. Here 0 is not a
            // wildcard: group 0 or type 0 matches only rows holding 0. There is no paging and no
            // total.
            return BaseDados.DevolveLista<tbWeb_DEstadosIncidencia_Model>(con, Seleccao +
                "JOIN tbWeb_DEstadosGruposUtilizadores g ON g.Estado = ei.Estado AND g.GrupoUtilizador = @grupoUtilizador " +
                "WHERE ei.TipoIncidencia = @tipoIncidencia ORDER BY ei.Id",
                BaseDados.Parametros(("tipoIncidencia", tipoIncidencia), ("grupoUtilizador", grupoUtilizador)));
        }

        public bool NovoRegisto(tbWeb_DEstadosIncidencia_Model estado, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbWeb_DEstadosIncidencia (Estado, TipoIncidencia) VALUES (@Estado, @TipoIncidencia)", BaseDados.Parametros(estado), out saiMensagem);
        }

        public bool AlteraRegisto(tbWeb_DEstadosIncidencia_Model estado, out string saiMensagem)
        {
            // Both Estado and TipoIncidencia are rewritten, so the model must carry the current
            // value of whichever one does not change.
            return BaseDados.Escreve(con, "UPDATE tbWeb_DEstadosIncidencia SET Estado = @Estado, TipoIncidencia = @TipoIncidencia WHERE Id = @Id",
                BaseDados.Parametros(estado), out saiMensagem, "Registo inexistente");
        }

        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_DEstadosIncidencia WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Registo inexistente");
        }
    }
}
