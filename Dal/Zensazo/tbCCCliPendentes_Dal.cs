/*
 * Reads and writes the rows of tbCCCliPendentes in the same shape as the history class: one SQL
 * file for the listings, two insert forms sharing a reflected column list, and a sum, here of
 * moPendente.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCCCliPendentes_Dal
    {
        private readonly string con;

        /// <summary>
        /// One array feeds both the column names and the parameter names of each insert, so they
        /// stay aligned.
        /// </summary>
        private static readonly string[] Colunas = typeof(tbCCCliPendentes_Model).GetProperties().Select(p => p.Name).Where(n => n != "inCodigo").ToArray();

        public tbCCCliPendentes_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Both readings run tbCCCliPendentes.sql; byTipo 0, no types, no dates and branch 0 filter nothing.
        /// </summary>
        public List<tbCCCliPendentes_Model> DevolveRegistos(int inCliente, int byTipo, List<string> tiposDoc, DateTime? dataInicio, DateTime? dataFim, int idFilial, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            // The types are sent as one comma string, empty for a null list, and the paging is
            // added to the same dictionary.
            return BaseDados.DevolveLista<tbCCCliPendentes_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCliente", inCliente), ("byTipo", byTipo), ("tiposDoc", string.Join(",", tiposDoc ?? new List<string>())),
                    ("dataInicio", dataInicio), ("dataFim", dataFim), ("idFilial", idFilial))
                .Paginacao(pagina, numeroRegistos));
        }

        public List<tbCCCliPendentes_Model> DevolveRegistosIdClienteDocs(int inCliente, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            // Every filter but the customer is set to neutral, giving that customer's pending rows
            // page by page.
            return DevolveRegistos(inCliente, 0, null, null, null, 0, pagina, numeroRegistos, ficheiroSql);
        }

        /// <summary>
        /// Older numbering: the code is the highest one plus one, taken in the insert itself.
        /// </summary>
        public bool AdicionaRegisto(tbCCCliPendentes_Model modelo, out string saiMensagem)
        {
            // MAX plus one is taken inside the same statement, so an empty table gives 1.
            return Insere("INSERT INTO tbCCCliPendentes (inCodigo, " + string.Join(", ", Colunas) + ") SELECT COALESCE(MAX(inCodigo), 0) + 1, @" + string.Join(", @", Colunas) + " FROM tbCCCliPendentes", modelo, out saiMensagem);
        }

        /// <summary>
        /// Updated numbering: the database gives the code.
        /// </summary>
        public bool AdicionaRegistoV2(tbCCCliPendentes_Model modelo, out string saiMensagem)
        {
            // The database fills inCodigo.
            return Insere("INSERT INTO tbCCCliPendentes (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")", modelo, out saiMensagem);
        }

        private bool Insere(string sql, tbCCCliPendentes_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, sql, BaseDados.Parametros(modelo), out saiMensagem);
        }

        /// <summary>
        /// One row: the amount still pending of the given customers and document types; vencido keeps only
        /// what is past its due date.
        /// </summary>
        public List<tbCCCliPendentesAcumulados_Model> DevolveAcumulados(List<int> idCliente, List<string> tipoDocumentos, bool vencido, int idFilial)
        {
            // A null list on either side becomes "" and matches nothing, and COALESCE turns that
            // into a total of 0. Due dates before today count only when vencido is set, and branch
            // 0 means every branch.
            return BaseDados.DevolveLista<tbCCCliPendentesAcumulados_Model>(con,
                "SELECT COALESCE(SUM(moPendente), 0) AS TotalAcumulado FROM tbCCCliPendentes " +
                "WHERE FIND_IN_SET(inCliente, @clientes) > 0 AND FIND_IN_SET(teDocTipo, @tipos) > 0 " +
                "AND (@vencido = 0 OR dhDatVencimento < CURDATE()) AND (@idFilial = 0 OR byFilial = @idFilial)",
                BaseDados.Parametros(("clientes", string.Join(",", idCliente ?? new List<int>())), ("tipos", string.Join(",", tipoDocumentos ?? new List<string>())),
                    ("vencido", vencido ? 1 : 0), ("idFilial", idFilial)));
        }

        public int GetMaxInCodigo()
        {
            // Returns the highest code so far, or 0 when the table is empty; AdicionaRegisto
            // computes the same value plus one inside its insert.
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COALESCE(MAX(inCodigo), 0) FROM tbCCCliPendentes"));
        }
    }
}
