/*
 * Wraps SQL Server stored procedures that list, fetch, insert and remove lot debt determinations,
 * reporting each outcome through the Success and Message properties instead of throwing. Every
 * public method catches its own exceptions, so callers must read Success and Message right after a
 * call, before the next call overwrites them. Most methods build a SqlCommand and hand it to
 * DatabaseHelper, while GetAllBy opens its own connection and reads rows by hand. Bulk insert and
 * removal pass lists to the server as table-valued parameters built from DataTables.
 */
using Logic.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Logic.Models;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Logic.Managers
{
    public class FIN_CtrlLotesDebtManager : IBaseManager<CtrlLotesDebt>
    {
        /// <summary>
        /// Read once, when the type is first used; a missing "AgroExportConnection" entry makes
        /// ToString throw and the type fails to initialise. Only GetAllBy uses it directly.
        /// </summary>
        private static readonly string _ConnectionString = ConfigurationManager.ConnectionStrings["AgroExportConnection"].ToString();

        public bool Success { get; set; } = false;
        public string Message { get; set; }
        public int InsertedId { get; set; } = 0;
        /// <summary>
        /// Filled only by GetAllBy, and replaced with a new list on each of its calls.
        /// </summary>
        public List<CtrlLotesDebt> DataList { get; set; }
        public CtrlLotesDebt Entity { get; set; }
        /// <summary>
        /// These interface members throw, so code holding the manager as IBaseManager cannot list
        /// or insert; the class's own GetAllBy and Insert overloads take extra arguments.
        /// </summary>
        List<CtrlLotesDebt> IBaseManager<CtrlLotesDebt>.GetAllBy(int? id) => throw new NotSupportedException();
        void IBaseManager<CtrlLotesDebt>.Insert(CtrlLotesDebt row) => throw new NotSupportedException();
        void IBaseManager<CtrlLotesDebt>.Update(CtrlLotesDebt row) => throw new NotSupportedException();
        void IBaseManager<CtrlLotesDebt>.Disable(int id, int? idUsuario) => throw new NotSupportedException();
        void IBaseManager<CtrlLotesDebt>.Delete(int id) => throw new NotSupportedException();

        /// <summary>
        /// Removes every determination in the list in one procedure call; an empty list still makes
        /// the call, with a table that has no rows.
        /// </summary>
        public void RemoveDeterminations(List<CtrlLotesDebt> ctrlLotes, int idUsuario)
        {
            try
            {
                // Column names, types and order must match the table type the procedure declares
                // for @determinations, since structured parameters are matched by column position.
                DataTable table = new DataTable();
                table.Columns.Add("CtrlLotesDebt_Id", typeof(int));
                table.Columns.Add("IdUserCreated", typeof(int));

                foreach (CtrlLotesDebt ctrlLote in ctrlLotes)
                {
                    DataRow row = table.NewRow();
                    row["CtrlLotesDebt_Id"] = ctrlLote.CtrlLotesDebt_Id;
                    // The same user id goes on every row and is also sent separately as
                    // @IdUserCreated.
                    row["IdUserCreated"] = idUsuario;
                    table.Rows.Add(row);
                }

                var command = new SqlCommand("FIN_RemoveMultipleCtrlLotesDebt");
                command.CommandType = CommandType.StoredProcedure;
                // The SqlDbType passed to AddWithValue becomes the first value and is then
                // replaced, so the parameter type comes from the DataTable assigned here.
                command.Parameters.AddWithValue("@determinations", SqlDbType.Structured).Value = table;
                command.Parameters.AddWithValue("@IdUserCreated", SqlDbType.NVarChar).Value = idUsuario;
                var result = DatabaseHelper.SqlExecuteStoredProcedureQuery<CtrlLotesDebt>(command);
                Success = result.result;
                Message = result.sqlMessage;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }
        /// <summary>
        /// Returns the first row the procedure yields for this id, or null when there are no rows
        /// or when an exception was caught.
        /// </summary>
        public CtrlLotesDebt Get(int xmlId)
        {
            try
            {
                List<CtrlLotesDebt> result = new List<CtrlLotesDebt>();
                var command = new SqlCommand("FIN_GetDeterminationSingle");
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@Xml_Id", SqlDbType.Int).Value = xmlId;
                var item = DatabaseHelper.SqlExecuteStoredProcedureQuery<CtrlLotesDebt>(command);
                result = item.data;
                Success = item.result;
                Message = item.sqlMessage;
                return result.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }

        public void DeleteByIdDetermination_Web(int Id_DeterminacionWeb)
        {
            try
            {
                var command = new SqlCommand("FIN_RemoveCtrlLotesDebt");
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@Id_DeterminacionWeb", SqlDbType.Int).Value = Id_DeterminacionWeb;
                // The user id sent here is always 0.
                command.Parameters.AddWithValue("@IdUserCreated", SqlDbType.Int).Value = 0;
                var item = DatabaseHelper.SqlExecuteStoredProcedureQuery<CtrlLotesDebt>(command);
                Success = item.result;
                Message = item.sqlMessage;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }

        /// <summary>
        /// Unlike the other methods, this one fills a DataTable itself and then asks
        /// DatabaseHelper.CheckDbResult whether the result set signals an error.
        /// </summary>
        public List<CtrlLotesDebt> GetAllBy(DateTime dateInit, DateTime dateEnd, int? id = null, string search = "")
        {
            try
            {
                var command = new SqlCommand("FIN_GetDeterminations");
                command.CommandType = CommandType.StoredProcedure;
                // Both dates are sent as text in this pattern rather than as DateTime values, so
                // the server's parsing of the string decides what date it gets.
                var dateInitString = dateInit.ToString("yyyy/dd/MM");
                var dateEndString = dateEnd.ToString("yyyy/dd/MM");
                command.Parameters.AddWithValue("@Wallet_Id", SqlDbType.Int).Value = id;
                command.Parameters.AddWithValue("@dateInit", SqlDbType.DateTime).Value = dateInitString;
                command.Parameters.AddWithValue("@dateEnd", SqlDbType.DateTime).Value = dateEndString;
                command.Parameters.AddWithValue("@search", SqlDbType.NVarChar).Value = search;

                Success = true;
                Message = string.Empty;
                DataTable dataTable = new DataTable();
                DataList = new List<CtrlLotesDebt>();

                using (SqlConnection connection = new SqlConnection(_ConnectionString))
                using (command.Connection = connection)
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                    {
                        adapter.Fill(dataTable);
                    }
                }

                (bool success, string message, int id) returnsCommand = DatabaseHelper.CheckDbResult(dataTable);
                Success = returnsCommand.success;
                Message = returnsCommand.message;
                // A failed check returns the new empty DataList, whereas an exception returns
                // null, so callers must handle both.
                if (!Success) return DataList;

                foreach (DataRow row in dataTable.Rows)
                {
                    // Null columns become 0, false, empty strings or DateTime.MinValue, except
                    // Xml_Id, which stays null.
                    var item = new CtrlLotesDebt()
                    {
                        CtrlLotesDebt_Id = row.Field<int?>("CtrlLotesDebt_Id") ?? 0,
                        Xml_Id = row.Field<int?>("Xml_Id") ?? null,
                        Wallet_Id = row.Field<int?>("Wallet_Id") ?? 0,
                        IsProcessing = row.Field<bool?>("IsProcessing") ?? false,
                        Lotes = row.Field<string>("Lotes") ?? string.Empty,
                        Acopio = row.Field<string>("Acopio") ?? string.Empty,
                        Productor = row.Field<string>("Productor") ?? string.Empty,
                        Description = row.Field<string>("Description") ?? string.Empty,
                        TotalPagar = row.Field<double?>("TotalPagar") ?? 0,
                        TotalPagarDescuento = row.Field<double?>("TotalPagarDescuento") ?? 0,
                        TimeSpan = row.Field<DateTime?>("TimeSpan") ?? default(DateTime)
                    };

                    DataList.Add(item);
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
        /// Inserts one determination together with its general cost lines: the header fields go as
        /// scalar parameters and the cost lines as a table-valued parameter.
        /// </summary>
        public void Insert(CtrlLotesDebt row, List<Costo_General> costoGeneralList)
        {
            try
            {
                DataTable table = new DataTable();
                table.Columns.Add("Id_CostoGeneral", typeof(int));
                // Bonificacion is stored as a float column, so each value is converted to single
                // precision when the row is added.
                table.Columns.Add("Bonificacion", typeof(float));
                table.Columns.Add("IdUserCreated", typeof(int));

                foreach (Costo_General costoGeneral in costoGeneralList)
                {
                    DataRow row2 = table.NewRow();
                    row2["Id_CostoGeneral"] = costoGeneral.Id_CostoGeneral;
                    row2["Bonificacion"] = costoGeneral.Bonificacion;
                    // Each cost line is tagged with the determination's creating user, not a user
                    // of its own.
                    row2["IdUserCreated"] = row.IdUserCreated;
                    table.Rows.Add(row2);
                }

                var command = new SqlCommand("FIN_InsertMultipleCtrlLotesDebt");
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@LotesDeterminacion", SqlDbType.Structured).Value = table;
                command.Parameters.AddWithValue("@Productor", SqlDbType.NVarChar).Value = row.Productor;
                command.Parameters.AddWithValue("@Acopio", SqlDbType.NVarChar).Value = row.Acopio;
                command.Parameters.AddWithValue("@Description", SqlDbType.NVarChar).Value = row.Description;
                command.Parameters.AddWithValue("@Wallet_Id", SqlDbType.Int).Value = row.Wallet_Id;
                command.Parameters.AddWithValue("@Id_DeterminacionWeb", SqlDbType.Int).Value = row.Id_DeterminacionWeb;
                command.Parameters.AddWithValue("@IdUserCreated", SqlDbType.Int).Value = row.IdUserCreated;

                var result = DatabaseHelper.SqlExecuteStoredProcedureQuery<CtrlLotesDebt>(command);
                // Any failure inside the procedure comes back through result and sqlMessage, and
                // only exceptions thrown on the client side reach the catch block.
                Success = result.result;
                Message = result.sqlMessage;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }
    }
}
