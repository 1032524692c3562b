using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace Dal.GestocOnline.Data
{
    /// <summary>
    /// The "Existe..." checks of the portal's user tables: true when the count is above 0; false with an empty
    /// message when there is no row, false with the database's message when the query fails.
    /// </summary>
    internal static class Existencia
    {
        public static bool Existe(string con, string sqlContagem, Dictionary<string, object> parametros, out string saiMensagem)
        {
            saiMensagem = "";
            try
            {
                return Convert.ToInt64(BaseDados.Escalar(con, sqlContagem, parametros)) > 0;
            }
            catch (MySqlException ex)
            {
                saiMensagem = ex.Message;
                return false;
            }
        }
    }
}
