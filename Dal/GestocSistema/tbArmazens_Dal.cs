/*
 * Runs one SQL file that returns warehouse records for a warehouse number, over the connection
 * string stored at construction.
 */
using System.Collections.Generic;
using Model.GestocSistema;

namespace Dal.GestocSistema
{
    public class tbArmazens_Dal
    {
        private readonly string con;

        public tbArmazens_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// One warehouse, or every warehouse for 0.
        /// </summary>
        public List<tbArmazens_Model> DevolveRegistos(int armazem, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbArmazens_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("armazem", armazem)));
        }
    }
}
