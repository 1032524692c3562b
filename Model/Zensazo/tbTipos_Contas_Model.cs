/*
 * Holds the int inCodigo and the string teDescricao, with no behaviour attached.
 */
namespace Model.Zensazo
{
    public class tbTipos_Contas_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
