/*
 * Lists sales channels by running a .sql file with a designation and an id; a null designation
 * goes out as an empty string.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCanal_Venda_Dal
    {
        private readonly string con;

        public tbCanal_Venda_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// An empty designation and id 0 filter nothing.
        /// </summary>
        public List<tbCanal_Venda_Model> DevolveRegistos(string designacao, int id, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbCanal_Venda_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("designacao", designacao ?? ""), ("id", id)));
        }
    }
}
