/*
 * Pairs a string teCodigo with teDescricao; both default to null.
 */
namespace Model.Zensazo
{
    public class tbCategorias_Model
    {
        public string teCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
