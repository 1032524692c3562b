/*
 * Loads the rows of tbExpedicao_Tabela for one shipping method from a caller-named SQL file,
 * passing byMeio as the only parameter; any ordering of the bands comes from that SQL, not from
 * this code.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbExpedicao_Tabela_Dal
    {
        private readonly string con;

        public tbExpedicao_Tabela_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The weight bands of one shipping method, lightest first.
        /// </summary>
        public List<tbExpedicao_Tabela_Model> DevolveRegistos(int byMeio, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbExpedicao_Tabela_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("byMeio", byMeio)));
        }
    }
}
