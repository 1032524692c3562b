/*
 * Stores nine independent auto-properties: four ints and five strings. inDossier, inParte and
 * inProgenitor are plain ints, and nothing enforces any link between them.
 */
namespace Model.Zensazo
{
    public class tbDossier_Conteudo_Model
    {
        public int inCodigo { get; set; }

        public int inDossier { get; set; }

        public int inParte { get; set; }

        public string teChave { get; set; }

        public string teDesignacao { get; set; }

        public string teTipo { get; set; }

        public string teGrupo { get; set; }

        public string teOrigem { get; set; }

        public int inProgenitor { get; set; }
    }
}
