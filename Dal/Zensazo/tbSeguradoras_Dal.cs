/*
 * Lists insurers through a query read from a SQL file, bound to id and descricao and then paged by
 * Paginacao. A null descricao is sent as an empty string, so the query is never given a null text.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbSeguradoras_Dal
    {
        private readonly string con;

        public tbSeguradoras_Dal(string con)
        {
            this.con = con;
        }

        public List<tbSeguradoras_Model> DevolveRegistos(int id, string descricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbSeguradoras_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("id", id), ("descricao", descricao ?? "")).Paginacao(pagina, numeroRegistos));
        }
    }
}
