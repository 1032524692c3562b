/*
 * Holds an article id, reference, description and decimal moTotalLiquido, but no quantity or unit
 * price.
 */
namespace Model.Vhc
{
    public class VendasLinhas_Model
    {
        public int inArtigo { get; set; }

        public string teReferencia { get; set; }

        public string teDescricao { get; set; }

        public decimal moTotalLiquido { get; set; }
    }
}
