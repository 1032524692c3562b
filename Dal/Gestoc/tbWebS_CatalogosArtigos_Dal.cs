/*
 * Stores the catalogue applications of articles, one row per inCodigo. The column list is built
 * once by reflection over the model's properties, leaving out inCodigo, and the reads, the insert
 * and the update all use it. A property added to the model therefore becomes a column in each of
 * these statements. Reads come by one article, by all articles or by a list of articles.
 * DevolveCampo1 and DevolveCampo2 give the distinct values for a two-level selection.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbWebS_CatalogosArtigos_Dal
    {
        private readonly string con;

        /// <summary>
        /// Leaving out inCodigo means it is neither inserted nor changed by an update; it appears
        /// only in WHERE clauses. The columns follow the order that GetProperties returns.
        /// </summary>
        private static readonly string[] Colunas = typeof(tbWebS_CatalogosArtigos_Model).GetProperties().Select(p => p.Name).Where(n => n != "inCodigo").ToArray();

        /// <summary>
        /// inCodigo is put back in front of the other columns for reads, because Colunas lacks it.
        /// </summary>
        private static readonly string Selecao = "SELECT inCodigo, " + string.Join(", ", Colunas) + " FROM tbWebS_CatalogosArtigos ";

        public tbWebS_CatalogosArtigos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The article's applications, in the order they were written.
        /// </summary>
        public List<tbWebS_CatalogosArtigos_Model> DevolveRegisto(int inArtigo)
        {
            return BaseDados.DevolveLista<tbWebS_CatalogosArtigos_Model>(con, Selecao + "WHERE inArtigo = @inArtigo ORDER BY inCodigo",
                BaseDados.Parametros(("inArtigo", inArtigo)));
        }

        /// <summary>
        /// Every application of every article, grouped by article.
        /// </summary>
        public List<tbWebS_CatalogosArtigos_Model> DevolveRegisto()
        {
            return BaseDados.DevolveLista<tbWebS_CatalogosArtigos_Model>(con, Selecao + "ORDER BY inArtigo, inCodigo");
        }

        /// <summary>
        /// The applications of every article in the list; an empty list finds none.
        /// </summary>
        public List<tbWebS_CatalogosArtigos_Model> DevolveRegisto(List<int> inArtigos)
        {
            // Returning early avoids building the text 'IN ()', which is not valid SQL.
            if (inArtigos == null || inArtigos.Count == 0) return new List<tbWebS_CatalogosArtigos_Model>();
            // Each article gets its own parameter a0, a1 and so on. For example, [7, 9] gives a0 =
            // 7 and a1 = 9, and the clause IN (@a0, @a1). A repeated article only repeats a value
            // in the list.
            var parametros = BaseDados.Parametros(inArtigos.Select((a, i) => ("a" + i, (object)a)).ToArray());
            return BaseDados.DevolveLista<tbWebS_CatalogosArtigos_Model>(con,
                Selecao + "WHERE inArtigo IN (@" + string.Join(", @", parametros.Keys) + ") ORDER BY inArtigo, inCodigo", parametros);
        }

        public bool ExisteRegisto(int inArtigo)
        {
            return System.Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbWebS_CatalogosArtigos WHERE inArtigo = @inArtigo",
                BaseDados.Parametros(("inArtigo", inArtigo)))) > 0;
        }

        public bool AdicionaRegisto(tbWebS_CatalogosArtigos_Model model, out string saiMensagem)
        {
            // Column names and parameter names come from the same array, so each column is paired
            // by position with the @ parameter of the same name.
            return BaseDados.Escreve(con, "INSERT INTO tbWebS_CatalogosArtigos (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")",
                BaseDados.Parametros(model), out saiMensagem);
        }

        public bool AtualizaRegisto(tbWebS_CatalogosArtigos_Model model, out string saiMensagem)
        {
            // Every column in Colunas is written from the model. Fields the caller did not fill in
            // are written too, so the model must carry the whole record.
            return BaseDados.Escreve(con, "UPDATE tbWebS_CatalogosArtigos SET " + string.Join(", ", Colunas.Select(c => c + " = @" + c)) + " WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(model), out saiMensagem, "A aplicação " + model.inCodigo + " não existe.");
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWebS_CatalogosArtigos WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)),
                out saiMensagem, "A aplicação " + inCodigo + " não existe.");
        }

        /// <summary>
        /// The distinct first-field values, for the first level of a selection.
        /// </summary>
        public List<string> DevolveCampo1()
        {
            // The distinct values are read into models only to take teCampo1 from them. The
            // COALESCE test leaves out null and empty values.
            return BaseDados.DevolveLista<tbWebS_CatalogosArtigos_Model>(con,
                "SELECT DISTINCT teCampo1 FROM tbWebS_CatalogosArtigos WHERE COALESCE(teCampo1, '') <> '' ORDER BY teCampo1").Select(c => c.teCampo1).ToList();
        }

        /// <summary>
        /// The distinct second-field values under a first-field value.
        /// </summary>
        public List<string> DevolveCampo2(string campo1)
        {
            // A null campo1 is sent as empty text. Empty and null second-field values are left out
            // in the same way as in DevolveCampo1.
            return BaseDados.DevolveLista<tbWebS_CatalogosArtigos_Model>(con,
                "SELECT DISTINCT teCampo2 FROM tbWebS_CatalogosArtigos WHERE teCampo1 = @campo1 AND COALESCE(teCampo2, '') <> '' ORDER BY teCampo2",
                BaseDados.Parametros(("campo1", campo1 ?? ""))).Select(c => c.teCampo2).ToList();
        }
    }
}
