/*
 * Holds one part line with four decimal prices stored independently and a double Quantity; nothing
 * here derives FittedPrice from PartPrice and Discount.
 */
namespace Model.Vhc
{
    public class VendasLinhasPecas_Model
    {
        public int PartId { get; set; }

        public string PartNo { get; set; }

        public string PartDesc { get; set; }

        public decimal PartPrice { get; set; }

        public decimal Discount { get; set; }

        public decimal FittedPrice { get; set; }

        public decimal OriginalPrice { get; set; }

        public double Quantity { get; set; }
    }
}
