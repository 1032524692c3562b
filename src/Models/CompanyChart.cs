/*
 * Flat row of MXN and USD totals for one wallet and its Id_Empresa in a given week and payment
 * period. It carries no audit fields.
 */
namespace Logic.Models
{
    public class CompanyChart
    {
        public int PeriodPayment_ID { get; set; }
        public int Id_Empresa { get; set; }
        public string? Name { get; set; }
        public int WeekNumber { get; set; }
        public int Wallet_ID { get; set; }
        public string? Empresa { get; set; }
        public string? Moneda { get; set; }
        public double TotalMXN { get; set; }
        public double TotalUSD { get; set; }       
    }
}
