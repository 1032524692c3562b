/*
 * Stores the portal's notifications with a title, message and date, and lists them with paging and
 * a total count. The listing shares one WHERE clause between a count and the paged query. Removal
 * also clears the notification's images and users in the same command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.GestocOnline.Model.Notificacoes;

namespace Dal.GestocOnline.Data.Notificacoes
{
    /// <summary>
    /// The portal's notifications, newest first.
    /// </summary>
    public class tbNotificacoes_Dal
    {
        private readonly string con;

        public tbNotificacoes_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0 and DateTime.MinValue leave their filter open; totalRegistos counts every row found.
        /// </summary>
        public List<tbNotificacoes_Model> DevolveRegistos(int id, int pagina, int numeroRegistos, DateTime dataInicio, DateTime dataFim, out int totalRegistos)
        {
            // Dates are sent as their day only, so dataFim admits every time on that day up to the
            // next midnight. A null date makes its clause true.
            const string filtro = " FROM tbNotificacoes WHERE (@id = 0 OR Id = @id) AND (@dataInicio IS NULL OR Data >= @dataInicio) AND (@dataFim IS NULL OR Data < @dataFim + INTERVAL 1 DAY)";
            var parametros = BaseDados.Parametros(("id", id), ("dataInicio", dataInicio == DateTime.MinValue ? null : (object)dataInicio.Date),
                ("dataFim", dataFim == DateTime.MinValue ? null : (object)dataFim.Date));
            // Runs before Paginacao touches parametros, using the same clause, so paging has no
            // effect on the count.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*)" + filtro, parametros));
            // LIMIT reads @inicio and @numeroRegistos, so this query depends on Paginacao adding
            // both.
            return BaseDados.DevolveLista<tbNotificacoes_Model>(con, "SELECT Id, Titulo, Mensagem, Data" + filtro + " ORDER BY Data DESC, Id DESC LIMIT @inicio, @numeroRegistos",
                parametros.Paginacao(pagina, numeroRegistos));
        }

        public List<tbNotificacoes_Model> DevolveRegistosParametro(string parametro, string pesquisa)
        {
            return BaseDados.DevolveLista<tbNotificacoes_Model>(con, "SELECT Id, Titulo, Mensagem, Data FROM tbNotificacoes WHERE " + Parametro.Coluna<tbNotificacoes_Model>(parametro) +
                " = @pesquisa ORDER BY Data DESC, Id DESC", BaseDados.Parametros(("pesquisa", pesquisa)));
        }

        /// <summary>
        /// The new notification's id; 0 with the database's message when it fails.
        /// </summary>
        public int AdicionaRegisto(tbNotificacoes_Model modelo, out string saiMensagem)
        {
            // A Data earlier than the cutoff in the SQL, such as an unset DateTime.MinValue, is
            // replaced by the database's NOW().
            BaseDados.EscreveNovo(con, "INSERT INTO tbNotificacoes (Titulo, Mensagem, Data) VALUES (@Titulo, @Mensagem, IF(@Data < '1900-01-01', NOW(), @Data))",
                BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AlteraRegisto(tbNotificacoes_Model modelo, out string saiMensagem)
        {
            // Unlike the insert, this writes Data as given, with no NOW() in its place.
            return BaseDados.Escreve(con, "UPDATE tbNotificacoes SET Titulo = @Titulo, Mensagem = @Mensagem, Data = @Data WHERE Id = @Id", BaseDados.Parametros(modelo),
                out saiMensagem, "A notificação " + modelo.Id + " não existe.");
        }

        /// <summary>
        /// Removes the notification with its images and its users.
        /// </summary>
        public bool RemoveRegisto(int id, out string saiMensagem)
        {
            // Images and user links are deleted before the notification itself, all in one
            // command; the missing-row text names the id.
            return BaseDados.Escreve(con, "DELETE FROM tbNotificacoesImagens WHERE IdNotificacao = @id; DELETE FROM tbNotificacoesUtilizadores WHERE IdNotificacao = @id; " +
                "DELETE FROM tbNotificacoes WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "A notificação " + id + " não existe.");
        }

        public int GetMaxInId()
        {
            // Returns 0 when the table is empty, through COALESCE.
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COALESCE(MAX(Id), 0) FROM tbNotificacoes"));
        }
    }
}
