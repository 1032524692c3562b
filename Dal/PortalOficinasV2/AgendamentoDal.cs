/*
 * Stores and lists workshop appointments in tbWeb_Agendamento over the Gestoc connection each
 * instance reads from the settings file when it is built. Writes bind the model's properties by
 * name, and the shared selection renames Estado to IdEstado so the same property is both read and
 * written. The paged list counts with the same WHERE clause before fetching a page, so
 * totalRegistos matches the filter the page comes from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.PortalOficinasV2;

namespace Dal.PortalOficinasV2
{
    public class AgendamentoDal
    {
        /// <summary>
        /// Column aliases match the model's property names, and the trailing space lets a WHERE
        /// clause be appended directly.
        /// </summary>
        private const string Selecao = "SELECT Id, IdCliente, Matricula, Estado AS IdEstado, Data, Observacoes, UtilizadorCriacao FROM tbWeb_Agendamento ";
        private readonly string con = Ligacao.Gestoc();

        public bool AdicionaRegisto(AgendamentosModel model, out string saiMensagem)
        {
            return BaseDados.Escreve(con, @"INSERT INTO tbWeb_Agendamento (IdCliente, Matricula, Estado, Data, Observacoes, UtilizadorCriacao)
                VALUES (@IdCliente, @Matricula, @IdEstado, @Data, @Observacoes, @UtilizadorCriacao)", BaseDados.Parametros(model), out saiMensagem);
        }

        public bool AlterarRegisto(AgendamentosModel model, out string saiMensagem)
        {
            // Only the plate, state, date and notes change; the client and the creating user stay
            // as inserted.
            return BaseDados.Escreve(con, "UPDATE tbWeb_Agendamento SET Matricula = @Matricula, Estado = @IdEstado, Data = @Data, Observacoes = @Observacoes WHERE Id = @Id",
                BaseDados.Parametros(model), out saiMensagem, "Agendamento não existe!");
        }

        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_Agendamento WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Agendamento não existe!");
        }

        public AgendamentosModel DevolveRegistoId(int id)
        {
            return BaseDados.DevolveLista<AgendamentosModel>(con, Selecao + "WHERE Id = @id", BaseDados.Parametros(("id", id))).FirstOrDefault();
        }

        /// <summary>
        /// The client's appointments (all clients with 0), by plate when one is given, newest first.
        /// </summary>
        public List<AgendamentosModel> DevolveRegistos(string matricula, int pagina, int numeroRegistos, int idCliente, out int totalRegistos)
        {
            // An idCliente of 0 or an empty plate switches its half of the filter off. The plate
            // matches anywhere in the column, so "AB" finds "12-AB-34".
            const string filtro = "WHERE (@idCliente = 0 OR IdCliente = @idCliente) AND (@matricula = '' OR Matricula LIKE CONCAT('%', @matricula, '%')) ";
            var parametros = BaseDados.Parametros(("idCliente", idCliente), ("matricula", matricula ?? ""));
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbWeb_Agendamento " + filtro, parametros));
            // Id breaks ties between equal dates so the order is total across pages. LIMIT
            // @inicio, @numeroRegistos is MySQL's offset, count form, fed by Paginacao.
            return BaseDados.DevolveLista<AgendamentosModel>(con, Selecao + filtro + "ORDER BY Data DESC, Id DESC LIMIT @inicio, @numeroRegistos", parametros.Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The client's next five appointments from the given date.
        /// </summary>
        public List<Top5VeiculosAgendados> DevolveTop5VeiculosAgendados(DateTime data, int idCliente)
        {
            return BaseDados.DevolveLista<Top5VeiculosAgendados>(con, "SELECT Matricula, Data FROM tbWeb_Agendamento WHERE IdCliente = @idCliente AND Data >= @data ORDER BY Data, Id LIMIT 5",
                BaseDados.Parametros(("idCliente", idCliente), ("data", data)));
        }
    }
}
