// Stands in for the eBay .NET SDK's Trading types (eBay.Service.Core.Soap, not served by NuGet): the item, its
// prices, pictures, shipping and return policy, and the codes that EbayLogic uses. Plain data, as the SDK's are.
using System.Collections.Generic;

namespace eBay.Service.Core.Soap
{
    /// <summary>
    /// These enums hold only the codes EbayLogic uses, whereas the SDK's hold many more.
    /// </summary>
    public enum SiteCodeType { US = 0, France = 71 }

    public enum CurrencyCodeType { EUR = 47 }

    public enum CountryCodeType { PT = 174 }

    public enum BuyerPaymentMethodCodeType { PayPal = 12 }

    public enum ShippingTypeCodeType { Flat = 0 }

    public enum EndReasonCodeType { NotAvailable = 3 }

    public class StringCollection : List<string> { }

    public class BuyerPaymentMethodCodeTypeCollection : List<BuyerPaymentMethodCodeType>
    {
        public BuyerPaymentMethodCodeTypeCollection(BuyerPaymentMethodCodeType[] items) : base(items) { }
    }

    public class ShippingServiceOptionsTypeCollection : List<ShippingServiceOptionsType> { }

    public class InternationalShippingServiceOptionsTypeCollection : List<InternationalShippingServiceOptionsType> { }

    public class FeeTypeCollection : List<object> { }

    public class AmountType
    {
        public CurrencyCodeType currencyID { get; set; }

        public double Value { get; set; }
    }

    public class CategoryType
    {
        public string CategoryID { get; set; }
    }

    public class PictureDetailsType
    {
        public StringCollection PictureURL { get; set; }
    }

    public class ReturnPolicyType
    {
        public string ReturnsAcceptedOption { get; set; }
    }

    public class ShippingServiceOptionsType
    {
        public AmountType ShippingServiceCost { get; set; }

        public string ShippingService { get; set; }

        public int ShippingServicePriority { get; set; }
    }

    public class InternationalShippingServiceOptionsType : ShippingServiceOptionsType
    {
        public StringCollection ShipToLocation { get; set; }
    }

    public class ShippingDetailsType
    {
        public ShippingTypeCodeType ShippingType { get; set; }

        public ShippingServiceOptionsTypeCollection ShippingServiceOptions { get; set; }

        public InternationalShippingServiceOptionsTypeCollection InternationalShippingServiceOption { get; set; }
    }

    /// <summary>
    /// Carries only the fields EbayLogic sets, whereas the SDK's ItemType has many more.
    /// </summary>
    public class ItemType
    {
        public PictureDetailsType PictureDetails { get; set; }

        public CurrencyCodeType Currency { get; set; }

        public CountryCodeType Country { get; set; }

        public BuyerPaymentMethodCodeTypeCollection PaymentMethods { get; set; }

        public string PayPalEmailAddress { get; set; }

        public string Title { get; set; }

        public int Quantity { get; set; }

        public string PostalCode { get; set; }

        public string Location { get; set; }

        public string ListingDuration { get; set; }

        public CategoryType PrimaryCategory { get; set; }

        public int ConditionID { get; set; }

        public AmountType StartPrice { get; set; }

        public string Description { get; set; }

        public int DispatchTimeMax { get; set; }

        public bool AutoPay { get; set; }

        public ShippingDetailsType ShippingDetails { get; set; }

        public ReturnPolicyType ReturnPolicy { get; set; }
    }
}
