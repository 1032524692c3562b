/*
 * Reads and saves apportionment rows linked to an XML id through two SQL Server stored procedures.
 * The other IBaseManager operations throw NotSupportedException. Each supported call builds a
 * SqlCommand and runs it with DatabaseHelper.SqlExecuteStoredProcedureQuery. It then copies the
 * returned tuple into Success, Message and, for the read, DataList, so callers inspect those
 * properties after each call instead of catching exceptions.
 */
using Logic.Helpers;
using Logic.Models.Finance;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Logic.Managers.Finance
{
    public class FIN_CtrlXmlApportionmentManager : IBaseManager<CtrlXmlApportionment>
    {
        #region properties

        /// <summary>
        /// Success and Message describe only the latest call; both supported methods overwrite them
        /// on success and on exception.
        /// </summary>
        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }
        /// <summary>
        /// Holds the rows from the last GetAllBy(int, int) that completed without an exception; a
        /// failed call returns null and leaves this value as it was.
        /// </summary>
        public List<CtrlXmlApportionment> DataList { get; set; }
        public CtrlXmlApportionment Entity { get; set; }

        #endregion

        #region constructor

        public FIN_CtrlXmlApportionmentManager()
        {
        }

        #endregion

        #region methods

        /// <summary>
        /// Delete, Disable, Get, the single-argument GetAllBy and Insert run no query and throw
        /// NotSupportedException.
        /// </summary>
        public void Delete(int id)
        {
            throw new NotSupportedException();
        }

        public void Disable(int id, int? idUsuario = null)
        {
            throw new NotSupportedException();
        }

        public CtrlXmlApportionment Get(int id)
        {
            throw new NotSupportedException();
        }

        public List<CtrlXmlApportionment> GetAllBy(int? id = null)
        {
            throw new NotSupportedException();
        }

        public List<CtrlXmlApportionment> GetAllBy(int idUnidadNegocio, int xmlId)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("spFIN_GetCtrlXmlApportionment");
                cmd.CommandType = CommandType.StoredProcedure;
                // The business-unit id is remapped before it is bound. RENLABEX_H is sent as
                // RENLABEX_FRUIT and RENLABEX_RENLABEX as RENLABEX_FOLIAR, while RENLABEX_U and
                // any other value go through unchanged.
                if (idUnidadNegocio == (int)Contract_Type.RENLABEX_H) idUnidadNegocio = (int)Contract_Type.RENLABEX_FRUIT;
                else if (idUnidadNegocio == (int)Contract_Type.RENLABEX_U) idUnidadNegocio = (int)Contract_Type.RENLABEX_U;
                else if (idUnidadNegocio == (int)Contract_Type.RENLABEX_RENLABEX) idUnidadNegocio = (int)Contract_Type.RENLABEX_FOLIAR;
                #region Añadir parametros
                // AddWithValue takes the SqlDbType argument as the parameter's first value, and
                // the .Value assignment replaces it, so the parameter type is inferred from the
                // int assigned.
                cmd.Parameters.AddWithValue("@Xml_Id", SqlDbType.Int).Value = xmlId;
                cmd.Parameters.AddWithValue("@id_UnidadNegocio", SqlDbType.Int).Value = idUnidadNegocio;
                #endregion //Añadir parametros

                (List<CtrlXmlApportionment>, bool, string, int) result = DatabaseHelper.SqlExecuteStoredProcedureQuery<CtrlXmlApportionment>(cmd);
                DataList = result.Item1;
                Success = result.Item2;
                Message = result.Item3;

                return DataList;
            }
            catch (Exception ex)
            {
                // On exception the caller gets null, with the exception text in Message.
                Message = ex.Message;
                Success = false;
                return null;
            }
        }

        public void Insert(CtrlXmlApportionment row)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Actualiza un registro existente en la base de datos.
        /// </summary>
        /// <param name="row"></param>
        public void Update(CtrlXmlApportionment row)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("spFIN_SaveCtrlXmlApportionment");
                cmd.CommandType = CommandType.StoredProcedure;

                #region Añadir parametros
                // Only these five fields of row reach spFIN_SaveCtrlXmlApportionment; any other
                // property of row is ignored.
                cmd.Parameters.AddWithValue("@Xml_Id", SqlDbType.Int).Value = row.Xml_Id;
                cmd.Parameters.AddWithValue("@Id_SegmentoNegocio", SqlDbType.Int).Value = row.Id_SegmentoNegocio;
                cmd.Parameters.AddWithValue("@Amount", SqlDbType.Int).Value = row.Amount;
                cmd.Parameters.AddWithValue("@Moneda", SqlDbType.Int).Value = row.Moneda;
                cmd.Parameters.AddWithValue("@IdUserCreated", SqlDbType.Int).Value = row.IdUserCreated;

                #endregion //Añadir parametros 

                (List<CtrlXmlApportionment>, bool, string, int) result = DatabaseHelper.SqlExecuteStoredProcedureQuery<CtrlXmlApportionment>(cmd);
                // Any rows the procedure returns are discarded.
                Success = result.Item2;
                Message = result.Item3;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }

        #endregion
    }
}
