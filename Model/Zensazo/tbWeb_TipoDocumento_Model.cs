/*
 * Plain record of an integer id with teDesignacao and teObservacao texts; it holds data only.
 */
namespace Model.Zensazo
{
    public class tbWeb_TipoDocumento_Model
    {
        public int inId { get; set; }

        public string teDesignacao { get; set; }

        public string teObservacao { get; set; }
    }
}
