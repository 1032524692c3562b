/*
 * Reads and appends history entries of tbCCOutHistorico. DevolveRegistos runs one .sql text twice,
 * once wrapped in COUNT(*) for the total and once for the requested page. AdicionaRegisto writes
 * an entry whose inOrdem comes from the model, and GetMaxInCodigo gives the next free value for
 * it.
 */
using System;
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCCOutHistorico_Dal
    {
        private readonly string con;

        public tbCCOutHistorico_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// An empty type, number 0, DateTime.MinValue, branch 0 and operator 0 filter nothing;
        /// totalRegistos counts every matching entry, whatever the page.
        /// </summary>
        public List<tbCCOutHistorico_Model> DevolveRegistos(string teDocTipo, int inDocNumero, DateTime dataIni, DateTime dataFim, int? pagina, int? nrRegistos, out int totalRegistos, int byFilial, int byOperador, string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            // Dates keep only their day part, so 14:30 on a day filters the same as midnight;
            // MinValue becomes null.
            var parametros = BaseDados.Parametros(("teDocTipo", teDocTipo ?? ""), ("inDocNumero", inDocNumero),
                ("dataIni", dataIni == DateTime.MinValue ? (object)null : dataIni.Date), ("dataFim", dataFim == DateTime.MinValue ? (object)null : dataFim.Date),
                ("byFilial", byFilial), ("byOperador", byOperador));
            // The count wraps the same SQL as a subquery and uses a copy paged with no page, so
            // the page asked for the list does not shrink the total.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<tbCCOutHistorico_Model>(con, sql, parametros.Paginacao(pagina, nrRegistos));
        }

        /// <summary>
        /// saiMensagem keeps the caller's value on success and is overwritten with the error only
        /// on failure.
        /// </summary>
        public bool AdicionaRegisto(tbCCOutHistorico_Model model, ref string saiMensagem)
        {
            if (BaseDados.Escreve(con, "INSERT INTO tbCCOutHistorico (inOrdem, teDocTipo, inDocNumero, teDocNumExterno, byTipo, dhData_Execucao, teDescricao, " +
                "nmRubricaMovimento, moDebito, moCredito, moTotal, byFilial, byOperador_Numero) VALUES (@inOrdem, @teDocTipo, @inDocNumero, @teDocNumExterno, " +
                "@byTipo, @dhData_Execucao, @teDescricao, @nmRubricaMovimento, @moDebito, @moCredito, @moTotal, @byFilial, @byOperador_Numero)", BaseDados.Parametros(model), out string erro))
                return true;
            saiMensagem = erro;
            return false;
        }

        /// <summary>
        /// The next free inOrdem (highest + 1).
        /// </summary>
        public int GetMaxInCodigo()
        {
            // An empty table gives 1.
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COALESCE(MAX(inOrdem), 0) + 1 FROM tbCCOutHistorico"));
        }
    }
}
