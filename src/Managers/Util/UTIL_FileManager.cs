/*
 * Looks up stored files by file group and extension, and replaces the PDF recorded for an Xml
 * record through UTIL_ReplacePdf. Each method reports its outcome through Success and Message
 * instead of throwing. Every IBaseManager<UTIL_File> operation is implemented explicitly and
 * throws NotSupportedException, so the class is usable only through its own public methods.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Logic.Helpers;
using Logic.Models.Util;

namespace Logic.Managers.Util
{
    public partial class UTIL_FileManager : IBaseManager<UTIL_File>
    {
        /// <summary>
        /// This is read once at type initialization. A missing "RenveMexConnection" entry makes
        /// every use of this class throw.
        /// </summary>
        private static readonly string _ConnectionString = ConfigurationManager.ConnectionStrings["RenveMexConnection"].ToString();

        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }
        List<UTIL_File> IBaseManager<UTIL_File>.DataList { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        UTIL_File IBaseManager<UTIL_File>.Entity { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        UTIL_File IBaseManager<UTIL_File>.Get(int id) => throw new NotSupportedException();
        List<UTIL_File> IBaseManager<UTIL_File>.GetAllBy(int? id) => throw new NotSupportedException();
        void IBaseManager<UTIL_File>.Insert(UTIL_File row) => throw new NotSupportedException();
        void IBaseManager<UTIL_File>.Update(UTIL_File row) => throw new NotSupportedException();
        void IBaseManager<UTIL_File>.Disable(int id, int? idUsuario) => throw new NotSupportedException();
        void IBaseManager<UTIL_File>.Delete(int id) => throw new NotSupportedException();

        /// <summary>
        /// Returns the first file UTIL_GetFiles yields for the group and extension. It returns null
        /// both when no row comes back and when an exception is caught, and only Success tells
        /// those two cases apart.
        /// </summary>
        public UTIL_File Get(int groupId, string extension)
        {
            try
            {
                var dataList = new List<UTIL_File>();
                var sqlCommand = new SqlCommand("UTIL_GetFiles");
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.AddWithValue("@GroupFile_ID", SqlDbType.Int).Value = groupId;
                sqlCommand.Parameters.AddWithValue("@Extension", SqlDbType.NVarChar).Value = extension;
                (dataList, Success, Message, _) = DatabaseHelper.SqlExecuteStoredProcedureQuery<UTIL_File>(sqlCommand);
                // If the procedure returns two rows, only the first in its order is kept.
                return dataList.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }
        public (string providerName, string paymentConcept) GetProvidierName(string fileName, int idUserCreated)
        {
            try
            {
                var dataTable = new DataTable();
                var sqlCommand = new SqlCommand("UTIL_GetProviderNameByFile");
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.AddWithValue("@fileName", SqlDbType.Int).Value = fileName;
                sqlCommand.Parameters.AddWithValue("@IdUserCreated", SqlDbType.NVarChar).Value = idUserCreated;

                (Success, Message, _) = DatabaseHelper.CheckDbResult(dataTable);

            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }

            return (string.Empty, string.Empty);
        }

        /// <summary>
        /// Calls UTIL_ReplacePdf with the Xml record id, the new stored file name, the original
        /// name and the user making the change. Success and Message come from the tuple's result
        /// and sqlMessage elements, and any rows are ignored.
        /// </summary>
        public void UpdatePdf(int xmlId, string newFileName, string orginalName, int idUsuario)
        {
            try
            {
                var sqlCommand = new SqlCommand("UTIL_ReplacePdf");
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.AddWithValue("@xmlId", SqlDbType.Int).Value = xmlId;
                sqlCommand.Parameters.AddWithValue("@newFile", SqlDbType.NVarChar).Value = newFileName;
                // Stored-procedure parameters are bound by name, so @orginalName must match the
                // procedure's own parameter name exactly as spelled.
                sqlCommand.Parameters.AddWithValue("@orginalName", SqlDbType.NVarChar).Value = orginalName;
                sqlCommand.Parameters.AddWithValue("@idUserCreated", SqlDbType.Int).Value = idUsuario;

                var resultFromStoreProcedure = DatabaseHelper.SqlExecuteStoredProcedureQuery<UTIL_File>(sqlCommand);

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
