/*
 * Links an inArtigo to an inArtigo_Associado with a decimal nuQuantidade, reference and
 * designation strings, and its own inCodigo.
 */
namespace Model.Zensazo
{
    public class tbArtigos_Associados_Model
    {
        public int inCodigo { get; set; }

        public int inArtigo { get; set; }

        public int inArtigo_Associado { get; set; }

        public decimal nuQuantidade { get; set; }

        public string teReferencia { get; set; }

        public string teDesignacao { get; set; }
    }
}
