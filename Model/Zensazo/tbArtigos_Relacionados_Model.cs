/*
 * Links an inArtigo to an inArtigo_Relacionado, with reference and designation strings and its own
 * inCodigo.
 */
namespace Model.Zensazo
{
    public class tbArtigos_Relacionados_Model
    {
        public int inCodigo { get; set; }

        public int inArtigo { get; set; }

        public int inArtigo_Relacionado { get; set; }

        public string teReferencia { get; set; }

        public string teDesignacao { get; set; }
    }
}
