/*
 * Wraps a single Image under the property name image.
 */
namespace Logic.Sucata.Protocolos
{
    public class ImageRequest
    {
        public Image image { get; set; }
    }
}
