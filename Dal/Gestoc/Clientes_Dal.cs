/*
 * Runs the client charts' queries. Each method reads the SQL text from the file it is given, binds
 * numeroRegistos as its only parameter, and maps the rows into models over the connection string
 * held in con. The three methods differ only in the row type they return.
 */
using System.Collections.Generic;
using Model.AnaliseGrafica;

namespace Dal.Gestoc
{
    /// <summary>
    /// The client rankings of the charts.
    /// </summary>
    public class Clientes_Dal
    {
        /// <summary>
        /// Connection string passed to every query. It is set once in the constructor.
        /// </summary>
        private readonly string con;

        public Clientes_Dal(string con)
        {
            this.con = con;
        }

        public List<ClientesTop10_Model> TopVendasAnoAtual(string ficheiroSql, int numeroRegistos)
        {
            return BaseDados.DevolveLista<ClientesTop10_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("numeroRegistos", numeroRegistos)));
        }

        /// <summary>
        /// The body is the same as TopVendasAnoAtual's, so the period covered comes only from the
        /// SQL file the caller passes.
        /// </summary>
        public List<ClientesTop10_Model> TopVendasUltimos6Meses(string ficheiroSql, int numeroRegistos)
        {
            return BaseDados.DevolveLista<ClientesTop10_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("numeroRegistos", numeroRegistos)));
        }

        public List<ClientesTop10Comparativo_Model> TopVendasUltimos6MesesComparativo(string ficheiroSql, int numeroRegistos)
        {
            return BaseDados.DevolveLista<ClientesTop10Comparativo_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("numeroRegistos", numeroRegistos)));
        }
    }
}
