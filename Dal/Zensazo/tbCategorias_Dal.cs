using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCategorias_Dal
    {
        private readonly string con;

        public tbCategorias_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Empty texts filter nothing; the code matches whole, the description in part.
        /// </summary>
        public List<tbCategorias_Model> DevolveRegistos(string id, string descricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbCategorias_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("id", id ?? ""), ("descricao", descricao ?? "")).Paginacao(pagina, numeroRegistos));
        }
    }
}
