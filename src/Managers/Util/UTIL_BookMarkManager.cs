/*
 * Lists, inserts and deletes UTIL_BookMark rows, each linking a user to a provider with a message,
 * through three stored procedures. Every outcome is reported through Success and Message, with
 * exceptions caught rather than thrown. GetAllBy also keeps the fetched list in DataList.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Logic.Helpers;
using Logic.Models;
using Logic.Models.Util;

namespace Logic.Managers.Util
{
    public partial class UTIL_BookMarkManager : IBaseManager<UTIL_BookMark>
    {
        #region Conexion de BD
        /// <summary>
        /// This is read once when the type initializes. If the "RenveMexConnection" entry is
        /// missing, ToString on null throws, and every use of this class fails with a type
        /// initialization error.
        /// </summary>
        private static readonly string _ConnectionString = ConfigurationManager.ConnectionStrings["RenveMexConnection"].ToString();
        #endregion

        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }
        /// <summary>
        /// Holds the list from the last GetAllBy that did not throw; a call that throws leaves the
        /// earlier list in place while returning null.
        /// </summary>
        public List<UTIL_BookMark> DataList { get; set; }
        public UTIL_BookMark Entity { get; set; }		
        /// <summary>
        /// Only Get, Update and Disable throw here; DataList, Entity, Delete, GetAllBy and Insert
        /// are public members.
        /// </summary>
        UTIL_BookMark IBaseManager<UTIL_BookMark>.Get(int id) => throw new NotSupportedException();
        void IBaseManager<UTIL_BookMark>.Update(UTIL_BookMark row) => throw new NotSupportedException();
        void IBaseManager<UTIL_BookMark>.Disable(int id, int? idUsuario) => throw new NotSupportedException();

        /// <summary>
        /// Removes one bookmark by its id through FIN_spDeleteBookMark. It reads only the helper's
        /// result and sqlMessage elements and ignores any returned rows.
        /// </summary>
        public void Delete(int id)
        {
            try
            {
                var sqlCommand = new SqlCommand("FIN_spDeleteBookMark");
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.AddWithValue("@BookMark_Id", SqlDbType.Int).Value = id;

                var resultFromSP = DatabaseHelper.SqlExecuteStoredProcedureQuery<UTIL_BookMark>(sqlCommand);

                Success = resultFromSP.result;
                Message = resultFromSP.sqlMessage;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }

        public List<UTIL_BookMark> GetAllBy(int? id = null)
        {
            try
            {
                var sqlCommand = new SqlCommand("UTIL_spGetBookMarks");
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.AddWithValue("@IdUsuario", SqlDbType.Int).Value = id;

                var _result_from_store_procedure = DatabaseHelper
                    .SqlExecuteStoredProcedureQuery<UTIL_BookMark>(sqlCommand);

                // DataList is assigned the tuple's data element and then returned, so the return
                // value and the property refer to the same list.
                DataList = _result_from_store_procedure.data;
                Success = _result_from_store_procedure.result;
                Message = _result_from_store_procedure.sqlMessage;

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
        /// Adds a bookmark through FIN_spInsertBookMark, sending only three fields from the row:
        /// IdUsuario, MessageBookMark and Provider_ID.
        /// </summary>
        public void Insert(UTIL_BookMark row)
        {
            try
            {
                var sqlCommand = new SqlCommand("FIN_spInsertBookMark");
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.AddWithValue("@IdUsuario", SqlDbType.Int).Value = row.IdUsuario;
                sqlCommand.Parameters.AddWithValue("@MessageBookMark", SqlDbType.Int).Value = row.MessageBookMark;
                sqlCommand.Parameters.AddWithValue("@Provider_ID", SqlDbType.Int).Value = row.Provider_ID;

                var resultFromStoreProcedure = DatabaseHelper
                    .SqlExecuteStoredProcedureQuery<UTIL_BookMark>(sqlCommand);

                Success = resultFromStoreProcedure.result;
                Message = resultFromStoreProcedure.sqlMessage;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }
    }
}
