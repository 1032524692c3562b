// Stands in for ExcelDataReader.DataSet (not served): AsDataSet and its configuration types,
// building one DataTable per sheet from the real ExcelDataReader; a column whose values (blanks
// aside) are all of one type takes that type, as the package's tables do.
using System;
using System.Data;
using System.Linq;

namespace ExcelDataReader
{
    /// <summary>
    /// Only ConfigureDataTable exists in this stub, while the package's ExcelDataSetConfiguration
    /// also offers UseColumnDataType and FilterSheet.
    /// </summary>
    public class ExcelDataSetConfiguration
    {
        public Func<IExcelDataReader, ExcelDataTableConfiguration> ConfigureDataTable { get; set; }
    }

    /// <summary>
    /// Only UseHeaderRow exists in this stub, while the package's class also has
    /// EmptyColumnNamePrefix, ReadHeaderRow, FilterRow and FilterColumn.
    /// </summary>
    public class ExcelDataTableConfiguration
    {
        public bool UseHeaderRow { get; set; }
    }

    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader reader, ExcelDataSetConfiguration configuration = null)
        {
            var dataSet = new DataSet();
            reader.Reset();
            do
            {
                var usaCabecalho = configuration?.ConfigureDataTable?.Invoke(reader)?.UseHeaderRow ?? false;
                var tabela = new DataTable(reader.Name);
                var primeira = true;
                while (reader.Read())
                {
                    if (primeira)
                    {
                        for (var i = 0; i < reader.FieldCount; i++)
                        {
                            var nome = usaCabecalho ? Convert.ToString(reader.GetValue(i)) : null;
                            if (string.IsNullOrEmpty(nome) || tabela.Columns.Contains(nome)) nome = "Column" + i;
                            tabela.Columns.Add(nome, typeof(object));
                        }
                        primeira = false;
                        if (usaCabecalho) continue;
                    }
                    var linha = tabela.NewRow();
                    for (var i = 0; i < reader.FieldCount && i < tabela.Columns.Count; i++)
                        linha[i] = reader.GetValue(i) ?? DBNull.Value;
                    tabela.Rows.Add(linha);
                }
                dataSet.Tables.Add(ComTipos(tabela));
            } while (reader.NextResult());
            return dataSet;
        }

        static DataTable ComTipos(DataTable tabela)
        {
            var tipada = tabela.Clone();
            foreach (DataColumn coluna in tipada.Columns)
            {
                var tipos = tabela.Rows.Cast<DataRow>().Where(l => !l.IsNull(coluna.Ordinal)).Select(l => l[coluna.Ordinal].GetType()).Distinct().ToList();
                if (tipos.Count == 1) coluna.DataType = tipos[0];
            }
            foreach (DataRow linha in tabela.Rows) tipada.ImportRow(linha);
            return tipada;
        }
    }
}
