/*
 * Per-article stock row with reference, name, average cost, stock and total. Total is stored as
 * given, not computed from PrecoCustoMedio and Stock.
 */
namespace Logic.GestocOnline.Model.Artigos
{
    public class ArtigosExistenciasDetalhe_Model
    {
        public int IdArtigo { get; set; }

        public string Referencia { get; set; }

        public string Designacao { get; set; }

        public decimal PrecoCustoMedio { get; set; }
        
        public decimal Stock { get; set; }

        public decimal Total { get; set; }

        /// <summary>
        /// This is an int carried on each row, and it reads 0 when left unset.
        /// </summary>
        public int NumeroRegistos { get; set; }
    }
}
