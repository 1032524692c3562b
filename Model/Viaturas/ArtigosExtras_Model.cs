/*
 * Holds an article's id, reference, designation, decimal sale price and an int byIva, the same
 * fields ViaturasArtigos_Model starts with.
 */
namespace Model.Viaturas
{
    public class ArtigosExtras_Model
    {
        public int inArtigo { get; set; }

        public string teReferencia { get; set; }

        public string teDesignacao { get; set; }

        public decimal moPreco_Venda { get; set; }

        public int byIva { get; set; }
    }
}
