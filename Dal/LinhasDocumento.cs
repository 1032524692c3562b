using System;
using System.Collections.Generic;
using System.Linq;

namespace Dal
{
    /// <summary>
    /// What the three sales-line tables (invoice, order and delivery-note lines) share: every model property that is not
    /// in naoColunas is a column; inCodigo is the line's auto-increment id; lines belong to a document by (tipo, numero).
    /// </summary>
    internal static class LinhasDocumento
    {
        public static string[] Colunas<T>(params string[] naoColunas)
        {
            return typeof(T).GetProperties().Select(p => p.Name).Where(n => n != "inCodigo" && !n.StartsWith("nm") && !naoColunas.Contains(n)).ToArray();
        }

        /// <summary>
        /// The ids of the new lines, in order, and "OK", which the callers check; stops at the first line the database
        /// refuses, with its message. With numera, the lines take the document's next line numbers (inNumero_Linha);
        /// with executaProcedureNULL, null texts are written as ''.
        /// </summary>
        public static List<int> Insere<T>(string con, string tabela, string colunaTipo, string colunaNumero, string[] colunas, List<T> linhas,
            bool numera, bool executaProcedureNULL, out string saiMensagem)
        {
            var ids = new List<int>();
            saiMensagem = "";
            foreach (var linha in linhas)
            {
                var parametros = BaseDados.Parametros(linha);
                if (executaProcedureNULL)
                    foreach (var p in typeof(T).GetProperties().Where(p => p.PropertyType == typeof(string) && parametros[p.Name] == null))
                        parametros[p.Name] = "";
                if (numera)
                    parametros["inNumero_Linha"] = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COALESCE(MAX(inNumero_Linha), 0) + 1 FROM " + tabela +
                        " WHERE " + colunaTipo + " = @tipo AND " + colunaNumero + " = @numero", BaseDados.Parametros(("tipo", parametros[colunaTipo]), ("numero", parametros[colunaNumero]))));
                if (!BaseDados.EscreveNovo(con, "INSERT INTO " + tabela + " (" + string.Join(", ", colunas) + ") VALUES (@" + string.Join(", @", colunas) + ")",
                    parametros, out int id, out saiMensagem))
                    break;
                typeof(T).GetProperty("inCodigo").SetValue(linha, id);
                if (numera) typeof(T).GetProperty("inNumero_Linha").SetValue(linha, parametros["inNumero_Linha"]);
                ids.Add(id);
            }
            if (ids.Count == linhas.Count) saiMensagem = "OK";
            return ids;
        }

        public static bool Altera(string con, string tabela, string[] colunas, object linha, out string saiMensagem)
        {
            var inCodigo = linha.GetType().GetProperty("inCodigo").GetValue(linha);
            return BaseDados.Escreve(con, "UPDATE " + tabela + " SET " + string.Join(", ", colunas.Select(c => c + " = @" + c)) + " WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(linha), out saiMensagem, "Linha inexistente: " + inCodigo);
        }

        /// <summary>
        /// Saves the line's columns; with apagaSeQuantidadeZero a line of quantity 0 is deleted instead.
        /// </summary>
        public static bool AlteraOuApaga(string con, string tabela, string[] colunas, object linha, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            var quantidade = Convert.ToDouble(linha.GetType().GetProperty("nuQuantidade").GetValue(linha));
            if (apagaSeQuantidadeZero && quantidade == 0)
                return Apaga(con, tabela, (int)linha.GetType().GetProperty("inCodigo").GetValue(linha), out saiMensagem);
            return Altera(con, tabela, colunas, linha, out saiMensagem);
        }

        public static bool Apaga(string con, string tabela, int inCodigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM " + tabela + " WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)),
                out saiMensagem, "Linha inexistente: " + inCodigo);
        }
    }
}
