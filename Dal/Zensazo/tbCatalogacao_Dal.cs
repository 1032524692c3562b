/*
 * Lists the links between catalogues and articles by running a .sql file whose only parameters are
 * a catalogue and an article number.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCatalogacao_Dal
    {
        private readonly string con;

        public tbCatalogacao_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// A catalogue or article 0 filters nothing.
        /// </summary>
        public List<tbCatalogacao_Model> DevolveRegistos(int inCatalogo, int inArtigo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbCatalogacao_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCatalogo", inCatalogo), ("inArtigo", inArtigo)));
        }
    }
}
