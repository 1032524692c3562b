/*
 * Lists account types through a query read from a file, bound to id and descricao, with a null
 * descricao sent as an empty string, then paged by Paginacao from pagina and numeroRegistos.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbTipos_Contas_Dal
    {
        private readonly string con;

        public tbTipos_Contas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// id 0 and an empty description filter nothing.
        /// </summary>
        public List<tbTipos_Contas_Model> DevolveRegistos(int id, string descricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbTipos_Contas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("id", id), ("descricao", descricao ?? "")).Paginacao(pagina, numeroRegistos));
        }
    }
}
