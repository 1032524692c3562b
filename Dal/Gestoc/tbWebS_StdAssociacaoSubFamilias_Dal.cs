/*
 * Links a family and subfamily pair to a standard subfamily. Reads find one link by the pair, or
 * filter all links by any of the three codes. AdicionaRegisto adds one link. ApagaRegisto removes
 * the links of one standard subfamily, narrowed by family and subfamily when these are not 0.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbWebS_StdAssociacaoSubFamilias_Dal
    {
        private readonly string con;

        private const string Selecao = "SELECT inFamilia, inSubFamilia, inSubFamiliaStd FROM tbWebS_StdAssociacaoSubFamilias ";

        public tbWebS_StdAssociacaoSubFamilias_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The standard subfamily linked to the family and subfamily, or null.
        /// </summary>
        public tbWebS_StdAssociacaoSubFamilias_Model DevolveRegisto(int inFamilia, int inSubFamilia)
        {
            // The first row is taken, so a pair with no link gives null.
            return BaseDados.DevolveLista<tbWebS_StdAssociacaoSubFamilias_Model>(con, Selecao + "WHERE inFamilia = @inFamilia AND inSubFamilia = @inSubFamilia",
                BaseDados.Parametros(("inFamilia", inFamilia), ("inSubFamilia", inSubFamilia))).FirstOrDefault();
        }

        /// <summary>
        /// Codes 0 filter nothing.
        /// </summary>
        public List<tbWebS_StdAssociacaoSubFamilias_Model> DevolveRegistos(int inSubFamiliaStd, int inFamilia, int inSubFamilia)
        {
            // For example, (12, 0, 0) lists every pair linked to standard subfamily 12, and (0, 5,
            // 0) lists every link of family 5. Results are sorted by family and subfamily.
            return BaseDados.DevolveLista<tbWebS_StdAssociacaoSubFamilias_Model>(con, Selecao +
                "WHERE (@inSubFamiliaStd = 0 OR inSubFamiliaStd = @inSubFamiliaStd) AND (@inFamilia = 0 OR inFamilia = @inFamilia) " +
                "AND (@inSubFamilia = 0 OR inSubFamilia = @inSubFamilia) ORDER BY inFamilia, inSubFamilia",
                BaseDados.Parametros(("inSubFamiliaStd", inSubFamiliaStd), ("inFamilia", inFamilia), ("inSubFamilia", inSubFamilia)));
        }

        /// <summary>
        /// A family and subfamily already linked are refused with the database's message.
        /// </summary>
        public bool AdicionaRegisto(tbWebS_StdAssociacaoSubFamilias_Model modelo, out string saiMensagem)
        {
            // Only the three codes are stored; nothing else is kept with the link.
            return BaseDados.Escreve(con, "INSERT INTO tbWebS_StdAssociacaoSubFamilias (inFamilia, inSubFamilia, inSubFamiliaStd) VALUES (@inFamilia, @inSubFamilia, @inSubFamiliaStd)",
                BaseDados.Parametros(modelo), out saiMensagem);
        }

        /// <summary>
        /// Removes the links of the standard subfamily; a family or subfamily 0 takes all of them.
        /// </summary>
        public bool ApagaRegisto(int inSubFamiliaStd, int inFamilia, int inSubFamilia, out string saiMensagem)
        {
            // Unlike in DevolveRegistos, inSubFamiliaStd is always a filter here, so 0 matches
            // only a standard subfamily numbered 0. For example, (12, 5, 0) removes every link of
            // standard subfamily 12 to family 5, whatever the subfamily. (12, 0, 3) removes its
            // links to subfamily 3 of any family.
            return BaseDados.Escreve(con, "DELETE FROM tbWebS_StdAssociacaoSubFamilias WHERE inSubFamiliaStd = @inSubFamiliaStd " +
                "AND (@inFamilia = 0 OR inFamilia = @inFamilia) AND (@inSubFamilia = 0 OR inSubFamilia = @inSubFamilia)",
                BaseDados.Parametros(("inSubFamiliaStd", inSubFamiliaStd), ("inFamilia", inFamilia), ("inSubFamilia", inSubFamilia)), out saiMensagem,
                "A subfamília padrão " + inSubFamiliaStd + " não tem essa associação.");
        }
    }
}
