/*
 * Pairs two ints, inCatalogo and inArtigo, with nothing else.
 */
namespace Model.Zensazo
{
    public class tbCatalogacao_Model
    {
        public int inCatalogo { get; set; }

        public int inArtigo { get; set; }
    }
}
