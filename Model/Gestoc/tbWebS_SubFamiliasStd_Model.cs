/*
 * Holds an int key, an int inFamiliaStd, a string teCodigo, a description and a string
 * teUtilizador.
 */
namespace Model.Gestoc
{
    public class tbWebS_SubFamiliasStd_Model
    {
        public int inCodigo { get; set; }

        public int inFamiliaStd { get; set; }

        public string teCodigo { get; set; }

        public string teDescricao { get; set; }

        public string teUtilizador { get; set; }
    }
}
