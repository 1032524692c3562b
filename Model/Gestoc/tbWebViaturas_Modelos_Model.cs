/*
 * Holds an int key, an int inMarca and a string teDescricao.
 */
namespace Model.Gestoc
{
    public class tbWebViaturas_Modelos_Model
    {
        public int inCodigo { get; set; }

        public int inMarca { get; set; }

        public string teDescricao { get; set; }
    }
}
