/*
 * Reads campaigns through an SQL file with optional filters and paging, and inserts or updates one
 * campaign. DevolveRegistos first counts the query's rows to work out the page count, then reads
 * the requested page; Data turns an unset date into a null parameter.
 */
using System;
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbWeb_Campanhas_Dal
    {
        private readonly string con;

        public tbWeb_Campanhas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Campaigns that start on or after dataIni, end on or before dataFim and run on entreDatas;
        /// code 0, brand 0 and DateTime.MinValue filter nothing. totalPaginas counts the pages of
        /// numeroRegistos rows (1 with no page size).
        /// </summary>
        public List<tbWeb_Campanhas_Model> DevolveRegistos(int inRegisto, int inMarca, DateTime dataIni, DateTime dataFim, DateTime entreDatas, int? pagina, int? numeroRegistos, out int totalPaginas, string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            var parametros = BaseDados.Parametros(("inRegisto", inRegisto), ("inMarca", inMarca), ("dataIni", Data(dataIni)), ("dataFim", Data(dataFim)), ("entreDatas", Data(entreDatas)));
            // Counts the rows of the file's query by wrapping it as a subquery. A copy of the
            // parameters gets Paginacao(null, null), so parametros itself is left for the paged
            // read below.
            int total = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            // Rounds up: 45 rows at 20 per page give (45 + 19) / 20 = 3 pages. With a page size
            // set, zero rows give 0 pages.
            totalPaginas = numeroRegistos.GetValueOrDefault() > 0 ? (total + numeroRegistos.Value - 1) / numeroRegistos.Value : 1;
            return BaseDados.DevolveLista<tbWeb_Campanhas_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        private static object Data(DateTime data)
        {
            // Sends DateTime.MinValue as null, and any other date without its time of day.
            return data == DateTime.MinValue ? (object)null : data.Date;
        }

        /// <summary>
        /// The new campaign's code, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbWeb_Campanhas_Model modelo, out string saiMensagem)
        {
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_Campanhas (teDescricao, inMarca, dhDataInicio, dhDataFim) VALUES (@teDescricao, @inMarca, @dhDataInicio, @dhDataFim)",
                BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaRegisto(tbWeb_Campanhas_Model modelo, out string saiMensagem)
        {
            // The last argument is a missing-campaign message that carries the campaign's code.
            return BaseDados.Escreve(con, "UPDATE tbWeb_Campanhas SET teDescricao = @teDescricao, inMarca = @inMarca, dhDataInicio = @dhDataInicio, dhDataFim = @dhDataFim " +
                "WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo), out saiMensagem, "Campanha inexistente: " + modelo.inCodigo);
        }
    }
}
