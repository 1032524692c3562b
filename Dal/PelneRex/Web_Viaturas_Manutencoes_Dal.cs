/*
 * Reads and writes vehicle maintenance rows in tbWebViaturas_Manutencoes through the shared
 * BaseDados helpers, using the connection string given at construction. Listing runs SQL loaded
 * from a named file twice: once wrapped in a COUNT for the total, and once paged for the rows.
 */
using System;
using System.Collections.Generic;
using Model.PelneRex;

namespace Dal.PelneRex
{
    public class Web_Viaturas_Manutencoes_Dal
    {
        private readonly string con;

        public Web_Viaturas_Manutencoes_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Zero, an empty plate and DateTime.MinValue filter nothing; totalRegistos counts every match.
        /// </summary>
        public List<Web_Viaturas_Manutencoes_Model> DevolveRegistos(int inRegisto, string teMatricula, int? pagina, int? numeroRegistos, DateTime dataIni, DateTime dataFim, out int totalRegistos, string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            // A null plate is sent as an empty string and a MinValue date as a database null; the
            // cast to object lets the conditional yield either a null or a DateTime.
            var parametros = BaseDados.Parametros(("inCodigo", inRegisto), ("teMatricula", teMatricula ?? ""),
                ("dataIni", dataIni == DateTime.MinValue ? (object)null : dataIni), ("dataFim", dataFim == DateTime.MinValue ? (object)null : dataFim));
            // The file's SQL is nested as a derived table named registos, so it must be a single
            // SELECT that is valid inside parentheses. The count uses its own copy of the
            // parameters with no page set, so pagination added for the count never reaches the
            // dictionary reused on the next line.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<Web_Viaturas_Manutencoes_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The new maintenance's code, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(Web_Viaturas_Manutencoes_Model model, out string saiMensagem)
        {
            // inCodigo is not in the column list; the new code comes back through saiId from
            // EscreveNovo.
            BaseDados.EscreveNovo(con, "INSERT INTO tbWebViaturas_Manutencoes (teMatricula, dhData, teDescricao, moValor, inQuilometros) " +
                "VALUES (@teMatricula, @dhData, @teDescricao, @moValor, @inQuilometros)", BaseDados.Parametros(model), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaRegisto(Web_Viaturas_Manutencoes_Model model, out string saiMensagem)
        {
            // Every column is overwritten from the model, matched by inCodigo, so a partly filled
            // model replaces the missing fields with its defaults; the last text is the message
            // passed for a missing maintenance.
            return BaseDados.Escreve(con, "UPDATE tbWebViaturas_Manutencoes SET teMatricula = @teMatricula, dhData = @dhData, teDescricao = @teDescricao, moValor = @moValor, " +
                "inQuilometros = @inQuilometros WHERE inCodigo = @inCodigo", BaseDados.Parametros(model), out saiMensagem, "A manutenção não existe.");
        }
    }
}
