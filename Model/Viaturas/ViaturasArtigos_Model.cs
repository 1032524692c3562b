/*
 * Extends the ArtigosExtras_Model fields with a double stock, a teMatricula and int inMarca and
 * inModelo, so one row carries both article and vehicle fields.
 */
namespace Model.Viaturas
{
    public class ViaturasArtigos_Model
    {
        public int inArtigo { get; set; }

        public string teReferencia { get; set; }

        public string teDesignacao { get; set; }

        public decimal moPreco_Venda { get; set; }

        public double nuStock_Real { get; set; }

        public int byIva { get; set; }

        public string teMatricula { get; set; }

        public int inMarca { get; set; }

        public int inModelo { get; set; }
    }
}
