/*
 * Keeps one row per employee and year, with the number of holiday days in inDias. The reader runs
 * the caller's SQL file twice: once wrapped in a count, once paged. The writers address a row by
 * the employee and year pair.
 */
using System;
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbFuncionarios_Dias_Ferias_Dal
    {
        private readonly string con;

        public tbFuncionarios_Dias_Ferias_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Employee 0 and year 0 filter nothing; totalRegistos counts every matching row, whatever the page.
        /// </summary>
        public List<tbFuncionarios_Dias_Ferias_Model> DevolveRegistos(int inFuncionario, int inAno, int? pagina, int? numeroRegistos, out int totalRegistos, string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            var parametros = BaseDados.Parametros(("inFuncionario", inFuncionario), ("inAno", inAno));
            // The count works on a copy with null paging, so it sees every matching row. Its
            // paging values never reach the paged query, and parametros gets paging only on the
            // next line.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<tbFuncionarios_Dias_Ferias_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// One row per employee and year: a second one for the same pair is refused with the database's message.
        /// </summary>
        public bool InsereRegisto(tbFuncionarios_Dias_Ferias_Model model, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbFuncionarios_Dias_Ferias (inFuncionario, inAno, inDias) VALUES (@inFuncionario, @inAno, @inDias)",
                BaseDados.Parametros(model), out saiMensagem);
        }

        public bool AlteraRegisto(tbFuncionarios_Dias_Ferias_Model model, out string saiMensagem)
        {
            // Only inDias changes, because the employee and year pair selects the row. Moving days
            // to another year therefore takes a delete and an insert.
            return BaseDados.Escreve(con, "UPDATE tbFuncionarios_Dias_Ferias SET inDias = @inDias WHERE inFuncionario = @inFuncionario AND inAno = @inAno",
                BaseDados.Parametros(model), out saiMensagem, "O funcionário " + model.inFuncionario + " não tem dias de férias em " + model.inAno + ".");
        }

        public bool ApagaRegisto(int inFuncionario, int inAno, out string saiMensagem)
        {
            // Keyed by plain values rather than a model, with the same WHERE as AlteraRegisto.
            return BaseDados.Escreve(con, "DELETE FROM tbFuncionarios_Dias_Ferias WHERE inFuncionario = @inFuncionario AND inAno = @inAno",
                BaseDados.Parametros(("inFuncionario", inFuncionario), ("inAno", inAno)), out saiMensagem,
                "O funcionário " + inFuncionario + " não tem dias de férias em " + inAno + ".");
        }
    }
}
