/*
 * Holds one user account: login, group id, access password and keys, entity type, and the
 * operator, seller, client and warehouse ids it links to. It also carries the last access time,
 * terms and pending flags, e-mail, active flag and audit fields.
 */
using System;

namespace Dal.GestocOnline.Model.Utilizadores
{
    public class tbUtilizadores_Model
    {
        public string Utilizador { get; set; }

        public int IdGrupoUtilizador { get; set; }

        public string SenhaAcesso { get; set; }

        public string ChaveDesbloqueio { get; set; }

        public string ChaveAplicacao { get; set; }

        public int TipoEntidade { get; set; }

        public int IdOperador { get; set; }

        public int IdVendedor { get; set; }

        public int IdCliente { get; set; }

        public int IdUltimoArmazem { get; set; }

        public int IdArmazem { get; set; }

        public DateTime UltimoAcesso { get; set; }

        public bool Termos { get; set; }

        public bool MostraPendentes { get; set; }

        public string Email { get; set; }

        public bool Ativo { get; set; }

        public string UtilizadorCriacao { get; set; }

        public string UtilizadorAlteracao { get; set; }

        public DateTime DataCriacao { get; set; }

        public DateTime DataAlteracao { get; set; }

        /// <summary>
        /// The group's designation, carried alongside IdGrupoUtilizador.
        /// </summary>
        public string nmGrupoUtilizadorDesignacao { get; set; }

        /// <summary>
        /// Carried apart from SenhaAcesso, the stored password field.
        /// </summary>
        public string nmSenhaDesencriptada { get; set; }
    }
}
