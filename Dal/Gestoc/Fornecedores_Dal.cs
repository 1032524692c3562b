/*
 * Runs the supplier charts' queries. Each method reads the SQL text from the file it is given,
 * binds numeroRegistos as its only parameter, and maps the rows into models over the connection
 * string held in con. The methods differ only in the row type they return.
 */
using System.Collections.Generic;
using Model.AnaliseGrafica;

namespace Dal.Gestoc
{
    /// <summary>
    /// The supplier rankings of the charts.
    /// </summary>
    public class Fornecedores_Dal
    {
        private readonly string con;

        public Fornecedores_Dal(string con)
        {
            this.con = con;
        }

        public List<FornedoresTop10_Model> TopComprasAnoAtual(string ficheiroSql, int numeroRegistos)
        {
            return BaseDados.DevolveLista<FornedoresTop10_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("numeroRegistos", numeroRegistos)));
        }

        /// <summary>
        /// The body is the same as TopComprasAnoAtual's, so the period covered comes only from the
        /// SQL file the caller passes.
        /// </summary>
        public List<FornedoresTop10_Model> TopComprasUltimos6Meses(string ficheiroSql, int numeroRegistos)
        {
            return BaseDados.DevolveLista<FornedoresTop10_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("numeroRegistos", numeroRegistos)));
        }

        public List<FornedoresTop10Comparativo_Model> TopComprasUltimos6MesesComparativo(string ficheiroSql, int numeroRegistos)
        {
            return BaseDados.DevolveLista<FornedoresTop10Comparativo_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("numeroRegistos", numeroRegistos)));
        }
    }
}
