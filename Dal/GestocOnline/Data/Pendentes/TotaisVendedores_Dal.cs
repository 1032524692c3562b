using System;
using System.Collections.Generic;
using System.Linq;
using Dal.ZensazoOnline.Model.Pendentes;

namespace Dal.GestocOnline.Data.Pendentes.Classes
{
    /// <summary>
    /// Sales of the listed document types issued in a period (with and without VAT) and what was received of them,
    /// and the same for the month of the period's end.
    /// </summary>
    public class TotaisVendedores_Dal
    {
        private readonly string con;

        public TotaisVendedores_Dal(string con)
        {
            this.con = con;
        }

        public TotaisVendedores_Model DevolveRegistos(DateTime dataInicio, DateTime dataFim, List<string> tipoDocumentos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<TotaisVendedores_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(
                ("dataInicio", dataInicio.Date), ("dataFim", dataFim.Date), ("inicioMes", new DateTime(dataFim.Year, dataFim.Month, 1)),
                ("documentos", string.Join(",", tipoDocumentos ?? new List<string>())))).FirstOrDefault() ?? new TotaisVendedores_Model();
        }
    }
}
