/*
 * Looks catalogues up by running a .sql file with an id and five reference texts, one per
 * reference column.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCatalogos_Dal
    {
        private readonly string con;

        public tbCatalogos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0 and empty references filter nothing; each reference matches its own column whole.
        /// </summary>
        public List<tbCatalogos_Model> DevolveRegistos(int id, string teReferencia1, string teReferencia2, string teReferencia3, string teReferencia4, string teReferencia5, string ficheiroSql)
        {
            // Each null reference becomes an empty string, so all six parameters are always
            // present.
            return BaseDados.DevolveLista<tbCatalogos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("id", id), ("teReferencia1", teReferencia1 ?? ""), ("teReferencia2", teReferencia2 ?? ""), ("teReferencia3", teReferencia3 ?? ""),
                    ("teReferencia4", teReferencia4 ?? ""), ("teReferencia5", teReferencia5 ?? "")));
        }
    }
}
