/*
 * Plain record of an id, two integer references (inTipoDocumento, inFormatoDocumneto) and the
 * strings teDesignacao, teObservacao and teCaminho; it has no logic.
 */
namespace Model.Zensazo
{
    public class tbWeb_Documento_Model
    {
        public int inId { get; set; }

        public int inTipoDocumento { get; set; }

        public int inFormatoDocumneto { get; set; }

        public string teDesignacao { get; set; }

        public string teObservacao { get; set; }

        public string teCaminho { get; set; }
    }
}
