/*
 * Lists subzones through a query read from a file, binding byCodigo, descricao and byZona by name
 * and adding the paging values from pagina and numeroRegistos; a null descricao is sent as an
 * empty string.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbSubZonas_Dal
    {
        private readonly string con;

        public tbSubZonas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// byCodigo 0, byZona 0 and an empty description filter nothing.
        /// </summary>
        public List<tbSubZonas_Model> DevolveRegistos(int byCodigo, string descricao, int? pagina, int? numeroRegistos, int byZona, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbSubZonas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("byCodigo", byCodigo), ("descricao", descricao ?? ""), ("byZona", byZona)).Paginacao(pagina, numeroRegistos));
        }
    }
}
