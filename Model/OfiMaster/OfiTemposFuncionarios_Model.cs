/*
 * Holds an int, a string and two ints, inMinutosManha and inMinutosTarde, which are never summed
 * here.
 */
namespace Model.OfiMaster
{
    public class OfiTemposFuncionarios_Model
    {
        public int byCodigoFuncionario { get; set; }

        public string teNome { get; set; }

        public int inMinutosManha { get; set; }

        public int inMinutosTarde { get; set; }
    }
}
