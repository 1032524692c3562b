/*
 * Holds an int key, a string teCodigo, a description, two int references and a bool loOcupada that
 * defaults to false.
 */
namespace Model.Gestoc
{
    public class tbMesas_Model
    {
        public int inCodigo { get; set; }

        public string teCodigo { get; set; }

        public string teDescricao { get; set; }

        public int inFilial { get; set; }

        public int inZona { get; set; }

        public bool loOcupada { get; set; }
    }
}
