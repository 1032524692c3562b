/*
 * Reads monthly purchase totals from a caller-named .sql file through BaseDados, with no
 * parameters, mapping the columns to FornecedoresTotais_Model properties by name.
 */
using System.Collections.Generic;
using Model.AnaliseGrafica;

namespace Dal.AnaliseGrafica
{
    /// <summary>
    /// Purchase totals per month.
    /// </summary>
    public class FornecedoresTotais_Dal
    {
        private readonly string con;

        public FornecedoresTotais_Dal(string con)
        {
            this.con = con;
        }

        public List<FornecedoresTotais_Model> DevolveTotaisCompras(string ficheiroSql)
        {
            return BaseDados.DevolveLista<FornecedoresTotais_Model>(con, BaseDados.LeSql(ficheiroSql));
        }
    }
}
