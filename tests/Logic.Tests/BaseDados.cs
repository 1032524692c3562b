using MySql.Data.MySqlClient;

namespace Logic.Tests
{
    /// <summary>
    /// Direct SQL for a test's own rows, on the database that the settings name.
    /// </summary>
    public static class BaseDados
    {
        public static string Ligacao(string baseDados)
        {
            return $"Server=localhost;Port=3306;Database={baseDados};Uid=logic;Pwd=logic;SslMode=None;CharSet=utf8mb4";
        }

        public static void Executa(string baseDados, string sql)
        {
            using (var ligacao = new MySqlConnection(Ligacao(baseDados)))
            {
                ligacao.Open();
                // One command carries several statements separated by ';', which is how the seeds
                // are sent.
                new MySqlCommand(sql, ligacao).ExecuteNonQuery();
            }
        }

        public static object Escalar(string baseDados, string sql)
        {
            using (var ligacao = new MySqlConnection(Ligacao(baseDados)))
            {
                ligacao.Open();
                // MySQL returns COUNT(*) as a 64-bit integer, so the counts are compared against
                // long values.
                return new MySqlCommand(sql, ligacao).ExecuteScalar();
            }
        }
    }
}
