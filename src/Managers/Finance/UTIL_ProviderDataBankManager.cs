/*
 * Manages provider bank records through SQL Server stored procedures for delete, filtered read,
 * insert and update. Each record holds Clabe and bank name values for USD and MXN plus a principal
 * flag. Disable, Get and the single-argument GetAllBy throw NotSupportedException. Each supported
 * method runs its SqlCommand with DatabaseHelper.SqlExecuteStoredProcedureQuery and copies the
 * tuple's success flag and message into Success and Message; the filtered read also stores its
 * rows in DataList. Exceptions are caught inside each method and reported through the same two
 * properties, never rethrown.
 */
using Logic.Helpers;
using Logic.Models.Finance;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Logic.Managers.Finance
{
    public class UTIL_ProviderDataBankManager : IBaseManager<ProviderDataBank>
    {
        /// <summary>
        /// Success and Message reflect only the most recent call and are overwritten whether it
        /// succeeded or threw.
        /// </summary>
        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }
        public List<ProviderDataBank> DataList { get; set; }
        public ProviderDataBank Entity { get; set; }

        public void Delete(int id)
        {
            try
            {
                // Deletion is keyed by the record's own id_providerDataBank, not by the provider
                // id; any rows the procedure returns are ignored.
                SqlCommand cmd = new SqlCommand("spUTIL_DeleteProviderDataBank");
                cmd.CommandType = CommandType.StoredProcedure;

                #region Añadir parametros
                cmd.Parameters.AddWithValue("@id_providerDataBank", SqlDbType.Int).Value = id;
                #endregion //Añadir parametros 

                (List<ProviderDataBank>, bool, string, int) result = DatabaseHelper.SqlExecuteStoredProcedureQuery<ProviderDataBank>(cmd);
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
        /// Disable and Get are not backed by a procedure and always throw NotSupportedException.
        /// </summary>
        public void Disable(int id, int? idUsuario = null)
        {
            throw new NotSupportedException();
        }

        public ProviderDataBank Get(int id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A call with one positional argument, such as GetAllBy(5), binds to this overload rather
        /// than to GetAllBy(int?, int?), because here no default has to be filled in. It therefore
        /// throws. Pass two arguments or name providerId to reach the filtered read.
        /// </summary>
        public List<ProviderDataBank> GetAllBy(int? id = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Obtenemos todos los registros de ProviderDataBanks dependiendo del filtro recibido.
        /// </summary>
        /// <param name="providerId">Si recibe parámetro filtra por el Id del Proveedor</param>
        /// <param name="walletId">Si recibe parámetro filtra por el Id de la cuenta del proveedor</param>
        /// <returns></returns>
        public List<ProviderDataBank> GetAllBy(int? providerId = null, int? walletId = null)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("spFIN_GetProviderDataBank");
                cmd.CommandType = CommandType.StoredProcedure;

                #region Añadir parametros
                // Both filters are forwarded as given, null included; the filtering itself is done
                // by spFIN_GetProviderDataBank.
                cmd.Parameters.AddWithValue("@Provider_ID", SqlDbType.Int).Value = providerId;
                cmd.Parameters.AddWithValue("@Wallet_ID", SqlDbType.Int).Value = walletId;
                #endregion //Añadir parametros 

                (List<ProviderDataBank>, bool, string, int) result = DatabaseHelper.SqlExecuteStoredProcedureQuery<ProviderDataBank>(cmd);
                // DataList keeps whatever the procedure returned, even when Item2 reports failure.
                DataList = result.Item1;
                Success = result.Item2;
                Message = result.Item3;

                return DataList;
            }
            catch (Exception ex)
            {
                // On exception the method returns null and leaves DataList at its earlier value.
                Message = ex.Message;
                Success = false;
                return null;
            }
        }

        public void Insert(ProviderDataBank row)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("spUTIL_InsertProviderDataBank"); //nombre
                cmd.CommandType = CommandType.StoredProcedure;

                #region Añadir parametros
                // As elsewhere, the SqlDbType passed to AddWithValue is replaced by the .Value
                // assignment, so each parameter's type comes from the model property assigned to
                // it.
                cmd.Parameters.AddWithValue("@Provider_ID", SqlDbType.Int).Value = row.Provider_ID;
                cmd.Parameters.AddWithValue("@Wallet_ID", SqlDbType.Int).Value = row.Wallet_ID;
                cmd.Parameters.AddWithValue("@ClabeUSD", SqlDbType.NVarChar).Value = row.ClabeUSD;
                cmd.Parameters.AddWithValue("@ClabeMXN", SqlDbType.NVarChar).Value = row.ClabeMXN;
                cmd.Parameters.AddWithValue("@BankNameUSD", SqlDbType.NVarChar).Value = row.BankNameUSD;
                cmd.Parameters.AddWithValue("@BankNameMXN", SqlDbType.NVarChar).Value = row.BankNameMXN;
                // IsPrincipal is stored per record; this method does not touch other records of
                // the same provider, so any rule about a single principal account would be up to
                // the procedure.
                cmd.Parameters.AddWithValue("@IsPrincipal", SqlDbType.Bit).Value = row.IsPrincipal;
                cmd.Parameters.AddWithValue("@IdUserCreated", SqlDbType.Int).Value = row.IdUserCreated;
                #endregion //Añadir parametros 

                (List<ProviderDataBank>, bool, string, int) result = DatabaseHelper.SqlExecuteStoredProcedureQuery<ProviderDataBank>(cmd);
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
        /// Actualiza la información de las cuentas bancarias del Proveedor con los datos recibidos en 'row'.
        /// </summary>
        /// <param name="row">Clase que contiene datos a modificar</param>
        public void Update(ProviderDataBank row)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("spUTIL_UpdateProviderDataBank"); //nombre
                cmd.CommandType = CommandType.StoredProcedure;


                // Update targets one record by id_providerDataBank. Provider_ID and Wallet_ID are
                // not sent, so this method cannot move a record to another provider or wallet.
                cmd.Parameters.AddWithValue("@id_providerDataBank", SqlDbType.Int).Value = row.id_providerDataBank;
                // The SqlDbType argument here is also overwritten by the assignment, so the Clabe
                // parameters take their type from the ClabeUSD and ClabeMXN values themselves.
                cmd.Parameters.AddWithValue("@ClabeUSD", SqlDbType.Int).Value = row.ClabeUSD;
                cmd.Parameters.AddWithValue("@ClabeMXN", SqlDbType.Int).Value = row.ClabeMXN;
                cmd.Parameters.AddWithValue("@BankNameUSD", SqlDbType.NVarChar).Value = row.BankNameUSD;
                cmd.Parameters.AddWithValue("@BankNameMXN", SqlDbType.NVarChar).Value = row.BankNameMXN;
                cmd.Parameters.AddWithValue("@IsPrincipal", SqlDbType.Bit).Value = row.IsPrincipal;
                // Updates record the modifying user, whereas Insert records IdUserCreated.
                cmd.Parameters.AddWithValue("@IdUserModified", SqlDbType.Int).Value = row.IdUserModified;

                (List<ProviderDataBank>, bool, string, int) result = DatabaseHelper.SqlExecuteStoredProcedureQuery<ProviderDataBank>(cmd);
                Success = result.Item2;
                Message = result.Item3;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }
    }
}
