/*
 * Reads and maintains the payment periods of a wallet through stored procedures. One Get overload
 * works by period id, one picks a wallet's period with an actual flag, and one takes a wallet and
 * a period id. Every method builds a StoredProcedure SqlCommand, runs it through
 * DatabaseHelper.SqlExecuteStoredProcedureQuery, and stores the helper's success flag and message
 * in Success and Message. The query methods also keep the full result in DataList and return
 * either its first row or the whole list. Insert records the new row's id in InsertedId, and
 * exceptions become Success = false with the exception text, with null returned where a value is
 * expected.
 */
using Logic.Helpers;
using Logic.Models;
using Logic.Models.Finance;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Logic.Managers
{
    public class FIN_PeriodPaymentManager : IBaseManager<PeriodPayment>
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Set only by Insert, from the id the helper reports; every other call leaves the previous
        /// value in place, so read it straight after Insert.
        /// </summary>
        public int InsertedId { get; set; }
        public List<PeriodPayment> DataList { get; set; }
        public PeriodPayment Entity { get; set; }

        /// <summary>
        /// Deletes a period by id; when the database refuses because another row still references
        /// the period, the raw server text in Message is swapped for a readable one.
        /// </summary>
        public void Delete(int id)
        {
            try
            {
                var cmd = new SqlCommand("FIN_DeletePeriodPayment");
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@PeriodPayment_ID", SqlDbType.Int).Value = id;

                var (data, success, message, insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<PeriodPayment>(cmd);
                Success = success;
                Message = message;

                // Recognises a reference-constraint conflict on delete by three fragments in the
                // server text, for example a message naming a DELETE statement, a REFERENCE
                // constraint and a key whose name starts with FK_; the replacement tells the user,
                // in Spanish, that the period cannot be deleted because it has payments attached.
                if (Message.Contains("DELETE") && Message.Contains("REFERENCE") && Message.Contains("FK_"))
                {
                    Message = "El periodo no se puede eliminar ya que tiene pagos asociados.";
                }
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }

        public void Disable(int id, int? idUsuario = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Fetches one period by its id; DataList keeps every row the procedure returned, and only
        /// the first, or null when none came back, is returned.
        /// </summary>
        public PeriodPayment Get(int id)
        {
            try
            {
                var cmd = new SqlCommand("FIN_GetPeriodPaymentSingle");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@PeriodPayment_ID", SqlDbType.Int).Value = id;

                var (data, success, message, insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<PeriodPayment>(cmd);
                DataList = data;
                Success = success;
                Message = message;

                return DataList.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }

        public PeriodPayment Get(int walletId, bool getActual)
        {
            try
            {
                var cmd = new SqlCommand("FIN_GetPeriodPayment");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Wallet_ID", SqlDbType.Int).Value = walletId;
                cmd.Parameters.AddWithValue("@IsActual", SqlDbType.Bit).Value = getActual;

                var (data, success, message, insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<PeriodPayment>(cmd);
                DataList = data;
                Success = success;
                Message = message;

                return DataList.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }

        /// <summary>
        /// Looks up a single period of a wallet through the by-week procedure, sending both the
        /// wallet id and the period id; returns the first row or null when nothing matches.
        /// </summary>
        public PeriodPayment Get(int walletId, int periodId)
        {
            try
            {
                var cmd = new SqlCommand("FIN_GetPeriodPaymentByWeek");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Wallet_ID", SqlDbType.Int).Value = walletId;
                cmd.Parameters.AddWithValue("@PeriodPayment_ID", SqlDbType.Bit).Value = periodId;

                var (data, success, message, insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<PeriodPayment>(cmd);
                DataList = data;
                Success = success;
                Message = message;

                return DataList.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }

        public List<PeriodPayment> GetAllBy(int? walletID = null)
        {
            try
            {
                var cmd = new SqlCommand("FIN_GetPeriodPayment");
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Wallet_ID", SqlDbType.Int).Value = walletID;

                var (data, success, message, insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<PeriodPayment>(cmd);
                DataList = data;
                Success = success;
                Message = message;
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
        /// Dates are sent as NVarChar parameters carrying whatever DateInit and DateEnd hold; after
        /// a successful run InsertedId carries the id the helper reports for the new period.
        /// </summary>
        public void Insert(PeriodPayment row)
        {
            try
            {
                var cmd = new SqlCommand("FIN_InsertPeriodPayment");
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Wallet_ID", SqlDbType.Int).Value = row.Wallet_ID;
                cmd.Parameters.AddWithValue("@DateInit", SqlDbType.NVarChar).Value = row.DateInit;
                cmd.Parameters.AddWithValue("@DateEnd", SqlDbType.NVarChar).Value = row.DateEnd;
                cmd.Parameters.AddWithValue("@IdUserCreated", SqlDbType.Int).Value = row.IdUserCreated;

                var (data, success, message, insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<PeriodPayment>(cmd);

                Success = success;
                Message = message;
                InsertedId = insertedId;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }

        /// <summary>
        /// Changes the dates of the period identified by PeriodPayment_ID and records
        /// IdUserModified; the outcome is reported only through Success and Message.
        /// </summary>
        public void Update(PeriodPayment row)
        {
            try
            {
                var cmd = new SqlCommand("FIN_UpdatePeriod");
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@PeriodPayment_ID", SqlDbType.Int).Value = row.PeriodPayment_ID;
                cmd.Parameters.AddWithValue("@DateInit", SqlDbType.NVarChar).Value = row.DateInit;
                cmd.Parameters.AddWithValue("@DateEnd", SqlDbType.NVarChar).Value = row.DateEnd;
                cmd.Parameters.AddWithValue("@IdUserModified", SqlDbType.Int).Value = row.IdUserModified;

                var (data, success, message, insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<PeriodPayment>(cmd);
                Success = success;
                Message = message;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }
    }
}
