/*
 * Keeps workshop messages to clients in tbWeb_Mensagens_Oficina over the Gestoc connection read
 * when each instance is built. One selection renames the columns to the model's properties for
 * both the list and the single reads, and the list counts with the same filter before fetching its
 * page. Writes either insert a message with its read and accepted flags cleared, or flip those
 * flags and the broadcast fields by message code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.PortalOficinasV2;

namespace Dal.PortalOficinasV2
{
    public class MensagensDal
    {
        private const string Selecao = @"SELECT inCodigo AS Id, inCliente AS IdCliente, teDocumento_Tipo AS TipoDocumento, inDocumento_Numero AS NumeroDocumento, teMensagem AS Mensagem, dhData AS Data,
            loLida AS Lida, loAceite AS Aceite, loBroadcast AS BroadCast, teChave_Broadcast AS ChaveBroadCast FROM tbWeb_Mensagens_Oficina ";
        private readonly string con = Ligacao.Gestoc();

        /// <summary>
        /// The client's messages, newest first; broadcast null gives both kinds.
        /// </summary>
        public List<MensagensModel> DevolveRegistos(int idCliente, int pagina, int numeroRegistos, bool? broadcast, out int totalRegistos)
        {
            // A null broadcast makes the parameter NULL, so the second condition passes every row;
            // true or false keeps only that kind.
            const string filtro = "WHERE inCliente = @idCliente AND (@broadcast IS NULL OR loBroadcast = @broadcast) ";
            var parametros = BaseDados.Parametros(("idCliente", idCliente), ("broadcast", broadcast));
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbWeb_Mensagens_Oficina " + filtro, parametros));
            return BaseDados.DevolveLista<MensagensModel>(con, Selecao + filtro + "ORDER BY dhData DESC, inCodigo DESC LIMIT @inicio, @numeroRegistos", parametros.Paginacao(pagina, numeroRegistos));
        }

        public int DevolveRegistosPorLer(int idCliente)
        {
            // Counts every unread message of the client, broadcast or not.
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbWeb_Mensagens_Oficina WHERE inCliente = @idCliente AND loLida = 0", BaseDados.Parametros(("idCliente", idCliente))));
        }

        public MensagensModel DevolveId(int id)
        {
            return BaseDados.DevolveLista<MensagensModel>(con, Selecao + "WHERE inCodigo = @id", BaseDados.Parametros(("id", id))).FirstOrDefault();
        }

        /// <summary>
        /// The new message's id, 0 when the insert fails.
        /// </summary>
        public int AdicionaRegisto(MensagensModel model, out string saiMensagem)
        {
            // The date is the database's NOW() and both flags start at 0, so those model values
            // are never written. The bool that EscreveNovo returns is dropped and only the id is
            // kept.
            BaseDados.EscreveNovo(con, @"INSERT INTO tbWeb_Mensagens_Oficina (inCliente, teDocumento_Tipo, inDocumento_Numero, teMensagem, dhData, loLida, loAceite, loBroadcast, teChave_Broadcast)
                VALUES (@IdCliente, @TipoDocumento, @NumeroDocumento, @Mensagem, NOW(), 0, 0, @BroadCast, @ChaveBroadCast)", BaseDados.Parametros(model), out int id, out saiMensagem);
            return id;
        }

        public bool MarcaLida(int id, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbWeb_Mensagens_Oficina SET loLida = 1 WHERE inCodigo = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Mensagem não existe!");
        }

        public bool MarcaAceite(int id, out string saiMensagem)
        {
            // Accepting also marks the message as read, so the unread count drops with it.
            return BaseDados.Escreve(con, "UPDATE tbWeb_Mensagens_Oficina SET loAceite = 1, loLida = 1 WHERE inCodigo = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Mensagem não existe!");
        }

        public bool MarcaBroadCast(int id, string key, out string saiMensagem)
        {
            // Sets the broadcast flag together with its key in one update.
            return BaseDados.Escreve(con, "UPDATE tbWeb_Mensagens_Oficina SET loBroadcast = 1, teChave_Broadcast = @key WHERE inCodigo = @id", BaseDados.Parametros(("id", id), ("key", key)), out saiMensagem, "Mensagem não existe!");
        }
    }
}
