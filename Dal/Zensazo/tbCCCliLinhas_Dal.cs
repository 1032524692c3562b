/*
 * Lists the lines of one document, named by its number and type, from the given SQL file; a null
 * type is sent as an empty string.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCCCliLinhas_Dal
    {
        private readonly string con;

        public tbCCCliLinhas_Dal(string con)
        {
            this.con = con;
        }

        public List<tbCCCliLinhas_Model> DevolveRegistos(int numeroDocumento, string tipoDocumento, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbCCCliLinhas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("numeroDocumento", numeroDocumento), ("tipoDocumento", tipoDocumento ?? "")));
        }
    }
}
