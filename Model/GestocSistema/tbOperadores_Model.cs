/*
 * Holds two shorts, byNumero and byCodigo, three strings and an int inFuncionario, all settable
 * with no checks.
 */
namespace Model.GestocSistema
{
    public class tbOperadores_Model
    {
        public short byNumero { get; set; }

        public short byCodigo { get; set; }

        public string teNome { get; set; }

        public string teChave { get; set; }

        public string teMail { get; set; }

        public int inFuncionario { get; set; }
    }
}
