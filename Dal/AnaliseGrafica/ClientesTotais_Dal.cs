/*
 * Reads monthly sales totals from caller-named .sql files, either unfiltered or for one client and
 * a set of document types.
 */
using System.Collections.Generic;
using Model.AnaliseGrafica;

namespace Dal.AnaliseGrafica
{
    /// <summary>
    /// Sales totals per month.
    /// </summary>
    public class ClientesTotais_Dal
    {
        private readonly string con;

        public ClientesTotais_Dal(string con)
        {
            this.con = con;
        }

        public List<ClientesTotais_Model> DevolveTotaisVendas(string ficheiroSql)
        {
            return BaseDados.DevolveLista<ClientesTotais_Model>(con, BaseDados.LeSql(ficheiroSql));
        }

        /// <summary>
        /// Only the listed document types count.
        /// </summary>
        public List<ClientesTotais_Model> DevolveTotaisVendasbyCliente(int inCliente, List<string> listaTipoDocumentos, string ficheiroSql)
        {
            // The types travel as one comma-joined string, so { "FT", "FS" } becomes "FT,FS". A
            // null or empty list is sent as "", and what counts then is up to the .sql file.
            return BaseDados.DevolveLista<ClientesTotais_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCliente", inCliente), ("tiposDocumento", string.Join(",", listaTipoDocumentos ?? new List<string>()))));
        }
    }
}
