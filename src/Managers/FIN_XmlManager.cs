/*
 * Stores, lists, disables and edits Xml records that carry invoice data (folio, totals in MXN and
 * USD, provider, currency, UUID) and up to two attached files. Each public method builds a
 * SqlCommand with CommandType.StoredProcedure, passes it to DatabaseHelper, and copies the
 * helper's outcome into the shared Success and Message properties. Exceptions are caught and
 * turned into Success = false with the exception text, so callers must read Success and Message
 * right after each call, before the next call overwrites them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logic.Helpers;
using Logic.Models;
using Logic.Models.Finance;

namespace Logic.Managers
{
    public partial class FIN_XmlManager : IBaseManager<Xml>
    {
        /// <summary>
        /// Outcome of the most recent call; every public method sets it on each path, and it is
        /// false whenever an exception was caught.
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// Holds the text reported by the stored procedure, or the caught exception's message on
        /// failure.
        /// </summary>
        public string Message { get; set; }
        public int InsertedId { get; set; }
        /// <summary>
        /// These interface members can be reached only through an IBaseManager&lt;Xml&gt;
        /// reference, and each one throws NotSupportedException; the public methods below are the
        /// supported way in.
        /// </summary>
        List<Xml> IBaseManager<Xml>.DataList { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        Xml IBaseManager<Xml>.Entity { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        Xml IBaseManager<Xml>.Get(int id) => throw new NotSupportedException();
        void IBaseManager<Xml>.Update(Xml row) => throw new NotSupportedException();
        void IBaseManager<Xml>.Delete(int id) => throw new NotSupportedException();

        /// <summary>
        /// Runs FIN_DeleteXml for one record id, passing the id of the user making the change, and
        /// so also serves as IBaseManager&lt;Xml&gt;.Disable.
        /// </summary>
        public void Disable(int id, int? idUsuario = null)
        {
            try
            {
                var sqlCommand = new SqlCommand("FIN_DeleteXml");
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.AddWithValue("@Xml_Id", SqlDbType.Int).Value = id;
                sqlCommand.Parameters.AddWithValue("@IdUserModified", SqlDbType.Int).Value = idUsuario;

                // This is a non-query call, so no rows come back: Item1 is the success flag and
                // Item2 the message.
                var result = DatabaseHelper.SqlExecuteStoredProcedureNonQuery(sqlCommand);
                Success = result.Item1;
                Message = result.Item2;
            }
            catch (Exception ex)
            {
                // Failures never propagate to the caller; they show up only in Success and
                // Message.
                Message = ex.Message;
                Success = false;
            }
        }

        public List<Xml> GetAllBy(int? idEmpresa = null, int? idUser = 0)
        {
            try
            {
                var dataList = new List<Xml>();
                var sqlCommand = new SqlCommand("FIN_GetXml");
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.AddWithValue("@Id_Empresa", SqlDbType.Int).Value = idEmpresa;
                sqlCommand.Parameters.AddWithValue("@IdUserCreated", SqlDbType.Int).Value = idUser;
                (dataList, Success, Message, _) = DatabaseHelper.SqlExecuteStoredProcedureQuery<Xml>(sqlCommand);
                // The list is the first element of the helper's tuple. The second and third
                // elements go straight into Success and Message, and the fourth is discarded.
                return dataList;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }
        /// <summary>
        /// A call with a single argument binds to this overload rather than the two-parameter one,
        /// because it needs no defaults filled in. id is sent to FIN_GetXml as the company filter.
        /// </summary>
        public List<Xml> GetAllBy(int? id = null)
        {
            try
            {
                var dataList = new List<Xml>();
                var sqlCommand = new SqlCommand("FIN_GetXml");
                sqlCommand.CommandType = CommandType.StoredProcedure;
                // Only the company filter is sent; unlike the two-parameter overload, no
                // @IdUserCreated is added.
                sqlCommand.Parameters.AddWithValue("@Id_Empresa", SqlDbType.Int).Value = id;
                (dataList, Success, Message, _) = DatabaseHelper.SqlExecuteStoredProcedureQuery<Xml>(sqlCommand);
                return dataList;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }

        /// <summary>
        /// Inserts a record tied to a wallet through FIN_InsertXml, sending the wallet id and the
        /// full field set, including both files and the provider RFC.
        /// </summary>
        public void Insert(Xml row, int walletID)
        {
            try
            {
                var sqlCommand = new SqlCommand("FIN_InsertXml");
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.AddWithValue("@Wallet_ID", SqlDbType.Int).Value = walletID;
                // FileName, Extension and OriginalName describe the first attached file, and the
                // fields ending in 2 describe a second file.
                sqlCommand.Parameters.AddWithValue("@FileName", SqlDbType.NVarChar).Value = row.FileName;
                sqlCommand.Parameters.AddWithValue("@Extension", SqlDbType.NVarChar).Value = row.Extension;
                sqlCommand.Parameters.AddWithValue("@OriginalName", SqlDbType.NVarChar).Value = row.OriginalName;
                sqlCommand.Parameters.AddWithValue("@FileName2", SqlDbType.NVarChar).Value = row.FileName2;
                sqlCommand.Parameters.AddWithValue("@Extension2", SqlDbType.NVarChar).Value = row.Extension2;
                sqlCommand.Parameters.AddWithValue("@OriginalName2", SqlDbType.NVarChar).Value = row.OriginalName2;
                sqlCommand.Parameters.AddWithValue("@DateFactura", SqlDbType.DateTime).Value = row.DateFactura;
                sqlCommand.Parameters.AddWithValue("@Folio", SqlDbType.NVarChar).Value = row.Folio;
                sqlCommand.Parameters.AddWithValue("@TotalMXN", SqlDbType.Float).Value = row.TotalMXN;
                sqlCommand.Parameters.AddWithValue("@TotalUSD", SqlDbType.Float).Value = row.TotalUSD;
                sqlCommand.Parameters.AddWithValue("@PaymentConcept", SqlDbType.NVarChar).Value = row.PaymentConcept;
                sqlCommand.Parameters.AddWithValue("@ProviderName", SqlDbType.NVarChar).Value = row.ProviderName;
                sqlCommand.Parameters.AddWithValue("@ProviderRFC", SqlDbType.NVarChar).Value = row.ProviderRFC;
                sqlCommand.Parameters.AddWithValue("@Moneda", SqlDbType.NVarChar).Value = row.Moneda;
                sqlCommand.Parameters.AddWithValue("@UUID", SqlDbType.NVarChar).Value = row.UUID;
                sqlCommand.Parameters.AddWithValue("@IdUserCreated", SqlDbType.Int).Value = row.IdUserCreated;

                // The call goes through the query helper, but the returned rows in Item1 are never
                // read.
                var resultFromStoreProcedure = DatabaseHelper
                    .SqlExecuteStoredProcedureQuery<Xml>(sqlCommand);

                // Item2 is the success flag and Item3 the message; these are the same elements
                // that other methods read as result and sqlMessage.
                Success = resultFromStoreProcedure.Item2;
                Message = resultFromStoreProcedure.Item3;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }
        /// <summary>
        /// Implements IBaseManager&lt;Xml&gt;.Insert by calling the same FIN_InsertXml with fewer
        /// fields: it sends no wallet id, extension, original name, second file or provider RFC.
        /// </summary>
        public void Insert(Xml row)
        {
            try
            {
                var sqlCommand = new SqlCommand("FIN_InsertXml");
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.AddWithValue("@FileName", SqlDbType.Int).Value = row.FileName;
                sqlCommand.Parameters.AddWithValue("@DateFactura", SqlDbType.DateTime).Value = row.DateFactura;
                sqlCommand.Parameters.AddWithValue("@Folio", SqlDbType.NVarChar).Value = row.Folio;
                sqlCommand.Parameters.AddWithValue("@TotalMXN", SqlDbType.Float).Value = row.TotalMXN;
                sqlCommand.Parameters.AddWithValue("@TotalUSD", SqlDbType.Float).Value = row.TotalUSD;
                sqlCommand.Parameters.AddWithValue("@PaymentConcept", SqlDbType.NVarChar).Value = row.PaymentConcept;
                sqlCommand.Parameters.AddWithValue("@ProviderName", SqlDbType.NVarChar).Value = row.ProviderName;
                sqlCommand.Parameters.AddWithValue("@Moneda", SqlDbType.NVarChar).Value = row.Moneda;
                sqlCommand.Parameters.AddWithValue("@UUID", SqlDbType.NVarChar).Value = row.UUID;
                sqlCommand.Parameters.AddWithValue("@IdUserCreated", SqlDbType.Int).Value = row.IdUserCreated;

                var resultFromStoreProcedure = DatabaseHelper
                    .SqlExecuteStoredProcedureQuery<Xml>(sqlCommand);

                Success = resultFromStoreProcedure.Item2;
                Message = resultFromStoreProcedure.Item3;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }
        /// <summary>
        /// Edits an existing record by id through FIN_EditDebt in a single call, sending bank name,
        /// clabe, totals including retentions, provider data, concept, currency, UUID and both file
        /// sets.
        /// </summary>
        public void Update(int xmlId, string bankName, string clabe, string folio, double totalMXN, double totalUSD, double totalRetenciones, DateTime dateFactura, string providerName, string rfc, string conceptCustom, string moneda, string uuid, int idUserCreated, string fileName, string extension, string originalName, string fileName2, string extension2, string originalName2)
        {
            try
            {
                var sqlCommand = new SqlCommand("FIN_EditDebt");
                sqlCommand.CommandType = CommandType.StoredProcedure;
                // Stored-procedure parameters are bound by name, so the order here does not have
                // to follow the method signature. Note that conceptCustom is sent as
                // @PaymentConcept and rfc as @ProviderRFC.
                sqlCommand.Parameters.AddWithValue("@Xml_Id", SqlDbType.Int).Value = xmlId;
                sqlCommand.Parameters.AddWithValue("@BankName", SqlDbType.NVarChar).Value = bankName;
                sqlCommand.Parameters.AddWithValue("@Clabe", SqlDbType.NVarChar).Value = clabe;
                sqlCommand.Parameters.AddWithValue("@Folio", SqlDbType.NVarChar).Value = folio;
                sqlCommand.Parameters.AddWithValue("@TotalMXN", SqlDbType.Float).Value = totalMXN;
                sqlCommand.Parameters.AddWithValue("@TotalUSD", SqlDbType.Float).Value = totalUSD;
                sqlCommand.Parameters.AddWithValue("@TotalRetenciones", SqlDbType.Float).Value = totalRetenciones;
                sqlCommand.Parameters.AddWithValue("@DateFactura", SqlDbType.DateTime).Value = dateFactura;
                sqlCommand.Parameters.AddWithValue("@ProviderName", SqlDbType.NVarChar).Value = providerName;
                sqlCommand.Parameters.AddWithValue("@ProviderRFC", SqlDbType.NVarChar).Value = rfc;
                sqlCommand.Parameters.AddWithValue("@Moneda", SqlDbType.NVarChar).Value = moneda;
                sqlCommand.Parameters.AddWithValue("@UUID", SqlDbType.NVarChar).Value = uuid;
                sqlCommand.Parameters.AddWithValue("@PaymentConcept", SqlDbType.NVarChar).Value = conceptCustom;
                sqlCommand.Parameters.AddWithValue("@IdUserCreated", SqlDbType.Int).Value = idUserCreated;
                sqlCommand.Parameters.AddWithValue("@FileName", SqlDbType.NVarChar).Value = fileName;
                sqlCommand.Parameters.AddWithValue("@Extension", SqlDbType.NVarChar).Value = extension;
                sqlCommand.Parameters.AddWithValue("@OriginalName", SqlDbType.NVarChar).Value = originalName;
                sqlCommand.Parameters.AddWithValue("@FileName2", SqlDbType.NVarChar).Value = fileName2;
                sqlCommand.Parameters.AddWithValue("@Extension2", SqlDbType.NVarChar).Value = extension2;
                sqlCommand.Parameters.AddWithValue("@OriginalName2", SqlDbType.NVarChar).Value = originalName2;

                // The rows are typed as Debt but never read; only the tuple's named result and
                // sqlMessage elements are used.
                var result_from_store_procedure = DatabaseHelper.SqlExecuteStoredProcedureQuery<Debt>(sqlCommand);

                Success = result_from_store_procedure.result;
                Message = result_from_store_procedure.sqlMessage;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }
    }
}
