/*
 * Returns every operator profile row the given SQL file yields, with no parameters, over the
 * connection string kept from construction.
 */
using System.Collections.Generic;
using Model.GestocSistema;

namespace Dal.GestocSistema
{
    public class tbOperadores_Perfil_Dal
    {
        private readonly string con;

        public tbOperadores_Perfil_Dal(string con)
        {
            this.con = con;
        }

        public List<tbOperadores_Perfil_Model> DevolveRegistos(string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbOperadores_Perfil_Model>(con, BaseDados.LeSql(ficheiroSql));
        }
    }
}
