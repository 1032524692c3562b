/*
 * Holds the ints inCodigo and inArtigo plus the strings teCodigo and teDescricao; no logic.
 */
namespace Model.Zensazo
{
    public class tbCodigo_Nomenclatura_Model
    {
        public int inCodigo { get; set; }

        public int inArtigo { get; set; }

        public string teCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
