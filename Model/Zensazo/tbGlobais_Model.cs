/*
 * Holds a pair of strings, teDesignacao and teValor, and applies no conversion.
 */
namespace Model.Zensazo
{
    public class tbGlobais_Model
    {
        public string teDesignacao { get; set; }

        public string teValor { get; set; }
    }
}
