/*
 * Holds three ints, inCodigo, inRapel and inArtigo, with no checks.
 */
namespace Model.Zensazo
{
    public class tbRapel_Excecao_Model
    {
        public int inCodigo { get; set; }

        public int inRapel { get; set; }

        public int inArtigo { get; set; }
    }
}
