/*
 * A portal user: login name, active flag, access password text, branch, an unlock key with its
 * configuration, and creation and change stamps. IdCliente and IdGrupoUtilizador sit beside the
 * Cliente and GrupoUtilizador texts that match them.
 */
namespace Model.Devolucoes
{
    public class tbWeb_DUtilizadores_Model
    {
        public int Id { get; set; }

        public int IdCliente { get; set; }

        public int IdGrupoUtilizador { get; set; }

        public string Utilizador { get; set; }

        public string Cliente { get; set; }

        public string GrupoUtilizador { get; set; }

        public bool Ativo { get; set; }

        public System.DateTime DataCriacao { get; set; }

        public string UtilizadorCriacao { get; set; }

        public string SenhaAcesso { get; set; }

        public System.DateTime DataAlteracao { get; set; }

        public string UtilizadorAlteracao { get; set; }

        public int Filial { get; set; }

        public string ChaveDesbloqueio { get; set; }

        public string ConfiguracaoChave { get; set; }
    }
}
