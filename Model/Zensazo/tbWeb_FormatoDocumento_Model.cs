/*
 * Plain record of an integer id and three strings; teFormato is free text with no validation.
 */
namespace Model.Zensazo
{
    public class tbWeb_FormatoDocumento_Model
    {
        public int inId { get; set; }

        public string teDesignacao { get; set; }

        public string teFormato { get; set; }

        public string teObservacao { get; set; }
    }
}
