/*
 * Pairs two strings, teNome and teMail, with no format check on teMail.
 */
namespace Model.GestocSistema
{
    public class DadosEmailOperadorModel
    {
        public string teNome { get; set; }

        public string teMail { get; set; }
    }
}
