/*
 * Reads tbCondicoes_Pagamento_Model rows from a caller-supplied SQL file, binding byCodigo as the
 * only filter.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Gestoc
{
    public class tbCondicoes_Pagamento_Dal
    {
        private readonly string con;

        public tbCondicoes_Pagamento_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 filters nothing.
        /// </summary>
        public List<tbCondicoes_Pagamento_Model> DevolveRegistos(int byCodigo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbCondicoes_Pagamento_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("byCodigo", byCodigo)));
        }
    }
}
