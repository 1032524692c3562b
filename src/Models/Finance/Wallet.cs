/*
 * Wallet owned by a company (Id_Empresa), with a numeric WalletType and an IsDebtDisabled flag. It
 * repeats the company's Empresa name and MainPhoto.
 */
namespace Logic.Models.Finance
{
    public class Wallet : BaseModel
    {
        public int Wallet_ID { get; set; }
        public string? Name { get; set; }
        public string? Description { get; set; }
        public int Id_Empresa { get; set; }
        public bool IsDebtDisabled { get; set; }
        public int WalletType { get; set; }
        public string? Empresa { get; set; }
        public string? MainPhoto { get; set; }

    }
}
