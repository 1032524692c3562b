/*
 * Row that places an Xml record, by Folio and provider, within a Week, an Empresa and a
 * WalletName. It adds its GroupFile_ID and an IsPDF flag, here a bool.
 */
namespace Logic.Models.Finance
{
    public class BillLocation
    {
        public int Xml_ID { get; set; }
        public string? Folio { get; set; }
        public string? ProviderName { get; set; }
        public double TotalMXN { get; set; }
        public double TotalUSD { get; set; }
        public string? Week { get; set; }
        public string? Empresa { get; set; }
        public string? WalletName { get; set; }
        public int GroupFile_ID { get; set; }
        public bool IsPDF { get; set; }
    }
}
