/*
 * Runs the workshop movements query kept in an SQL file on the connection given at construction.
 * It binds the date range, the branch and the document types joined into one comma-separated
 * string, empty for a null list.
 */
using System;
using System.Collections.Generic;
using Model.PortalGestao;

namespace Dal.PortalGestao
{
    public class MovimentosOficinasDal
    {
        private readonly string con;

        public MovimentosOficinasDal(string con)
        {
            this.con = con;
        }

        public List<MovimentosOficinasModel> GetMovimentos(DateTime dataDe, DateTime dataAte, List<string> listaTipoDocumentos, int idFilial, string ficheiroSql)
        {
            return BaseDados.DevolveLista<MovimentosOficinasModel>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("dataDe", dataDe), ("dataAte", dataAte),
                ("tiposDocumento", string.Join(",", listaTipoDocumentos ?? new List<string>())), ("byFilial", idFilial)));
        }
    }
}
