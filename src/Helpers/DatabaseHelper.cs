/*
 * Runs SQL Server commands through ADO.NET and returns their outcome as tuples, booleans, ints or
 * DataTables. Each database call opens its own connection and disposes it before returning; it
 * uses the caller's connection string when one is given and otherwise the one read once from
 * configuration into a static field. The stored-procedure readers treat any row with a non-null
 * Result column as a status row that sets the returned flag, message and inserted id. They map
 * every other row onto a new T by matching public property names to column names. CheckDbResult
 * applies the same status-row idea to a DataTable such as the one SqlExecuteQuery returns.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Reflection;
using System.Data;

namespace Logic.Helpers {
    public static class DatabaseHelper {
        /// <summary>
        /// Evaluated once, when the class is first used. If the named entry is absent from
        /// configuration, the lookup yields null and ToString throws, so every member of the class,
        /// HasColumn included, then fails with a TypeInitializationException.
        /// </summary>
        private static readonly string _ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["RenveMexConnection"].ToString();
        // Metodo de extension para la clase SqlDataReader
        public static bool HasColumn(this SqlDataReader reader, string columnName) {
            // GetOrdinal throws IndexOutOfRangeException when no column matches, and the catch
            // turns that into false; an ordinal it does return is never negative, so the
            // comparison only confirms the lookup succeeded.
            try {
                int i = reader.GetOrdinal(columnName);
                return i >= 0;
            } catch (IndexOutOfRangeException) {
                return false;
            }
        }

        /// <summary>
        /// Only the first result set is read, since NextResult is never called, so a status row
        /// must come in the same set as the data rows. result starts true, so a set with no status
        /// row reports success, and when several status rows appear the last one wins. Example:
        /// rows (Id=1), (Id=2), then (Result=0, SqlMessage='dup') give a list of two items, false,
        /// "dup" and 0.
        /// </summary>
        public static (List<T> data, bool result, string sqlMessage, int insertedId)
            SqlExecuteStoredProcedureQuery<T>(SqlCommand sqlCommand, string conn = "") where T : new() {
            var dataResult = new List<T>();
            bool result = true;
            string sqlMessage = string.Empty;
            int insertedId = 0;

            // A null or an empty conn both fall back to the configured default.
            var _con = string.IsNullOrEmpty(conn) ? _ConnectionString : conn;

            using (var conexion = new SqlConnection(_con)) {
                // The caller's command keeps its own CommandType and parameters, so the caller
                // must set StoredProcedure and add parameters before calling. The command stays
                // attached to the disposed connection afterwards.
                sqlCommand.Connection = conexion;

                // There is no catch, so a failed Open or execution propagates to the caller once
                // the connection is closed.
                try {
                    conexion.Open();
                    using (var reader = sqlCommand.ExecuteReader()) {
                        while (reader.Read()) {
                            // A Result column holding DBNull sends the row to the mapping branch,
                            // where it is treated as data.
                            if (reader.HasColumn("Result") && !reader.IsDBNull(reader.GetOrdinal("Result"))) {
                                // GetBoolean needs a bit column; a Result sent as an int throws
                                // InvalidCastException.
                                result = reader.GetBoolean(reader.GetOrdinal("Result"));
                                // Unlike Result and InsertedId, SqlMessage is looked up without
                                // HasColumn, so every status row must include a SqlMessage column
                                // or GetOrdinal throws.
                                sqlMessage = reader.IsDBNull(reader.GetOrdinal("SqlMessage")) ? string.Empty : reader.GetString(reader.GetOrdinal("SqlMessage"));
                                if (reader.HasColumn("InsertedId") && !reader.IsDBNull(reader.GetOrdinal("InsertedId"))) {
                                    insertedId = reader.GetInt32(reader.GetOrdinal("InsertedId"));
                                }
                            } else {
                                // Manejar la lista de datos
                                T item = new T();
                                // A property with no same-named column, or whose value is DBNull,
                                // keeps whatever T's constructor gave it.
                                foreach (PropertyInfo prop in typeof(T).GetProperties()) {
                                    if (reader.HasColumn(prop.Name) && !reader.IsDBNull(reader.GetOrdinal(prop.Name))) {
                                        // Convert.ChangeType cannot target Nullable<T>, so
                                        // nullable properties are converted to their underlying
                                        // type; for example, a bigint 7 bound to an int? property
                                        // becomes int 7 before assignment.
                                        var propType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                                        // A failed conversion, such as text into an int property,
                                        // or a property without a setter throws here and aborts
                                        // the whole read.
                                        prop.SetValue(item, Convert.ChangeType(reader[prop.Name], propType), null);
                                    }
                                }
                                dataResult.Add(item);
                            }
                        }
                    }
                } finally {
                    conexion?.Dispose();
                }
            }

            // Retornar los datos obtenidos
            return (dataResult, result, sqlMessage, insertedId);
        }


        /// <summary>
        /// Uses ExecuteReader rather than ExecuteNonQuery because the outcome comes back as a
        /// status row. result starts false, so a procedure that returns no such row reports
        /// failure. Result, SqlMessage and InsertedId are each optional and read independently, and
        /// later rows overwrite earlier values. Only the configured connection string is used.
        /// </summary>
        public static (bool result, string sqlMessage, int insertedId) SqlExecuteStoredProcedureNonQuery(SqlCommand sqlCommand) {
            bool result = false;
            string sqlMessage = string.Empty;
            int insertedId = 0;
            using (var conexion = new SqlConnection(_ConnectionString)) {
                sqlCommand.Connection = conexion;
                try {
                    conexion.Open();
                    using (var reader = sqlCommand.ExecuteReader()) {
                        while (reader.Read()) {
                            if (reader.HasColumn("Result") && !reader.IsDBNull(reader.GetOrdinal("Result"))) {
                                result = reader.GetBoolean(reader.GetOrdinal("Result"));
                            }

                            if (reader.HasColumn("SqlMessage") && !reader.IsDBNull(reader.GetOrdinal("SqlMessage"))) {
                                sqlMessage = reader.GetString(reader.GetOrdinal("SqlMessage"));
                            }

                            if (reader.HasColumn("InsertedId") && !reader.IsDBNull(reader.GetOrdinal("InsertedId"))) {
                                insertedId = reader.GetInt32(reader.GetOrdinal("InsertedId"));
                            }
                        }
                    }
                } finally {
                    conexion?.Dispose();

                }
            }
            return (result, sqlMessage, insertedId);
        }


        /// <summary>
        /// Expects the status in the first row: Result as column 0, the message as column 1 and,
        /// optionally, InsertedId as column 2. A first column with any other name counts as success
        /// with an empty message, and a table with no columns fails with a fixed message. Example:
        /// (True, 'ok', 42) from bit, varchar and int columns gives (true, "ok", 42); a bit column
        /// renders as "True"/"False", an int column as "1"/"0".
        /// </summary>
        public static (bool result, string sqlMessage, int insertedId) CheckDbResult(DataTable dataTable) {
            bool result = false;
            string sqlMessage = string.Empty;
            int insertedId = 0;
            if (dataTable != null) {
                var columnResult = dataTable.Columns.Count > 0 ? dataTable.Columns[0] : null;
                if (columnResult == null) return (false, "No result found in output.", insertedId);

                if (columnResult.ColumnName == "Result") {
                    // A Result column with zero rows throws IndexOutOfRangeException here.
                    string res = dataTable.Rows[0][0].ToString();

                    // Any other text, such as "2" or the empty string that DBNull renders as,
                    // matches neither branch and leaves false with an empty message.
                    if (res.Equals("0") || res.Equals("False")) {
                        result = false;
                        sqlMessage = dataTable.Rows[0][1].ToString();
                    } else if (res.Equals("True") || res.Equals("1")) {
                        result = true;
                        // A DBNull InsertedId passes the null check but renders as "", which
                        // TryParse rejects, leaving insertedId at 0.
                        sqlMessage = dataTable.Rows[0][1].ToString();
                        // Asumiendo que el id insertado en la tercera columna
                        if (dataTable.Columns.Count > 2 && dataTable.Columns[2].ColumnName == "InsertedId" && dataTable.Rows[0][2] != null)
                            int.TryParse(dataTable.Rows[0][2].ToString(), out insertedId);
                    }
                } else
                    result = true;
            } else {
                sqlMessage = "Null datatable.";
            }

            return (result, sqlMessage, insertedId);
        }

        /// <summary>
        /// tipoCmd must be exactly "text" for plain SQL; any other string, "Text" included, runs
        /// query as a stored-procedure name. Statements that report no row count, for example under
        /// SET NOCOUNT ON, make ExecuteNonQuery return -1 and so give false.
        /// </summary>
        public static bool SqlExecuteNonQuery(string query, SqlParameter[] parameters = null, string conn = "", string tipoCmd = "text") {
            // Si  conn es vacío, se usa la cadena de conexión predeterminada
            string _con = string.IsNullOrEmpty(conn) ? _ConnectionString : conn;

            using (SqlConnection connection = new SqlConnection(_con))
            {
                connection.Open();

                using (SqlCommand cmd= new SqlCommand(query, connection))
                {
                    cmd.CommandType = tipoCmd == "text" ? CommandType.Text : CommandType.StoredProcedure;
                    
                    if (parameters != null) 
                        cmd.Parameters.AddRange(parameters);

                    int rowsAffected = cmd.ExecuteNonQuery();

                    return rowsAffected > 0;
                }
            }
        }

        /// <summary>
        /// Returns the first column of the first row as an int, or -1 when there is no row or
        /// execution throws, with the error only written to the console. Open happens before the
        /// try, so connection failures still propagate.
        /// </summary>
        public static int SqlExecuteNonQueryWithId(string query, SqlParameter[] parameters = null, string conn = "", string tipoCmd = "text") {
            // Si  conn es vacío, se usa la cadena de conexión predeterminada
            string _con = string.IsNullOrEmpty(conn) ? _ConnectionString : conn;

            using (SqlConnection connection = new SqlConnection(_con)) {
                connection.Open();

                using (SqlCommand cmd = new SqlCommand(query, connection)) {
                    cmd.CommandType = tipoCmd == "text" ? CommandType.Text : CommandType.StoredProcedure;

                    if (parameters != null)
                        cmd.Parameters.AddRange(parameters);

                    object result = null;
                    try {
                        result = cmd.ExecuteScalar();
                    } catch (SqlException sqlEx) {
                        Console.WriteLine("Error de SQL: " + sqlEx.Message);
                    } catch (Exception ex) {
                        Console.WriteLine("Error general: " + ex.Message);
                    }

                    // A DBNull scalar is not null and reaches Convert.ToInt32, which throws
                    // outside the try; a decimal identity such as 15m converts to 15.
                    return result != null ? Convert.ToInt32(result) : -1;
                }
            }
        }

        /// <summary>
        /// DataTable.Load reads the whole first result set before the reader and connection close,
        /// so the returned table stays usable afterwards.
        /// </summary>
        public static DataTable SqlExecuteQuery(string query, SqlParameter[] parameters = null, string conn = "", string tipoCmd = "text") {
            // Si  conn es vacío, se usa la cadena de conexión predeterminada
            string _con = string.IsNullOrEmpty(conn) ? _ConnectionString : conn;

            using (SqlConnection connection = new SqlConnection(_con)) {
                connection.Open();

                using (SqlCommand cmd = new SqlCommand(query, connection)) {
                    cmd.CommandType = tipoCmd == "text" ? CommandType.Text : CommandType.StoredProcedure;
                    if (parameters != null) {
                        cmd.Parameters.AddRange(parameters);
                    }

                    using (SqlDataReader reader = cmd.ExecuteReader()) {
                        DataTable dataTable = new DataTable();
                        dataTable.Load(reader);
                        return dataTable;
                    }
                }
            }
        }
    }

}
