/*
 * Wraps the discount stored procedures for scheduled payments behind the IBaseManager contract. It
 * can list the discounts of a scheduled payment, insert one, and reload the discounts of a payment
 * period. Each working method builds a SqlCommand of type StoredProcedure and hands it to
 * DatabaseHelper.SqlExecuteStoredProcedureQuery. It then copies the returned success flag and
 * message into Success and Message, so callers read those properties after each call to learn the
 * outcome. Exceptions are caught and become Success = false with the exception's text, while
 * Delete, Disable, Get and Update throw NotSupportedException.
 */
using Logic.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Logic.Helpers;
using System.Data;

namespace Logic.Managers
{
    public class FIN_DiscountManager : IBaseManager<DiscountCharges_Payment>
    {
        /// <summary>
        /// Outcome of the most recent call; every working method overwrites it together with
        /// Message, so read it right after the call it belongs to.
        /// </summary>
        public bool Success { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Never assigned in this class; Insert discards the id the helper returns, so this keeps
        /// its default unless a caller sets it.
        /// </summary>
        public int InsertedId { get; set; }
        public List<DiscountCharges_Payment> DataList { get; set; }
        public DiscountCharges_Payment Entity { get; set; }

        public void Delete(int id)
        {
            throw new NotSupportedException();
        }

        public void Disable(int id, int? idUsuario = null)
        {
            throw new NotSupportedException();
        }

        public DiscountCharges_Payment Get(int id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the discounts of one scheduled payment and also keeps them in DataList; on an
        /// exception it returns null and leaves DataList holding whatever the previous call stored.
        /// </summary>
        public List<DiscountCharges_Payment> GetAllBy(int? schedulePaymentId = null)
        {
            try
            {
                var cmd = new SqlCommand("FIN_GetDiscounts");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ScheduledPayment_ID", SqlDbType.Int).Value = schedulePaymentId;

                var (data, success, message, insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<DiscountCharges_Payment>(cmd);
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
        /// Reports its result only through Success and Message; any rows the helper returns are
        /// dropped and the row passed in is not updated with a new id.
        /// </summary>
        public void Insert(DiscountCharges_Payment row)
        {
            try
            {
                var cmd = new SqlCommand("FIN_InsertDiscount");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ScheduledPayment_ID", SqlDbType.Int).Value = row.ScheduledPayment_ID;
                cmd.Parameters.AddWithValue("@Discount", SqlDbType.NVarChar).Value = row.Discount;
                cmd.Parameters.AddWithValue("@Description", SqlDbType.NVarChar).Value = row.Description;
                cmd.Parameters.AddWithValue("@IdUserCreated", SqlDbType.Int).Value = row.IdUserCreated;

                var (data, success, message, insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<DiscountCharges_Payment>(cmd);
                
                Success = success;
                Message = message;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }

        public void Update(DiscountCharges_Payment row)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Asks the database to rebuild the discounts of the period whose id is given; nothing is
        /// returned, so callers check Success and Message to see whether the reload ran.
        /// </summary>
        public void ReloadDiscount(int periodId)
        {
            try
            {
                var cmd = new SqlCommand("FIN_ReloadDiscounts");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@PeriodPayment_ID", SqlDbType.Int).Value = periodId;

                var (data, success, message, insertedId) = DatabaseHelper.SqlExecuteStoredProcedureQuery<DiscountCharges_Payment>(cmd);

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
