using System.Collections.Generic;
using System.Linq;
using Model.AnaliseGrafica;

namespace Dal.AnaliseGrafica
{
    /// <summary>
    /// Quantities and values bought by family, subfamily, brand or article group (the .sql file chooses),
    /// from one supplier or from all of them.
    /// </summary>
    public class FornecedoresQuantitativaQualitativa_Dal
    {
        private static readonly string[] Colunas = { "Descricao", "Quantidade", "Valor" };
        private readonly string con;

        public FornecedoresQuantitativaQualitativa_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// idFornecedor 0 takes every supplier. Sorted by the named column (Descricao, Quantidade or Valor); any
        /// other name sorts the quantitative analysis by quantity and the qualitative one by value. The direction
        /// is ASC or DESC (the default).
        /// </summary>
        public List<FornecedoresQuantitativaQualitativa_Model> DevolveAnaliseFornecedor(int idFornecedor, bool quantitativa, string campoOrdenacao, string tipoOrdenacao, string ficheiroSql)
        {
            var campo = Colunas.FirstOrDefault(c => c.Equals(campoOrdenacao?.Trim(), System.StringComparison.OrdinalIgnoreCase)) ?? (quantitativa ? "Quantidade" : "Valor");
            var sentido = "ASC".Equals(tipoOrdenacao?.Trim(), System.StringComparison.OrdinalIgnoreCase) ? "ASC" : "DESC";
            var sql = "SELECT * FROM (" + BaseDados.LeSql(ficheiroSql) + ") analise ORDER BY " + campo + " " + sentido;
            return BaseDados.DevolveLista<FornecedoresQuantitativaQualitativa_Model>(con, sql, BaseDados.Parametros(("fornecedor", idFornecedor)));
        }
    }
}
