/*
 * A plain holder of three ints and four strings with no logic, so strings start null and ints zero
 * until set.
 */
namespace Model.Zensazo
{
    public class tbDocumentos_Serie_Model
    {
        public int inCodigo { get; set; }

        public string teTipo_Entidade { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int byFilial { get; set; }

        public string teSerie { get; set; }

        public string teCodigo_Unico_Validacao { get; set; }

        public int inNumerador { get; set; }
    }
}
