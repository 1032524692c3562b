/*
 * MXN and USD totals per company and wallet for one WeekNumber of a YearNumber. Wallet_ID is
 * nullable, so a row may carry no wallet.
 */
namespace Logic.Models.Finance
{
    public class WalletDebt 
    {
        public int Id_Empresa { get; set; }
        public string? Empresa { get; set; }
        public int? Wallet_ID { get; set; }
        public string? Name { get; set; }
        public double TotalMXN { get; set; }
        public double TotalUSD { get; set; }
        public int WeekNumber { get; set; }
        public int YearNumber { get; set; }
    }
}
