/*
 * A field name paired with an error message, both set by the constructor.
 */
namespace Model
{
    public class Erros_Model
    {
        public Erros_Model(string campo, string mensagem)
        {
            Campo = campo;
            Mensagem = mensagem;
        }

        public string Campo { get; set; }

        public string Mensagem { get; set; }
    }
}
