/*
 * Describes the advert payload as nested classes whose lowercase property names equal the JSON
 * fields, so serializing them with names as declared gives the wire format. Each class takes all
 * its values in one constructor: JsonPedido holds Goecoordinates, a Price under the field params
 * and Attributes, and Price holds a Business amount. Nothing is validated, and nulls pass through
 * unchanged.
 */
namespace Logic.Sucata.Protocolos
{
    /// <summary>
    /// The advert that StandVirtualLogic posts; property names are the payload's fields.
    /// </summary>
    public class JsonPedido
    {
        /// <summary>
        /// The eleven arguments are positional and map one to one onto the properties below; no
        /// argument is checked.
        /// </summary>
        public JsonPedido(string title, string description, int category_id, string region_id, int district_id, string city_id, Goecoordinates coordinates,
            string advertiser_type, string image_collection_id, Price @params, Attributes attributes)
        {
            this.title = title;
            this.description = description;
            this.category_id = category_id;
            this.region_id = region_id;
            this.district_id = district_id;
            this.city_id = city_id;
            this.coordinates = coordinates;
            this.advertiser_type = advertiser_type;
            this.image_collection_id = image_collection_id;
            // @params escapes the C# keyword params, so the property and its field are named
            // "params".
            this.@params = @params;
            this.attributes = attributes;
        }

        public string title { get; set; }
        public string description { get; set; }
        public int category_id { get; set; }
        public string region_id { get; set; }
        public int district_id { get; set; }
        public string city_id { get; set; }
        public Goecoordinates coordinates { get; set; }
        public string advertiser_type { get; set; }
        public string image_collection_id { get; set; }
        public Price @params { get; set; }
        public Attributes attributes { get; set; }

        public class Goecoordinates
        {
            public Goecoordinates(double latitude, double longitude)
            {
                this.latitude = latitude;
                this.longitude = longitude;
            }

            public double latitude { get; set; }
            public double longitude { get; set; }
        }

        /// <summary>
        /// Carries the offer's title, quantity, type and subtype beside its amount, which sits in
        /// price as a Business.
        /// </summary>
        public class Price
        {
            public Price(string title, int quantity, Business price, string type, string subtype)
            {
                this.title = title;
                this.quantity = quantity;
                this.price = price;
                this.type = type;
                this.subtype = subtype;
            }

            public string title { get; set; }
            public int quantity { get; set; }
            public Business price { get; set; }
            public string type { get; set; }
            public string subtype { get; set; }
        }

        /// <summary>
        /// value is decimal, so amounts stay exact; type, currency and gross_net are free text with
        /// no checks.
        /// </summary>
        public class Business
        {
            public Business(string type, decimal value, string currency, string gross_net)
            {
                this.type = type;
                this.value = value;
                this.currency = currency;
                this.gross_net = gross_net;
            }

            public string type { get; set; }
            public decimal value { get; set; }
            public string currency { get; set; }
            public string gross_net { get; set; }
        }

        public class Attributes
        {
            public Attributes(string new_used)
            {
                this.new_used = new_used;
            }

            public string new_used { get; set; }
        }
    }
}
