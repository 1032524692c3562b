/*
 * Writes and reads the temporary sale lines table. Reads run a query taken from an SQL file, while
 * inserts and updates build their statements from the model's property names. AdicionaLinha and
 * AlteraLinha walk the caller's list in order, write one line per statement and stop at the first
 * failure, leaving the lines before it written. AdicionaLinha_Diversos hands its work on to
 * AdicionaLinha, and AlteraLinha calls ApagaLinha for the lines it deletes.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbVendas_Linhas_Temp_Dal
    {
        private readonly string con;

        private static readonly string[] Colunas = typeof(tbVendas_Linhas_Temp_Model).GetProperties().Select(p => p.Name).Where(n => n != "inCodigo").ToArray();

        public tbVendas_Linhas_Temp_Dal(string con)
        {
            this.con = con;
        }

        public List<tbVendas_Linhas_Temp_Model> DevolveRegistos(int inDocumento_Numero, string teDocumento_Tipo, string ficheiroSql)
        {
            // A null type is sent as an empty string rather than as null.
            return BaseDados.DevolveLista<tbVendas_Linhas_Temp_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inDocumento_Numero", inDocumento_Numero), ("teDocumento_Tipo", teDocumento_Tipo ?? "")));
        }

        /// <summary>
        /// The ids of the new lines, in order; stops at the first line the database refuses. With executaProcedureNULL
        /// empty texts are written as '' instead of NULL.
        /// </summary>
        public List<int> AdicionaLinha(List<tbVendas_Linhas_Temp_Model> modelo, bool executaProcedureNULL, out string saiMensagem)
        {
            var ids = new List<int>();
            // An empty list returns no ids and leaves the message empty. Otherwise each write
            // overwrites the message, so after a stop it holds the refused line's message.
            saiMensagem = "";
            foreach (var linha in modelo)
            {
                if (executaProcedureNULL)
                {
                    // This changes the caller's own line objects, which keep the empty texts after
                    // the call.
                    linha.teReferencia = linha.teReferencia ?? "";
                    linha.teDescricao = linha.teDescricao ?? "";
                }
                // inCodigo is not among the columns, so the line's id comes back from EscreveNovo
                // instead of being written.
                if (!BaseDados.EscreveNovo(con, "INSERT INTO tbVendas_Linhas_Temp (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")",
                    BaseDados.Parametros(linha), out int id, out saiMensagem))
                    break;
                // The new id is written back onto the caller's line, so a later AlteraLinha or
                // ApagaLinha on the same object targets this row.
                linha.inCodigo = id;
                ids.Add(id);
            }
            return ids;
        }

        /// <summary>
        /// Lines with no article (free text).
        /// </summary>
        public List<int> AdicionaLinha_Diversos(List<tbVendas_Linhas_Temp_Model> modelo, bool executaProcedureNULL, out string saiMensagem)
        {
            foreach (var linha in modelo)
                linha.inArtigo = null;
            return AdicionaLinha(modelo, executaProcedureNULL, out saiMensagem);
        }

        /// <summary>
        /// Saves each line by its code; with apagaSeQuantidadeZero a line of quantity 0 is deleted instead.
        /// </summary>
        public bool AlteraLinha(List<tbVendas_Linhas_Temp_Model> modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            saiMensagem = "";
            foreach (var linha in modelo)
            {
                // && binds before ?:, so a line is deleted only when apagaSeQuantidadeZero is set
                // and its quantity is 0. With the flag off, a zero quantity is saved by the
                // update, which sets every column in Colunas and matches the row on the line's
                // inCodigo.
                var ok = apagaSeQuantidadeZero && linha.nuQuantidade == 0
                    ? ApagaLinha(linha, out saiMensagem)
                    : BaseDados.Escreve(con, "UPDATE tbVendas_Linhas_Temp SET " + string.Join(", ", Colunas.Select(c => c + " = @" + c)) + " WHERE inCodigo = @inCodigo",
                        BaseDados.Parametros(linha), out saiMensagem, "Linha inexistente: " + linha.inCodigo);
                // The first failure returns false with its message, and lines already saved or
                // deleted stay that way. An empty list returns true.
                if (!ok) return false;
            }
            return true;
        }

        public bool ApagaLinha(tbVendas_Linhas_Temp_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbVendas_Linhas_Temp WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", modelo.inCodigo)),
                out saiMensagem, "Linha inexistente: " + modelo.inCodigo);
        }
    }
}
