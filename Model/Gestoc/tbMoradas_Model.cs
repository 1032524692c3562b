/*
 * Holds an int key, an int inEntidade with a string teEntidade_Tipo beside it, and three text
 * fields, none of them checked here.
 */
namespace Model.Gestoc
{
    public class tbMoradas_Model
    {
        public int inCodigo { get; set; }

        public int inEntidade { get; set; }

        public string teEntidade_Tipo { get; set; }

        public string teMorada { get; set; }

        public string teCodigo_Postal { get; set; }

        public string teLocalidade { get; set; }
    }
}
