/*
 * Lists the articles associated with one article by running the given SQL file with that article's
 * number as its only parameter.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbArtigos_Associados_Dal
    {
        private readonly string con;

        public tbArtigos_Associados_Dal(string con)
        {
            this.con = con;
        }

        public List<tbArtigos_Associados_Model> DevolveRegistos(int inArtigo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbArtigos_Associados_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inArtigo", inArtigo)));
        }
    }
}
