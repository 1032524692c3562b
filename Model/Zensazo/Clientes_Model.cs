/*
 * Holds a customer's code, name, tax number and address, locality and postal code ints, contact
 * strings and a teEntidadeId string. It includes every property of ClientesDados.
 */
namespace Model.Zensazo
{
    public class Clientes_Model
    {
        public int inCodigo { get; set; }

        public string teNome { get; set; }

        public string teContribuinte { get; set; }

        public string teMorada { get; set; }

        public int inLocalidade { get; set; }

        public int inCodigo_Postal { get; set; }

        public string teTelefone { get; set; }

        public string teContacto { get; set; }

        public string teSMS { get; set; }

        public string teMail { get; set; }

        public string teEntidadeId { get; set; }
    }
}
