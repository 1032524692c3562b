/*
 * Manages provider records through stored procedures: it lists, inserts, updates and disables
 * them, while Delete and Get throw NotSupportedException. Insert, Update and Disable pass their
 * command to DatabaseHelper.SqlExecuteStoredProcedureQuery. GetAllBy instead opens its own
 * connection from the static connection string, fills a DataTable, lets
 * DatabaseHelper.CheckDbResult judge the table, and then maps each row by hand. Every working
 * method records its outcome in Success and Message instead of throwing, so callers must check
 * them after each call. Insert also leaves the new key in InsertedId.
 */
using Logic.Helpers;
using Logic.Models.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace Logic.Managers.Util
{
    public class UTIL_ProviderManager : IBaseManager<UTIL_Provider>
    {
        /// <summary>
        /// Read once when the type is first used. If the "RenveMexConnection" entry is missing, the
        /// first use of this class throws a type initializer exception rather than a per-call
        /// error.
        /// </summary>
        private static readonly string _ConnectionString = ConfigurationManager.ConnectionStrings["RenveMexConnection"].ToString();

        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }
        public List<UTIL_Provider> DataList { get; set; }
        public DataTable DataTable { get; set; }
        public UTIL_Provider Entity { get; set; }

        public void Delete(int id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sends the provider id and the optional user id to the disable procedure. A null
        /// idUsuario leaves the parameter's Value null, so SqlClient leaves it out and the
        /// procedure uses its own default. The rows the helper returns are discarded, and only its
        /// flag and message are kept.
        /// </summary>
        public void Disable(int idProvider, int? idUsuario = null)
        {
            try
            {
                SqlCommand cmdQuery = new SqlCommand("FIN_DisableProvider");
                cmdQuery.CommandType = CommandType.StoredProcedure;
                cmdQuery.Parameters.AddWithValue("@Provider_ID", SqlDbType.Int).Value = idProvider;
                cmdQuery.Parameters.AddWithValue("@IdUserModified", SqlDbType.Int).Value = idUsuario;

                var result = DatabaseHelper.SqlExecuteStoredProcedureQuery<UTIL_Provider>(cmdQuery);
                Success = result.result;
                Message = result.sqlMessage;
            }
            catch (Exception ex)
            {
                this.Message = ex.Message;
                this.Success = false;
            }
        }

        public UTIL_Provider Get(int id)
        {
            throw new NotSupportedException();
        }

        public List<UTIL_Provider> GetAllBy(int? id = null)
        {
            try
            {
                SqlCommand cmdQuery = new SqlCommand("FIN_GetProviders");
                cmdQuery.CommandType = CommandType.StoredProcedure;
                cmdQuery.Parameters.AddWithValue("@Wallet_ID", SqlDbType.Int).Value = id;

                // State is reset before the query so that a list or message from an earlier call
                // never carries into this one. DataList is a new list on every call.
                this.Success = true;
                this.Message = "";
                this.DataList = new List<UTIL_Provider>();

                DataTable tabla = new DataTable();
                using (SqlConnection con = new SqlConnection(_ConnectionString))
                {
                    cmdQuery.Connection = con;
                    using (SqlDataAdapter adp = new SqlDataAdapter(cmdQuery))
                    {
                        // Fill opens the closed connection itself and closes it again afterwards.
                        // The using block disposes the connection even when Fill throws.
                        adp.Fill(tabla);
                    }
                }

                (this.Success, this.Message, int catchStatus) = DatabaseHelper.CheckDbResult(tabla);

                // CheckDbResult has just overwritten Success and Message from the table's content,
                // and its third value is discarded. Rows are mapped only when it reports success.
                if (this.Success)
                {
                    foreach (DataRow row in tabla.Rows)
                    {
                        UTIL_Provider item = new UTIL_Provider();
                        // Each NULL column becomes a neutral default: 0 for ids and discounts, an
                        // empty string for text, and false for flags. For example, a row whose
                        // Phone is NULL yields Phone == "". A missing column, or a column of
                        // another type, makes Field<T> throw, and the catch turns that into a null
                        // result.
                        item.Provider_ID = row.Field<int?>("Provider_ID") ?? 0;
                        item.ProviderName = row.Field<string>("ProviderName") ?? string.Empty;
                        item.RFC = row.Field<string>("RFC") ?? string.Empty;
                        item.ProviderName_Collate = row.Field<string>("ProviderName_Collate") ?? string.Empty;
                        item.Address = row.Field<string>("Address") ?? string.Empty;
                        item.Phone = row.Field<string>("Phone") ?? string.Empty;
                        item.Clabe = row.Field<string>("Clabe") ?? string.Empty;
                        item.BankName = row.Field<string>("BankName") ?? string.Empty;
                        item.ClabeUSD = row.Field<string>("ClabeUSD") ?? string.Empty;
                        item.BankNameUSD = row.Field<string>("BankNameUSD") ?? string.Empty;
                        item.IsReliable = row.Field<bool?>("IsReliable") ?? false;
                        item.ConceptCustom = row.Field<string>("ConceptCustom") ?? string.Empty;
                        item.DiscountMXN = row.Field<double?>("DiscountMXN") ?? 0;
                        item.DiscountUSD = row.Field<double?>("DiscountUSD") ?? 0;

                        item.IsForeign = row.Field<bool?>("IsForeign") ?? false;
                        item.IsAduanal = row.Field<bool?>("IsAduanal") ?? false;
                        item.IsServicios = row.Field<bool?>("IsServicios") ?? false;

                        DataList.Add(item);

                    }
                }
                return DataList;
            }
            catch (Exception ex)
            {
                this.Message = ex.Message;
                this.Success = false;
                return null;
            }
        }

        public void Insert(UTIL_Provider row)
        {
            try
            {
                // A null ProviderName or RFC throws here, before any database call, so Success
                // ends false with the exception message. TrimStart followed by TrimEnd strips
                // whitespace at both ends, so "  Foo " becomes "Foo".
                row.ProviderName = row.ProviderName.TrimStart().TrimEnd();
                row.RFC = row.RFC.TrimStart().TrimEnd();

                SqlCommand cmdQuery = new SqlCommand("FIN_InsertProvider");
                cmdQuery.CommandType = CommandType.StoredProcedure;
                // The SqlDbType passed to AddWithValue is only the initial value, and the
                // assignment replaces it, so this parameter carries the trimmed name string.
                cmdQuery.Parameters.AddWithValue("@ProviderName", SqlDbType.Int).Value = row.ProviderName;
                cmdQuery.Parameters.AddWithValue("@RFC", SqlDbType.NVarChar).Value = row.RFC;
                cmdQuery.Parameters.AddWithValue("@Description", SqlDbType.NVarChar).Value = row.Description;
                cmdQuery.Parameters.AddWithValue("@Address", SqlDbType.NVarChar).Value = row.Address;
                cmdQuery.Parameters.AddWithValue("@Phone", SqlDbType.NVarChar).Value = row.Phone;
                cmdQuery.Parameters.AddWithValue("@Clabe", SqlDbType.NVarChar).Value = row.Clabe;
                cmdQuery.Parameters.AddWithValue("@BankName", SqlDbType.NVarChar).Value = row.BankName;
                cmdQuery.Parameters.AddWithValue("@ClabeUSD", SqlDbType.NVarChar).Value = row.ClabeUSD;
                cmdQuery.Parameters.AddWithValue("@BankNameUSD", SqlDbType.NVarChar).Value = row.BankNameUSD;
                cmdQuery.Parameters.AddWithValue("@IsReliable", SqlDbType.Bit).Value = row.IsReliable;
                cmdQuery.Parameters.AddWithValue("@ConceptCustom", SqlDbType.NVarChar).Value = row.ConceptCustom;
                cmdQuery.Parameters.AddWithValue("@DiscountMXN", SqlDbType.Float).Value = row.DiscountMXN;
                cmdQuery.Parameters.AddWithValue("@DiscountUSD", SqlDbType.Float).Value = row.DiscountUSD;

                cmdQuery.Parameters.AddWithValue("@IsForeign", SqlDbType.Bit).Value = row.IsForeign;
                cmdQuery.Parameters.AddWithValue("@IsAduanal", SqlDbType.Bit).Value = row.IsAduanal;
                cmdQuery.Parameters.AddWithValue("@IsServicios", SqlDbType.Bit).Value = row.IsServicios;
                
                // A property left null here leaves its parameter's Value null, and SqlClient then
                // leaves that parameter out of the call.
                cmdQuery.Parameters.AddWithValue("@IdUserCreated", SqlDbType.Int).Value = row.IdUserCreated;

                var result = DatabaseHelper.SqlExecuteStoredProcedureQuery<UTIL_Provider>(cmdQuery);

                this.Success = result.result;
                this.Message = result.sqlMessage;
                // InsertedId is set only when the call completes. After an exception it keeps the
                // value from an earlier insert.
                this.InsertedId = result.insertedId;
            }
            catch (Exception ex)
            {
                this.Message = ex.Message;
                this.Success = false;
            }
        }


        /// <summary>
        /// Sends every editable field together with Provider_ID and the modifying user's id. Unlike
        /// Insert, it does not trim the name or RFC and leaves InsertedId untouched.
        /// </summary>
        public void Update(UTIL_Provider row)
        {
            try
            {
                SqlCommand cmdQuery = new SqlCommand("FIN_UpdateProvider");
                cmdQuery.CommandType = CommandType.StoredProcedure;
                cmdQuery.Parameters.AddWithValue("@Provider_ID", SqlDbType.Int).Value = row.Provider_ID;
                cmdQuery.Parameters.AddWithValue("@RFC", SqlDbType.NVarChar).Value = row.RFC;
                cmdQuery.Parameters.AddWithValue("@ProviderName", SqlDbType.NVarChar).Value = row.ProviderName;
                cmdQuery.Parameters.AddWithValue("@Description", SqlDbType.NVarChar).Value = row.Description;
                cmdQuery.Parameters.AddWithValue("@Address", SqlDbType.NVarChar).Value = row.Address;
                cmdQuery.Parameters.AddWithValue("@Phone", SqlDbType.NVarChar).Value = row.Phone;
                cmdQuery.Parameters.AddWithValue("@Clabe", SqlDbType.NVarChar).Value = row.Clabe;
                cmdQuery.Parameters.AddWithValue("@BankName", SqlDbType.NVarChar).Value = row.BankName;
                cmdQuery.Parameters.AddWithValue("@ClabeUSD", SqlDbType.NVarChar).Value = row.ClabeUSD;
                cmdQuery.Parameters.AddWithValue("@BankNameUSD", SqlDbType.NVarChar).Value = row.BankNameUSD;
                cmdQuery.Parameters.AddWithValue("@IsReliable", SqlDbType.Bit).Value = row.IsReliable;
                cmdQuery.Parameters.AddWithValue("@ConceptCustom", SqlDbType.NVarChar).Value = row.ConceptCustom;
                cmdQuery.Parameters.AddWithValue("@DiscountMXN", SqlDbType.Float).Value = row.DiscountMXN;
                cmdQuery.Parameters.AddWithValue("@DiscountUSD", SqlDbType.Float).Value = row.DiscountUSD;

                cmdQuery.Parameters.AddWithValue("@IsForeign", SqlDbType.Bit).Value = row.IsForeign;
                cmdQuery.Parameters.AddWithValue("@IsAduanal", SqlDbType.Bit).Value = row.IsAduanal;
                cmdQuery.Parameters.AddWithValue("@IsServicios", SqlDbType.Bit).Value = row.IsServicios;
                cmdQuery.Parameters.AddWithValue("@IdUserModified", SqlDbType.Int).Value = row.IdUserModified;

                var result = DatabaseHelper.SqlExecuteStoredProcedureQuery<UTIL_Provider>(cmdQuery);
                this.Success = result.result;
                this.Message = result.sqlMessage;
            }
            catch (Exception ex)
            {
                this.Message = ex.Message;
                this.Success = false;
            }
        }
    }
}
