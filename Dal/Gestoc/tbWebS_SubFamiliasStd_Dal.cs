/*
 * Runs the filter query from the SQL file twice with the same parameters: once wrapped in COUNT(*)
 * to count the pages, then for the requested page of standard subfamilies.
 */
using System;
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbWebS_SubFamiliasStd_Dal
    {
        private readonly string con;

        public tbWebS_SubFamiliasStd_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Codes 0 and empty texts filter nothing; the description matches in part. totalPaginas counts
        /// the pages of numeroRegistos rows (one page when no size is given).
        /// </summary>
        public List<tbWebS_SubFamiliasStd_Model> DevolveRegistos(int inCodigo, int inFamiliaStd, string teDescricao, string teCodigo, string teUtilizador, int? pagina, int? numeroRegistos, out int totalPaginas, string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            var parametros = BaseDados.Parametros(("inCodigo", inCodigo), ("inFamiliaStd", inFamiliaStd), ("teDescricao", teDescricao ?? ""), ("teCodigo", teCodigo ?? ""),
                ("teUtilizador", teUtilizador ?? ""));
            // Counts every row the filters match, using a copy of the parameters with no page or
            // size given.
            int total = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            // Rounds up: 45 rows at 20 a page give (45 + 19) / 20 = 3 pages. With no size, 0 rows
            // give 0 pages and any other count gives 1.
            totalPaginas = numeroRegistos.GetValueOrDefault() > 0 ? (total + numeroRegistos.Value - 1) / numeroRegistos.Value : Math.Min(total, 1);
            return BaseDados.DevolveLista<tbWebS_SubFamiliasStd_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }
    }
}
