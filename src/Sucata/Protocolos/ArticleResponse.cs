/*
 * Plain data holder for an ad record: a numeric ad id and an integer price, text fields for body,
 * category, status, type and URL, and image properties typed as object so they accept any assigned
 * shape.
 */
namespace Logic.Sucata.Protocolos
{
    public class ArticleResponse
    {
        public int adID { get; set; }
        public string body { get; set; }
        public string category { get; set; }
        public string categoryPath { get; set; }
        public object imageURLs { get; set; }
        public object images { get; set; }
        public string listID { get; set; }
        public int price { get; set; }
        public string status { get; set; }
        public string subject { get; set; }
        public string type { get; set; }
        public string url { get; set; }
    }
}
