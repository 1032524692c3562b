/*
 * Lists company records read by an SQL file, filtered by code and first designation and paged
 * through Paginacao.
 */
using System.Collections.Generic;
using Model.GestocSistema;

namespace Dal.GestocSistema
{
    public class tbEmpresas_Dal
    {
        private readonly string con;

        public tbEmpresas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 and an empty name filter nothing.
        /// </summary>
        public List<tbEmpresas_Model> DevolveRegistos(int byCodigo, string teDesignacao_Primeira, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            // A null designation is bound as an empty text, so it behaves like the empty filter.
            return BaseDados.DevolveLista<tbEmpresas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("byCodigo", byCodigo), ("teDesignacao_Primeira", teDesignacao_Primeira ?? "")).Paginacao(pagina, numeroRegistos));
        }
    }
}
