/*
 * Lists every cost centre by running a .sql file with no parameters, so no filtering or paging
 * happens here.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCentros_Custo_Dal
    {
        private readonly string con;

        public tbCentros_Custo_Dal(string con)
        {
            this.con = con;
        }

        public List<tbCentros_Custo_Model> DevolveRegistos(string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbCentros_Custo_Model>(con, BaseDados.LeSql(ficheiroSql));
        }
    }
}
