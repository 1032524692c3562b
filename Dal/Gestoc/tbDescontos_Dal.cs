/*
 * Returns every row the given SQL file produces. It binds no parameters at all.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbDescontos_Dal
    {
        private readonly string con;

        public tbDescontos_Dal(string con)
        {
            this.con = con;
        }

        public List<tbDescontos_Model> DevolveRegistos(string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbDescontos_Model>(con, BaseDados.LeSql(ficheiroSql));
        }
    }
}
