/*
 * Runs the financial analysis query kept in an SQL file on the connection given at construction.
 * It binds the date range, the branch and the document types joined into one comma-separated
 * string, empty for a null list, and maps each row to a model.
 */
using System;
using System.Collections.Generic;
using Model.PortalGestao;

namespace Dal.PortalGestao
{
    public class AnaliseFinanceiraDal
    {
        private readonly string con;

        public AnaliseFinanceiraDal(string con)
        {
            this.con = con;
        }

        public List<AnaliseFinanceiraModel> GetAnalisePorFilial(DateTime dataDe, DateTime dataAte, List<string> listaTipoDoc, int byFilial, string ficheiroSql)
        {
            return BaseDados.DevolveLista<AnaliseFinanceiraModel>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("dataDe", dataDe), ("dataAte", dataAte),
                ("tiposDocumento", string.Join(",", listaTipoDoc ?? new List<string>())), ("byFilial", byFilial)));
        }
    }
}
