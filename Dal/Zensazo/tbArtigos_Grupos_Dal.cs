/*
 * Lists article groups, paged and filtered by id and designation, from the given SQL file; a null
 * designation is sent as an empty string.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbArtigos_Grupos_Dal
    {
        private readonly string con;

        public tbArtigos_Grupos_Dal(string con)
        {
            this.con = con;
        }

        public List<tbArtigos_Grupos_Model> DevolveRegistos(int id, string designacao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbArtigos_Grupos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("id", id), ("designacao", designacao ?? "")).Paginacao(pagina, numeroRegistos));
        }
    }
}
