/*
 * Holds ints inFamilia, inSubFamilia and inPeso, three bool flags and four description strings.
 * Each flag shares its name suffix with one description string, while teDescricaoFrances has no
 * flag; nothing here links a flag to its string.
 */
namespace Model.Gestoc
{
    public class tbWebS_CatalogosDefinicoes_Model
    {
        public int inFamilia { get; set; }

        public int inSubFamilia { get; set; }

        public int inPeso { get; set; }

        public bool loStd { get; set; }

        public bool loCustoJusto { get; set; }

        public bool loEbay { get; set; }

        public string teDescricaoStd { get; set; }

        public string teDescricaoCustoJusto { get; set; }

        public string teDescricaoEbay { get; set; }

        public string teDescricaoFrances { get; set; }
    }
}
