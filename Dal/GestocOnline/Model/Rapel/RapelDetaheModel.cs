/*
 * Carries one line of a rapel detail: document type and number, item reference and designation,
 * unit price, quantity, total, and a record count.
 */
namespace Dal.GestocOnline.Model.Rapel
{
    public class RapelDetaheModel
    {
        public string TipoDocumento { get; set; }

        public int Documento { get; set; }

        public string Referencia { get; set; }

        public string Designacao { get; set; }

        public decimal PrecoUnitario { get; set; }

        public decimal Quantidade { get; set; }

        public decimal Total { get; set; }

        public int NRegistos { get; set; }
    }
}
