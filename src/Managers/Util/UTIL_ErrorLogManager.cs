/*
 * Writes one error-log entry per call through UTIL_InsertErrorLog, recording a message, a date and
 * a user id taken from the row. Insert is the only operation this class performs; every other
 * IBaseManager<UTIL_ErrorLog> operation is implemented explicitly and throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logic.Helpers;
using Logic.Models.Util;

namespace Logic.Managers.Util
{
    public partial class UTIL_ErrorLogManager : IBaseManager<UTIL_ErrorLog>
    {
        /// <summary>
        /// A failed log write throws nothing and is visible only here and in Message, so callers
        /// must check these to know the entry was stored.
        /// </summary>
        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }
        List<UTIL_ErrorLog> IBaseManager<UTIL_ErrorLog>.DataList { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        UTIL_ErrorLog IBaseManager<UTIL_ErrorLog>.Entity { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        UTIL_ErrorLog IBaseManager<UTIL_ErrorLog>.Get(int id) => throw new NotSupportedException();
        List<UTIL_ErrorLog> IBaseManager<UTIL_ErrorLog>.GetAllBy(int? id) => throw new NotSupportedException();
        void IBaseManager<UTIL_ErrorLog>.Update(UTIL_ErrorLog row) => throw new NotSupportedException();
        void IBaseManager<UTIL_ErrorLog>.Disable(int id, int? idUsuario) => throw new NotSupportedException();
        void IBaseManager<UTIL_ErrorLog>.Delete(int id) => throw new NotSupportedException();

        public void Insert(UTIL_ErrorLog row)
        {
            try
            {
                var sqlCommand = new SqlCommand("UTIL_InsertErrorLog");
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.AddWithValue("@ErrorMessage", SqlDbType.NVarChar).Value = row.ErrorMessage;
                // The timestamp is whatever the caller put in row.LogDate; nothing fills in the
                // current time here.
                sqlCommand.Parameters.AddWithValue("@LogDate", SqlDbType.DateTime).Value = row.LogDate;
                sqlCommand.Parameters.AddWithValue("@IdUser", SqlDbType.Int).Value = row.IdUser;

                // Any rows the procedure returns are ignored; Item2 carries the success flag and
                // Item3 the message.
                var resultFromStoreProcedure = DatabaseHelper
                    .SqlExecuteStoredProcedureQuery<UTIL_ErrorLog>(sqlCommand);

                Success = resultFromStoreProcedure.Item2;
                Message = resultFromStoreProcedure.Item3;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }
    }
}
