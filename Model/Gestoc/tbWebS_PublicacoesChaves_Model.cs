/*
 * Holds string pairs teChave and teValor, each tagged with an int inPublicacao.
 */
namespace Model.Gestoc
{
    public class tbWebS_PublicacoesChaves_Model
    {
        public int inPublicacao { get; set; }

        public string teChave { get; set; }

        public string teValor { get; set; }
    }
}
