/*
 * Reads company data from SQL Server stored procedures and reports the outcome through the
 * manager's own Success and Message properties. Each read method builds a SqlCommand for one
 * procedure and adds its parameters. It then passes the command to
 * DatabaseHelper.SqlExecuteStoredProcedureQuery and unpacks the returned list, success flag and
 * message by tuple deconstruction. Success and Message are instance state, so each call overwrites
 * the previous call's outcome, and callers should read them right after the call they care about.
 * On any exception a method stores the exception text, sets Success to false and returns null. The
 * IBaseManager write members and the DataList and Entity properties throw NotSupportedException.
 */
using Logic.Helpers;
using Logic.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Logic.Managers
{
    public class FIN_CompanyManager : IBaseManager<Company>
    {
        /// <summary>
        /// Set by each read method, either from the helper's result or to false when an exception
        /// is caught, so it only ever describes the latest call.
        /// </summary>
        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }
        /// <summary>
        /// Both accessors throw, so results from this manager come only through the return values
        /// of its read methods.
        /// </summary>
        public List<Company> DataList
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        public Company Entity
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        public Company Get(int id)
        {

            try
            {
                List<Company> lista = new List<Company>();

                SqlCommand cmd = new SqlCommand("FIN_GetEmpresa");
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.AddWithValue("@Id_Empresa", SqlDbType.Int).Value = id;
                (lista, Success, Message, _) = DatabaseHelper.SqlExecuteStoredProcedureQuery<Company>(cmd);
                // Returns the first row the procedure yields, or null when it yields none.
                return lista.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }

        }

        public List<Company> GetAllBy(int? id = null)
        {
            try
            {
                List<Company> lista = new List<Company>();

                // No parameters are added, so this returns the rows FIN_GetEmpresas yields as they
                // come.
                SqlCommand cmd = new SqlCommand("FIN_GetEmpresas");
                cmd.CommandType = CommandType.StoredProcedure;

                (lista, Success, Message, _) = DatabaseHelper.SqlExecuteStoredProcedureQuery<Company>(cmd);
                return lista;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }

        public void Delete(int id)
        {
            throw new NotSupportedException();
        }

        public void Disable(int id, int? idUsuario = null)
        {
            throw new NotSupportedException();
        }

        public void Insert(Company row)
        {
            throw new NotSupportedException();
        }

        public void Update(Company row)
        {
            throw new NotSupportedException();
        }

        public List<CompanyChart> GetPayments(int? Id_Empresa = null, int? weekId = null)
        {
            try
            {
                List<CompanyChart> lista = new List<CompanyChart>();

                SqlCommand cmd = new SqlCommand("FIN_GetPaymentsByCompany");
                cmd.CommandType = CommandType.StoredProcedure;

                // Both filters are optional and go to the procedure as @Id_Empresa and @Week_Id.
                cmd.Parameters.AddWithValue("@Id_Empresa", SqlDbType.Int).Value = Id_Empresa;
                cmd.Parameters.AddWithValue("@Week_Id", SqlDbType.Int).Value = weekId;
                (lista, Success, Message, _) = DatabaseHelper.SqlExecuteStoredProcedureQuery<CompanyChart>(cmd);

                return lista;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }

        public List<CompanyChart> GetActualDebt()
        {
            try
            {
                List<CompanyChart> list = new List<CompanyChart>();

                SqlCommand cmd = new SqlCommand("FIN_GetDeudaActual");
                cmd.CommandType = CommandType.StoredProcedure;

                (list, Success, Message, _) = DatabaseHelper.SqlExecuteStoredProcedureQuery<CompanyChart>(cmd);

                // ToList builds a new list from the helper's result instead of returning the same
                // instance.
                return list.ToList();
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }
    }
}
