/*
 * Holds byCodigo, teDescricao and byZona: two plain ints and a string, with no logic.
 */
namespace Model.Zensazo
{
    public class tbSubZonas_Model
    {
        public int byCodigo { get; set; }

        public string teDescricao { get; set; }

        public int byZona { get; set; }
    }
}
