/*
 * Keeps workshop messages in tbWeb_Mensagens_Oficina, each tied to a client and a document by type
 * and number, with a date and a read flag. The reader counts all matches of the caller's SQL file,
 * then fetches one page and turns the count into a page total. Add, change and delete use fixed
 * statements keyed by inCodigo.
 */
using System;
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbWeb_Mensagens_Oficina_Dal
    {
        private readonly string con;

        public tbWeb_Mensagens_Oficina_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, client 0, document number 0, an empty document type and a null read flag filter
        /// nothing; totalPaginas counts the pages of numeroRegistos rows (1 with no page size).
        /// </summary>
        public List<tbWeb_Mensagens_Oficina_Model> DevolveRegistos(int inCodigo, int inCliente, int inDocumento_Numero, string teDocumento_Tipo, bool? loLida, int? pagina, int? numeroRegistos, out int totalPaginas, string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            // A null document type becomes '', while a null loLida stays null; each is its field's
            // no-filter value.
            var parametros = BaseDados.Parametros(("inCodigo", inCodigo), ("inCliente", inCliente), ("inDocumento_Numero", inDocumento_Numero),
                ("teDocumento_Tipo", teDocumento_Tipo ?? ""), ("loLida", loLida));
            // The count runs on a copy of the parameters, wrapped as derived table registos,
            // before parametros is paginated for the page itself.
            int total = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            // The same ceiling division as elsewhere: 101 messages at 25 per page give (101 + 24)
            // / 25 = 5.
            totalPaginas = numeroRegistos.GetValueOrDefault() > 0 ? (total + numeroRegistos.Value - 1) / numeroRegistos.Value : 1;
            return BaseDados.DevolveLista<tbWeb_Mensagens_Oficina_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The new message's code, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbWeb_Mensagens_Oficina_Model modelo, out string saiMensagem)
        {
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_Mensagens_Oficina (inCliente, teDocumento_Tipo, inDocumento_Numero, teMensagem, dhData, loLida) " +
                "VALUES (@inCliente, @teDocumento_Tipo, @inDocumento_Numero, @teMensagem, @dhData, @loLida)", BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaRegisto(tbWeb_Mensagens_Oficina_Model modelo, out string saiMensagem)
        {
            // All six data columns are rewritten from modelo, so the caller must send the full
            // message even to change only loLida.
            return BaseDados.Escreve(con, "UPDATE tbWeb_Mensagens_Oficina SET inCliente = @inCliente, teDocumento_Tipo = @teDocumento_Tipo, inDocumento_Numero = @inDocumento_Numero, " +
                "teMensagem = @teMensagem, dhData = @dhData, loLida = @loLida WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo), out saiMensagem,
                "Mensagem inexistente: " + modelo.inCodigo);
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            // Deleting needs only the code; client and document are not checked.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_Mensagens_Oficina WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "Mensagem inexistente: " + inCodigo);
        }
    }
}
