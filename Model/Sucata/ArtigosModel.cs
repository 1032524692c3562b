/*
 * Holds an article's Id, Referencia1, Descricao, family ids and decimal Preco, TaxaIva and Stock;
 * no price with tax is derived here.
 */
namespace Model.Sucata
{
    public class ArtigosModel
    {
        public int Id { get; set; }

        public string Referencia1 { get; set; }

        public string Descricao { get; set; }

        public int IdFamilia { get; set; }

        public int IdSubFamilia { get; set; }

        public decimal Preco { get; set; }

        public decimal TaxaIva { get; set; }

        public decimal Stock { get; set; }
    }
}
