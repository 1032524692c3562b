namespace Model.Zensazo
{
    /// <summary>
    /// Plain record of one integer, IdCliente, and seven strings such as Utilizador, Email and
    /// SenhaAcesso; it does no checking or conversion.
    /// </summary>
    public class tbWeb_Utilizadores_Model
    {
        public string Utilizador { get; set; }

        public int IdCliente { get; set; }

        public string NifRegisto { get; set; }

        public string Email { get; set; }

        public string Nome { get; set; }

        public string SenhaAcesso { get; set; }

        public string ChaveDesbloqueio { get; set; }

        public string Chave { get; set; }
    }
}
