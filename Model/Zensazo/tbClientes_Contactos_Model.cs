/*
 * Holds the ints inCodigo and inCliente plus the strings teNome, teTelefone and teEmail, which
 * default to null.
 */
namespace Model.Zensazo
{
    public class tbClientes_Contactos_Model
    {
        public int inCodigo { get; set; }

        public int inCliente { get; set; }

        public string teNome { get; set; }

        public string teTelefone { get; set; }

        public string teEmail { get; set; }
    }
}
