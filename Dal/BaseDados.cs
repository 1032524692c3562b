using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MySql.Data.MySqlClient;

namespace Dal
{
    /// <summary>
    /// What every Dal class shares: runs SQL (inline or read from a .sql file) on MariaDB with
    /// @name parameters, and maps the columns to the model's properties by name.
    /// </summary>
    public static class BaseDados
    {
        public static string LeSql(string ficheiroSql)
        {
            return File.ReadAllText(ficheiroSql);
        }

        /// <summary>
        /// Every public property of the model as an @name parameter, so a write needs no list.
        /// </summary>
        public static Dictionary<string, object> Parametros(object model, params (string nome, object valor)[] extra)
        {
            var parametros = new Dictionary<string, object>();
            if (model != null)
                foreach (var p in model.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
                    parametros[p.Name] = p.GetValue(model);
            foreach (var e in extra) parametros[e.nome] = e.valor;
            return parametros;
        }

        public static Dictionary<string, object> Parametros(params (string nome, object valor)[] valores)
        {
            return Parametros(null, valores);
        }

        /// <summary>
        /// Page numbers start at 1; with no page or size every row comes back.
        /// </summary>
        public static Dictionary<string, object> Paginacao(this Dictionary<string, object> parametros, int? pagina, int? numeroRegistos)
        {
            int tamanho = numeroRegistos.GetValueOrDefault() > 0 ? numeroRegistos.Value : int.MaxValue;
            parametros["inicio"] = pagina.GetValueOrDefault() > 1 && tamanho != int.MaxValue ? (pagina.Value - 1) * tamanho : 0;
            parametros["numeroRegistos"] = tamanho;
            return parametros;
        }

        private static MySqlCommand Comando(MySqlConnection ligacao, string sql, Dictionary<string, object> parametros)
        {
            var comando = new MySqlCommand(sql, ligacao);
            if (parametros != null)
                foreach (var p in parametros)
                    comando.Parameters.AddWithValue("@" + p.Key, p.Value ?? DBNull.Value);
            return comando;
        }

        public static List<T> DevolveLista<T>(string con, string sql, Dictionary<string, object> parametros = null) where T : new()
        {
            var lista = new List<T>();
            var propriedades = typeof(T).GetProperties().Where(p => p.CanWrite).ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
            using (var ligacao = new MySqlConnection(con))
            {
                ligacao.Open();
                using (var leitor = Comando(ligacao, sql, parametros).ExecuteReader())
                {
                    while (leitor.Read())
                    {
                        var registo = new T();
                        for (int i = 0; i < leitor.FieldCount; i++)
                        {
                            if (!propriedades.TryGetValue(leitor.GetName(i), out var p) || leitor.IsDBNull(i)) continue;
                            var tipo = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                            p.SetValue(registo, Converte(leitor.GetValue(i), tipo));
                        }
                        lista.Add(registo);
                    }
                }
            }
            return lista;
        }

        private static object Converte(object valor, Type tipo)
        {
            if (tipo.IsInstanceOfType(valor)) return valor;
            if (tipo == typeof(bool)) return Convert.ToInt64(valor) != 0;
            if (tipo == typeof(TimeSpan) && valor is DateTime d) return d.TimeOfDay;
            if (tipo.IsEnum) return Enum.ToObject(tipo, valor);
            return Convert.ChangeType(valor, tipo);
        }

        /// <summary>
        /// Rows changed by the statement.
        /// </summary>
        public static int Executa(string con, string sql, Dictionary<string, object> parametros = null)
        {
            using (var ligacao = new MySqlConnection(con))
            {
                ligacao.Open();
                return Comando(ligacao, sql, parametros).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs an INSERT and gives the new auto-increment id.
        /// </summary>
        public static int Insere(string con, string sql, Dictionary<string, object> parametros = null)
        {
            using (var ligacao = new MySqlConnection(con))
            {
                ligacao.Open();
                var comando = Comando(ligacao, sql, parametros);
                comando.ExecuteNonQuery();
                return (int)comando.LastInsertedId;
            }
        }

        /// <summary>
        /// Runs a write: false with the database's message, or with semLinhas (when given) if no row changed.
        /// </summary>
        public static bool Escreve(string con, string sql, Dictionary<string, object> parametros, out string saiMensagem, string semLinhas = null)
        {
            try
            {
                if (Executa(con, sql, parametros) == 0 && semLinhas != null)
                {
                    saiMensagem = semLinhas;
                    return false;
                }
                saiMensagem = "";
                return true;
            }
            catch (MySqlException ex)
            {
                saiMensagem = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Runs an INSERT and gives the new auto-increment id; false with id 0 and the database's message when it fails.
        /// </summary>
        public static bool EscreveNovo(string con, string sql, Dictionary<string, object> parametros, out int saiId, out string saiMensagem)
        {
            saiId = 0;
            try
            {
                saiId = Insere(con, sql, parametros);
                saiMensagem = "";
                return true;
            }
            catch (MySqlException ex)
            {
                saiMensagem = ex.Message;
                return false;
            }
        }

        public static object Escalar(string con, string sql, Dictionary<string, object> parametros = null)
        {
            using (var ligacao = new MySqlConnection(con))
            {
                ligacao.Open();
                var valor = Comando(ligacao, sql, parametros).ExecuteScalar();
                return valor == DBNull.Value ? null : valor;
            }
        }
    }
}
