/*
 * Lists evaluations, paged, from the given SQL file, filtered by id and description; a null
 * description goes out as an empty string.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbAvaliacoes_Dal
    {
        private readonly string con;

        public tbAvaliacoes_Dal(string con)
        {
            this.con = con;
        }

        public List<tbAvaliacoes_Model> DevolveRegistos(int id, string descricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbAvaliacoes_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("id", id), ("descricao", descricao ?? "")).Paginacao(pagina, numeroRegistos));
        }
    }
}
