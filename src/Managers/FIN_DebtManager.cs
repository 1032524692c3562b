/*
 * Keeps debt records for a wallet in SQL Server by running one stored procedure per operation and
 * mapping the rows back to Debt objects. Most methods build a SqlCommand, pass it to
 * DatabaseHelper or run it on their own connection, and report the outcome through the shared
 * Success and Message properties instead of throwing. Callers have to read those properties after
 * each call, because a value stays until another call overwrites it. Get and GetAllBy_v2 also fill
 * DataList, and Insert with an Xml sets InsertedId. Insert, Provision and GetAllBy_v2 send or
 * receive whole row sets through DataTable objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Logic.Helpers;
using Logic.Models;
using Logic.Models.Finance;

namespace Logic.Managers;

/// <summary>
/// Stateful manager: one instance holds the result of its most recent call, so sharing an instance
/// between concurrent callers would mix up Success, Message and DataList.
/// </summary>
public class FIN_DebtManager : IBaseManager<Debt>
{
    /// <summary>
    /// Set by every method that reaches the database, from the procedure's status or to false when
    /// an exception is caught.
    /// </summary>
    public bool Success { get; set; }
    /// <summary>
    /// Holds the procedure's message or the caught exception's text; several reads reset it to an
    /// empty string before running.
    /// </summary>
    public string Message { get; set; }
    /// <summary>
    /// Only Insert(Xml, int) and GetAllBy write this, so after any other call it still holds an
    /// older id.
    /// </summary>
    public int InsertedId { get; set; }
    /// <summary>
    /// Replaced by Get and GetAllBy_v2; GetAllBy returns its list without storing it here.
    /// </summary>
    public List<Debt> DataList { get; set; }
    public Debt Entity { get; set; }

    /// <summary>
    /// Read once when the class is first used. If the "AgroExportConnection" entry is absent, the
    /// indexer yields null and ToString throws during type initialization. Only GetAllBy and
    /// GetAllBy_v2 use this directly; the other methods leave the connection to DatabaseHelper.
    /// </summary>
    private static readonly string _ConnectionString = System.Configuration.ConfigurationManager
        .ConnectionStrings["AgroExportConnection"].ToString();

    public void Delete(int id)
    {
        // Deleting through this manager is not offered; Disable is the removal path that is
        // implemented.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Runs FIN_DeleteDebt for one debt id, passing the user who made the change, and keeps only
    /// the status and message from the helper's result.
    /// </summary>
    public void Disable(int id, int? idUsuario = null)
    {
        try
        {
            var cmd = new SqlCommand("FIN_DeleteDebt")
            {
                CommandType = CommandType.StoredProcedure
            };

            // AddWithValue first receives the numeric SqlDbType value, and the chained .Value
            // assignment then replaces it with the real argument, so the value sent is id; every
            // parameter in this class is built the same way.
            cmd.Parameters.AddWithValue("@Debt_Id", (int)SqlDbType.Int).Value   = id;
            cmd.Parameters.AddWithValue("@IdUserModified", (int)SqlDbType.Int).Value = idUsuario;

            (List<Xml> data, bool success, string message, int _) response =
                DatabaseHelper.SqlExecuteStoredProcedureQuery<Xml>(cmd);
            // The rows and the fourth tuple element are discarded; only the status and message are
            // kept.
            Success = response.success;
            Message = response.message;
        }
        catch (Exception ex)
        {
            Message = ex.Message;
            Success = false;
        }
    }

    public Debt Get(int id)
    {
        // Only the overload that also takes a wallet id is implemented.
        throw new NotSupportedException();
    }

    public Debt Get(int id, int walletId)
    {
        try
        {
            var cmd = new SqlCommand("FIN_GetDebtSingle")
            {
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.AddWithValue("@Xml_Id", (int)SqlDbType.Int).Value     = id;
            cmd.Parameters.AddWithValue("@Wallet_ID", (int)SqlDbType.Int).Value  = walletId;

            var exePro = DatabaseHelper.SqlExecuteStoredProcedureQuery<Debt>(cmd);
            // The helper's tuple names are data, result and sqlMessage; the other methods
            // deconstruct the same tuple under their own names.
            DataList = exePro.data;
            Success = exePro.result;
            Message = exePro.sqlMessage;
            
            // Returns the first row of the result, or null when the procedure returns no rows; the
            // whole list stays in DataList.
            return DataList.FirstOrDefault();
        }
        catch (Exception ex)
        {
            // On any exception the caller gets null, and Message holds the exception text.
            Message = ex.Message;
            Success = false;
            return null;
        }
    }

    /// <summary>
    /// Older reader for FIN_GetDebt that walks a SqlDataReader by hand and sends only the wallet
    /// id.
    /// </summary>
    [Obsolete]
    public List<Debt> GetAllBy(int? walletID = null)
    {
        try
        {
            // A local list is used here, so DataList keeps whatever the previous call left in it.
            var items = new List<Debt>();

            var cmd = new SqlCommand("FIN_GetDebt")
            {
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.AddWithValue("@Wallet_ID", (int)SqlDbType.Int).Value    = walletID;

            // Success starts as true, so a result with no status row counts as a success.
            Success = true;
            Message = string.Empty;

            // This method opens its own connection instead of using DatabaseHelper; the using
            // blocks close the reader and connection even when the mapping throws.
            using (SqlConnection conn = new SqlConnection(_ConnectionString))
            {
                cmd.Connection = conn;
                conn.Open();

                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // A row is treated as a status row when the result set has a Result column
                        // and that row's Result is not null. For example, a row with Result = 0
                        // and SqlMessage "x" sets Success to false and Message to "x" and adds no
                        // Debt.
                        if (DatabaseHelper.HasColumn(dr, "Result"))
                        {
                            if (!dr.IsDBNull(dr.GetOrdinal("Result")))
                            {
                                Success = dr.GetBoolean(dr.GetOrdinal("Result"));
                                Message = dr.IsDBNull(dr.GetOrdinal("SqlMessage")) ? string.Empty : dr.GetString(dr.GetOrdinal("SqlMessage"));

                                // InsertedId is copied only when the column exists and holds a
                                // value, so otherwise the previous value is kept.
                                if (DatabaseHelper.HasColumn(dr, "InsertedId"))
                                {
                                    if (!dr.IsDBNull(dr.GetOrdinal("InsertedId")))
                                    {
                                        InsertedId =dr.GetInt32(dr.GetOrdinal("InsertedId"));
                                    }
                                }
                                // A status row never becomes a Debt, but reading carries on, so
                                // data rows in the same result set are still collected.
                                continue;
                            }
                        }
                        
                        // Null columns map to 0 for numbers, false for flags, null for strings and
                        // default(DateTime) for DateFactura. A missing column makes GetOrdinal
                        // throw, which the catch turns into a null result.
                        var item = new Debt
                        {
                            IsSelected = false,
                            Debt_Id = (dr.IsDBNull(dr.GetOrdinal("Debt_Id")) ? 0 : dr.GetInt32(dr.GetOrdinal("Debt_Id"))),
                            IsRequisition = !dr.IsDBNull(dr.GetOrdinal("IsRequisition")) && dr.GetBoolean(dr.GetOrdinal("IsRequisition")),
                            ConceptCustom = dr.IsDBNull(dr.GetOrdinal("ConceptCustom")) ? null : dr.GetString(dr.GetOrdinal("ConceptCustom")),
                            Xml_Id = (dr.IsDBNull(dr.GetOrdinal("Xml_Id")) ? 0 : dr.GetInt32(dr.GetOrdinal("Xml_Id"))),
                            Wallet_ID = (dr.IsDBNull(dr.GetOrdinal("Wallet_ID")) ? 0 : dr.GetInt32(dr.GetOrdinal("Wallet_ID"))),
                            DateFactura = dr.IsDBNull(dr.GetOrdinal("DateFactura")) ? default : dr.GetDateTime(dr.GetOrdinal("DateFactura")),
                            Folio = dr.IsDBNull(dr.GetOrdinal("Folio")) ? null : dr.GetString(dr.GetOrdinal("Folio")),
                            ProviderName = dr.IsDBNull(dr.GetOrdinal("ProviderName")) ? null : dr.GetString(dr.GetOrdinal("ProviderName")),
                            TotalMXN = dr.IsDBNull(dr.GetOrdinal("TotalMXN")) ? 0 : dr.GetDouble(dr.GetOrdinal("TotalMXN")),
                            TotalUSD = dr.IsDBNull(dr.GetOrdinal("TotalUSD")) ? 0 : dr.GetDouble(dr.GetOrdinal("TotalUSD")),
                            PendingMXN = dr.IsDBNull(dr.GetOrdinal("PendingMXN")) ? 0 : dr.GetDouble(dr.GetOrdinal("PendingMXN")),
                            PendingUSD = dr.IsDBNull(dr.GetOrdinal("PendingUSD")) ? 0 : dr.GetDouble(dr.GetOrdinal("PendingUSD")),
                            OriginalMXN = dr.IsDBNull(dr.GetOrdinal("OriginalMXN")) ? 0 : dr.GetDouble(dr.GetOrdinal("OriginalMXN")),
                            OriginalUSD = dr.IsDBNull(dr.GetOrdinal("OriginalUSD")) ? 0 : dr.GetDouble(dr.GetOrdinal("OriginalUSD")),
                            PaymentConcept = dr.IsDBNull(dr.GetOrdinal("PaymentConcept")) ? null : dr.GetString(dr.GetOrdinal("PaymentConcept")),
                            RFC = dr.IsDBNull(dr.GetOrdinal("RFC")) ? null : dr.GetString(dr.GetOrdinal("RFC")),
                            Moneda = dr.IsDBNull(dr.GetOrdinal("Moneda")) ? null : dr.GetString(dr.GetOrdinal("Moneda")),
                            UUID = dr.IsDBNull(dr.GetOrdinal("UUID")) ? null : dr.GetString(dr.GetOrdinal("UUID")),
                            IsImport = !dr.IsDBNull(dr.GetOrdinal("IsImport")) && dr.GetBoolean(dr.GetOrdinal("IsImport")),
                            IsProvision = !dr.IsDBNull(dr.GetOrdinal("IsProvision")) && dr.GetBoolean(dr.GetOrdinal("IsProvision")),
                            IsAduanal = !dr.IsDBNull(dr.GetOrdinal("IsAduanal")) && dr.GetBoolean(dr.GetOrdinal("IsAduanal")),
                            IsServicios = !dr.IsDBNull(dr.GetOrdinal("IsServicios")) && dr.GetBoolean(dr.GetOrdinal("IsServicios")),
                            GroupFile_ID = (dr.IsDBNull(dr.GetOrdinal("GroupFile_ID")) ? 0 : dr.GetInt32(dr.GetOrdinal("GroupFile_ID"))),
                            IsXML = (dr.IsDBNull(dr.GetOrdinal("IsXML")) ? 0 : dr.GetInt32(dr.GetOrdinal("IsXML"))),
                            IsPDF = (dr.IsDBNull(dr.GetOrdinal("IsPDF")) ? 0 : dr.GetInt32(dr.GetOrdinal("IsPDF"))),
                        };

                        items.Add(item);
                    }
                }
            }

            // Returned even when a status row set Success to false, so callers should check
            // Success as well as the list.
            return items;
        }
        catch (Exception ex)
        {
            Message = ex.Message;
            Success = false;
            // null on an exception, which is different from the empty list returned for a
            // procedure with no rows.
            return null;
        }
    }

    /// <summary>
    /// Current reader for FIN_GetDebt. It also sends showDisabled and type, and maps rows through a
    /// DataTable instead of a live reader.
    /// </summary>
    public List<Debt> GetAllBy_v2(int? walletID = null, bool showDisabled = false, int type = 0)
    {
        try
        {
            var cmd = new SqlCommand("FIN_GetDebt")
            {
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.AddWithValue("@Wallet_ID", (int)SqlDbType.Int).Value    = walletID;
            cmd.Parameters.AddWithValue("@showDisabled", (int)SqlDbType.Bit).Value    = showDisabled;
            cmd.Parameters.AddWithValue("@type", (int)SqlDbType.Int).Value    = type;

            // These defaults matter only until CheckDbResult sets the status from the returned
            // table.
            Success = true;
            Message = string.Empty;

            var result = new DataTable();
            // DataList is reset before the query, so a failed status returns an empty list rather
            // than the previous call's rows.
            DataList = [];

            using (SqlConnection conn = new SqlConnection(_ConnectionString))
            {
                cmd.Connection = conn;

                // Fill opens the closed connection itself and closes it afterwards, which is why
                // there is no conn.Open here.
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                {
                    adapter.Fill(result);
                }
            }

            // The status is taken from the filled table as a whole before any row is mapped.
            var dbRes = DatabaseHelper.CheckDbResult(result);
            Success = dbRes.result;
            Message = dbRes.sqlMessage;

            // On a failed status the caller gets an empty list, not null; null is returned only
            // from the catch.
            if (!Success) return DataList;

            foreach(DataRow dr in result.Rows){
                
                // Unlike GetAllBy, null strings become string.Empty and null dates become
                // DateTime.Now at mapping time. This version also reads TimeSpan, Bonus,
                // IsDisabled and IsFacturaProductor.
                var item = new Debt
                {
                    IsSelected = false,
                    Debt_Id = dr.Field<int?>("Debt_Id") ?? 0,
                    IsRequisition = dr.Field<bool?>("IsRequisition") ?? false,
                    ConceptCustom = dr.Field<string>("ConceptCustom") ?? string.Empty,
                    Xml_Id = dr.Field<int?>("Xml_Id") ?? 0,
                    Wallet_ID = dr.Field<int?>("Wallet_ID") ?? 0,
                    DateFactura = dr.Field<DateTime?>("DateFactura") ?? DateTime.Now,
                    TimeSpan = dr.Field<DateTime?>("TimeSpan") ?? DateTime.Now,
                    Folio = dr.Field<string>("Folio") ?? string.Empty,
                    ProviderName = dr.Field<string>("ProviderName") ?? string.Empty,
                    TotalMXN = dr.Field<double?>("TotalMXN") ?? 0,
                    TotalUSD = dr.Field<double?>("TotalUSD") ?? 0,
                    Bonus = dr.Field<double?>("Bonus") ?? 0,
                    OriginalMXN = dr.Field<double?>("OriginalMXN") ?? 0,
                    OriginalUSD = dr.Field<double?>("OriginalUSD") ?? 0,
                    PendingMXN = dr.Field<double?>("PendingMXN") ?? 0,
                    PendingUSD = dr.Field<double?>("PendingUSD") ?? 0,
                    PaymentConcept = dr.Field<string>("PaymentConcept") ?? string.Empty,
                    RFC = dr.Field<string>("RFC") ?? string.Empty,
                    Moneda = dr.Field<string>("Moneda") ?? string.Empty,
                    UUID = dr.Field<string>("UUID") ?? string.Empty,
                    IsImport = dr.Field<bool?>("IsImport") ?? false,
                    IsProvision = dr.Field<bool?>("IsProvision") ?? false,
                    IsAduanal = dr.Field<bool?>("IsAduanal") ?? false,
                    IsDisabled = dr.Field<bool?>("IsDisabled") ?? false,
                    IsServicios = dr.Field<bool?>("IsServicios") ?? false,
                    GroupFile_ID = dr.Field<int?>("GroupFile_ID") ?? 0,
                    IsXML = dr.Field<int?>("IsXML") ?? 0,
                    IsPDF = dr.Field<int?>("IsPDF") ?? 0,
                    IsFacturaProductor = dr.Field<bool?>("IsFacturaProductor") ?? false,
                };
                // Only type 1 reads segmentoNegocio and UsuarioAutoriza. Field throws when a
                // column is not in the table, so for type 1 the procedure has to return both, or
                // the whole call ends in the catch and returns null.
                if(type == 1){
                    item.segmentoNegocio = dr.Field<string>("segmentoNegocio") ?? string.Empty;
                    item.UsuarioAutoriza = dr.Field<string>("UsuarioAutoriza") ?? string.Empty;
                }
                DataList.Add(item);
            }

            return DataList;
        }
        catch (Exception ex)
        {
            Message = ex.Message;
            Success = false;
            // Rows already added stay in DataList, but the caller receives null.
            return null;
        }
    }

    /// <summary>
    /// Inserts a debt from a parsed invoice, sending its concept lines to FIN_InsertDebt as a
    /// table-valued parameter together with the invoice fields.
    /// </summary>
    public void Insert(Xml row, int walletID)
    {
        try
        {
            // Table-valued parameters are matched by column position, so the order of these
            // columns has to follow the table type the procedure declares.
            var dataTable = new DataTable();
            dataTable.Columns.Add("Cantidad", typeof(float));
            dataTable.Columns.Add("Description", typeof(string));
            dataTable.Columns.Add("TotalUSD", typeof(float));
            dataTable.Columns.Add("TotalMXN", typeof(float));
            dataTable.Columns.Add("ClaveProdServ", typeof(string));
            dataTable.Columns.Add("ValorUnitario", typeof(float));
            dataTable.Columns.Add("ctrlProduct\uFEFFoConcepto_Id", typeof(int));

            // With no concepts, or a null list, the table is sent with its columns but no rows.
            if (row.ConceptsXml != null && row.ConceptsXml.Count() > 0)
            {
                foreach (var concept in row.ConceptsXml)
                {
                    var _row = dataTable.NewRow();
                    // Cantidad, TotalUSD, TotalMXN and ValorUnitario are stored in float
                    // (single-precision) columns.
                    _row["Cantidad"] = concept.Cantidad;
                    _row["Description"] = concept.Description;
                    _row["TotalUSD"] = concept.TotalUSD;
                    _row["TotalMXN"] = concept.TotalMXN;
                    _row["ClaveProdServ"] = concept.ClaveProdServ;
                    _row["ValorUnitario"] = concept.ValorUnitario;
                    _row["ctrlProduct\uFEFFoConcepto_Id"] = concept.ctrlProductoConcepto_Id;

                    dataTable.Rows.Add(_row);
                }
            }

            var cmd = new SqlCommand("FIN_InsertDebt")
            {
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.AddWithValue("@Wallet_ID", (int)SqlDbType.Int).Value    = walletID;
            cmd.Parameters.AddWithValue("@FileName", (int)SqlDbType.NVarChar).Value    = row.FileName;
            cmd.Parameters.AddWithValue("@Extension", (int)SqlDbType.NVarChar).Value    = row.Extension;
            cmd.Parameters.AddWithValue("@OriginalName", (int)SqlDbType.NVarChar).Value    = row.OriginalName;
            cmd.Parameters.AddWithValue("@FileName2", (int)SqlDbType.NVarChar).Value    = row.FileName2;
            cmd.Parameters.AddWithValue("@Extension2", (int)SqlDbType.NVarChar).Value    = row.Extension2;
            cmd.Parameters.AddWithValue("@OriginalName2", (int)SqlDbType.NVarChar).Value    = row.OriginalName2;
            cmd.Parameters.AddWithValue("@DateFactura", (int)SqlDbType.DateTime).Value    = row.DateFactura;
            cmd.Parameters.AddWithValue("@Folio", (int)SqlDbType.NVarChar).Value    = row.Folio ;
            cmd.Parameters.AddWithValue("@TotalMXN", (int)SqlDbType.Float).Value    = row.TotalMXN;
            cmd.Parameters.AddWithValue("@TotalUSD", (int)SqlDbType.Float).Value    = row.TotalUSD ;
            cmd.Parameters.AddWithValue("@PaymentConcept", (int)SqlDbType.NVarChar).Value    = row.PaymentConcept;
            cmd.Parameters.AddWithValue("@ProviderName", (int)SqlDbType.NVarChar).Value    = row.ProviderName ;
            cmd.Parameters.AddWithValue("@ProviderRFC", (int)SqlDbType.NVarChar).Value    = row.ProviderRFC;
            cmd.Parameters.AddWithValue("@Moneda", (int)SqlDbType.NVarChar).Value    = row.Moneda ;
            cmd.Parameters.AddWithValue("@TotalImpuestosTransladados", (int)SqlDbType.Float).Value    = row.TotalImpuestosTransladados;
            cmd.Parameters.AddWithValue("@TasaCuota", (int)SqlDbType.Float).Value    = row.TasaCuota;
            cmd.Parameters.AddWithValue("@MetodoPago", (int)SqlDbType.NVarChar).Value    = row.MetodoPago ;
            cmd.Parameters.AddWithValue("@IsDetermined", (int)SqlDbType.Bit).Value    = row.IsDetermined;
            cmd.Parameters.AddWithValue("@IsFacturaProductor", (int)SqlDbType.Bit).Value    = row.IsFacturaProductor;
            cmd.Parameters.AddWithValue("@UUID", (int)SqlDbType.NVarChar).Value    = row.UUID ;
            cmd.Parameters.AddWithValue("@IsImport", (int)SqlDbType.NVarChar).Value    = row.IsImport;
            cmd.Parameters.AddWithValue("@IdUserCreated", (int)SqlDbType.Int).Value    = row.IdUserCreated;
            // Structured makes the DataTable go to the server as a table-valued parameter.
            cmd.Parameters.AddWithValue("@Concepts", (int)SqlDbType.Structured).Value    = dataTable;

            (List<Xml> data, bool success, string message, int insertedId) response =
                DatabaseHelper.SqlExecuteStoredProcedureQuery<Xml>(cmd);

            Success = response.success;
            Message = response.message;
            // The helper's fourth tuple element is the new id; it is written even when the insert
            // reports failure.
            InsertedId = response.insertedId;
        }
        catch (Exception ex)
        {
            Message = ex.Message;
            Success = false;
        }
    }

    /// <summary>
    /// Inserts a debt without concept lines through FIN_InsertSingleDebt. The custom concept text
    /// is passed separately and defaults to an empty string.
    /// </summary>
    public void InsertSingle(Xml row, int walletID, string conceptCustom = "")
    {
        try
        {
            var cmd = new SqlCommand("FIN_InsertSingleDebt")
            {
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.AddWithValue("@Wallet_ID", (int)SqlDbType.Int).Value = walletID;
            cmd.Parameters.AddWithValue("@FileName", (int)SqlDbType.NVarChar).Value    = row.FileName;
            cmd.Parameters.AddWithValue("@Extension", (int)SqlDbType.NVarChar).Value    = row.Extension;
            cmd.Parameters.AddWithValue("@OriginalName", (int)SqlDbType.NVarChar).Value    = row.OriginalName;
            cmd.Parameters.AddWithValue("@FileName2", (int)SqlDbType.NVarChar).Value    = row.FileName2;
            cmd.Parameters.AddWithValue("@Extension2", (int)SqlDbType.NVarChar).Value    = row.Extension2;
            cmd.Parameters.AddWithValue("@OriginalName2", (int)SqlDbType.NVarChar).Value    = row.OriginalName2;
            cmd.Parameters.AddWithValue("@DateFactura", (int)SqlDbType.DateTime).Value    = row.DateFactura;
            cmd.Parameters.AddWithValue("@Folio", (int)SqlDbType.NVarChar).Value    = row.Folio ;
            cmd.Parameters.AddWithValue("@TotalMXN", (int)SqlDbType.Float).Value    = row.TotalMXN;
            cmd.Parameters.AddWithValue("@TotalUSD", (int)SqlDbType.Float).Value    = row.TotalUSD ;
            cmd.Parameters.AddWithValue("@PaymentConcept", (int)SqlDbType.NVarChar).Value    = row.PaymentConcept;
            cmd.Parameters.AddWithValue("@ConceptCustom", (int)SqlDbType.NVarChar).Value    = conceptCustom;
            cmd.Parameters.AddWithValue("@ProviderName", (int)SqlDbType.NVarChar).Value    = row.ProviderName ;
            cmd.Parameters.AddWithValue("@ProviderRFC", (int)SqlDbType.NVarChar).Value    = row.ProviderRFC;
            cmd.Parameters.AddWithValue("@Moneda", (int)SqlDbType.NVarChar).Value    = row.Moneda ;
            cmd.Parameters.AddWithValue("@UUID", (int)SqlDbType.NVarChar).Value    = row.UUID ;
            cmd.Parameters.AddWithValue("@IsImport", (int)SqlDbType.NVarChar).Value    = row.IsImport;
            cmd.Parameters.AddWithValue("@IdUserCreated", (int)SqlDbType.Int).Value    = row.IdUserCreated;

            (List<Xml> data, bool success, string message, int _) response =
                DatabaseHelper.SqlExecuteStoredProcedureQuery<Xml>(cmd);
            // InsertedId is not updated here, so it still holds the value from an earlier insert.
            Success = response.success;
            Message = response.message;
        }
        catch (Exception ex)
        {
            Message = ex.Message;
            Success = false;
        }
    }

    [Obsolete("Better use the insert with XML parameter")]
    public void Insert(Debt row)
    {
        // Always throws; the Xml-based Insert is the working path.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Sends only the requisition flag, custom concept, both totals and the modifying user for the
    /// given Debt_Id; no other field on row is written.
    /// </summary>
    public void Update(Debt row)
    {
        try
        {
            var cmd = new SqlCommand("FIN_UpdateDebt")
            {
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.AddWithValue("@Debt_Id", (int)SqlDbType.Int).Value    = row.Debt_Id;
            cmd.Parameters.AddWithValue("@IsRequisition", (int)SqlDbType.Bit).Value    = row.IsRequisition;
            cmd.Parameters.AddWithValue("@ConceptCustom", (int)SqlDbType.NVarChar).Value    = row.ConceptCustom;
            cmd.Parameters.AddWithValue("@TotalMXN", (int)SqlDbType.Float).Value    = row.TotalMXN;
            cmd.Parameters.AddWithValue("@TotalUSD", (int)SqlDbType.Float).Value    = row.TotalUSD;
            cmd.Parameters.AddWithValue("@IdUserModified", (int)SqlDbType.Int).Value = row.IdUserModified;

            (List<Debt> data, bool success, string message, int _) response =
                DatabaseHelper.SqlExecuteStoredProcedureQuery<Debt>(cmd);

            // Returned rows are discarded; only the status and message are kept.
            Success = response.success;
            Message = response.message;
        }
        catch (Exception ex)
        {
            Message = ex.Message;
            Success = false;
        }
    }

    /// <summary>
    /// Marks a batch of debts in one call to FIN_ProvisionDebts. Each row carries the debt's own
    /// IsProvision value, while the payment period and user are the same for every row.
    /// </summary>
    public void Provision(IEnumerable<Debt> debts, int idUsuario, int periodPaymenId)
    {
        try
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add("Debt_Id", typeof(int));
            dataTable.Columns.Add("PeriodPayment_ID", typeof(int));
            dataTable.Columns.Add("IsProvision", typeof(bool));
            dataTable.Columns.Add("IdUserModified", typeof(int));

            // An empty sequence still calls the procedure, with an empty table.
            foreach (var item in debts)
            {
                var row = dataTable.NewRow();

                row["Debt_Id"] = item.Debt_Id;
                row["PeriodPayment_ID"] = periodPaymenId;
                row["IsProvision"] = item.IsProvision;
                row["IdUserModified"] = idUsuario;

                dataTable.Rows.Add(row);
            }

            var cmd = new SqlCommand("FIN_ProvisionDebts")
            {
                CommandType = CommandType.StoredProcedure
            };

            // The DataTable is sent as a table-valued parameter, so its column order has to match
            // the procedure's table type.
            cmd.Parameters.AddWithValue("@DebtsProvision", (int)SqlDbType.Structured).Value    = dataTable;

            (List<Debt> data, bool success, string message, int _) response =
                DatabaseHelper.SqlExecuteStoredProcedureQuery<Debt>(cmd);

            Success = response.success;
            Message = response.message;
        }
        catch (Exception ex)
        {
            Message = ex.Message;
            Success = false;
        }
    }

    /// <summary>
    /// Runs FIN_SyncConceptProviders for one wallet and keeps only the status and message.
    /// </summary>
    public void SyncConncepts(int walletID)
    {
        try
        {
            var cmd = new SqlCommand("FIN_SyncConceptProviders")
            {
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.AddWithValue("@Wallet_ID", (int)SqlDbType.Int).Value    = walletID;

            (List<Debt> data, bool success, string message, int _) response =
                DatabaseHelper.SqlExecuteStoredProcedureQuery<Debt>(cmd);

            Success = response.success;
            Message = response.message;
        }
        catch (Exception ex)
        {
            Message = ex.Message;
            Success = false;
        }
    }

    public void Restore(int id, int idUserCreated)
    {
        try
        {
            var cmd = new SqlCommand("FIN_RestoreDebt")
            {
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.AddWithValue("@Debt_Id", (int)SqlDbType.Int).Value   = id;
            cmd.Parameters.AddWithValue("@IdUserCreated", (int)SqlDbType.Int).Value = idUserCreated;

            (List<Xml> data, bool success, string message, int _) response =
                DatabaseHelper.SqlExecuteStoredProcedureQuery<Xml>(cmd);
            Success = response.success;
            Message = response.message;
        }
        catch (Exception ex)
        {
            Message = ex.Message;
            Success = false;
        }
    }

    /// <summary>
    /// Moves the invoice identified by xmlID to the wallet walletId through FIN_ChangeWalletBill,
    /// recording the modifying user.
    /// </summary>
    public void ChangeBillWallet(int xmlID, int idUserModified, int walletId)
    {
        try
        {
            var cmd = new SqlCommand("FIN_ChangeWalletBill")
            {
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.AddWithValue("@Xml_Id", (int)SqlDbType.Int).Value   = xmlID;
            cmd.Parameters.AddWithValue("@IdUserModified", (int)SqlDbType.Int).Value = idUserModified;
            cmd.Parameters.AddWithValue("@Wallet_ID", (int)SqlDbType.Int).Value     = walletId;

            (List<Xml> data, bool success, string message, int _) response =
                DatabaseHelper.SqlExecuteStoredProcedureQuery<Xml>(cmd);
            Success = response.success;
            Message = response.message;
        }
        catch (Exception ex)
        {
            Message = ex.Message;
            Success = false;
        }
    }

    /// <summary>
    /// Searches invoices through FIN_SearchBill using a search text and a provider text, and
    /// returns the matching locations.
    /// </summary>
    public List<Models.Finance.BillLocation> SearchBill(string search, string proveedor)
    {
        try
        {
            var cmd = new SqlCommand("FIN_SearchBill")
            {
                CommandType = CommandType.StoredProcedure
            };

            cmd.Parameters.AddWithValue("@Search", (int)SqlDbType.Int).Value = search;
            cmd.Parameters.AddWithValue("@Proveedor", (int)SqlDbType.Int).Value = proveedor;

            // These defaults are overwritten by the helper's status straight away unless the call
            // throws.
            Success = true;
            Message = string.Empty;

            var result = new List<BillLocation>();

            var response = DatabaseHelper.SqlExecuteStoredProcedureQuery<BillLocation>(cmd);
            result = response.data;
            Success = response.result;
            Message = response.sqlMessage;

            // The list is returned only on success; a failed status and an exception both fall
            // through to the null below.
            if (Success)
                return result;
        }
        catch (Exception ex)
        {
            Message = ex.Message;
            Success = false;
        }

        // null means failure here; Message says why.
        return null;
    }
}
