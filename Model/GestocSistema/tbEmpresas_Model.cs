/*
 * Holds a short key, eight strings, a short byArmazem and a bool that defaults to false. The short
 * byArmazem converts implicitly to the int byCodigo of tbArmazens_Model, but the reverse needs a
 * cast.
 */
namespace Model.GestocSistema
{
    public class tbEmpresas_Model
    {
        public short byCodigo { get; set; }

        public string teDesignacao_Primeira { get; set; }

        public string tePrefixo { get; set; }

        public string teContribuinte { get; set; }

        public string teMorada { get; set; }

        public string teLocalidade { get; set; }

        public string teCodigo_Postal { get; set; }

        public string teTelefone { get; set; }

        public short byArmazem { get; set; }

        public string teLigacao_Externa { get; set; }

        public bool loDocumento_Controla_Credito { get; set; }
    }
}
