/*
 * Reads tbIva rows through a SQL file filtered by nuTaxa and teDescricao; Paginacao adds the
 * paging values to the same parameter set, so the query serves one page at a time.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbIva_Dal
    {
        private readonly string con;

        public tbIva_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// A null rate and an empty description filter nothing.
        /// </summary>
        public List<tbIva_Model> DevolveRegistos(decimal? nuTaxa, string teDescricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbIva_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("nuTaxa", nuTaxa), ("teDescricao", teDescricao ?? "")).Paginacao(pagina, numeroRegistos));
        }
    }
}
