/*
 * Holds one description and value string pair for an inArtigo, numbered by inNumero.
 */
namespace Model.Zensazo
{
    public class tbArtigos_Caracteristicas_Model
    {
        public int inNumero { get; set; }

        public int inArtigo { get; set; }

        public string teDescricao { get; set; }

        public string teValor { get; set; }
    }
}
