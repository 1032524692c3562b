/*
 * Holds the int inCodigo and the string teDescricao, with no behaviour beyond storage.
 */
namespace Model.Zensazo
{
    public class tbMotivos_Anulacao_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
