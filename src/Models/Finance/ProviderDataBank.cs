/*
 * Bank data for a provider within one company and optionally one wallet, with MXN and USD bank
 * names and Clabe values. It inherits validation messages from BaseModelv3, but its
 * auto-properties raise no change events.
 */
namespace Logic.Models.Finance
{
    public class ProviderDataBank : BaseModelv3
    {
        public int id_providerDataBank { get; set; }
        public string? ClabeUSD { get; set; }
        public string? ClabeMXN { get; set; }
        public string? Referencia { get; set; }
        
        public string? BankNameUSD { get; set; }
        public string? BankNameMXN { get; set; }

        public int Provider_ID { get; set; }
        public int? Wallet_ID { get; set; }
        public int Id_Empresa { get; set; }

        public bool IsPrincipal { get; set; }
    }

}
