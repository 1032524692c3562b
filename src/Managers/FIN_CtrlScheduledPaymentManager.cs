/*
 * Runs stored procedures on the RenveMexConnection database for scheduled payment controls tied to
 * a payment period. It reads them, inserts one or many, disables a period's payments, deletes a
 * batch, and reads a wallet's current balances. The supported calls report their outcome through
 * the shared Success and Message properties. Any exception inside their try blocks is caught and
 * its text copied into Message. Reads rebuild DataList and return it, and writes pass single
 * values or a DataTable as a table-valued parameter to
 * DatabaseHelper.SqlExecuteStoredProcedureQuery. Because status lives in instance properties, an
 * instance only reflects its latest call, so callers should read Success right after each one.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using Logic.Helpers;
using System.Data.SqlClient;
using Logic.Models;
using Logic.Managers.Acopio;

namespace Logic.Managers
{
    /// <summary>
    /// Implements IBaseManager for CtrlScheduledPayment, but Get, Update and the single-id Delete
    /// throw NotSupportedException. Callers must use the period-based Disable, the list-based
    /// Delete and the GetAllBy variants instead.
    /// </summary>
    public class FIN_CtrlScheduledPaymentManager : IBaseManager<CtrlScheduledPayment>
    {
        /// <summary>
        /// Read once, when the type is first used. If the "RenveMexConnection" entry is missing,
        /// the type initializer throws and no instance can be made.
        /// </summary>
        private static readonly string _ConnectionString = ConfigurationManager.ConnectionStrings["RenveMexConnection"].ToString();
        /// <summary>
        /// Overwritten by every supported call. A caller must check it before trusting a returned
        /// list, the tuple from GetSaldos, or the effect of a write.
        /// </summary>
        public bool Success { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Only GetAllBy assigns this, from an InsertedId column in a status row. The write methods
        /// discard the helper's insertedId, so after an insert it still holds whatever an earlier
        /// read left there.
        /// </summary>
        public int InsertedId { get; set; }
        /// <summary>
        /// Replaced with a new list at the start of each GetAllBy or GetAllBy_v2 call. The returned
        /// list and this property are the same object.
        /// </summary>
        public List<CtrlScheduledPayment> DataList { get; set; }
        public CtrlScheduledPayment Entity { get; set; }

        public void Delete(int id)
        {
            // Not supported. Removal by period goes through Disable, and removal of specific
            // records goes through the list overload of Delete.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Deshabilita los pagos programados de un periodo de pago
        /// </summary>
        /// <param name="id">Id del periodo de pago</param>
        /// <param name="idUsuario">UsuarioResponsable del Update</param>
        public void Disable(int id, int? idUsuario = null)
        {
            try
            {
                // Runs FIN_DeleteCtrlScheduledPayment for the whole period given by id, with
                // idUsuario recorded as the modifying user.
                var cmd = new SqlCommand("FIN_DeleteCtrlScheduledPayment");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@PeriodPayment_ID", SqlDbType.Int).Value = id;
                cmd.Parameters.AddWithValue("@IdUserModified", SqlDbType.Int).Value = idUsuario;

                (List<PeriodPayment> data, bool exitoso, string mensaje, int insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<PeriodPayment>(cmd);
                // The rows the helper returns are ignored; only its success flag and message are
                // kept.
                Success = exitoso;
                Message = mensaje;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }

        public CtrlScheduledPayment Get(int id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Obtener registros de periodopago - pagos programados
        /// </summary>
        /// <param name="id">se agrega id de periodopago - obtener listado de    pagos programados</param>
        public List<CtrlScheduledPayment> GetAllBy(int? id = null)
        {
            // Reset before the try, so after an exception DataList keeps the rows read up to the
            // failure even though the method returns null.
            DataList = new List<CtrlScheduledPayment>();
            try
            {
                SqlCommand cmd = new SqlCommand("FIN_GetCtrlScheduledPayment");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@PeriodPayment_ID", SqlDbType.Int).Value = id;

                // Preset to success so that a result set made only of data rows counts as a
                // successful read. A status row can still overwrite these values.
                Success = true;
                Message = string.Empty;

                #region ADO.NET
                using (SqlConnection connection = new SqlConnection(_ConnectionString))
                {
                    cmd.Connection = connection;
                    connection.Open();
                    // Only the first result set is read, since NextResult is never called.
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Each row is treated either as a status row, when it has a non-null
                            // Result column, or as a data row. For example, a row with Result = 0
                            // and SqlMessage "x" sets Success to false and Message to "x" and adds
                            // nothing to the list.
                            if (DatabaseHelper.HasColumn(reader, "Result") && !reader.IsDBNull(reader.GetOrdinal("Result")))
                            {
                                Success = reader.GetBoolean(reader.GetOrdinal("Result"));
                                // Once Result is present, a SqlMessage column is required.
                                // GetOrdinal throws if it is absent, and the catch then reports
                                // the failure.
                                Message = reader.IsDBNull(reader.GetOrdinal("SqlMessage")) ? string.Empty : reader.GetString(reader.GetOrdinal("SqlMessage"));
                                if (DatabaseHelper.HasColumn(reader, "InsertedId") && !reader.IsDBNull(reader.GetOrdinal("InsertedId")))
                                {
                                    InsertedId = reader.GetInt32(reader.GetOrdinal("InsertedId"));
                                }
                            }
                            else
                            {
                                // Null columns become 0, false, default(DateTime) or null. Every
                                // named column must exist in the result set, otherwise GetOrdinal
                                // throws and the whole read returns null with Success false.
                                // IsSelected always starts false and is not read from the row.
                                var newItem = new CtrlScheduledPayment
                                {
                                    CtrlScheduledPayment_ID = reader.IsDBNull(reader.GetOrdinal("CtrlScheduledPayment_ID")) ? 0 : reader.GetInt32(reader.GetOrdinal("CtrlScheduledPayment_ID")),
                                    Debt_Id = reader.IsDBNull(reader.GetOrdinal("Debt_Id")) ? 0 : reader.GetInt32(reader.GetOrdinal("Debt_Id")),
                                    ScheduledPayment_ID = reader.IsDBNull(reader.GetOrdinal("ScheduledPayment_ID")) ? 0 : reader.GetInt32(reader.GetOrdinal("ScheduledPayment_ID")),
                                    Discount = reader.IsDBNull(reader.GetOrdinal("Discount")) ? 0 : reader.GetDouble(reader.GetOrdinal("Discount")),
                                    ScheduledDate = reader.IsDBNull(reader.GetOrdinal("ScheduledDate")) ? default(DateTime) : reader.GetDateTime(reader.GetOrdinal("ScheduledDate")),
                                    IsSynContpaq = reader.IsDBNull(reader.GetOrdinal("IsSynContpaq")) ? false : reader.GetBoolean(reader.GetOrdinal("IsSynContpaq")),
                                    PeriodPayment_ID = reader.IsDBNull(reader.GetOrdinal("PeriodPayment_ID")) ? 0 : reader.GetInt32(reader.GetOrdinal("PeriodPayment_ID")),
                                    ConceptCustom = reader.IsDBNull(reader.GetOrdinal("ConceptCustom")) ? null : reader.GetString(reader.GetOrdinal("ConceptCustom")),
                                    BankName = reader.IsDBNull(reader.GetOrdinal("BankName")) ? null : reader.GetString(reader.GetOrdinal("BankName")),
                                    Moneda = reader.IsDBNull(reader.GetOrdinal("Moneda")) ? null : reader.GetString(reader.GetOrdinal("Moneda")),
                                    Clabe = reader.IsDBNull(reader.GetOrdinal("Clabe")) ? null : reader.GetString(reader.GetOrdinal("Clabe")),
                                    BankNameUSD = reader.IsDBNull(reader.GetOrdinal("BankNameUSD")) ? null : reader.GetString(reader.GetOrdinal("BankNameUSD")),
                                    ClabeUSD = reader.IsDBNull(reader.GetOrdinal("ClabeUSD")) ? null : reader.GetString(reader.GetOrdinal("ClabeUSD")),
                                    DateFactura = reader.IsDBNull(reader.GetOrdinal("DateFactura")) ? default(DateTime) : reader.GetDateTime(reader.GetOrdinal("DateFactura")),
                                    OffTime = reader.IsDBNull(reader.GetOrdinal("OffTime")) ? false : reader.GetBoolean(reader.GetOrdinal("OffTime")),
                                    ProviderName = reader.IsDBNull(reader.GetOrdinal("ProviderName")) ? null : reader.GetString(reader.GetOrdinal("ProviderName")),
                                    Folio = reader.IsDBNull(reader.GetOrdinal("Folio")) ? null : reader.GetString(reader.GetOrdinal("Folio")),
                                    TotalMXN = reader.IsDBNull(reader.GetOrdinal("TotalMXN")) ? 0 : reader.GetDouble(reader.GetOrdinal("TotalMXN")),
                                    TotalUSD = reader.IsDBNull(reader.GetOrdinal("TotalUSD")) ? 0 : reader.GetDouble(reader.GetOrdinal("TotalUSD")),
                                    PaymentConcept = reader.IsDBNull(reader.GetOrdinal("PaymentConcept")) ? null : reader.GetString(reader.GetOrdinal("PaymentConcept")),
                                    RFC = reader.IsDBNull(reader.GetOrdinal("RFC")) ? null : reader.GetString(reader.GetOrdinal("RFC")),
                                    UUID = reader.IsDBNull(reader.GetOrdinal("UUID")) ? null : reader.GetString(reader.GetOrdinal("UUID")),
                                    GroupFile_ID = reader.IsDBNull(reader.GetOrdinal("GroupFile_ID")) ? 0 : reader.GetInt32(reader.GetOrdinal("GroupFile_ID")),
                                    IsAduanal = reader.IsDBNull(reader.GetOrdinal("IsAduanal")) ? false : reader.GetBoolean(reader.GetOrdinal("IsAduanal")),
                                    IsServicios = reader.IsDBNull(reader.GetOrdinal("IsServicios")) ? false : reader.GetBoolean(reader.GetOrdinal("IsServicios")),
                                    IsSelected = false,
                                    IsXML = reader.IsDBNull(reader.GetOrdinal("IsXML")) ? 0 : reader.GetInt32(reader.GetOrdinal("IsXML")),
                                    IsPDF = reader.IsDBNull(reader.GetOrdinal("IsPDF")) ? 0 : reader.GetInt32(reader.GetOrdinal("IsPDF"))
                                };
                                // Rows are added in the order the procedure returns them; no
                                // sorting or de-duplication happens here.
                                DataList.Add(newItem);
                            }
                        }
                    }
                }
                #endregion

                return DataList;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                // The exception path returns null rather than an empty list, so callers must
                // handle both an empty result and null.
                return null;
            }
        }

        public List<CtrlScheduledPayment> GetAllBy_v2(int? id = null, int? walletId = null)
        {
            try
            {
                var cmd = new SqlCommand("FIN_GetCtrlScheduledPayment");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@PeriodPayment_ID", SqlDbType.Int).Value = id;
                cmd.Parameters.AddWithValue("@Wallet_ID", SqlDbType.Int).Value = walletId;

                Success = true;
                Message = string.Empty;

                DataTable _table = new DataTable();
                DataList = new List<CtrlScheduledPayment>();

                using (SqlConnection connection = new SqlConnection(_ConnectionString))
                {
                    // No explicit Open is needed, because SqlDataAdapter.Fill opens a closed
                    // connection itself and closes it again when done.
                    cmd.Connection = connection;

                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        adapter.Fill(_table);
                    }
                }
                (Success, Message, _) = DatabaseHelper.CheckDbResult(_table);
                // CheckDbResult has already set Success and Message from the table. When it
                // reports failure, the still-empty DataList is returned, not null, which
                // distinguishes a database-reported failure from an exception.
                if (!Success)
                    return DataList;
                // DataRow.Field returns null for a DBNull cell when given a nullable or reference
                // type, which lets the ?? defaults apply. It throws if a column is missing or if
                // its stored type differs from the requested one, for example a decimal column
                // read as double.
                foreach (DataRow row in _table.Rows)
                {
                    var newItem = new CtrlScheduledPayment
                    {
                        segmentoNegocio = row.Field<string>("segmentoNegocio") ?? String.Empty,
                        CtrlScheduledPayment_ID = row.Field<int?>("CtrlScheduledPayment_ID") ?? 0,
                        Debt_Id = row.Field<int?>("Debt_Id") ?? 0,
                        Xml_Id = row.Field<int?>("Xml_Id") ?? 0,
                        ScheduledPayment_ID = row.Field<int?>("ScheduledPayment_ID") ?? 0,
                        Discount = row.Field<double?>("Discount") ?? 0,
                        ScheduledDate = row.Field<DateTime?>("ScheduledDate") ?? default(DateTime),
                        IsSynContpaq = row.Field<bool?>("IsSynContpaq") ?? false,
                        IsRequisition = row.Field<bool?>("IsRequisition") ?? false,
                        PeriodPayment_ID = row.Field<int?>("PeriodPayment_ID") ?? 0,
                        ConceptCustom = row.Field<string>("ConceptCustom") ?? null,
                        BankName = row.Field<string>("BankName") ?? null,
                        Moneda = row.Field<string>("Moneda") ?? null,
                        Clabe = row.Field<string>("Clabe") ?? null,
                        BankNameUSD = row.Field<string>("BankNameUSD") ?? null,
                        ClabeUSD = row.Field<string>("ClabeUSD") ?? null,
                        DateFactura = row.Field<DateTime?>("DateFactura") ?? default,
                        ProviderName = row.Field<string>("ProviderName") ?? null,
                        Folio = row.Field<string>("Folio") ?? null,
                        TotalMXN = row.Field<double?>("TotalMXN") ?? 0,
                        TotalUSD = row.Field<double?>("TotalUSD") ?? 0,
                        PaymentConcept = row.Field<string>("PaymentConcept") ?? null,
                        RFC = row.Field<string>("RFC") ?? null,
                        UUID = row.Field<string>("UUID") ?? null,
                        GroupFile_ID = row.Field<int?>("GroupFile_ID") ?? 0,
                        IsXML = row.Field<int?>("IsXML") ?? 0,
                        IsPDF = row.Field<int?>("IsPDF") ?? 0,
                        OffTime = row.Field<bool?>("OffTime") ?? false,
                        IsFacturaProductor = row.Field<bool?>("IsFacturaProductor") ?? false,
                        IsForeign = row.Field<bool?>("IsForeign") ?? false,
                        IsSelected = false,
                        IsServicios = row.Field<bool?>("IsServicios") ?? false,
                        IsAduanal = row.Field<bool?>("IsAduanal") ?? false,
                        UsuarioAutoriza = row.Field<string>("UsuarioAutoriza") ?? String.Empty,
                    };
                    // Each table row becomes one item, so the list count equals the row count of
                    // the result.
                    DataList.Add(newItem);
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
        /// Adds one record through FIN_InsertCtrlScheduledPayment using the row's period, debt and
        /// creating user. No other field of row is sent, and the new id is not stored in
        /// InsertedId.
        /// </summary>
        public void Insert(CtrlScheduledPayment row)
        {
            try
            {
                var cmd = new SqlCommand("FIN_InsertCtrlScheduledPayment");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@PeriodPayment_ID", SqlDbType.Int).Value = row.PeriodPayment_ID;
                cmd.Parameters.AddWithValue("@Debt_Id", SqlDbType.NVarChar).Value = row.Debt_Id;
                cmd.Parameters.AddWithValue("@IdUserCreated", SqlDbType.Int).Value = row.IdUserCreated;

                (List<CtrlScheduledPayment> data, bool exitoso, string mensaje, int insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<CtrlScheduledPayment>(cmd);
                Success = exitoso;
                Message = mensaje;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }

        /// <summary>
        /// Schedules a batch of debts into one period in a single procedure call. All rows share
        /// the same user, period and offTime value.
        /// </summary>
        public void Insert(List<Debt> debts, int idUsuario, int periodPaymenId, bool offTime = false)
        {
            try
            {
                // Column order and types must match the table type behind @Payments, because
                // table-valued parameters bind DataTable columns by position.
                var dtDebts = new DataTable();
                dtDebts.Columns.Add("Debt_Id", typeof(int));
                dtDebts.Columns.Add("ScheduledPayment_ID", typeof(int));
                dtDebts.Columns.Add("PeriodPayment_ID", typeof(int));
                dtDebts.Columns.Add("OffTime", typeof(bool));
                dtDebts.Columns.Add("IdUserCreated", typeof(int));

                // An empty debts list sends an empty table. A null list throws here, which the
                // catch turns into Success false.
                foreach (var item in debts)
                {
                    DataRow row = dtDebts.NewRow();
                    row["Debt_Id"] = item.Debt_Id;
                    // ScheduledPayment_ID is always sent as 0 in this batch.
                    row["ScheduledPayment_ID"] = 0;
                    row["PeriodPayment_ID"] = periodPaymenId;
                    row["OffTime"] = offTime;
                    row["IdUserCreated"] = idUsuario;
                    dtDebts.Rows.Add(row);
                }
                // The whole batch goes in one call, so the procedure alone decides whether partial
                // inserts can happen.
                var cmd = new SqlCommand("FIN_InsertMultipleCtrlScheduledPayment");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Payments", SqlDbType.Structured).Value = dtDebts;

                (List<CtrlScheduledPayment> data, bool exitoso, string mensaje, int insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<CtrlScheduledPayment>(cmd);

                Success = exitoso;
                Message = mensaje;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }


        /// <summary>
        /// Same batch pattern as the Insert overload, without an OffTime column. It adds each
        /// debt's TotalMXN and TotalUSD as the payment amounts and one shared concept text. For
        /// example, debts totalling 100 MXN and 50 USD yield two rows carrying those amounts and
        /// the same PaymentConcept.
        /// </summary>
        public void InsertSpecialDebt(List<Debt> debts, int idUsuario, int periodPaymenId, string conceptCustom)
        {
            try
            {
                // Column order must match the table type expected by
                // FIN_InsertSpecialCtrlScheduledPayment, since rows bind by position.
                var dtDebts = new DataTable();
                dtDebts.Columns.Add("Debt_Id", typeof(int));
                dtDebts.Columns.Add("ScheduledPayment_ID", typeof(int));
                dtDebts.Columns.Add("PaymentMXN", typeof(double));
                dtDebts.Columns.Add("PaymentUSD", typeof(double));
                dtDebts.Columns.Add("PaymentConcept", typeof(string));
                dtDebts.Columns.Add("PeriodPayment_ID", typeof(int));
                dtDebts.Columns.Add("IdUserCreated", typeof(int));

                foreach (var item in debts)
                {
                    DataRow row = dtDebts.NewRow();
                    row["Debt_Id"] = item.Debt_Id;
                    row["ScheduledPayment_ID"] = 0;
                    row["PaymentMXN"] = item.TotalMXN;
                    row["PaymentUSD"] = item.TotalUSD;
                    row["PaymentConcept"] = conceptCustom;
                    row["PeriodPayment_ID"] = periodPaymenId;
                    row["IdUserCreated"] = idUsuario;
                    dtDebts.Rows.Add(row);
                }
                var cmd = new SqlCommand("FIN_InsertSpecialCtrlScheduledPayment");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Payments", SqlDbType.Structured).Value = dtDebts;

                (List<CtrlScheduledPayment> data, bool exitoso, string mensaje, int insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<CtrlScheduledPayment>(cmd);

                Success = exitoso;
                Message = mensaje;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }

        /// <summary>
        /// Elimina múltiples pagos del programador de pagos
        /// </summary>
        /// <param name="payments">Lista de pagos a eliminar</param>
        /// <param name="idUsuario">ID del usuario que realiza la operación</param>
        public void Delete(List<CtrlScheduledPayment> payments, int idUsuario)
        {
            try
            {
                // Crear DataTable para el UDT (User-Defined Table Type)
                var dtPayments = new DataTable();
                // Only the record id and the modifying user are sent. Other fields of each payment
                // are used only for the IsFacturaProductor filter after the delete.
                dtPayments.Columns.Add("CtrlScheduledPayment_ID", typeof(int));
                dtPayments.Columns.Add("IdUserModified", typeof(int));

                // Agregar filas al DataTable
                foreach (var payment in payments)
                {
                    // Every row gets the same idUsuario as the modifying user.
                    DataRow row = dtPayments.NewRow();
                    row["CtrlScheduledPayment_ID"] = payment.CtrlScheduledPayment_ID;
                    row["IdUserModified"] = idUsuario;
                    dtPayments.Rows.Add(row);
                }

                // Ejecutar el stored procedure
                var cmd = new SqlCommand("FIN_DeleteMultipleCtrlScheduledPayment");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Payments", SqlDbType.Structured).Value = dtPayments;

                (List<CtrlScheduledPayment> data, bool exitoso, string mensaje, int insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<CtrlScheduledPayment>(cmd);

                // Success set here gates the balance restore below; a failed delete skips it.
                Success = exitoso;
                Message = mensaje;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }

            // Restaurar saldos pendientes de las facturas de productor
            var facturasProductorasFinal = payments.Where(l => l.IsFacturaProductor).ToList();

            // Pending balances are restored only after a successful delete, and only for payments
            // flagged IsFacturaProductor. When none are flagged, the determination manager is not
            // created at all. Where() never returns null, so the Count check decides.
            if (Success && facturasProductorasFinal != null && facturasProductorasFinal.Count() > 0)
            {
                // This step runs outside the try block. An exception from RestoreSaldosPendientes
                // reaches the caller while Success still reports the delete as successful.
                ACO_DeterminacionWebManager acoDeterminacionManager = new ACO_DeterminacionWebManager();
                acoDeterminacionManager.RestoreSaldosPendientes(facturasProductorasFinal);
            }
        }

        public void Update(CtrlScheduledPayment row)
        {
            // Not supported; no update path exists for these records.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Obtiene los Saldos del día de HOY de corte
        /// </summary>
        public (double, double) GetSaldos(int walletID)
        {
            // These zeros are what the caller receives whenever the call fails or throws.
            double saldoMXN = 0;
            double saldoUSD = 0;
            try
            {
                // Replaced by the helper's result on the next line; the initial empty list only
                // serves as a declaration.
                var saldosDiaHoy = new List<SaldosDiaHoy>();

                var cmd = new SqlCommand("FIN_GetSaldos");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Wallet_ID", SqlDbType.Int).Value = walletID;
                (saldosDiaHoy, this.Success, this.Message, int insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<SaldosDiaHoy>(cmd);

                // Only the first row supplies both balances, and any further rows are ignored. An
                // empty result makes FirstOrDefault return null, so the property access throws and
                // the catch returns (0, 0) with Success false.
                saldoMXN = saldosDiaHoy.FirstOrDefault().SaldoMXN;
                saldoUSD = saldosDiaHoy.FirstOrDefault().SaldoUSD;

                // Both branches return the same tuple. Success is the only way to tell real zero
                // balances from a failed call.
                if (Success)
                    return (saldoMXN, saldoUSD);
            }
            catch (Exception ex)
            {
                // Message takes the exception text, replacing any message the helper set before
                // the failure.
                Message = ex.Message;
                Success = false;
            }
            return (saldoMXN, saldoUSD);
        }
    }
}
