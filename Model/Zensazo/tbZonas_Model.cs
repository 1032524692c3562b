/*
 * Plain record pairing an integer byCodigo with a teDescricao text.
 */
namespace Model.Zensazo
{
    public class tbZonas_Model
    {
        public int byCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
