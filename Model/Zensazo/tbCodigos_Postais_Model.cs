/*
 * Two auto-properties, inCodigo and teDescricao, with no logic.
 */
namespace Model.Zensazo
{
    public class tbCodigos_Postais_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
