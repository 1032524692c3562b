/*
 * Loads customer debt rows for a wallet by running FIN_SynCustomerDebt through DatabaseHelper. The
 * rows are kept in DataList, with Success and Message set from the helper or from a caught
 * exception. Contpaq_CustomerManager and Contpaq_CutomerManager have the same members and the same
 * method body, so they behave the same. Each reads the RenveMexConnection entry into a static
 * field when the type is first used.
 */
using System;
using System.Collections.Generic;
using Logic.Models;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using Logic.Helpers;
using Logic.Models.CONTPAQ;

namespace Logic.Managers.CONTPAQ
{
    public class Contpaq_CustomerManager
    {
        /// <summary>
        /// Read once per type at type initialization. If the entry is missing, ToString on null
        /// throws, so the first use of the class fails with a TypeInitializationException.
        /// </summary>
        private static readonly string _ConnectionString = ConfigurationManager.ConnectionStrings["RenveMexConnection"].ToString();


        //Dar valor a los mensajes de error
        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }

        public List<ClientDebt> DataList { get; set; }
        public ClientDebt Entity { get; set; }


        public List<ClientDebt> GetCustomerIncomeDebt(int idWallet, bool showAll = false, double tipoCambio = 0)
        {
            try
            {

                // Resetting first means that if the call throws, DataList is left as an empty list
                // while the method returns null.
                DataList = new List<ClientDebt>();

                SqlCommand sqlCommand = new SqlCommand("FIN_SynCustomerDebt");

                sqlCommand.CommandType = CommandType.StoredProcedure;

                sqlCommand.Parameters.AddWithValue("@Wallet_ID", SqlDbType.Int).Value = idWallet;

                sqlCommand.Parameters.AddWithValue("@ShowAll", SqlDbType.Bit).Value = showAll;

                // The double tipoCambio becomes the value. The Bit argument is only the initial
                // value that this assignment replaces.
                sqlCommand.Parameters.AddWithValue("@TipoCambio", SqlDbType.Bit).Value = tipoCambio;

                var (data, success, message, rowCount) = DatabaseHelper.SqlExecuteStoredProcedureQuery<ClientDebt>(sqlCommand);

                // DataList and the returned list are the same object, the one the helper produced.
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
    }

    
    /// <summary>
    /// Same fields, same procedure and same result handling as Contpaq_CustomerManager above.
    /// </summary>
    public class Contpaq_CutomerManager
    {
        private static readonly string _ConnectionString = ConfigurationManager.ConnectionStrings["RenveMexConnection"].ToString();


        //Dar valor a los mensajes de error
        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }

        public List<ClientDebt> DataList { get; set; }
        public ClientDebt Entity { get; set; }


        public List<ClientDebt> GetCustomerIncomeDebt(int idWallet, bool showAll = false, double tipoCambio = 0)
        {
            try
            {

                // As above, if the call throws, DataList ends empty while the method returns null.
                DataList = new List<ClientDebt>();

                SqlCommand sqlCommand = new SqlCommand("FIN_SynCustomerDebt");

                sqlCommand.CommandType = CommandType.StoredProcedure;

                sqlCommand.Parameters.AddWithValue("@Wallet_ID", SqlDbType.Int).Value = idWallet;

                sqlCommand.Parameters.AddWithValue("@ShowAll", SqlDbType.Bit).Value = showAll;

                sqlCommand.Parameters.AddWithValue("@TipoCambio", SqlDbType.Bit).Value = tipoCambio;

                var (data, success, message, rowCount) = DatabaseHelper.SqlExecuteStoredProcedureQuery<ClientDebt>(sqlCommand);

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
    }
}
