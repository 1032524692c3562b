/*
 * Runs text SQL against MySQL through MySql.Data, with the connection string read once from
 * configuration into a static field; each call opens and disposes its own connection.
 * SqlExecuteNonQuery reports whether any row was affected, and SqlExecuteQuery returns the rows as
 * a DataTable.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Data;

namespace Logic.Helpers {
    public static class MySqlDbHelper {
        /// <summary>
        /// A missing configuration entry makes the type initializer throw, so both methods then
        /// fail.
        /// </summary>
        private static readonly string _ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["DalleVanConnection"].ToString();


        public static bool SqlExecuteNonQuery(string query, MySqlParameter[] parameters = null) {
            using (MySqlConnection connection = new MySqlConnection(_ConnectionString)) {
                connection.Open();

                using (MySqlCommand cmd = new MySqlCommand(query, connection)) {
                    if (parameters != null)
                        cmd.Parameters.AddRange(parameters);

                    int rowsAffected = cmd.ExecuteNonQuery();

                    return rowsAffected > 0;
                }
            }
        }

        public static DataTable SqlExecuteQuery(string query, MySqlParameter[] parameters = null, string conn = "") {
            using (MySqlConnection connection = new MySqlConnection(_ConnectionString)) {
                connection.Open();

                using (MySqlCommand cmd = new MySqlCommand(query, connection)) {
                    if (parameters != null)
                        cmd.Parameters.AddRange(parameters);

                    using (MySqlDataAdapter adapter = new MySqlDataAdapter(cmd)) {
                        var dataTable = new DataTable();
                        // Fill copies every row into the table before the connection is disposed,
                        // so the returned table does not depend on it.
                        adapter.Fill(dataTable);
                        return dataTable;
                    }
                    
                }
            }
        }
    }
}
