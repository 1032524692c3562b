/*
 * Holds six customer fields, each with the same name and type as in Clientes_Model, so copying
 * between the two by name fills all six.
 */
namespace Model.Zensazo
{
    public class ClientesDados
    {
        public int inCodigo { get; set; }

        public string teNome { get; set; }

        public string teContribuinte { get; set; }

        public string teMorada { get; set; }

        public string teTelefone { get; set; }

        public string teMail { get; set; }
    }
}
