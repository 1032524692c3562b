/*
 * One line of an order basket, tied to its header by IdEncomendasTemp_Cab and numbered by IdLinha.
 * Besides product, references and warehouse, it carries quantity and unit prices, a client
 * discount and five numbered discounts, each with a unit total and a line total. It also holds
 * net, VAT and grand totals, then plate, weight, a miscellaneous flag, and purchase price and
 * discount. The class does no calculation: every total is stored as given, so the figures agree
 * only as far as the code that fills them makes them agree.
 */
namespace Dal.ZensazoOnline.Model.Encomendas
{
    public class tbEncomendasTemp_Lin_Model
    {
        public int IdEncomendasTemp_Cab { get; set; }

        public int IdLinha { get; set; }

        public int IdProduto { get; set; }

        public int IdProdutoAssociado { get; set; }

        public string Referencia { get; set; }

        public string Referencia2 { get; set; }

        public string Designacao { get; set; }

        public int IdArmazem { get; set; }

        public decimal Quantidade { get; set; }

        public decimal PrecoUni { get; set; }

        public decimal PrecoUniDescontado { get; set; }

        public decimal PrecoUniComIva { get; set; }

        /// <summary>
        /// The client discount follows the same pattern as the five numbered discounts: a rate,
        /// then a unit total and a line total.
        /// </summary>
        public decimal DscCliente { get; set; }

        public decimal TotalDscClienteUni { get; set; }

        public decimal TotalDscCliente { get; set; }

        public decimal DscPrimeiro { get; set; }

        public decimal TotalPrimeiroDscUni { get; set; }

        public decimal TotalPrimeiroDsc { get; set; }

        public decimal DscSegundo { get; set; }

        public decimal TotalDscSegundoUni { get; set; }

        public decimal TotalDscSegundo { get; set; }

        public decimal DscTerceiro { get; set; }

        public decimal TotalDscTerceiroUni { get; set; }

        public decimal TotalDscTerceiro { get; set; }

        public decimal DscQuarto { get; set; }

        public decimal TotalDscQuartoUni { get; set; }

        public decimal TotalDscQuarto { get; set; }

        public decimal DscQuinto { get; set; }

        public decimal TotalDscQuintoUni { get; set; }

        public decimal TotalDscQuinto { get; set; }

        public decimal TotalIliquido { get; set; }

        public decimal PercentagemDescontosLin { get; set; }

        public decimal PercentagemDescontosTot { get; set; }

        public decimal TotalDescontos { get; set; }

        public decimal TotalLiquido { get; set; }

        public decimal TaxaIva { get; set; }

        public decimal TotalIvaUn { get; set; }

        public decimal TotalIva { get; set; }

        public decimal Total { get; set; }

        public string Matricula { get; set; }

        public decimal Peso { get; set; }

        public bool Diversos { get; set; }

        public decimal PrecoCompra { get; set; }

        public decimal DescCompra { get; set; }
    }
}
