/*
 * An article's id, reference, designation, price and stock, with stock held as a double.
 */
namespace Model.Gestoc
{
    public class ArtigosListagemExcelModel
    {
        public int Id { get; set; }

        public string Referencia { get; set; }

        public string Designacao { get; set; }

        public decimal Preco { get; set; }

        public double Stock { get; set; }
    }
}
