/*
 * Three pending totals, TotalFa, TotalFR and TotalGuias, each a decimal amount.
 */
namespace Model.AnaliseGrafica
{
    public class VendedoresTotaisPendentes_Model
    {
        public decimal TotalFa { get; set; }
        public decimal TotalFR { get; set; }
        public decimal TotalGuias { get; set; }
    }
}
