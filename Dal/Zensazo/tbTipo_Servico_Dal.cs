/*
 * Lists service types through a query read from a file, bound to a designation (empty when null)
 * and an id.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbTipo_Servico_Dal
    {
        private readonly string con;

        public tbTipo_Servico_Dal(string con)
        {
            this.con = con;
        }

        public List<tbTipo_Servico_Model> DevolveRegistos(string designacao, int id, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbTipo_Servico_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("designacao", designacao ?? ""), ("id", id)));
        }
    }
}
