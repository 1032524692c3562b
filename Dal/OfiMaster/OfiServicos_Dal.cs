/*
 * Reads service records through an SQL file for the given document types and branch.
 */
using System.Collections.Generic;
using Model.OfiMaster;

namespace Dal.OfiMaster
{
    public class OfiServicos_Dal
    {
        private readonly string con;

        public OfiServicos_Dal(string con)
        {
            this.con = con;
        }

        public List<OfiServicos_Model> DevolveRegistos(List<string> documentos, int filial, string ficheiroSql)
        {
            // Types join into one comma-separated text; a null list is sent as an empty text.
            return BaseDados.DevolveLista<OfiServicos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("documentos", string.Join(",", documentos ?? new List<string>())), ("filial", filial)));
        }
    }
}
