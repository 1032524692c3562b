/*
 * Data holder for one user, keyed by the Utilizador login string, with group, member and client
 * ids, access secrets, contact and household data, confirmation state and audit fields.
 */
using System;

namespace PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores
{
    public class TbUtilizadores
    {
        public string Utilizador { get; set; }
        public int IdGrupoUtilizador { get; set; }
        /// <summary>
        /// Not a tbUtilizadores column: TbUtilizadoresDal fills it from the joined group's
        /// Designacao, and it stays null when the group is missing.
        /// </summary>
        public string NmGrupoUtilizadorDesignacao { get; set; }
        public int IdMembro { get; set; }
        public string SenhaAcesso { get; set; }
        public string ChaveDesbloqueio { get; set; }
        public string Chave { get; set; }
        /// <summary>
        /// Set only by the insert and by AlteraDataUltimoAcesso; AlteraRegisto leaves it untouched.
        /// </summary>
        public DateTime UltimoAcesso { get; set; }
        public int IdCliente { get; set; }
        public bool Ativo { get; set; }
        public string NifRegisto { get; set; }
        public string Email { get; set; }
        public string Nome { get; set; }
        public string Telemovel { get; set; }
        public string Genero { get; set; }
        public int AgregadoNumeroAdultos { get; set; }
        public int AgregadoNumeroCriancas { get; set; }
        public bool ContaConfirmada { get; set; }
        public string UtilizadorCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataCriacao { get; set; }
        public DateTime DataAlteracao { get; set; }
    }
}
