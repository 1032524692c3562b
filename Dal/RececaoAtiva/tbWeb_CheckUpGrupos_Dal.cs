/*
 * Reads check-up groups through an SQL text loaded from a file the caller names, with one Id
 * parameter, on the connection string given at construction.
 */
using System.Collections.Generic;
using Model.RececaoAtiva;

namespace Dal.RececaoAtiva
{
    public class tbWeb_CheckUpGrupos_Dal
    {
        private readonly string con;

        public tbWeb_CheckUpGrupos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0 gives every group.
        /// </summary>
        public List<tbWeb_CheckUpGrupos_Model> DevolveRegistos(int Id, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbWeb_CheckUpGrupos_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("Id", Id)));
        }
    }
}
