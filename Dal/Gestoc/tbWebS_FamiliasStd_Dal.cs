using System;
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbWebS_FamiliasStd_Dal
    {
        private readonly string con;

        public tbWebS_FamiliasStd_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 and empty texts filter nothing; the description matches in part. totalPaginas counts
        /// the pages of numeroRegistos rows (one page when no size is given).
        /// </summary>
        public List<tbWebS_FamiliasStd_Model> DevolveRegistos(int inCodigo, string teDescricao, string teCodigo, string teUtilizador, int? pagina, int? numeroRegistos, out int totalPaginas, string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            var parametros = BaseDados.Parametros(("inCodigo", inCodigo), ("teDescricao", teDescricao ?? ""), ("teCodigo", teCodigo ?? ""), ("teUtilizador", teUtilizador ?? ""));
            int total = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            totalPaginas = numeroRegistos.GetValueOrDefault() > 0 ? (total + numeroRegistos.Value - 1) / numeroRegistos.Value : Math.Min(total, 1);
            return BaseDados.DevolveLista<tbWebS_FamiliasStd_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }
    }
}
