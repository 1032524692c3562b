/*
 * Reads and writes the rows of tbCCCliHistorico. Every listing runs one SQL file through Devolve
 * with the unused filters at neutral values. Both inserts share a column list taken from the
 * model's properties but number the row in two ways, and DevolveAcumulados sums debit minus
 * credit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCCCliHistorico_Dal
    {
        private readonly string con;

        /// <summary>
        /// Every model property except inCodigo, read once by reflection. Both inserts use this one
        /// array for the column names and the parameter names, so the two stay in step whatever
        /// order GetProperties returns.
        /// </summary>
        private static readonly string[] Colunas = typeof(tbCCCliHistorico_Model).GetProperties().Select(p => p.Name).Where(n => n != "inCodigo").ToArray();

        public tbCCCliHistorico_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Every reading runs tbCCCliHistorico.sql; a filter left at 0, '' or null filters nothing.
        /// </summary>
        private List<tbCCCliHistorico_Model> Devolve(int inCliente, int inEntidade, int inDocNumero, string teDocTipo, List<string> tiposDoc, DateTime? dataInicio, DateTime? dataFim, int idFilial, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            // Document types travel as one comma string, and a null list gives "". Paginacao then
            // adds the paging to the same dictionary.
            return BaseDados.DevolveLista<tbCCCliHistorico_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCliente", inCliente), ("inEntidade", inEntidade), ("inDocNumero", inDocNumero), ("teDocTipo", teDocTipo ?? ""),
                    ("tiposDoc", string.Join(",", tiposDoc ?? new List<string>())), ("dataInicio", dataInicio), ("dataFim", dataFim), ("idFilial", idFilial))
                .Paginacao(pagina, numeroRegistos));
        }

        public List<tbCCCliHistorico_Model> DevolveRegistos(int inCliente, List<string> tiposDoc, DateTime? dataInicio, DateTime? dataFim, int idFilial, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            // Only the customer filter is set; the entity, document number and type are left
            // neutral.
            return Devolve(inCliente, 0, 0, "", tiposDoc, dataInicio, dataFim, idFilial, pagina, numeroRegistos, ficheiroSql);
        }

        public List<tbCCCliHistorico_Model> DevolveRegistosEntidade(int inEntidade, List<string> tiposDoc, DateTime? dataInicio, DateTime? dataFim, int idFilial, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return Devolve(0, inEntidade, 0, "", tiposDoc, dataInicio, dataFim, idFilial, pagina, numeroRegistos, ficheiroSql);
        }

        public List<tbCCCliHistorico_Model> DevolveRegistoUnico(int inDocumento_Numero, string teDocumento_Tipo, string ficheiroSql)
        {
            // Picks one document by number and type, with every other filter off and no paging.
            return Devolve(0, 0, inDocumento_Numero, teDocumento_Tipo, null, null, null, 0, null, null, ficheiroSql);
        }

        /// <summary>
        /// Older numbering: the code is the highest one plus one, taken in the insert itself.
        /// </summary>
        public bool AdicionaRegisto(tbCCCliHistorico_Model modelo, out string saiMensagem)
        {
            // INSERT ... SELECT computes MAX inside the same statement. An aggregate without GROUP
            // BY yields one row even on an empty table, so the first code is 1, and after 41 the
            // next is 42.
            return Insere("INSERT INTO tbCCCliHistorico (inCodigo, " + string.Join(", ", Colunas) + ") SELECT COALESCE(MAX(inCodigo), 0) + 1, @" + string.Join(", @", Colunas) + " FROM tbCCCliHistorico", modelo, out saiMensagem);
        }

        /// <summary>
        /// Updated numbering: the database gives the code.
        /// </summary>
        public bool AdicionaRegistoV2(tbCCCliHistorico_Model modelo, out string saiMensagem)
        {
            // inCodigo is left out of the column list, for the database to fill.
            return Insere("INSERT INTO tbCCCliHistorico (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")", modelo, out saiMensagem);
        }

        private bool Insere(string sql, tbCCCliHistorico_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, sql, BaseDados.Parametros(modelo), out saiMensagem);
        }

        /// <summary>
        /// One row: the balance (debit minus credit) of the given customers and document types; vencido keeps only
        /// what is past its due date.
        /// </summary>
        public List<tbCCCliHistoricoAcumulados_Model> DevolveAcumulados(List<int> idCliente, List<string> tipoDocumentos, bool vencido, int idFilial)
        {
            // FIND_IN_SET checks each row against the comma lists; a null list becomes "" and
            // matches nothing, and COALESCE then gives 0 instead of null. vencido is sent as 1 or
            // 0; due dates before today count, but today's do not. Branch 0 sums across all
            // branches.
            return BaseDados.DevolveLista<tbCCCliHistoricoAcumulados_Model>(con,
                "SELECT COALESCE(SUM(moDebito - moCredito), 0) AS TotalAcumulado FROM tbCCCliHistorico " +
                "WHERE FIND_IN_SET(inCliente, @clientes) > 0 AND FIND_IN_SET(teDocTipo, @tipos) > 0 " +
                "AND (@vencido = 0 OR dhDatVencimento < CURDATE()) AND (@idFilial = 0 OR byFilial = @idFilial)",
                BaseDados.Parametros(("clientes", string.Join(",", idCliente ?? new List<int>())), ("tipos", string.Join(",", tipoDocumentos ?? new List<string>())),
                    ("vencido", vencido ? 1 : 0), ("idFilial", idFilial)));
        }

        public int GetMaxInCodigo()
        {
            // Returns 0 on an empty table.
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COALESCE(MAX(inCodigo), 0) FROM tbCCCliHistorico"));
        }
    }
}
