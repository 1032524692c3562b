/*
 * Holds an int, a string, an int inMinutos and a bool loEmCurso that defaults to false.
 */
namespace Model.OfiMaster
{
    public class OfiTemposProgresso_Model
    {
        public int inFuncionario { get; set; }

        public string teNome { get; set; }

        public int inMinutos { get; set; }

        public bool loEmCurso { get; set; }
    }
}
