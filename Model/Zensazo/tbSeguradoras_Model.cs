/*
 * Holds the int inCodigo and the string teDescricao, with no further behaviour.
 */
namespace Model.Zensazo
{
    public class tbSeguradoras_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
