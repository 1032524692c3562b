/*
 * Holds an int, a string and eight decimal fields with no logic. Every amount, including Total,
 * holds only what a caller assigns, with no rounding or recalculation.
 */
namespace Model.ObneTix
{
    public class LinhasModel
    {
        public int MarcaTecdoc { get; set; }

        public string ReferenciaTecdoc { get; set; }

        public decimal Quantidade { get; set; }

        public decimal PrecoUnitario { get; set; }

        public decimal PrecoUnitarioDescontado { get; set; }

        public decimal Desconto { get; set; }

        public decimal TotalIliquido { get; set; }

        public decimal TotalDescontos { get; set; }

        public decimal TotalIva { get; set; }

        public decimal Total { get; set; }
    }
}
