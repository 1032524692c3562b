/*
 * Has the same properties and types as ArtigosISV_Model: an article with its byIva, an int range
 * from inCilindrada_Minima to inCilindrada_Maxima and a decimal moValor. Nothing checks the order
 * of the range.
 */
namespace Model.Viaturas
{
    public class ArtigosIUC_Model
    {
        public int inArtigo { get; set; }

        public string teReferencia { get; set; }

        public string teDesignacao { get; set; }

        public int byIva { get; set; }

        public int inCilindrada_Minima { get; set; }

        public int inCilindrada_Maxima { get; set; }

        public decimal moValor { get; set; }
    }
}
