/*
 * Reads time progress rows through an SQL file for a branch, a document number and type, and an
 * employee.
 */
using System.Collections.Generic;
using Model.OfiMaster;

namespace Dal.OfiMaster
{
    public class OfiTemposProgresso_Dal
    {
        private readonly string con;

        public OfiTemposProgresso_Dal(string con)
        {
            this.con = con;
        }

        public List<OfiTemposProgresso_Model> DevolveRegistos(int filial, int numeroDocumento, string tipoDocumento, int funcionario, string ficheiroSql)
        {
            // A null document type is bound as an empty text; the other filters pass as given.
            return BaseDados.DevolveLista<OfiTemposProgresso_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("filial", filial), ("numeroDocumento", numeroDocumento), ("tipoDocumento", tipoDocumento ?? ""), ("funcionario", funcionario)));
        }
    }
}
