// Stands in for ExcelDataReader.DataSet (not served): AsDataSet and its configuration types,
// building one DataTable per sheet from the real ExcelDataReader.
using System;
using System.Data;

namespace ExcelDataReader
{
    public class ExcelDataSetConfiguration
    {
        public Func<IExcelDataReader, ExcelDataTableConfiguration> ConfigureDataTable { get; set; }
    }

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
                dataSet.Tables.Add(tabela);
            } while (reader.NextResult());
            return dataSet;
        }
    }
}
