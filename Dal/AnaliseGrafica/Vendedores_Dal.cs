/*
 * Runs the given .sql file with one seller and a comma-joined list of document types, mapping each
 * row onto VendedoresTotais_Model.
 */
using System.Collections.Generic;
using Model.AnaliseGrafica;

namespace Dal.AnaliseGrafica
{
    /// <summary>
    /// One seller's sales per month.
    /// </summary>
    public class Vendedores_Dal
    {
        /// <summary>
        /// Connection string; each query opens and closes its own connection with it.
        /// </summary>
        private readonly string con;

        public Vendedores_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Only the listed document types count.
        /// </summary>
        public List<VendedoresTotais_Model> DevolveTotaisVendasbyVendedor(int byVendedor, List<string> listaTipoDocumentos, string ficheiroSql)
        {
            // A null list is sent as an empty text; ["A","B"] is sent as "A,B".
            return BaseDados.DevolveLista<VendedoresTotais_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("byVendedor", byVendedor), ("tiposDocumento", string.Join(",", listaTipoDocumentos ?? new List<string>()))));
        }
    }
}
