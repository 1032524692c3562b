using System.Collections.Generic;
using System.Linq;
using Model.AnaliseGrafica;

namespace Dal.AnaliseGrafica
{
    /// <summary>
    /// Quantities and values sold by family, subfamily, brand or article group (the .sql file chooses),
    /// for one client, a group of clients or all of them.
    /// </summary>
    public class ClientesQuantitativaQualitativa_Dal
    {
        private static readonly string[] Colunas = { "Descricao", "Quantidade", "Valor" };
        private readonly string con;

        public ClientesQuantitativaQualitativa_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// idCliente 0 takes every client.
        /// </summary>
        public List<ClientesQuantitativaQualitativa_Model> DevolveAnaliseCliente(int idCliente, bool quantitativa, string campoOrdenacao, string tipoOrdenacao, string ficheiroSql)
        {
            return Analise(idCliente == 0 ? "" : idCliente.ToString(), quantitativa, campoOrdenacao, tipoOrdenacao, ficheiroSql);
        }

        /// <summary>
        /// An empty list of clients gives no rows.
        /// </summary>
        public List<ClientesQuantitativaQualitativa_Model> DevolveAnaliseGruposCliente(List<int> listaClientes, bool quantitativa, string campoOrdenacao, string tipoOrdenacao, string ficheiroSql)
        {
            return Analise(listaClientes != null && listaClientes.Any() ? string.Join(",", listaClientes) : "0", quantitativa, campoOrdenacao, tipoOrdenacao, ficheiroSql);
        }

        /// <summary>
        /// Sorted by the named column (Descricao, Quantidade or Valor); any other name sorts the quantitative
        /// analysis by quantity and the qualitative one by value. The direction is ASC or DESC (the default).
        /// </summary>
        private List<ClientesQuantitativaQualitativa_Model> Analise(string clientes, bool quantitativa, string campoOrdenacao, string tipoOrdenacao, string ficheiroSql)
        {
            var campo = Colunas.FirstOrDefault(c => c.Equals(campoOrdenacao?.Trim(), System.StringComparison.OrdinalIgnoreCase)) ?? (quantitativa ? "Quantidade" : "Valor");
            var sentido = "ASC".Equals(tipoOrdenacao?.Trim(), System.StringComparison.OrdinalIgnoreCase) ? "ASC" : "DESC";
            var sql = "SELECT * FROM (" + BaseDados.LeSql(ficheiroSql) + ") analise ORDER BY " + campo + " " + sentido;
            return BaseDados.DevolveLista<ClientesQuantitativaQualitativa_Model>(con, sql, BaseDados.Parametros(("clientes", clientes)));
        }
    }
}
