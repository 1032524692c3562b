/*
 * Reads zone records through BaseDados: the caller names a SQL file, which is loaded and run with
 * a code and a description filter plus optional paging.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbZonas_Dal
    {
        private readonly string con;

        public tbZonas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// byCodigo 0 and an empty description filter nothing.
        /// </summary>
        public List<tbZonas_Model> DevolveRegistos(int byCodigo, string descricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            // A null description is sent as an empty string, so it acts like no description
            // filter.
            return BaseDados.DevolveLista<tbZonas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("byCodigo", byCodigo), ("descricao", descricao ?? "")).Paginacao(pagina, numeroRegistos));
        }
    }
}
