/*
 * Reads and appends supplier pending entries in tbCCForPendentes. Reads run the query of a given
 * .sql file with fixed parameters and optional paging. The insert takes its column list from the
 * model's properties, leaving the code out so that the statement itself assigns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCCForPendentes_Dal
    {
        private readonly string con;

        /// <summary>
        /// Holds every model property except inCodigo, in reflection order. The insert names both
        /// the columns and their @ parameters from this list, so each property must match a column.
        /// </summary>
        private static readonly string[] Colunas = typeof(tbCCForPendentes_Model).GetProperties().Select(p => p.Name).Where(n => n != "inCodigo").ToArray();

        public tbCCForPendentes_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Runs tbCCForPendentes.sql; byTipo 0, no types, no dates and branch 0 filter nothing.
        /// </summary>
        public List<tbCCForPendentes_Model> DevolveRegistos(int byTipo, List<string> tiposDoc, DateTime? dataInicio, DateTime? dataFim, int idFilial, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbCCForPendentes_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("byTipo", byTipo), ("tiposDoc", string.Join(",", tiposDoc ?? new List<string>())),
                    ("dataInicio", dataInicio), ("dataFim", dataFim), ("idFilial", idFilial))
                .Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The code is the highest one plus one, taken in the insert itself.
        /// </summary>
        public bool AdicionaRegisto(tbCCForPendentes_Model modelo, out string saiMensagem)
        {
            // COALESCE turns an empty table's NULL maximum into 0, so the first entry gets code 1.
            return BaseDados.Escreve(con, "INSERT INTO tbCCForPendentes (inCodigo, " + string.Join(", ", Colunas) + ") SELECT COALESCE(MAX(inCodigo), 0) + 1, @" + string.Join(", @", Colunas) + " FROM tbCCForPendentes",
                BaseDados.Parametros(modelo), out saiMensagem);
        }

        /// <summary>
        /// Returns the highest code as it is, 0 for an empty table, not the next free one.
        /// </summary>
        public int GetMaxInCodigo()
        {
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COALESCE(MAX(inCodigo), 0) FROM tbCCForPendentes"));
        }
    }
}
