/*
 * Reads and updates cost rows keyed by pallet and lot ids, and daily yield-by-caliber summaries,
 * through SQL Server stored procedures. Every public method sets Success and Message, so callers
 * read those properties after each call instead of catching exceptions. On an exception, the query
 * methods return null. GetAllBy fills a DataTable through a SqlDataAdapter, checks it with
 * DatabaseHelper.CheckDbResult and maps each row into DataList. UpdateMultiple sends a batch of
 * discount values as one table-valued parameter, and the two summary queries differ only in the
 * procedure they call.
 */
#nullable disable
using Logic.Helpers;
using Logic.Models;
using Logic.Models.Produccion;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Logic.Managers.Produccion
{
    /// <summary>
    /// Only GetAllBy and Update are usable. Get, Insert, Disable and Delete are implemented
    /// explicitly and throw NotSupportedException, so they can be reached only through an
    /// IBaseManager reference.
    /// </summary>
    public class CostoGeneralManager : IBaseManager<Costo_General>
    {
        private string _ConnectionString = "";

        /// <summary>
        /// Reads the AgroExportConnection entry from the application configuration file.
        /// </summary>
        public CostoGeneralManager()
        {
            _ConnectionString = ConfigurationManager.ConnectionStrings["AgroExportConnection"].ToString();
        }

        public CostoGeneralManager(string connectionString)
        {
            // _ConnectionString starts as an empty string, so on a fresh instance this check
            // passes and the given string is used.
            if (string.IsNullOrEmpty(_ConnectionString))
                _ConnectionString = connectionString;
        }

        /// <summary>
        /// Outcome of the most recent call; every method overwrites Success and Message, so read
        /// them right after the call they belong to.
        /// </summary>
        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }
        public List<Costo_General> DataList { get; set; }
        public Costo_General Entity { get; set; }
        Costo_General IBaseManager<Costo_General>.Get(int id) => throw new NotSupportedException();
        void IBaseManager<Costo_General>.Insert(Costo_General row) => throw new NotSupportedException();
        void IBaseManager<Costo_General>.Disable(int id, int? idUsuario) => throw new NotSupportedException();
        void IBaseManager<Costo_General>.Delete(int id) => throw new NotSupportedException();
        /// <summary>
        /// A single-row update goes through the same table-valued batch as UpdateMultiple, wrapped
        /// in a one-element list.
        /// </summary>
        void IBaseManager<Costo_General>.Update(Costo_General row) => UpdateMultiple(new List<Costo_General> { row });

        /// <summary>
        /// Loads pending rows for the given lot id. Returns the empty DataList when the database
        /// result check fails and null when an exception is thrown, so callers must handle both
        /// cases besides reading Success.
        /// </summary>
        public List<Costo_General> GetAllBy(int? id = null)
        {
            try
            {
                var query = new SqlCommand("FIN_GetPendingLotes")
                {
                    CommandType = CommandType.StoredProcedure
                };
                query.Parameters.AddWithValue("@CtrlLotesDebt_Id", SqlDbType.Int).Value = id;

                Success = true;
                Message = string.Empty;

                var resultTable = new DataTable();
                DataList = new List<Costo_General>();

                // SqlDataAdapter.Fill opens and closes the connection itself; the using block
                // disposes it afterwards.
                using (var connection = new SqlConnection(_ConnectionString))
                {
                    query.Connection = connection;
                    using (var adapter = new SqlDataAdapter(query)) adapter.Fill(resultTable);
                }

                (Success, Message, _) = DatabaseHelper.CheckDbResult(resultTable);
                // CheckDbResult has already set Success and Message from the result table; on
                // failure the list comes back empty rather than null.
                if (!Success) return DataList;

                foreach (DataRow item in resultTable.Rows)
                {
                    var data = new Costo_General();
                    // Nullable reads with ?? keep DBNull columns from throwing: a null date
                    // becomes DateTime.MinValue and null numbers become 0, while Productor, Huerto
                    // and Acopio stay null.
                    data.Fecha = item.Field<DateTime?>("Fecha") ?? default(DateTime);
                    data.Id_CostoGeneral = item.Field<int?>("Id_CostoGeneral") ?? 0;
                    data.Id_Palletizado = item.Field<int?>("Id_Palletizado") ?? 0;
                    data.CtrlLotesDebt_Id = item.Field<int?>("CtrlLotesDebt_Id") ?? 0;
                    data.Productor = item.Field<string>("Productor");
                    data.Huerto = item.Field<string>("Huerto");
                    data.Acopio = item.Field<string>("Acopio");
                    data.Precio = item.Field<double?>("Precio") ?? 0;
                    data.Corte = item.Field<string>("Corte") ?? "";
                    data.TotalDescuentos = item.Field<double?>("Descuento") ?? 0;
                    data.Pesada1 = item.Field<string>("Pesada1") ?? "";
                    data.Pesada2 = item.Field<string>("Pesada2") ?? "";
                    data.Pesada3 = item.Field<string>("Pesada3") ?? "";
                    data.TotalDescuentos = item.Field<double?>("TotalDescuentos");
                    data.PesadasTotal = item.Field<string>("PesadasTotal") ?? "";
                    data.KgDese = item.Field<double?>("KgDese") ?? 0;
                    data.KgDesh = item.Field<double?>("KgDesh") ?? 0;
                    data.KgGolp = item.Field<double?>("KgGolp") ?? 0;
                    data.KgMarc = item.Field<double?>("KgMarc") ?? 0;
                    data.KgMues = item.Field<double?>("KgMues") ?? 0;
                    data.Bonificacion = item.Field<double?>("Bonificacion") ?? 0;
                    data.TotalPagarImporteMX = item.Field<double?>("TotalPagarImporteMX") ?? 0;
                    data.TotalPagar = item.Field<double?>("TotalPagar") ?? 0;
                    // The Basura column fills DiscountTrash.
                    data.DiscountTrash = item.Field<double?>("Basura") ?? 0;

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

        /// <summary>
        /// Writes bonus and discount values for several pallets in one stored procedure call; an
        /// empty list sends an empty table.
        /// </summary>
        public void UpdateMultiple(List<Costo_General> costos)
        {
            try
            {
                // These columns form the table-valued parameter and must match the user-defined
                // table type the procedure expects in order and type, since DataTable rows are
                // passed by column position.
                var table = new DataTable();
                table.Columns.Add("Id_Palletizado", typeof(int));
                // typeof(float) is System.Single, so the bonus and discount values are held at
                // single precision in this table.
                table.Columns.Add("Bonificacion", typeof(float));
                table.Columns.Add("DiscountTrash", typeof(float));
                table.Columns.Add("DiscountFreight", typeof(float));
                table.Columns.Add("DiscountGang", typeof(float));
                table.Columns.Add("DiscountGangAndFreight", typeof(float));

                foreach (var costo in costos)
                {
                    var item = table.NewRow();
                    item["Id_Palletizado"] = costo.Id_Palletizado;
                    item["Bonificacion"] = costo.Bonificacion;
                    item["DiscountTrash"] = costo.DiscountTrash;
                    item["DiscountFreight"] = costo.DiscountFreight;
                    item["DiscountGang"] = costo.DiscountGang;
                    item["DiscountGangAndFreight"] = costo.DiscountGangAndFreight;
                    table.Rows.Add(item);
                }

                var query = new SqlCommand("PROD_UpdateCostoGralLote")
                {
                    CommandType = CommandType.StoredProcedure
                };
                query.Parameters.AddWithValue("@LotesDiscountType", SqlDbType.Structured).Value = table;

                // The command has no connection set here; DatabaseHelper runs it, and only its
                // success flag and message are kept.
                var result = DatabaseHelper.SqlExecuteStoredProcedureQuery<Costo_General>(query, "");
                Success = result.Item2;
                Message = result.Item3;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }

        /// <summary>
        /// Daily yield by caliber for the date range. .Date drops the time part, so an end value of
        /// 14:30 on a given day is sent as that day alone. Returns null on an exception.
        /// </summary>
        public List<ResumenCalibre> GetResumenCalibre_v1(DateTime fechaInit, DateTime fechaEnd)
        {
            try
            {
                var query = new SqlCommand("RendimientosPorCalibresDiarios_V1")
                {
                    CommandType = CommandType.StoredProcedure
                };
                query.Parameters.AddWithValue("@fechaIni", SqlDbType.Date).Value = fechaInit.Date;
                query.Parameters.AddWithValue("@fechaFin", SqlDbType.Date).Value = fechaEnd.Date;

                Success = true;
                Message = string.Empty;

                var helper = new DataBaseHelper_v2(_ConnectionString);
                var result = helper.SqlExecuteStoredProcedureQuery<ResumenCalibre>(query);
                Success = result.Item2;
                Message = result.Item3;
                return result.Item1;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }

        /// <summary>
        /// Same as GetResumenCalibre_v1 except for the _V2 procedure; both return the helper's list
        /// as it comes.
        /// </summary>
        public List<ResumenCalibre> GetResumenCalibre_v2(DateTime fechaInit, DateTime fechaEnd)
        {
            try
            {
                var query = new SqlCommand("RendimientosPorCalibresDiarios_V2")
                {
                    CommandType = CommandType.StoredProcedure
                };
                query.Parameters.AddWithValue("@fechaIni", SqlDbType.Date).Value = fechaInit.Date;
                query.Parameters.AddWithValue("@fechaFin", SqlDbType.Date).Value = fechaEnd.Date;

                Success = true;
                Message = string.Empty;

                // DataBaseHelper_v2 gets this instance's connection string, unlike the static
                // DatabaseHelper call in UpdateMultiple.
                var helper = new DataBaseHelper_v2(_ConnectionString);
                var result = helper.SqlExecuteStoredProcedureQuery<ResumenCalibre>(query);
                Success = result.Item2;
                Message = result.Item3;
                return result.Item1;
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
