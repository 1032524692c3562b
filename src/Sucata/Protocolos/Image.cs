/*
 * Data holder for one image: an id, four URL strings, a received byte count and a validity string.
 */
namespace Logic.Sucata.Protocolos
{
    public class Image
    {
        public string id { get; set; }
        public string image_url { get; set; }
        public string thumbnail_url { get; set; }
        public string gallery_url { get; set; }
        public string server_url { get; set; }
        public int bytes_received { get; set; }
        public string valid_until { get; set; }
    }
}
