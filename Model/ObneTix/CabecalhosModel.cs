/*
 * Holds four int Id fields and eight strings with no logic. Every Id defaults to 0 and every
 * string to null, so a zero Id cannot be told apart from one never set.
 */
namespace Model.ObneTix
{
    public class CabecalhosModel
    {
        public int IdCliente { get; set; }

        public int IdArmazem { get; set; }

        public int IdMetodoEnvio { get; set; }

        public int IdOperador { get; set; }

        public string Nome { get; set; }

        public string Morada { get; set; }

        public string Localidade { get; set; }

        public string CodigoPostal { get; set; }

        public string Contribuinte { get; set; }

        public string Requisicao { get; set; }

        public string Observacoes { get; set; }

        public string Matricula { get; set; }
    }
}
