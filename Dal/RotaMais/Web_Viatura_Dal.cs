/*
 * Reads and records vehicle movements: plate, branch, operator, route, departure and arrival
 * times, odometer readings and notes. The filtered reads share one parameter builder, Filtros. The
 * paged read runs the same SQL twice, once wrapped in a COUNT for the total and once for the page.
 * Writes use inline SQL built from the model and are keyed by inCodigo.
 */
using System;
using System.Collections.Generic;
using Model.RotaMais;

namespace Dal.RotaMais
{
    public class Web_Viatura_Dal
    {
        private readonly string con;

        public Web_Viatura_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Builds the shared filter set and turns DateTime.MinValue into null. The (object) casts
        /// give both branches of each conditional a common type. emTransito is true only for the
        /// in-transit read.
        /// </summary>
        private static Dictionary<string, object> Filtros(int inRegisto, short byFilial, int byOperador, string teMatricula, DateTime dataIni, DateTime dataFim, bool emTransito)
        {
            return BaseDados.Parametros(("inCodigo", inRegisto), ("byFilial", byFilial), ("byOperador", byOperador), ("teMatricula", teMatricula ?? ""),
                ("dataIni", dataIni == DateTime.MinValue ? (object)null : dataIni), ("dataFim", dataFim == DateTime.MinValue ? (object)null : dataFim), ("emTransito", emTransito));
        }

        /// <summary>
        /// Zero, an empty plate and DateTime.MinValue filter nothing; totalRegistos counts every match.
        /// </summary>
        public List<Web_Viaturas_Model> DevolveRegistos(int? pagina, int? nRegistos, int inRegisto, short byFilial, int byOperador, string teMatricula, DateTime dataIni, DateTime dataFim, out int totalRegistos, string ficheiroSql)
        {
            // The SQL is read once and used for both the count and the page.
            string sql = BaseDados.LeSql(ficheiroSql);
            var parametros = Filtros(inRegisto, byFilial, byOperador, teMatricula, dataIni, dataFim, false);
            // The parameters are copied first, so whatever Paginacao(null, null) does to the copy
            // leaves parametros free for the paged call. The SQL becomes a derived table named
            // registos. For example, 23 matches at 10 per page give totalRegistos 23, whatever
            // page is asked for.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<Web_Viaturas_Model>(con, sql, parametros.Paginacao(pagina, nRegistos));
        }

        /// <summary>
        /// The branch's movements with no arrival yet (branch 0: every branch).
        /// </summary>
        public List<Web_Viaturas_Model> DevolveRegistosEmTransito(int filial, string ficheiroSql)
        {
            // The int branch is cast to short in the default unchecked context, so 70000 arrives
            // as 4464. No page is applied.
            return BaseDados.DevolveLista<Web_Viaturas_Model>(con, BaseDados.LeSql(ficheiroSql),
                Filtros(0, (short)filial, 0, "", DateTime.MinValue, DateTime.MinValue, true).Paginacao(null, null));
        }

        public List<Web_Viaturas_Model> DevolveRegistosEmTransitobyRota(int filial, int inRota, string ficheiroSql)
        {
            // Passes only branch and route, with no paging and no other filters.
            return BaseDados.DevolveLista<Web_Viaturas_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("byFilial", filial), ("inRota", inRota)));
        }

        /// <summary>
        /// The new movement's code, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(Web_Viaturas_Model model, out string saiMensagem)
        {
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_Viaturas (teMatricula, byFilial, byOperador, inRota, dhSaida, dhChegada, inQuilometrosSaida, inQuilometrosChegada, teObservacoes) " +
                "VALUES (@teMatricula, @byFilial, @byOperador, @inRota, @dhSaida, @dhChegada, @inQuilometrosSaida, @inQuilometrosChegada, @teObservacoes)", BaseDados.Parametros(model), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AlteraRegisto(Web_Viaturas_Model model, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbWeb_Viaturas SET teMatricula = @teMatricula, byFilial = @byFilial, byOperador = @byOperador, inRota = @inRota, dhSaida = @dhSaida, " +
                "dhChegada = @dhChegada, inQuilometrosSaida = @inQuilometrosSaida, inQuilometrosChegada = @inQuilometrosChegada, teObservacoes = @teObservacoes WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(model), out saiMensagem, "O registo da viatura não existe.");
        }
    }
}
