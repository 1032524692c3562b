/*
 * Lists sales document headers with a query read from an SQL file and binds every optional filter.
 * It counts all matches with a COUNT(*) wrapper around that same query before fetching the
 * requested page.
 */
using System;
using System.Collections.Generic;
using Model.PortalGestao;

namespace Dal.PortalGestao
{
    public class VendasCabecalhosDal
    {
        private readonly string con;

        public VendasCabecalhosDal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Turns DateTime.MinValue, the caller's unset date, into a database null and passes any
        /// other date through.
        /// </summary>
        private static object Data(DateTime data)
        {
            return data == DateTime.MinValue ? (object)null : data;
        }

        /// <summary>
        /// Zero, an empty list or plate, DateTime.MinValue and a null fechado filter nothing; estado -1 is every state.
        /// totalRegistos counts every match before paging.
        /// </summary>
        public List<VendasCabecalhosModel> DevolveRegistos(int inDocumentoNumero, List<string> tipoDocumento, string matricula, int filial, int estado, ref int totalRegistos,
            DateTime dataDe, DateTime dataAte, DateTime dataInicio, DateTime dataFim, int inCanalVenda, bool? fechado, int idPagina, int nRegistos, string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            // The nullable fechado becomes 1, 0 or null, and each of the four dates goes through
            // Data, so an unset filter reaches the query as null.
            var parametros = BaseDados.Parametros(("inDocumento_Numero", inDocumentoNumero), ("tiposDocumento", string.Join(",", tipoDocumento ?? new List<string>())),
                ("teMatricula", matricula ?? ""), ("byFilial", filial), ("inEstado", estado), ("dataDe", Data(dataDe)), ("dataAte", Data(dataAte)),
                ("dataInicio", Data(dataInicio)), ("dataFim", Data(dataFim)), ("inCanal_Venda", inCanalVenda), ("fechado", fechado.HasValue ? (object)(fechado.Value ? 1 : 0) : null));
            // The copy with null page values keeps the count apart from the page given to
            // parametros next.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<VendasCabecalhosModel>(con, sql, parametros.Paginacao(idPagina, nRegistos));
        }
    }
}
