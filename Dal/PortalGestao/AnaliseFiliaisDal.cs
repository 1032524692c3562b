/*
 * Loads AnaliseFiliaisModel rows from SQL read out of a named file. The four public methods differ
 * only in the one extra integer parameter they bind, and each one funnels into the private
 * Analise, which reads the file and binds the five dates and the document types.
 */
using System;
using System.Collections.Generic;
using Model.PortalGestao;

namespace Dal.PortalGestao
{
    public class AnaliseFiliaisDal
    {
        private readonly string con;

        public AnaliseFiliaisDal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The document types are bound as one comma-separated string, so A and B become A,B, and a
        /// null list becomes an empty string. campo names the extra parameter and valor supplies
        /// its value.
        /// </summary>
        private List<AnaliseFiliaisModel> Analise(DateTime dataDe, DateTime dataAte, DateTime dataPeriodoDe, DateTime dataPeriodoAte, DateTime dataPeriodoFim, List<string> listaTipoDoc, string campo, int valor, string ficheiroSql)
        {
            return BaseDados.DevolveLista<AnaliseFiliaisModel>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("dataDe", dataDe), ("dataAte", dataAte),
                ("dataPeriodoDe", dataPeriodoDe), ("dataPeriodoAte", dataPeriodoAte), ("dataPeriodoFim", dataPeriodoFim),
                ("tiposDocumento", string.Join(",", listaTipoDoc ?? new List<string>())), (campo, valor)));
        }

        public List<AnaliseFiliaisModel> GetAnalisePorFilial(DateTime dataDe, DateTime dataAte, DateTime dataPeriodoDe, DateTime dataPeriodoAte, DateTime dataPeriodoFim, List<string> listaTipoDoc, string ficheiroSql)
        {
            // No filter is bound: the extra parameter is named nada with 0, so none of inCliente,
            // byVendedor or byOperador reaches the SQL.
            return Analise(dataDe, dataAte, dataPeriodoDe, dataPeriodoAte, dataPeriodoFim, listaTipoDoc, "nada", 0, ficheiroSql);
        }

        public List<AnaliseFiliaisModel> GetAnalisePorFilialbyCliente(DateTime dataDe, DateTime dataAte, DateTime dataPeriodoDe, DateTime dataPeriodoAte, DateTime dataPeriodoFim, List<string> listaTipoDoc, int inCliente, string ficheiroSql)
        {
            return Analise(dataDe, dataAte, dataPeriodoDe, dataPeriodoAte, dataPeriodoFim, listaTipoDoc, "inCliente", inCliente, ficheiroSql);
        }

        public List<AnaliseFiliaisModel> GetAnalisePorFilialbyVendedor(DateTime dataDe, DateTime dataAte, DateTime dataPeriodoDe, DateTime dataPeriodoAte, DateTime dataPeriodoFim, List<string> listaTipoDoc, int byVendedor, string ficheiroSql)
        {
            return Analise(dataDe, dataAte, dataPeriodoDe, dataPeriodoAte, dataPeriodoFim, listaTipoDoc, "byVendedor", byVendedor, ficheiroSql);
        }

        public List<AnaliseFiliaisModel> GetAnalisePorFilialbyOperador(DateTime dataDe, DateTime dataAte, DateTime dataPeriodoDe, DateTime dataPeriodoAte, DateTime dataPeriodoFim, List<string> listaTipoDoc, int byOperador, string ficheiroSql)
        {
            return Analise(dataDe, dataAte, dataPeriodoDe, dataPeriodoAte, dataPeriodoFim, listaTipoDoc, "byOperador", byOperador, ficheiroSql);
        }
    }
}
