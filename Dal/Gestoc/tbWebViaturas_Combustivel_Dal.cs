/*
 * Lists the fuel records of vehicles with filters and paging, and adds new records. The listing
 * query is read from a SQL file and run twice: once as a count of all matches and once for the
 * requested page, with the same filter parameters both times.
 */
using System;
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbWebViaturas_Combustivel_Dal
    {
        private readonly string con;

        public tbWebViaturas_Combustivel_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, an empty plate, operator 0 and DateTime.MinValue filter nothing; totalRegistos counts every match.
        /// </summary>
        public List<tbWebViaturas_Combustivel_Model> DevolveRegistos(int Id, string teMatricula, int byOperador, int? pagina, int? numeroRegistos, DateTime dataIni, DateTime dataFim, out int totalRegistos, string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            // DateTime.MinValue becomes a null parameter, which is how an unset date reaches the
            // query. The Id argument is sent under the name inCodigo.
            var parametros = BaseDados.Parametros(("inCodigo", Id), ("teMatricula", teMatricula ?? ""), ("byOperador", byOperador),
                ("dataIni", dataIni == DateTime.MinValue ? (object)null : dataIni), ("dataFim", dataFim == DateTime.MinValue ? (object)null : dataFim));
            // The file's SQL is wrapped as a subquery, so it must be valid inside FROM (...). The
            // count runs on a copy of the parameters given Paginacao(null, null). The page query
            // gets the original parameters with the requested page and size.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<tbWebViaturas_Combustivel_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The new record's number, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbWebViaturas_Combustivel_Model model, out string saiMensagem)
        {
            // The result of EscreveNovo itself is not used. The caller tells success from the
            // returned number and the message.
            BaseDados.EscreveNovo(con, "INSERT INTO tbWebViaturas_Combustivel (teMatricula, byOperador, dhData, nuLitros, moValor, inQuilometros) " +
                "VALUES (@teMatricula, @byOperador, @dhData, @nuLitros, @moValor, @inQuilometros)", BaseDados.Parametros(model), out int saiId, out saiMensagem);
            return saiId;
        }
    }
}
