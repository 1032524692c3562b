/*
 * Reads tbActividades_Model rows from a caller-supplied SQL file. It binds id and descricao (null
 * sent as empty text) plus the paging values that Paginacao adds.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbActividades_Dal
    {
        private readonly string con;

        public tbActividades_Dal(string con)
        {
            this.con = con;
        }

        public List<tbActividades_Model> DevolveRegistos(int id, string descricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbActividades_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("id", id), ("descricao", descricao ?? "")).Paginacao(pagina, numeroRegistos));
        }
    }
}
