/*
 * Reads one entity's pending amounts per month from a caller-named .sql file, passing the entity
 * as @inEntidade and mapping the columns to PendentesMes_Model by name.
 */
using System.Collections.Generic;
using Model.AnaliseGrafica;

namespace Dal.AnaliseGrafica
{
    /// <summary>
    /// A client's pending amounts per month of due date.
    /// </summary>
    public class PendentesMes_Dal
    {
        private readonly string con;

        public PendentesMes_Dal(string con)
        {
            this.con = con;
        }

        public List<PendentesMes_Model> DevolveRegistos(int inEntidade, string ficheiroSql)
        {
            return BaseDados.DevolveLista<PendentesMes_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inEntidade", inEntidade)));
        }
    }
}
