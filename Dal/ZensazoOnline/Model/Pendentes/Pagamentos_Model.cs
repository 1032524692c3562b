/*
 * Payment figures: expected value, amounts received early, in the month, late and overall, and
 * pending totals for the month and overall.
 */
namespace Dal.ZensazoOnline.Model.Pendentes
{
    public class Pagamentos_Model
    {
        public decimal ValorPrevisto { get; set; }

        public decimal ValorRecebidoAntecipado { get; set; }

        public decimal TotalPendenteMes { get; set; }

        public decimal ValorTotalRecebido { get; set; }

        public decimal ValorRecebidoMes { get; set; }

        public decimal TotalPendente { get; set; }

        public decimal ValorRecebidoAtraso { get; set; }
    }
}
