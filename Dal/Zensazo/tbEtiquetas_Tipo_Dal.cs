/*
 * Lists label types by running a caller-named SQL file with an id and a description, sending a
 * null description as an empty string, with paging settings added through Paginacao.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbEtiquetas_Tipo_Dal
    {
        private readonly string con;

        public tbEtiquetas_Tipo_Dal(string con)
        {
            this.con = con;
        }

        public List<tbEtiquetas_Tipo_Model> DevolveRegistos(int id, string descricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbEtiquetas_Tipo_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("id", id), ("descricao", descricao ?? "")).Paginacao(pagina, numeroRegistos));
        }
    }
}
