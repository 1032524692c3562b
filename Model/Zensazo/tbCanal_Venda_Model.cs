/*
 * Pairs inCodigo with teDesignacao; there are no other members and no logic.
 */
namespace Model.Zensazo
{
    public class tbCanal_Venda_Model
    {
        public int inCodigo { get; set; }

        public string teDesignacao { get; set; }
    }
}
