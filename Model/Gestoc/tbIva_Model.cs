/*
 * Holds a short key, a string and a decimal nuTaxa; no range check applies.
 */
namespace Model.Gestoc
{
    public class tbIva_Model
    {
        public short byCodigo { get; set; }

        public string teDescricao { get; set; }

        public decimal nuTaxa { get; set; }
    }
}
