/*
 * Finds equivalent articles for catalogue references, with one query per requested reference and
 * brand, and looks up the catalogue reference stored for an internal article reference.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Tecdoc;

namespace Dal.Tecdoc
{
    public class EquivalenciasArtigosDal
    {
        private readonly string con;

        public EquivalenciasArtigosDal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The articles whose catalogue reference and brand match a requested one; without
        /// todasEquivalencias only those with stock in the warehouse.
        /// </summary>
        public List<EquivalenciasArtigosResponse> DevolveEquivalencias(List<EquivalenciasArtigosRequest> request, int idArmazem, bool todasEquivalencias, string ficheiroSql)
        {
            var sql = BaseDados.LeSql(ficheiroSql);
            // A null request runs no query and yields an empty list. The results of all requests
            // are merged and then grouped by IdGestoc, keeping the first, so an article matched by
            // two requests appears once, as returned for the earlier one.
            return (request ?? new List<EquivalenciasArtigosRequest>()).SelectMany(x => BaseDados.DevolveLista<EquivalenciasArtigosResponse>(con, sql,
                BaseDados.Parametros(("idMarca", x.IdMarca), ("referencia", x.Referencia ?? ""), ("idArmazem", idArmazem), ("todasEquivalencias", todasEquivalencias))))
                .GroupBy(x => x.IdGestoc).Select(g => g.First()).ToList();
        }

        public string DevolveReferenciaTecdoc(string referenciaGestoc)
        {
            // LIMIT 1 takes a single row when several articles share the reference, and a null
            // from Escalar becomes an empty string.
            return (string)BaseDados.Escalar(con, "SELECT teReferencia_Tecdoc FROM tbArtigos WHERE teReferencia = @referenciaGestoc LIMIT 1",
                BaseDados.Parametros(("referenciaGestoc", referenciaGestoc ?? ""))) ?? "";
        }
    }
}
