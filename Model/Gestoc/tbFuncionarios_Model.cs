/*
 * Holds a short key byCodigo, an int inGrupo, three strings, a short byFilial and two bool flags.
 * All are settable, and none is checked.
 */
namespace Model.Gestoc
{
    public class tbFuncionarios_Model
    {
        public short byCodigo { get; set; }
        public int inGrupo { get; set; }

        public string teNome { get; set; }

        public string teMail { get; set; }

        public string teTelefone { get; set; }

        public short byFilial { get; set; }

        public bool loInactivo { get; set; }

        public bool loVendedor { get; set; }
    }
}
