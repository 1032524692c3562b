/*
 * Lists client groups by running a .sql file with an id and a description, with optional paging; a
 * null description is sent as an empty string.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbClientes_Grupos_Dal
    {
        private readonly string con;

        public tbClientes_Grupos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// id 0 and an empty description filter nothing.
        /// </summary>
        public List<tbClientes_Grupos_Model> DevolveRegistos(int id, string descricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbClientes_Grupos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("id", id), ("descricao", descricao ?? "")).Paginacao(pagina, numeroRegistos));
        }
    }
}
