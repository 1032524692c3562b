/*
 * Keeps one definition per family and subfamily pair, holding channel flags and a counter. All
 * columns come from the model by reflection, so the reads and the insert cover every property. The
 * update keeps the two key columns out of SET and uses them only to find the row. AtualizaContador
 * moves the counter with a statement of its own. Inexistente builds the text naming the pair for
 * updates, counter changes and deletes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbWebS_CatalogosDefinicoes_Dal
    {
        private readonly string con;

        /// <summary>
        /// Includes inFamilia and inSubFamilia, which form the key used in every WHERE clause here.
        /// </summary>
        private static readonly string[] Colunas = typeof(tbWebS_CatalogosDefinicoes_Model).GetProperties().Select(p => p.Name).ToArray();

        private static readonly string Selecao = "SELECT " + string.Join(", ", Colunas) + " FROM tbWebS_CatalogosDefinicoes ";

        public tbWebS_CatalogosDefinicoes_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The definition of the family and subfamily, or null.
        /// </summary>
        public tbWebS_CatalogosDefinicoes_Model DevolveRegisto(int inFamilia, int inSubFamilia)
        {
            return BaseDados.DevolveLista<tbWebS_CatalogosDefinicoes_Model>(con, Selecao + "WHERE inFamilia = @inFamilia AND inSubFamilia = @inSubFamilia",
                BaseDados.Parametros(("inFamilia", inFamilia), ("inSubFamilia", inSubFamilia))).FirstOrDefault();
        }

        /// <summary>
        /// A family or subfamily 0 filters nothing.
        /// </summary>
        public List<tbWebS_CatalogosDefinicoes_Model> DevolveRegistos(int inFamilia, int inSubFamilia)
        {
            // A filter is skipped when its parameter is 0. For example, (5, 0) gives every
            // subfamily of family 5, and (0, 0) gives every definition.
            return BaseDados.DevolveLista<tbWebS_CatalogosDefinicoes_Model>(con,
                Selecao + "WHERE (@inFamilia = 0 OR inFamilia = @inFamilia) AND (@inSubFamilia = 0 OR inSubFamilia = @inSubFamilia) ORDER BY inFamilia, inSubFamilia",
                BaseDados.Parametros(("inFamilia", inFamilia), ("inSubFamilia", inSubFamilia)));
        }

        /// <summary>
        /// The definitions of every (family, subfamily) pair in the list; an empty list finds none.
        /// </summary>
        public List<tbWebS_CatalogosDefinicoes_Model> DevolveRegistos(List<Tuple<int, int>> subfamilias)
        {
            // Returning early avoids building an empty IN list.
            if (subfamilias == null || subfamilias.Count == 0) return new List<tbWebS_CatalogosDefinicoes_Model>();
            var parametros = new Dictionary<string, object>();
            var pares = new List<string>();
            for (int i = 0; i < subfamilias.Count; i++)
            {
                // Pair number i gets the parameters f{i} and s{i}. For example, [(5, 2), (5, 7)]
                // gives (@f0, @s0), (@f1, @s1), bound to 5, 2, 5 and 7.
                parametros["f" + i] = subfamilias[i].Item1;
                parametros["s" + i] = subfamilias[i].Item2;
                pares.Add("(@f" + i + ", @s" + i + ")");
            }
            // The row-value IN compares both keys together, so (5, 2) does not match family 5 with
            // subfamily 7. The database must accept this tuple comparison.
            return BaseDados.DevolveLista<tbWebS_CatalogosDefinicoes_Model>(con,
                Selecao + "WHERE (inFamilia, inSubFamilia) IN (" + string.Join(", ", pares) + ") ORDER BY inFamilia, inSubFamilia", parametros);
        }

        /// <summary>
        /// A family and subfamily that already have a definition are refused with the database's message.
        /// </summary>
        public bool AdicionaRegisto(tbWebS_CatalogosDefinicoes_Model model, out string saiMensagem)
        {
            // Every property in Colunas is inserted from the model, including the key pair.
            return BaseDados.Escreve(con, "INSERT INTO tbWebS_CatalogosDefinicoes (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")",
                BaseDados.Parametros(model), out saiMensagem);
        }

        /// <summary>
        /// The counter is left as it is: only AtualizaContador moves it.
        /// </summary>
        public bool AtualizaRegisto(tbWebS_CatalogosDefinicoes_Model model, out string saiMensagem)
        {
            // The two key columns are kept out of SET, so an update cannot move a definition to
            // another pair; they only pick the row.
            var alterar = Colunas.Where(c => c != "inFamilia" && c != "inSubFamilia");
            return BaseDados.Escreve(con, "UPDATE tbWebS_CatalogosDefinicoes SET " + string.Join(", ", alterar.Select(c => c + " = @" + c)) +
                " WHERE inFamilia = @inFamilia AND inSubFamilia = @inSubFamilia", BaseDados.Parametros(model), out saiMensagem, Inexistente(model.inFamilia, model.inSubFamilia));
        }

        /// <summary>
        /// Adds one to the counter of the family and subfamily.
        /// </summary>
        public bool AtualizaContador(int inFamilia, int inSubFamilia, ref string saiMensagem)
        {
            // The addition happens inside the UPDATE itself, so the counter does not have to be
            // read first.
            if (BaseDados.Escreve(con, "UPDATE tbWebS_CatalogosDefinicoes SET inContador = inContador + 1 WHERE inFamilia = @inFamilia AND inSubFamilia = @inSubFamilia",
                BaseDados.Parametros(("inFamilia", inFamilia), ("inSubFamilia", inSubFamilia)), out string erro, Inexistente(inFamilia, inSubFamilia)))
                return true;
            // The error is appended to saiMensagem rather than replacing it, so messages from
            // several calls can build up in one text. On success the text is left as it was.
            saiMensagem += erro;
            return false;
        }

        public bool ApagaRegisto(int inFamilia, int inSubFamilia, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWebS_CatalogosDefinicoes WHERE inFamilia = @inFamilia AND inSubFamilia = @inSubFamilia",
                BaseDados.Parametros(("inFamilia", inFamilia), ("inSubFamilia", inSubFamilia)), out saiMensagem, Inexistente(inFamilia, inSubFamilia));
        }

        /// <summary>
        /// For example, family 5 and subfamily 2 give 'A família 5 / subfamília 2 não tem
        /// definição.'
        /// </summary>
        private static string Inexistente(int inFamilia, int inSubFamilia)
        {
            return "A família " + inFamilia + " / subfamília " + inSubFamilia + " não tem definição.";
        }
    }
}
