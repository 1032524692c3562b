/*
 * Holds one order line with its quantity, unit prices, five staged discounts plus a customer
 * discount, VAT and totals, each as an independent decimal property. The class computes nothing:
 * every Total value is whatever the caller stored, so changing Quantidade or a Dsc rate leaves the
 * totals stale until they are recalculated.
 */
namespace Model.Tecdoc
{
    public class EncomendasLinhas_Model
    {
        /// <summary>
        /// IdProduto is a long, unlike the int ids elsewhere in the Tecdoc models.
        /// </summary>
        public long IdProduto { get; set; }

        public bool Gestoc { get; set; }

        public int nmIdMarca { get; set; }

        public string nmNomeMarca { get; set; }

        public string Designacao { get; set; }

        public string Matricula { get; set; }

        public int IdArmazem { get; set; }

        public decimal Quantidade { get; set; }

        public decimal PrecoUni { get; set; }

        public decimal PrecoUniDescontado { get; set; }

        public decimal PrecoUniComIva { get; set; }

        /// <summary>
        /// DscPrimeiro to DscQuinto each have a per-unit TotalDsc…Uni counterpart and a line total
        /// counterpart; DscCliente pairs with TotalDscClienteUni and TotalDscCliente.
        /// </summary>
        public decimal DscPrimeiro { get; set; }

        public decimal DscSegundo { get; set; }

        public decimal DscTerceiro { get; set; }

        public decimal DscQuarto { get; set; }

        public decimal DscQuinto { get; set; }

        public decimal DscCliente { get; set; }

        public decimal PercentagemDescontosLin { get; set; }

        public decimal PercentagemDescontosTot { get; set; }

        public decimal TotalPrimeiroDscUni { get; set; }

        public decimal TotalDscSegundoUni { get; set; }

        public decimal TotalDscTerceiroUni { get; set; }

        public decimal TotalDscQuartoUni { get; set; }

        public decimal TotalDscQuintoUni { get; set; }

        public decimal TotalPrimeiroDsc { get; set; }

        public decimal TotalDscSegundo { get; set; }

        public decimal TotalDscTerceiro { get; set; }

        public decimal TotalDscQuarto { get; set; }

        public decimal TotalDscQuinto { get; set; }

        public decimal TotalDscClienteUni { get; set; }

        public decimal TotalDscCliente { get; set; }

        public decimal TaxaIva { get; set; }

        public decimal TotalIvaUn { get; set; }

        public decimal TotalIva { get; set; }

        public decimal TotalIliquido { get; set; }

        public decimal TotalDescontos { get; set; }

        public decimal TotalLiquido { get; set; }

        public decimal Total { get; set; }
    }
}
