/*
 * Keeps promotions in tbWeb_Promocoes, each with a description and a start and end date. The
 * reader turns its date bounds into nullable day values and counts every match of the caller's SQL
 * file. It then works out the page total and fetches one page.
 */
using System;
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbWeb_Promocoes_Dal
    {
        private readonly string con;

        public tbWeb_Promocoes_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Promotions that overlap the period; code 0 and DateTime.MinValue filter nothing.
        /// totalPaginas counts the pages of numeroRegistos rows (1 with no page size).
        /// </summary>
        public List<tbWeb_Promocoes_Model> DevolveRegistos(int inRegisto, DateTime dataIni, DateTime dataFim, int? pagina, int? numeroRegistos, out int totalPaginas, string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            // DateTime.MinValue stands for no bound and is sent as null. Any other value loses its
            // time of day through .Date, so a mid-afternoon bound acts as that day's midnight.
            var parametros = BaseDados.Parametros(("inRegisto", inRegisto), ("dataIni", dataIni == DateTime.MinValue ? (object)null : dataIni.Date),
                ("dataFim", dataFim == DateTime.MinValue ? (object)null : dataFim.Date));
            // Counting uses a copy of the parameters, so the later paging of parametros does not
            // reach it.
            int total = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            // Pages round up: 7 promotions at 3 per page give (7 + 2) / 3 = 3.
            totalPaginas = numeroRegistos.GetValueOrDefault() > 0 ? (total + numeroRegistos.Value - 1) / numeroRegistos.Value : 1;
            return BaseDados.DevolveLista<tbWeb_Promocoes_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The new promotion's code, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbWeb_Promocoes_Model modelo, out string saiMensagem)
        {
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_Promocoes (teDescricao, dhDataInicio, dhDataFim) VALUES (@teDescricao, @dhDataInicio, @dhDataFim)",
                BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaRegisto(tbWeb_Promocoes_Model modelo, out string saiMensagem)
        {
            // Both dates are written as held on modelo; unlike the reader, nothing here trims
            // their time of day.
            return BaseDados.Escreve(con, "UPDATE tbWeb_Promocoes SET teDescricao = @teDescricao, dhDataInicio = @dhDataInicio, dhDataFim = @dhDataFim WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(modelo), out saiMensagem, "Promoção inexistente: " + modelo.inCodigo);
        }

        /// <summary>
        /// A promotion that still has contents is refused with the database's message.
        /// </summary>
        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            // The missing-row text names the code that was asked for.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_Promocoes WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "Promoção inexistente: " + inCodigo);
        }
    }
}
