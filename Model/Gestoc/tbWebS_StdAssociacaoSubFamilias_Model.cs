/*
 * Holds three ints that pair inFamilia and inSubFamilia with inSubFamiliaStd, and no key of its
 * own.
 */
namespace Model.Gestoc
{
    public class tbWebS_StdAssociacaoSubFamilias_Model
    {
        public int inFamilia { get; set; }

        public int inSubFamilia { get; set; }

        public int inSubFamiliaStd { get; set; }
    }
}
