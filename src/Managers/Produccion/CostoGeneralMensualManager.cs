/*
 * Fetches cost rows for a chosen set of lot ids and a determination id through one stored
 * procedure call and maps them into an ObservableCollection. The lot ids travel as a one-column
 * table-valued parameter. The result table is checked with DatabaseHelper.CheckDbResult before any
 * row is mapped. Success and Message report the outcome instead of thrown exceptions.
 */
#nullable disable
using Logic.Helpers;
using Logic.Models.Acopio;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Logic.Managers.Produccion
{
    public class CostoGeneralMensualManager
    {
        /// <summary>
        /// Static, so it is read from configuration once, when the type is first used, and shared
        /// by all instances.
        /// </summary>
        private static string _ConnectionString = ConfigurationManager.ConnectionStrings["AgroExportConnection"].ToString();

        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }
        /// <summary>
        /// Replaced by a new collection on each GetAllBy call, so anything holding the previous
        /// collection keeps the old rows.
        /// </summary>
        public ObservableCollection<Costo_General_Mensual> DataList { get; set; }
        public Costo_General_Mensual? Entity { get; set; }

        /// <summary>
        /// Returns the empty collection when the result check fails and null on an exception, for
        /// example when lotes is null and the loop throws.
        /// </summary>
        public ObservableCollection<Costo_General_Mensual> GetAllBy(List<int> lotes, int idDeterminacion)
        {
            try
            {
                // Each lot id becomes one row, so lotes [12, 15] gives a two-row table; duplicate
                // ids are passed along as they are.
                var table = new DataTable();
                table.Columns.Add("Id", typeof(int));

                foreach (var lote in lotes)
                {
                    var item = table.NewRow();
                    item["Id"] = lote;
                    table.Rows.Add(item);
                }

                var query = new SqlCommand("ACO_GetLotesDetermined")
                {
                    CommandType = CommandType.StoredProcedure
                };
                query.Parameters.AddWithValue("@Lotes", SqlDbType.Structured).Value = table;
                query.Parameters.AddWithValue("@IdDeterminacion", SqlDbType.Int).Value = idDeterminacion;

                Success = true;
                Message = string.Empty;

                var resultTable = new DataTable();
                DataList = new ObservableCollection<Costo_General_Mensual>();

                using (var connection = new SqlConnection(_ConnectionString))
                {
                    query.Connection = connection;
                    using (var adapter = new SqlDataAdapter(query)) adapter.Fill(resultTable);
                }

                (Success, Message, var sp_message) = DatabaseHelper.CheckDbResult(resultTable);
                // The third value from CheckDbResult, sp_message, is not used here; Success and
                // Message come from the check.
                if (!Success) return DataList;

                foreach (DataRow item in resultTable.Rows)
                {
                    // TotalKilos is read as decimal and Basura as int, unlike the double reads
                    // around them, and the ImDesh column fills ImDeshi. Field<T> throws
                    // InvalidCastException if a column's stored type differs, which lands in the
                    // catch block.
                    var data = new Costo_General_Mensual
                    {
                        Fecha = item.Field<DateTime?>("Fecha") ?? default(DateTime),
                        Id_CostoGeneral = item.Field<int?>("Id_CostoGeneral") ?? 0,
                        Id_Palletizado = item.Field<int?>("Id_Palletizado") ?? 0,
                        Productor = item.Field<string>("Productor"),
                        Huerto = item.Field<string>("Huerto"),
                        Acopio = item.Field<string>("Acopio"),
                        Precio = item.Field<double?>("Precio") ?? 0,
                        Corte = item.Field<string>("Corte") ?? "",
                        Pesada1 = item.Field<string>("Pesada1") ?? "",
                        Pesada2 = item.Field<string>("Pesada2") ?? "",
                        Pesada3 = item.Field<string>("Pesada3") ?? "",
                        PesadasTotal = item.Field<string>("PesadasTotal") ?? "",
                        KgDese = item.Field<double?>("KgDese") ?? 0,
                        KgDesh = item.Field<double?>("KgDesh") ?? 0,
                        KgGolp = item.Field<double?>("KgGolp") ?? 0,
                        KgMarc = item.Field<double?>("KgMarc") ?? 0,
                        KgMues = item.Field<double?>("KgMues") ?? 0,
                        KilosAjustados = item.Field<double?>("KilosAjustados") ?? 0,
                        TotalKilos = item.Field<decimal?>("TotalKilos") ?? 0,
                        ImDeshi = item.Field<double?>("ImDesh") ?? 0,
                        TotalPagarImporteMX = item.Field<double?>("TotalPagarImporteMX") ?? 0,
                        TotalPagar = item.Field<double?>("TotalPagar") ?? 0,
                        DiscountTrash = item.Field<int?>("Basura") ?? 0
                    };

                    DataList.Add(data);
                }

                return DataList;

            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }
    }
}
