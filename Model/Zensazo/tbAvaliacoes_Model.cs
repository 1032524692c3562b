/*
 * Holds an int inCodigo and a teDescricao, with no logic.
 */
namespace Model.Zensazo
{
    public class tbAvaliacoes_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
