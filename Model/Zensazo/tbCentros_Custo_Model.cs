/*
 * Pairs an int inCodigo with teDescricao; there is no other logic.
 */
namespace Model.Zensazo
{
    public class tbCentros_Custo_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
