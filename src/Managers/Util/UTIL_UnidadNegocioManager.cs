/*
 * Lists business units by running one stored procedure against the connection string named
 * ComprasConnection, which is read on each call. GetAllBy is the only working member; the other
 * IBaseManager methods and the interface's DataList and Entity throw NotSupportedException. The
 * public DataList and Entity are typed to Debt, so they respond only when reached through this
 * class's own type. Access through IBaseManager<UTIL_UnidadNegocio> throws.
 */
using Logic.Helpers;
using Logic.Models;
using Logic.Models.Util;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Text.Json;

namespace Logic.Managers.Util
{
    public class UTIL_UnidadNegocioManager : IBaseManager<UTIL_UnidadNegocio>
    {

        /// <summary>
        /// This is read by the static initializer, so a missing RenveMexConnection entry fails the
        /// first use of the class, even though GetAllBy queries ComprasConnection.
        /// </summary>
        private static readonly string _ConnectionString = ConfigurationManager.ConnectionStrings["RenveMexConnection"].ToString();

        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }
        public List<Debt> DataList { get; set; }
        public Debt Entity { get; set; }

        List<UTIL_UnidadNegocio> IBaseManager<UTIL_UnidadNegocio>.DataList
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        UTIL_UnidadNegocio IBaseManager<UTIL_UnidadNegocio>.Entity
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public void Delete(int id)
        {
            throw new NotSupportedException();
        }

        public void Disable(int id, int? idUsuario = null)
        {
            throw new NotSupportedException();
        }

        public UTIL_UnidadNegocio Get(int id)
        {
            throw new NotSupportedException();
        }

        public List<UTIL_UnidadNegocio> GetAllBy(int? id = null)
        {
            try
            {
                // This is read inside the try, so a missing ComprasConnection entry makes ToString
                // throw on null and ends in Success false with a null result.
                String conectionStringCompras = ConfigurationManager.ConnectionStrings["ComprasConnection"].ToString();

                List<UTIL_UnidadNegocio> resultList = new List<UTIL_UnidadNegocio>();

                SqlCommand cmdQuery = new SqlCommand("SHOP_GetUnidadNegocio");
                cmdQuery.CommandType = CommandType.StoredProcedure;

                // The id argument is ignored and no parameters are sent. The rows are returned but
                // not stored in DataList, whose element type differs.
                var result2 = DatabaseHelper.SqlExecuteStoredProcedureQuery<UTIL_UnidadNegocio>(cmdQuery, conectionStringCompras);
                resultList = result2.data;
                this.Success = result2.result;
                this.Message = result2.sqlMessage;
                return resultList;
            }
            catch (Exception ex)
            {
                this.Message = ex.Message;
                this.Success = false;
                return null;
            }
        }

        public void Insert(UTIL_UnidadNegocio row)
        {
            throw new NotSupportedException();
        }

        public void Update(UTIL_UnidadNegocio row)
        {
            throw new NotSupportedException();
        }
    }
}
