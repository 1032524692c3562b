/*
 * Reads routes using the connection string kept at construction: DevolveRegistos loads the SQL
 * text from the given file through BaseDados.LeSql and runs it with no parameters, returning one
 * model per row.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbRotas_Dal
    {
        private readonly string con;

        public tbRotas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Every route.
        /// </summary>
        public List<tbRotas_Model> DevolveRegistos(string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbRotas_Model>(con, BaseDados.LeSql(ficheiroSql));
        }
    }
}
