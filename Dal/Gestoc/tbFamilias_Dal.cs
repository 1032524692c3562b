/*
 * Lists and edits tbFamilias using SQL built in the class rather than read from files. Both
 * filtered readers hand their WHERE clause to Pagina. Pagina counts the matching rows, derives the
 * page count and fetches one page ordered by code, with one parameter set serving both queries.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbFamilias_Dal
    {
        private readonly string con;

        public tbFamilias_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Ends with a space so a WHERE clause can be appended directly.
        /// </summary>
        private const string Campos = "SELECT inCodigo, teDescricao FROM tbFamilias ";

        /// <summary>
        /// Id 0 and an empty designation filter nothing; the designation matches in part.
        /// </summary>
        public List<tbFamilias_Model> DevolveRegistos(string designacao, int id, int? pagina, int? numeroRegistos, out int totalPaginas)
        {
            return Pagina("WHERE (@id = 0 OR inCodigo = @id) AND (@designacao = '' OR teDescricao LIKE CONCAT('%', @designacao, '%'))",
                designacao, id, pagina, numeroRegistos, out totalPaginas);
        }

        /// <summary>
        /// As DevolveRegistos, but the designation matches from its start.
        /// </summary>
        public List<tbFamilias_Model> DevolveRegistosFiltro(string designacao, int id, int? pagina, int? numeroRegistos, out int totalPaginas)
        {
            // Prefix match: designacao "Ab" keeps "Abacus" but not "Tabs".
            return Pagina("WHERE (@id = 0 OR inCodigo = @id) AND (@designacao = '' OR teDescricao LIKE CONCAT(@designacao, '%'))",
                designacao, id, pagina, numeroRegistos, out totalPaginas);
        }

        /// <summary>
        /// The families that have articles of this article group.
        /// </summary>
        public List<tbFamilias_Model> DevolveRegistosPorGrupoArtigo(int grupo)
        {
            // Not paged. A family with no article in the group is left out.
            return BaseDados.DevolveLista<tbFamilias_Model>(con, Campos + "WHERE inCodigo IN (SELECT inFamilia FROM tbArtigos WHERE inGrupo = @grupo) ORDER BY teDescricao",
                BaseDados.Parametros(("grupo", grupo)));
        }

        public bool AlteraRegisto(tbFamilias_Model model, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbFamilias SET teDescricao = @teDescricao WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(model), out saiMensagem, "Família inexistente: " + model.inCodigo);
        }

        private List<tbFamilias_Model> Pagina(string filtro, string designacao, int id, int? pagina, int? numeroRegistos, out int totalPaginas)
        {
            var parametros = BaseDados.Parametros(("id", id), ("designacao", designacao ?? "")).Paginacao(pagina, numeroRegistos);
            // The count uses the same filter with no LIMIT, so it covers every matching row. The
            // paging parameters are not referenced here.
            int total = System.Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbFamilias " + filtro, parametros));
            // Reads the page size that Paginacao stored. The unboxing cast needs it stored as an
            // int.
            int tamanho = (int)parametros["numeroRegistos"];
            // Ceiling division: 23 rows at size 10 give (23 + 9) / 10 = 3 pages. int.MaxValue is
            // handled first because total + tamanho - 1 would overflow for any total above 0; it
            // gives 1 page when rows exist, otherwise 0.
            totalPaginas = tamanho == int.MaxValue ? (total > 0 ? 1 : 0) : (total + tamanho - 1) / tamanho;
            return BaseDados.DevolveLista<tbFamilias_Model>(con, Campos + filtro + " ORDER BY inCodigo LIMIT @inicio, @numeroRegistos", parametros);
        }
    }
}
