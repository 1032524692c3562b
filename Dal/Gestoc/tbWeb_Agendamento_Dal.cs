/*
 * Lists and maintains appointments in tbWeb_Agendamento, each with a client, plate, state, date
 * and notes. The listing runs the file's SQL twice: first wrapped in a count that gives the number
 * of pages, then paged to get the rows. Writes use inline statements keyed by Id.
 */
using System;
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbWeb_Agendamento_Dal
    {
        private readonly string con;

        public tbWeb_Agendamento_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0, client 0, an empty plate and state 0 filter nothing; totalPaginas counts the pages
        /// of numeroRegistos rows (1 with no page size).
        /// </summary>
        public List<tbWeb_Agendamento_Model> DevolveRegistos(int Id, int IdCliente, string Matricula, int Estado, int? pagina, int? numeroRegistos, out int totalPaginas, string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            var parametros = BaseDados.Parametros(("Id", Id), ("IdCliente", IdCliente), ("Matricula", Matricula ?? ""), ("Estado", Estado));
            // The count is given its own copy of the parameters, paged with null, null, so
            // parametros reaches the list query's paging as built. The file's SQL must work as a
            // subquery.
            int total = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            // Ceiling division: 45 rows at 20 a page give (45 + 19) / 20 = 3. No rows give 0, and
            // a null or 0 page size gives 1.
            totalPaginas = numeroRegistos.GetValueOrDefault() > 0 ? (total + numeroRegistos.Value - 1) / numeroRegistos.Value : 1;
            return BaseDados.DevolveLista<tbWeb_Agendamento_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The new appointment's Id, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbWeb_Agendamento_Model modelo, out string saiMensagem)
        {
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_Agendamento (IdCliente, Matricula, Estado, Data, Observacoes) " +
                "VALUES (@IdCliente, @Matricula, @Estado, @Data, @Observacoes)", BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaRegisto(tbWeb_Agendamento_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbWeb_Agendamento SET IdCliente = @IdCliente, Matricula = @Matricula, Estado = @Estado, Data = @Data, " +
                "Observacoes = @Observacoes WHERE Id = @Id", BaseDados.Parametros(modelo), out saiMensagem, "Agendamento inexistente: " + modelo.Id);
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            // The parameter is named inCodigo but matches the Id column; code 9 gives "Agendamento
            // inexistente: 9".
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_Agendamento WHERE Id = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "Agendamento inexistente: " + inCodigo);
        }
    }
}
