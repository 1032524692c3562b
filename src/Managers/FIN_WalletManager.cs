/*
 * Reads wallet data through stored procedures: a single wallet by id, the wallets of a company,
 * and per-wallet debt and payment lists. Each method builds a StoredProcedure SqlCommand, runs it
 * through DatabaseHelper.SqlExecuteStoredProcedureQuery, sets Success and Message from the helper
 * and returns the rows directly. On an exception it sets Success to false with the exception's
 * message and returns null. Nothing is kept between calls, because DataList and Entity throw
 * NotSupportedException on read or write, and Delete, Disable, Insert and Update throw as well.
 */
using Logic.Models.Finance;
using Logic.Helpers;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Logic.Models;
using System.Data;


namespace Logic.Managers
{
    public class FIN_WalletManager : IBaseManager<Wallet>
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }
        /// <summary>
        /// Any code that reaches DataList or Entity on this manager through IBaseManager gets an
        /// exception, so results must be taken from the methods' return values.
        /// </summary>
        public List<Wallet> DataList { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public Wallet Entity { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        public void Delete(int id)
        {
            throw new NotSupportedException();
        }

        public void Disable(int id, int? idUsuario = null)
        {
            throw new NotSupportedException();
        }

        public Wallet Get(int id)
        {
            try
            {
                List<Wallet> data = new List<Wallet>();
                var cmd = new SqlCommand("FIN_GetWallet");
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Wallet_ID", System.Data.SqlDbType.Int).Value = id;

                var (list, success, message, insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<Wallet>(cmd);
                data = list;
                Success = success;
                Message = message;

                // Returns the first wallet row, or null when the procedure sends back no rows for
                // that id.
                return data.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;

                return null;
            }
        }

        public List<Wallet> GetAllBy(int? id = null)
        {
            try
            {
                List<Wallet> data = new List<Wallet>();
                var cmd = new SqlCommand("FIN_GetWallets");
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Id_Empresa", System.Data.SqlDbType.Int).Value = id;

                var (list, success, message, insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<Wallet>(cmd);
                data = list;
                Success = success;
                Message = message;

                return data;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;   

                return null;
            }
        }

        public List<WalletDebt> GetWalletDebtBy(int weekId, int? idCompany = null, int? walletID = null)
        {
            try
            {
                List<WalletDebt> data = new List<WalletDebt>();
                var cmd = new SqlCommand("FIN_GetDebtByWallet");
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Week_Id", System.Data.SqlDbType.Int).Value = weekId;
                cmd.Parameters.AddWithValue("@Id_Empresa", System.Data.SqlDbType.Int).Value = idCompany;
                cmd.Parameters.AddWithValue("@Wallet_ID", System.Data.SqlDbType.Int).Value = walletID;

                var (list, success, message, insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<WalletDebt>(cmd);
                data = list;
                Success = success;
                Message = message;

                return data;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;

                return null;
            }
        }

        /// <summary>
        /// Returns payment rows in the same WalletDebt shape as GetWalletDebtBy but from its own
        /// procedure and without a week parameter, taking only the optional company and wallet ids.
        /// </summary>
        public List<WalletDebt> GetWalletPayment(int? idCompany = null, int? walletID = null)
        {
            try
            {
                List<WalletDebt> data = new List<WalletDebt>();
                var cmd = new SqlCommand("FIN_GetPaymentsByWallet");
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Id_Empresa", System.Data.SqlDbType.Int).Value = idCompany;
                cmd.Parameters.AddWithValue("@Wallet_ID", System.Data.SqlDbType.Int).Value = walletID;

                var (list, success, message, insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<WalletDebt>(cmd);
                data = list;
                Success = success;
                Message = message;

                return data;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;

                return null;
            }
        }

        public void Insert(Wallet row)
        {
            throw new NotSupportedException();
        }

        public void Update(Wallet row)
        {
            throw new NotSupportedException();
        }
    }
}
