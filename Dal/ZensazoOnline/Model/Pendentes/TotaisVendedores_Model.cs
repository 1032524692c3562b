/*
 * Salesperson figures: received amount and sales with and without VAT, each given overall and
 * again for the month.
 */
namespace Dal.ZensazoOnline.Model.Pendentes
{
    public class TotaisVendedores_Model
    {
        public decimal ValorRecebido { get; set; }

        public decimal VendasComIva { get; set; }

        public decimal VendasSemIva { get; set; }

        public decimal ValorRecebidoMes { get; set; }

        public decimal VendasComIvaMes { get; set; }

        public decimal VendasSemIvaMes { get; set; }
    }
}
