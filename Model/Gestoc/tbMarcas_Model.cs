/*
 * Holds an int key, a string, a bool flag and a second int; the flag and the int are set
 * independently.
 */
namespace Model.Gestoc
{
    public class tbMarcas_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }

        public bool loTecdoc { get; set; }

        public int inTecdoc { get; set; }
    }
}
