/*
 * Holds a labour line that mixes number types: a double quantity, a float timeamount and a decimal
 * Priceinctax.
 */
namespace Model.Vhc
{
    public class VendasLinhasServicos_Model
    {
        public string DMSLabourCode { get; set; }

        public string description { get; set; }

        public double quantity { get; set; }

        public float timeamount { get; set; }

        public decimal Priceinctax { get; set; }
    }
}
