/*
 * Holds an int byCodigo, a string and a short byFilial, none of them checked.
 */
namespace Model.GestocSistema
{
    public class tbArmazens_Model
    {
        public int byCodigo { get; set; }

        public string teDescricao { get; set; }

        public short byFilial { get; set; }
    }
}
