/*
 * Lists the articles related to one article by running the given SQL file with that article's
 * number as its single parameter.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbArtigos_Relacionados_Dal
    {
        private readonly string con;

        public tbArtigos_Relacionados_Dal(string con)
        {
            this.con = con;
        }

        public List<tbArtigos_Relacionados_Model> DevolveRegistos(int inArtigo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbArtigos_Relacionados_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inArtigo", inArtigo)));
        }
    }
}
