/*
 * Plain pair of strings: one field name and one value.
 */
namespace Logic.Sucata.Protocolos
{
    public class AddProductResponseResults
    {
        public string field { get; set; }
        public string value { get; set; }
    }
}
