/*
 * Runs caller-named .sql files through BaseDados to read the operators' sales rankings and one
 * operator's monthly totals, mapping columns onto the models by name.
 */
using System.Collections.Generic;
using Model.AnaliseGrafica;

namespace Dal.AnaliseGrafica
{
    /// <summary>
    /// The operators' sales rankings and one operator's sales per month.
    /// </summary>
    public class Operadores_Dal
    {
        private readonly string con;

        public Operadores_Dal(string con)
        {
            this.con = con;
        }

        public List<OperadoresTop10_Model> TopVendasAnoAtual(string ficheiroSql, int numeroRegistos)
        {
            return BaseDados.DevolveLista<OperadoresTop10_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("numeroRegistos", numeroRegistos)));
        }

        public List<OperadoresTop10_Model> TopVendasUltimos6Meses(string ficheiroSql, int numeroRegistos)
        {
            return BaseDados.DevolveLista<OperadoresTop10_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("numeroRegistos", numeroRegistos)));
        }

        /// <summary>
        /// Only the listed document types count.
        /// </summary>
        public List<OperadoresTotais_Model> DevolveTotaisVendasbyOperador(int byOperador, List<string> listaTipoDocumentos, string ficheiroSql)
        {
            // Document types go as one comma-joined string such as "FT,NC"; a null list is sent as
            // an empty string.
            return BaseDados.DevolveLista<OperadoresTotais_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("byOperador", byOperador), ("tiposDocumento", string.Join(",", listaTipoDocumentos ?? new List<string>()))));
        }
    }
}
