/*
 * Reads sales analysis queries from SQL files and runs them on the connection given at
 * construction, mapping rows to the sales, group, cost and subfamily models. The two group queries
 * share one parameter set built by FiltrosGrupo. The paged variant first counts the file's rows by
 * wrapping its query in a COUNT(*) subquery, then fetches one page with the same filters.
 */
using System;
using System.Collections.Generic;
using Model.PortalGestao;

namespace Dal.PortalGestao
{
    public class AnaliseVendasDal
    {
        private readonly string con;

        public AnaliseVendasDal(string con)
        {
            this.con = con;
        }

        public List<AnaliseVendasModel> GetAnaliseVendas(DateTime dataDe, DateTime dataAte, List<string> docs, int idFilial, string ficheiroSql)
        {
            return BaseDados.DevolveLista<AnaliseVendasModel>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("dataDe", dataDe), ("dataAte", dataAte),
                ("tiposDocumento", string.Join(",", docs ?? new List<string>())), ("byFilial", idFilial)));
        }

        /// <summary>
        /// Shared by both group queries so they bind the same names. Null lists become an empty
        /// string, e.g. ["FT", "NC"] gives "FT,NC", and a null group becomes an empty string.
        /// </summary>
        private static Dictionary<string, object> FiltrosGrupo(DateTime dataDe, DateTime dataAte, List<string> docs, int idFilial, int idCliente, string grupo)
        {
            return BaseDados.Parametros(("dataDe", dataDe), ("dataAte", dataAte), ("tiposDocumento", string.Join(",", docs ?? new List<string>())),
                ("byFilial", idFilial), ("inCliente", idCliente), ("teGrupo", grupo ?? ""));
        }

        public List<AnaliseVendasGrupoModel> GetAnaliseVendasGrupo(DateTime dataDe, DateTime dataAte, List<string> docs, int idFilial, int idCliente, string ficheiroSql)
        {
            // Passes an empty group and null page values through Paginacao, unlike the paged
            // variant below.
            return BaseDados.DevolveLista<AnaliseVendasGrupoModel>(con, BaseDados.LeSql(ficheiroSql), FiltrosGrupo(dataDe, dataAte, docs, idFilial, idCliente, "").Paginacao(null, null));
        }

        /// <summary>
        /// totalRegistos counts every group row of the filter, before paging.
        /// </summary>
        public List<AnaliseVendasGrupoModel> GetAnaliseVendasGrupoPorGrupo(DateTime dataDe, DateTime dataAte, List<string> docs, int idFilial, string grupo, string ficheiroSql, int pagina, int numeroRegistos, out int totalRegistos)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            var parametros = FiltrosGrupo(dataDe, dataAte, docs, idFilial, 0, grupo);
            // The count runs on a copy given null page values, so parametros takes nothing from it
            // and gets the requested page only for the list query that follows.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<AnaliseVendasGrupoModel>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        public List<AnaliseVendasCustoModel> GetAnaliseVendasCustos(DateTime dataDe, DateTime dataAte, string ficheiroSql)
        {
            return BaseDados.DevolveLista<AnaliseVendasCustoModel>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("dataDe", dataDe), ("dataAte", dataAte)));
        }

        public List<AnaliseVendasSubFamiliasModel> GetAnaliseVendasSubFamiliasCustos(DateTime dataDe, DateTime dataAte, string ficheiroSql)
        {
            return BaseDados.DevolveLista<AnaliseVendasSubFamiliasModel>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("dataDe", dataDe), ("dataAte", dataAte)));
        }
    }
}
