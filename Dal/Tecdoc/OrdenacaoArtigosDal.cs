/*
 * Passes a list of internal article ids to a query kept in a SQL file and returns the
 * OrdenacaoProdutosResponse rows it gives.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Tecdoc;

namespace Dal.Tecdoc
{
    public class OrdenacaoArtigosDal
    {
        private readonly string con;

        public OrdenacaoArtigosDal(string con)
        {
            this.con = con;
        }

        public List<OrdenacaoProdutosResponse> DevolveOrdenacao(List<OrdenacaoProdutosRequest> request, string ficheiroSql)
        {
            // The ids are sent as one bracketed, comma-separated text: ids 5 and 9 give "[5,9]",
            // and a null or empty request gives "[]".
            var ids = "[" + string.Join(",", (request ?? new List<OrdenacaoProdutosRequest>()).Select(x => x.IdGestoc)) + "]";
            return BaseDados.DevolveLista<OrdenacaoProdutosResponse>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("ids", ids)));
        }
    }
}
