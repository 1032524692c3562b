/*
 * Lists shipping methods by running a caller-named SQL file with byCodigo and teDescricao. A null
 * description is sent as an empty string, so it matches the no-filter value. Paging is added
 * through Paginacao.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbExpedicoes_Dal
    {
        private readonly string con;

        public tbExpedicoes_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// byCodigo 0 and an empty description filter nothing.
        /// </summary>
        public List<tbExpedicoes_Model> DevolveRegistos(int byCodigo, string teDescricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbExpedicoes_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("byCodigo", byCodigo), ("teDescricao", teDescricao ?? "")).Paginacao(pagina, numeroRegistos));
        }
    }
}
