// Stands in for the eBay .NET SDK's Trading calls (eBay.Service.Call, not served by NuGet) that EbayLogic makes.
// Reaches no outside service: listings are kept in this process, an added item gets the next item id, an ended one
// is marked closed; errors are thrown with eBay's texts, as the SDK throws them.
using System;
using System.Collections.Generic;
using eBay.Service.Core.Sdk;
using eBay.Service.Core.Soap;

namespace eBay.Service.Call
{
    public abstract class ApiCall
    {
        internal static readonly Dictionary<string, ItemType> Abertos = new Dictionary<string, ItemType>();
        internal static readonly HashSet<string> Fechados = new HashSet<string>();
        /// <summary>
        /// Item ids count up from this number within the process, whereas the SDK takes each id
        /// from eBay's reply.
        /// </summary>
        private static long ultimoId = 110000000000;

        protected ApiCall(ApiContext apiContext)
        {
            ApiContext = apiContext;
        }

        public ApiContext ApiContext { get; }

        protected void VerificaCredenciais()
        {
            if (ApiContext == null || string.IsNullOrEmpty(ApiContext.ApiCredential.eBayToken))
                throw new Exception("Auth token is invalid.");
        }

        protected static string NovoId()
        {
            lock (Abertos)
                return (++ultimoId).ToString();
        }
    }

    public class AddFixedPriceItemCall : ApiCall
    {
        public AddFixedPriceItemCall(ApiContext apiContext) : base(apiContext) { }

        public ItemType Item { get; private set; }

        public string ItemID { get; private set; }

        public FeeTypeCollection AddFixedPriceItem(ItemType item)
        {
            VerificaCredenciais();
            if (item == null || string.IsNullOrEmpty(item.Title))
                throw new Exception("No Item.Title was specified.");
            if (item.StartPrice == null || item.StartPrice.Value <= 0)
                throw new Exception("Invalid starting price.");
            if (item.Quantity <= 0)
                throw new Exception("Quantity must be greater than 0.");
            Item = item;
            ItemID = NovoId();
            lock (Abertos)
                Abertos[ItemID] = item;
            // Returns no fees in this stub, whereas the SDK returns the fees from eBay's reply.
            return new FeeTypeCollection();
        }
    }

    public class AddItemCall : ApiCall
    {
        /// <summary>
        /// Has no AddItem method in this stub, unlike the SDK's call.
        /// </summary>
        public AddItemCall(ApiContext apiContext) : base(apiContext) { }
    }

    public class EndFixedPriceItemCall : ApiCall
    {
        public EndFixedPriceItemCall(ApiContext apiContext) : base(apiContext) { }

        public string ItemID { get; set; }

        public EndReasonCodeType EndingReason { get; set; }

        public void Execute()
        {
            VerificaCredenciais();
            lock (Abertos)
            {
                if (ItemID != null && Fechados.Contains(ItemID))
                    throw new Exception("The auction has already been closed.");
                if (ItemID == null || !Abertos.Remove(ItemID))
                    throw new Exception("This item cannot be accessed because the listing has been deleted, is a Half.com listing, or you are not the seller.");
                Fechados.Add(ItemID);
            }
        }
    }
}
