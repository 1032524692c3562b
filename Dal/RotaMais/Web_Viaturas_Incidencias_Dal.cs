/*
 * Reads vehicle incidents through a query kept in a SQL file, counting all matches and returning
 * one page of them, and inserts new incidents into tbWebViaturas_Incidencias. Every call uses the
 * connection string given at construction.
 */
using System;
using System.Collections.Generic;
using Model.RotaMais;

namespace Dal.RotaMais
{
    public class Web_Viaturas_Incidencias_Dal
    {
        private readonly string con;

        public Web_Viaturas_Incidencias_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Zero, an empty plate and DateTime.MinValue filter nothing; totalRegistos counts every match.
        /// </summary>
        public List<Web_Viaturas_Incidencias_Model> DevolveRegistos(int inRegisto, int inMotivo, string viatura, int? pagina, int? numeroRegistos, DateTime dataIni, DateTime dataFim, out int totalRegistos, string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            // The file's query sees a null plate as an empty string and an unset date
            // (DateTime.MinValue) as SQL NULL.
            var parametros = BaseDados.Parametros(("inCodigo", inRegisto), ("inMotivo", inMotivo), ("teMatricula", viatura ?? ""),
                ("dataIni", dataIni == DateTime.MinValue ? (object)null : dataIni), ("dataFim", dataFim == DateTime.MinValue ? (object)null : dataFim));
            // The count wraps the file's query as a subquery and runs on a copy of the parameters,
            // so whatever Paginacao(null, null) puts there stays apart from the dictionary that
            // the page query then passes to Paginacao(pagina, numeroRegistos).
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<Web_Viaturas_Incidencias_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The new incident's code, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(Web_Viaturas_Incidencias_Model model, out string saiMensagem)
        {
            // Only the five listed columns are written, and the new row's code comes back through
            // saiId.
            BaseDados.EscreveNovo(con, "INSERT INTO tbWebViaturas_Incidencias (teMatricula, inMotivo, byOperador, dhData, teObservacoes) " +
                "VALUES (@teMatricula, @inMotivo, @byOperador, @dhData, @teObservacoes)", BaseDados.Parametros(model), out int saiId, out saiMensagem);
            return saiId;
        }
    }
}
