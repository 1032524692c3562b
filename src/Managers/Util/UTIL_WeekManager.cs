/*
 * Reads the weeks of a year through one stored procedure. GetAllByYear is the only working member,
 * and the rest of IBaseManager, including GetAllBy, throws NotSupportedException. The result rows,
 * flag and message are kept in DataList, Success and Message.
 */
using Logic.Helpers;
using Logic.Models.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Logic.Managers.Util
{
    public class UTIL_WeekManager : IBaseManager<UTIL_Week>
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }
        public List<UTIL_Week> DataList { get; set; }
        public DataTable DataTable { get; set; }
        public UTIL_Week Entity { get; set; }

        public void Delete(int id)
        {
            throw new NotSupportedException();
        }

        public void Disable(int id, int? idUsuario = null)
        {
            throw new NotSupportedException();
        }

        public UTIL_Week Get(int id)
        {
            throw new NotSupportedException();
        }

        public List<UTIL_Week> GetAllByYear(int? year = null)
        {
            try
            {
                SqlCommand cmdQuery = new SqlCommand("UTIL_spGetWeeks");
                cmdQuery.CommandType = CommandType.StoredProcedure;
                // A null year leaves the parameter's Value null, so SqlClient leaves it out and
                // the procedure's own default for @YearNumber applies.
                cmdQuery.Parameters.AddWithValue("@YearNumber", SqlDbType.Int).Value = year;

                var resulto = DatabaseHelper.SqlExecuteStoredProcedureQuery<UTIL_Week>(cmdQuery);
                this.DataList = resulto.data;
                this.Success = resulto.result;
                this.Message = resulto.sqlMessage;
                return DataList;
            }
            catch (Exception ex)
            {
                // On failure DataList keeps the rows of the last successful call, while this
                // method returns null.
                this.Message = ex.Message;
                this.Success = false;
                return null;
            }
        }

        /// <summary>
        /// Weeks are fetched only by year, through GetAllByYear, so this interface member throws.
        /// </summary>
        public List<UTIL_Week> GetAllBy(int? id = null)
        {
            throw new NotSupportedException();
        }

        public void Insert(UTIL_Week row)
        {
            throw new NotSupportedException();
        }

        public void Update(UTIL_Week row)
        {
            throw new NotSupportedException();
        }
    }
}
