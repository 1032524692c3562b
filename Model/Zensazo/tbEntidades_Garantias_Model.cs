/*
 * Pairs an int inCodigo with a string teDescricao and has no behaviour.
 */
namespace Model.Zensazo
{
    public class tbEntidades_Garantias_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
