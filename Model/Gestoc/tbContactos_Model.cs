/*
 * A contact's code, name, phone and email, with an optional client code.
 */
namespace Model.Gestoc
{
    public class tbContactos_Model
    {
        public int inCodigo { get; set; }

        public string teNome { get; set; }

        public int? inCliente { get; set; }

        public string teTelefone { get; set; }

        public string teEmail { get; set; }
    }
}
