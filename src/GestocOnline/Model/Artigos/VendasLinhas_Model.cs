/*
 * Describes one document line: reference, description, quantity, unit and net prices, two discount
 * figures and a total, plus location, brand and second-reference strings.
 */
namespace Logic.GestocOnline.Model.Artigos
{
    public class VendasLinhas_Model
    {
        public int Codigo { get; set; }

        public int NumeroLinha { get; set; }

        public string Referencia { get; set; }

        public string Designacao { get; set; }

        public decimal Quantidade { get; set; }

        public decimal PrecoUnitario { get; set; }

        public decimal Desc { get; set; }

        public decimal DescProposto { get; set; }

        public decimal PrecoLiquido { get; set; }

        /// <summary>
        /// Total is set directly. Nothing here computes it from Quantidade, the prices or the
        /// discounts.
        /// </summary>
        public decimal Total { get; set; }

        public string LocalizacaoArtigo { get; set; }

        public string DescricaoMarca { get; set; }

        public string ReferenciaSegunda { get; set; }

        /// <summary>
        /// This bool flag is false unless the filler sets it.
        /// </summary>
        public bool LinhaOculta { get; set; }
    }
}
