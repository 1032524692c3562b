/*
 * Reads document lines for collection and marks them collected or assigned to an employee. Both
 * reads run an SQL file over the filter set built by Filtros. Both updates go through Altera,
 * which picks the lines table from the document level and changes one line found by type, number
 * and line number.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.MonitorGS.Model;

namespace Dal.MonitorGS.Data.Classes
{
    public class LinhasGuiasDal
    {
        private readonly string con;

        // The lines table of each document level: 0 sales lines, 1 delivery-note lines, 2 order lines.
        private static readonly string[] TabelasNivel = { "tbVendas_Linhas", "tbVendas_Guias_Linhas", "tbVendas_Encomendas_Linhas" };

        public LinhasGuiasDal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Builds the parameters both reads share. List filters become comma-separated texts; for
        /// example, types ["FT", "GR"] give "FT,GR". A null supplier or exclusion list becomes an
        /// empty text, while a null fornecedoresExternos stays null.
        /// </summary>
        private static Dictionary<string, object> Filtros(List<string> tiposDocumento, int numeroDocumento, string fornecedor, List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial)
        {
            return BaseDados.Parametros(("tiposDocumento", string.Join(",", tiposDocumento)), ("numeroDocumento", numeroDocumento),
                ("fornecedor", fornecedor ?? ""), ("fornecedoresExcluir", string.Join(",", fornecedoresExcluir ?? new List<string>())),
                ("fornecedoresExternos", fornecedoresExternos), ("byFilial", byFilial));
        }

        /// <summary>
        /// Null flags and an empty supplier filter nothing; order names the first sort column (Referencia, Designacao,
        /// Localizacao, Cliente), then document and line.
        /// </summary>
        public List<LinhasGuiasModel> DevolveLinhas(List<string> tiposDocumento, int numeroDocumento, string ficheiroSql, string fornecedor, List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial, bool? recolhida, bool? separada, string order)
        {
            var parametros = Filtros(tiposDocumento, numeroDocumento, fornecedor, fornecedoresExcluir, fornecedoresExternos, byFilial);
            parametros["recolhida"] = recolhida;
            parametros["separada"] = separada;
            // The sort column travels as a bound parameter, not as SQL text; a null order becomes
            // an empty text.
            parametros["order"] = order ?? "";
            return BaseDados.DevolveLista<LinhasGuiasModel>(con, BaseDados.LeSql(ficheiroSql), parametros);
        }

        public List<string> DevolveFornecedor(List<string> tiposDocumento, int numeroDocumento, string ficheiroSql, string fornecedor, List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial)
        {
            // Keeps only each row's teFornecedor, in the order the SQL returns them. It uses the
            // same filters as DevolveLinhas, without the collection, separation and order ones.
            return BaseDados.DevolveLista<Fornecedor>(con, BaseDados.LeSql(ficheiroSql),
                Filtros(tiposDocumento, numeroDocumento, fornecedor, fornecedoresExcluir, fornecedoresExternos, byFilial)).Select(f => f.teFornecedor).ToList();
        }

        /// <summary>
        /// Marks the line collected now by the operator; false when no such line.
        /// </summary>
        public bool AlteraLinhaRecolhida(int numeroDocumento, string tipoDocumento, int nivelDocumento, int numeroLinha, int operador)
        {
            return Altera(nivelDocumento, "loRecolhida = 1, dhData_Recolha = NOW(), inOperador_Recolha = @valor", numeroDocumento, tipoDocumento, numeroLinha, operador);
        }

        /// <summary>
        /// Gives the line to an employee; false when no such line.
        /// </summary>
        public bool AlteraLinhaFuncionario(int numeroDocumento, string tipoDocumento, int nivelDocumento, int numeroLinha, int idFuncionario)
        {
            return Altera(nivelDocumento, "inFuncionario = @valor", numeroDocumento, tipoDocumento, numeroLinha, idFuncionario);
        }

        private bool Altera(int nivelDocumento, string alteracao, int numeroDocumento, string tipoDocumento, int numeroLinha, int valor)
        {
            // A level outside 0..2 returns false without touching the database, the same result as
            // a missing line.
            if (nivelDocumento < 0 || nivelDocumento >= TabelasNivel.Length) return false;
            // True only when more than zero rows changed; a null type is bound as an empty text.
            return BaseDados.Executa(con, "UPDATE " + TabelasNivel[nivelDocumento] + " SET " + alteracao +
                " WHERE teDocumento_Tipo = @tipo AND inDocumento_Numero = @numero AND inNumero_Linha = @linha",
                BaseDados.Parametros(("tipo", tipoDocumento ?? ""), ("numero", numeroDocumento), ("linha", numeroLinha), ("valor", valor))) > 0;
        }

        /// <summary>
        /// Row shape for DevolveFornecedor, whose SQL must return a column named teFornecedor.
        /// </summary>
        private class Fornecedor
        {
            public string teFornecedor { get; set; }
        }
    }
}
