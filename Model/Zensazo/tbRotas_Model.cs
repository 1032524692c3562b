/*
 * Pairs the int byCodigo with the string teDescricao, with storage only and no logic.
 */
namespace Model.Zensazo
{
    public class tbRotas_Model
    {
        public int byCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
