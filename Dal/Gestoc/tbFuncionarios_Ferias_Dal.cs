/*
 * Reads and maintains employees' holiday periods, each with start and end dates, approval flags
 * and notes. Both public readers go through Devolve, which binds the filters, counts every
 * matching row of the caller's SQL file and returns one page. The readers differ only in whether a
 * code selects a holiday or excludes one. Inserts get their code from the database. Updates and
 * deletes address a holiday by inCodigo, one delete also by employee.
 */
using System;
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbFuncionarios_Ferias_Dal
    {
        private readonly string con;

        public tbFuncionarios_Ferias_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, a null or 0 employee, DateTime.MinValue and null flags filter nothing; the dates keep the holidays
        /// that overlap them. totalRegistos counts every matching row, whatever the page.
        /// </summary>
        public List<tbFuncionarios_Ferias_Model> DevolveRegistos(int inCodigo, int? inFuncionario, DateTime dataIni, DateTime dataFim, int? pagina, int? numeroRegistos, bool? loAprovado, bool? loRejeitado, out int totalRegistos, string ficheiroSql)
        {
            return Devolve(inCodigo, 0, inFuncionario, dataIni, dataFim, pagina, numeroRegistos, loAprovado, loRejeitado, out totalRegistos, ficheiroSql);
        }

        /// <summary>
        /// The employee's other holidays that overlap the dates: inCodigo is the holiday being checked, left out.
        /// </summary>
        public List<tbFuncionarios_Ferias_Model> DevolveRegistosExisteFerias(int inCodigo, int? inFuncionario, DateTime dataIni, DateTime dataFim, int? pagina, int? numeroRegistos, bool? loAprovado, bool? loRejeitado, out int totalRegistos, string ficheiroSql)
        {
            // The code moves to excluiCodigo and inCodigo becomes 0, so no single holiday is
            // selected. With code 12, the employee's holidays overlapping the dates are returned,
            // except holiday 12.
            return Devolve(0, inCodigo, inFuncionario, dataIni, dataFim, pagina, numeroRegistos, loAprovado, loRejeitado, out totalRegistos, ficheiroSql);
        }

        private List<tbFuncionarios_Ferias_Model> Devolve(int inCodigo, int excluiCodigo, int? inFuncionario, DateTime dataIni, DateTime dataFim, int? pagina, int? numeroRegistos, bool? loAprovado, bool? loRejeitado, out int totalRegistos, string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            // DateTime.MinValue, the default of an unset DateTime, is sent as null. The (object)
            // cast gives both branches of the conditional one type.
            var parametros = BaseDados.Parametros(("inCodigo", inCodigo), ("excluiCodigo", excluiCodigo), ("inFuncionario", inFuncionario),
                ("dataIni", dataIni == DateTime.MinValue ? (object)null : dataIni), ("dataFim", dataFim == DateTime.MinValue ? (object)null : dataFim),
                ("loAprovado", loAprovado), ("loRejeitado", loRejeitado));
            // The count runs on a copy with null paging, so it covers every match, and parametros
            // gets paging only on the next line.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<tbFuncionarios_Ferias_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The new code, or 0 with the reason in saiMensagem.
        /// </summary>
        public int InsereRegisto(tbFuncionarios_Ferias_Model model, out string saiMensagem)
        {
            // inCodigo is not listed, so the database assigns it and EscreveNovo returns it
            // through codigo.
            BaseDados.EscreveNovo(con, "INSERT INTO tbFuncionarios_Ferias (inFuncionario, dhInicio, dhFim, loAprovado, loRejeitado, teObservacoes) " +
                "VALUES (@inFuncionario, @dhInicio, @dhFim, @loAprovado, @loRejeitado, @teObservacoes)", BaseDados.Parametros(model), out int codigo, out saiMensagem);
            return codigo;
        }

        public bool AlteraRegisto(tbFuncionarios_Ferias_Model model, out string saiMensagem)
        {
            // inFuncionario is among the updated columns, so an update can move a holiday to
            // another employee.
            return BaseDados.Escreve(con, "UPDATE tbFuncionarios_Ferias SET inFuncionario = @inFuncionario, dhInicio = @dhInicio, dhFim = @dhFim, loAprovado = @loAprovado, " +
                "loRejeitado = @loRejeitado, teObservacoes = @teObservacoes WHERE inCodigo = @inCodigo", BaseDados.Parametros(model), out saiMensagem,
                "As férias " + model.inCodigo + " não existem.");
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbFuncionarios_Ferias WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "As férias " + inCodigo + " não existem.");
        }

        public bool ApagaRegistoFuncionario(int inCodigo, int inFuncionario, out string saiMensagem)
        {
            // Deletes only when the holiday belongs to that employee. For a mismatched pair the
            // message built here names the ownership mismatch, not a missing holiday.
            return BaseDados.Escreve(con, "DELETE FROM tbFuncionarios_Ferias WHERE inCodigo = @inCodigo AND inFuncionario = @inFuncionario",
                BaseDados.Parametros(("inCodigo", inCodigo), ("inFuncionario", inFuncionario)), out saiMensagem,
                "As férias " + inCodigo + " não são do funcionário " + inFuncionario + ".");
        }
    }
}
