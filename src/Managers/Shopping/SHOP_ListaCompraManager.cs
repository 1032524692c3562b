/*
 * Reads shopping-list and requisition data by running three stored procedures through
 * DatabaseHelper, and each takes one optional integer id. Every method works the same way: it
 * builds a stored-procedure SqlCommand, passes it to SqlExecuteStoredProcedureQuery, copies the
 * helper's result flag and SQL message into Success and Message, and returns the rows. Read
 * Success and Message after each call, because every call overwrites them. A thrown exception is
 * reported only through them, and the method then returns null.
 */
using Logic.Helpers;
using Logic.Models;
using Logic.Models.Shopping;
using Logic.Models.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Logic.Managers.Shopping
{
    public class SHOP_ListaCompraManager
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }
        public List<ListaCompraDetalles> DataList { get; set; }
        public ListaCompraDetalles Entity { get; set; }

        public List<ListaCompraDetalles> GetAllBy(int? id = null)
        {
            try
            {
                SqlCommand cmdQuery = new SqlCommand("SHOP_GetListaCompraDetails");

                cmdQuery.CommandType = CommandType.StoredProcedure;
                // AddWithValue's second argument is only an initial value, and the assignment
                // replaces it at once. A null id leaves Value null, so SqlClient leaves the
                // parameter out and the procedure uses its own default.
                cmdQuery.Parameters.AddWithValue("@Xml_Id", SqlDbType.Int).Value = id;

                var result = DatabaseHelper.SqlExecuteStoredProcedureQuery<ListaCompraDetalles>(cmdQuery);
                // Only this method stores its rows in DataList. The two requisition methods return
                // their rows without touching it.
                this.DataList = result.data;
                this.Success = result.result;
                this.Message = result.sqlMessage;
                return this.DataList;

            }
            catch (Exception ex)
            {
                // DataList is not cleared here, so after a failure it still holds the rows of the
                // last successful call.
                this.Message = ex.Message;
                this.Success = false;
                return null;
            }
        }


        public List<RequisicionDetalle> GetRequisitionPartidas(int? id = null)
        {
            try
            {
                SqlCommand cmdQuery = new SqlCommand("SHOP_GetRequisitionDetalle");

                cmdQuery.CommandType = CommandType.StoredProcedure;
                cmdQuery.Parameters.AddWithValue("@id_requi", SqlDbType.Int).Value = id;

                List<RequisicionDetalle> list = new List<RequisicionDetalle>();
                var result2 = DatabaseHelper.SqlExecuteStoredProcedureQuery<RequisicionDetalle>(cmdQuery);
                list = result2.data;
                this.Success = result2.result;
                this.Message = result2.sqlMessage;
                return list;

            }
            catch (Exception ex)
            {
                this.Message = ex.Message;
                this.Success = false;
                return null;
            }
        }

        public List<Requisicion> GetRequisition(int? id = null)
        {
            try
            {
                SqlCommand cmdQuery = new SqlCommand("SHOP_GetRequisitionGeneral");
                cmdQuery.CommandType = CommandType.StoredProcedure;
                cmdQuery.Parameters.AddWithValue("@Xml_Id", SqlDbType.Int).Value = id;

                List<Requisicion> list = new List<Requisicion>();
                var result2 = DatabaseHelper.SqlExecuteStoredProcedureQuery<Requisicion>(cmdQuery);
                list = result2.data;
                this.Success = result2.result;
                this.Message = result2.sqlMessage;
                return list;
            }
            catch (Exception ex)
            {
                this.Message = ex.Message;
                this.Success = false;
                return null;
            }
        }
    }
}
