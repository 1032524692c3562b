// Stands in for the eBay .NET SDK's context (eBay.Service.Core.Sdk, not served by NuGet): the credentials, server
// address, version and site that EbayLogic hands to its calls, kept as given.
using eBay.Service.Core.Soap;

namespace eBay.Service.Core.Sdk
{
    public class ApiAccount
    {
        public string Developer { get; set; }

        public string Application { get; set; }

        public string Certificate { get; set; }
    }

    public class ApiCredential
    {
        public ApiAccount ApiAccount { get; set; } = new ApiAccount();

        public string eBayToken { get; set; }
    }

    public class ApiContext
    {
        public ApiCredential ApiCredential { get; set; } = new ApiCredential();

        public string SoapApiServerUrl { get; set; }

        public string Version { get; set; }

        public SiteCodeType Site { get; set; }
    }
}
