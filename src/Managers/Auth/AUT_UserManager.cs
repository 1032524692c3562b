/*
 * Runs named stored procedures through DatabaseHelper.SqlExecuteStoredProcedureQuery to log a user
 * in and to load their roles, wallets, a permission flag and user info. Each instance method
 * builds a SqlCommand, runs it, copies the helper's success flag and message into Success and
 * Message, and returns the rows. A thrown exception is caught and becomes Success false, the
 * exception text in Message, and a null or false result. Every call overwrites Success and
 * Message, so callers read them right after the call they care about, as
 * AUT_RoleManager.IsRoleInUser does after GetRoles. BelongsToOptions is a static in-memory name
 * match that touches no database.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data;
using Logic.Models.Auth;
using Logic.Helpers;
using Logic.Models;
using System.Linq;

namespace Logic.Managers.Auth
{
    public class AUT_UserManager
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }

        public AUT_User Login(string username, string password)
        {
            try
            {
                List<AUT_User> list = new List<AUT_User>();
                SqlCommand sqlCommand = new SqlCommand("AUT_Login");
                sqlCommand.CommandType = CommandType.StoredProcedure;

                // The SqlDbType argument only serves as the parameter's initial value and is
                // replaced at once by the assignment to Value.
                sqlCommand.Parameters.AddWithValue("@User", SqlDbType.NVarChar).Value = username;
                // The procedure receives the output of EncryptionHelper.Encrypt, not the plain
                // password, so it compares against the encrypted form.
                sqlCommand.Parameters.AddWithValue("@Password", SqlDbType.NVarChar).Value = EncryptionHelper.Encrypt(password);

                var (data, success, message, rowCount) = DatabaseHelper.SqlExecuteStoredProcedureQuery<AUT_User>(sqlCommand);

                list = data;

                Success = success;
                Message = message;

                // With no matching row the result is null. If the helper returned null data,
                // FirstOrDefault throws and the catch returns null with Success false.
                return list.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }

        public List<AUT_UserRoles> GetRoles(int idUsuario)
        {
            try
            {
                List<AUT_UserRoles> list = new List<AUT_UserRoles>();
                SqlCommand sqlCommand = new SqlCommand("AUT_GetRoles");
                sqlCommand.CommandType = CommandType.StoredProcedure;

                // The int id is the value sent. The NVarChar argument is replaced in the same way
                // as in Login.
                sqlCommand.Parameters.AddWithValue("@Id_User", SqlDbType.NVarChar).Value = idUsuario;

                var (data, success, message, rowCount) = DatabaseHelper.SqlExecuteStoredProcedureQuery<AUT_UserRoles>(sqlCommand);

                list = data;

                Success = success;
                Message = message;

                return list;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }

        /// <summary>
        /// Uses the same AUT_UserRoles row shape as GetRoles for the rows of AUT_GetWallets.
        /// </summary>
        public List<AUT_UserRoles> GetWalletsByUser(int idUsuario)
        {
            try
            {
                List<AUT_UserRoles> list = new List<AUT_UserRoles>();
                SqlCommand sqlCommand = new SqlCommand("AUT_GetWallets");
                sqlCommand.CommandType = CommandType.StoredProcedure;

                sqlCommand.Parameters.AddWithValue("@Id_User", SqlDbType.NVarChar).Value = idUsuario;

                var (data, success, message, rowCount) = DatabaseHelper.SqlExecuteStoredProcedureQuery<AUT_UserRoles>(sqlCommand);

                list = data;

                Success = success;
                Message = message;

                return list;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }
        public bool IsUserAllowed(int idUsuario, string option)
        {
            try
            {
                List<UserForm> list = new List<UserForm>();
                SqlCommand sqlCommand = new SqlCommand("AUT_IsUserAllowed");
                sqlCommand.CommandType = CommandType.StoredProcedure;

                sqlCommand.Parameters.AddWithValue("@Id_User", SqlDbType.Int).Value = idUsuario;

                sqlCommand.Parameters.AddWithValue("@Option", SqlDbType.NVarChar).Value = option;

                var (data, success, message, rowCount) = DatabaseHelper.SqlExecuteStoredProcedureQuery<UserForm>(sqlCommand);

                list = data;

                Success = success;
                Message = message;

                // When no row comes back, FirstOrDefault yields null and reading Allowed throws.
                // The catch then turns this into false with Success false.
                return list.FirstOrDefault().Allowed;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return false;
            }
        }



        /// <summary>
        /// Reads the user through the AUT_GetUserName procedure and keeps only the first row, or
        /// null when there are none.
        /// </summary>
        public AUT_User GetUserInfo(int idUsuario)
        {
            try
            {
                List<AUT_User> list = new List<AUT_User>();
                SqlCommand sqlCommand = new SqlCommand("AUT_GetUserName");
                sqlCommand.CommandType = CommandType.StoredProcedure;

                sqlCommand.Parameters.AddWithValue("@Id_User", SqlDbType.Int).Value = idUsuario;

                var (data, success, message, rowCount) = DatabaseHelper.SqlExecuteStoredProcedureQuery<AUT_User>(sqlCommand);

                list = data;

                Success = success;
                Message = message;

                return list.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }

        /// <summary>
        /// Trims both names and compares them ignoring case, so a role named " Admin " matches
        /// "admin". A null roles list or a role with a null Name throws here, because nothing is
        /// caught.
        /// </summary>
        public static bool BelongsToOptions(string OptionName, List<AUT_UserRoles> roles) {

            bool valid = roles.Any(role => role.Name.Trim().Equals(OptionName.Trim(),StringComparison.OrdinalIgnoreCase));

            return valid;

        }
    }


    /// <summary>
    /// IsUserAllowed reads its rows into this type and uses only Allowed.
    /// </summary>
    public class UserForm
    {
        public bool Allowed { get; set; }
    }
}
