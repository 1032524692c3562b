/*
 * Holds byCodigo, teDescricao and the decimal nmValorPortes, with no logic.
 */
namespace Model.Zensazo
{
    public class tbExpedicoes_Model
    {
        public int byCodigo { get; set; }

        public string teDescricao { get; set; }

        public decimal nmValorPortes { get; set; }
    }
}
