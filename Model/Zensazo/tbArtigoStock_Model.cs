/*
 * Holds four properties that tbArtigos_Model also has, with identical names and types.
 */
namespace Model.Zensazo
{
    public class tbArtigoStock_Model
    {
        public int inNumero { get; set; }

        public bool loStock { get; set; }

        public double nuStock_Real { get; set; }

        public double nuRequisicoes { get; set; }
    }
}
