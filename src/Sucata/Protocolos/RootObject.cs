/*
 * Plain property classes with no logic, whose lowercase snake_case property names mirror JSON keys
 * so that a serializer can bind them by name. RootObjectArtigo holds one article and nests City,
 * Coordinates, Contact and Params, and Params in turn nests Price. RootObjectToken holds a token
 * response, and RootObjectImagem holds just an id. RootObjectResult and ListagemArtigos share the
 * same paging fields and differ only in their item type, Result or ResultArtigos.
 */
namespace Logic.Sucata.Protocolos
{
    public class RootObjectImagem
    {
        public string id { get; set; }
    }

    public class City
    {
        public string pt { get; set; }
        public string en { get; set; }
    }

    public class Coordinates
    {
        public double latitude { get; set; }
        public double longitude { get; set; }
        public int radius { get; set; }
        public int zoom_level { get; set; }
    }

    public class Contact
    {
        public string person { get; set; }
    }

    public class Price
    {
        public string __invalid_name__0 { get; set; }
        public double __invalid_name__1 { get; set; }
        public string currency { get; set; }
        public string gross_net { get; set; }
    }

    public class Params
    {
        public string title { get; set; }
        public Price price { get; set; }
    }

    public class RootObjectArtigo
    {
        /// <summary>
        /// id is a double here, a long in ResultArtigos and an object in Result, so code that moves
        /// ids between these types must convert them.
        /// </summary>
        public double id { get; set; }
        public int user_id { get; set; }
        public string status { get; set; }
        public string title { get; set; }
        public string url { get; set; }
        /// <summary>
        /// Date-like values such as created_at, valid_to and last_update_date stay as strings;
        /// nothing here parses them.
        /// </summary>
        public string created_at { get; set; }
        public string valid_to { get; set; }
        public string description { get; set; }
        public int category_id { get; set; }
        public int region_id { get; set; }
        public int city_id { get; set; }
        public string municipality { get; set; }
        public City city { get; set; }
        public Coordinates coordinates { get; set; }
        public string advertiser_type { get; set; }
        public Contact contact { get; set; }
        /// <summary>
        /// The @ prefix lets the C# keyword params serve as a property name; the property itself is
        /// still named params.
        /// </summary>
        public Params @params { get; set; }
        public string new_used { get; set; }
        public string last_update_date { get; set; }
    }

    public class RootObjectToken
    {
        /// <summary>
        /// The field names match an OAuth 2.0 token response, where expires_in is a lifetime in
        /// seconds and not a point in time.
        /// </summary>
        public string access_token { get; set; }
        public string token_type { get; set; }
        public int expires_in { get; set; }
        public string refresh_token { get; set; }
        public string scope { get; set; }
    }

    public class Result
    {
        /// <summary>
        /// Typed object so that it accepts whatever value the deserializer produces for the id.
        /// </summary>
        public object id { get; set; }
        public int user_id { get; set; }
        public string status { get; set; }
    }

    public class RootObjectResult
    {
        public System.Collections.Generic.List<Result> results { get; set; }
        public bool is_last_page { get; set; }
        public bool is_first_page { get; set; }
        public int current_page { get; set; }
        public int total_pages { get; set; }
        public int current_elements { get; set; }
        public int total_elements { get; set; }
    }

    public class ListagemArtigos
    {
        /// <summary>
        /// An array here, whereas RootObjectResult holds its items in a List&lt;Result&gt;.
        /// </summary>
        public ResultArtigos[] results { get; set; }
        public bool is_last_page { get; set; }
        public bool is_first_page { get; set; }
        public int current_page { get; set; }
        public int total_pages { get; set; }
        public int current_elements { get; set; }
        public int total_elements { get; set; }
    }

    public class ResultArtigos
    {
        public long id { get; set; }
        public int user_id { get; set; }
        public string status { get; set; }
        public string title { get; set; }
        public string url { get; set; }
        public string created_at { get; set; }
        public string valid_to { get; set; }
        public string description { get; set; }
        public int category_id { get; set; }
        public int region_id { get; set; }
        public int city_id { get; set; }
        public string municipality { get; set; }
        public string advertiser_type { get; set; }
        /// <summary>
        /// image_collection_id appears only in this item type and not in RootObjectArtigo.
        /// </summary>
        public int image_collection_id { get; set; }
        public string new_used { get; set; }
        public string visible_in_profile { get; set; }
        public string last_update_date { get; set; }
    }
}
