/*
 * Loads AnaliseFilialObjetivoModel rows from SQL read out of the named file, binding byFilial, the
 * date range and the document types as one comma-separated string, with a null list sent as an
 * empty string.
 */
using System;
using System.Collections.Generic;
using Model.PortalGestao;

namespace Dal.PortalGestao
{
    public class AnaliseFilialObjetivosDal
    {
        private readonly string con;

        public AnaliseFilialObjetivosDal(string con)
        {
            this.con = con;
        }

        public List<AnaliseFilialObjetivoModel> DevolveRegistos(int byFilial, DateTime dataDe, DateTime dataAte, List<string> listaTipoDoc, string ficheiroSql)
        {
            return BaseDados.DevolveLista<AnaliseFilialObjetivoModel>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("byFilial", byFilial),
                ("dataDe", dataDe), ("dataAte", dataAte), ("tiposDocumento", string.Join(",", listaTipoDoc ?? new List<string>()))));
        }
    }
}
