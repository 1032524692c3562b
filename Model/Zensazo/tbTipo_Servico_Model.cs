/*
 * Pairs the int inCodigo with the string teDesignacao, with storage only.
 */
namespace Model.Zensazo
{
    public class tbTipo_Servico_Model
    {
        public int inCodigo { get; set; }

        public string teDesignacao { get; set; }
    }
}
