/*
 * Lists tyre brands from a caller-named SQL file, filtering by id and by a description whose null
 * value is sent as an empty string, with paging added through Paginacao.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbPneus_Marcas_Dal
    {
        private readonly string con;

        public tbPneus_Marcas_Dal(string con)
        {
            this.con = con;
        }

        public List<tbPneus_Marcas_Model> DevolveRegistos(int id, string descricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbPneus_Marcas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("id", id), ("descricao", descricao ?? "")).Paginacao(pagina, numeroRegistos));
        }
    }
}
