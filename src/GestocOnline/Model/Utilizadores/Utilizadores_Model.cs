/*
 * Carries a user account with its group, credentials, linked entity ids, warehouse ids, flags,
 * audit fields and several display names. All members are auto-properties with no defaulting, so
 * checks come only from the data annotation attributes when a validator runs them; the members
 * after the attribute block are not validated at all.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Logic.GestocOnline.Model.Utilizadores
{
    public class Utilizadores_Model
    {

        #region PROPRIEDADES

        /// <summary>
        /// An unset int is 0, which falls outside Range(1, Int32.MaxValue), so a user with no group
        /// fails validation while a value of 1 passes.
        /// </summary>
        [Required()]
        [Range(1, Int32.MaxValue, ErrorMessage = "Id Grupo Utilizador com valor inválido")]
        [Display(Name = "Id Grupo Utilizador")]
        public int IdGrupoUtilizador { get; set; }

        /// <summary>
        /// [Required] rejects null, empty and whitespace-only strings by default, so MinimumLength
        /// = 0 does not let "" through; anything over 50 characters fails StringLength.
        /// </summary>
        [Required()]
        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "Utilizador")]
        public string Utilizador { get; set; }

        [Required()]
        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "Senha Acesso")]
        public string SenhaAcesso { get; set; }

        [Required()]
        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "Chave Desbloqueio")]
        public string ChaveDesbloqueio { get; set; }

        [Required()]
        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "Chave Aplicação")]
        public string ChaveAplicacao { get; set; }

        /// <summary>
        /// These ranges start at 0, so the default 0 is valid and only negative values fail.
        /// </summary>
        [Range(0, Int32.MaxValue, ErrorMessage = "Tipo entidade com valor inválido")]
        [Display(Name = "Tipo Entidade")]
        public int TipoEntidade { get; set; }

        [Range(0, Int32.MaxValue, ErrorMessage = "Id operador com valor inválido")]
        [Display(Name = "Id Operador")]
        public int IdOperador { get; set; }

        [Range(0, Int32.MaxValue, ErrorMessage = "Id vendedor com valor inválido")]
        [Display(Name = "Id Vendedor")]
        public int IdVendedor { get; set; }

        [Range(0, Int32.MaxValue, ErrorMessage = "Id cliente com valor inválido")]
        [Display(Name = "Id Cliente")]
        public int IdCliente { get; set; }

        [Range(0, Int32.MaxValue, ErrorMessage = "Id ultimo armazem com valor inválido")]
        [Display(Name = "Id ultimo armazem")]
        public int IdUltimoArmazem { get; set; }

        [Range(0, Int32.MaxValue, ErrorMessage = "Id ultimo armazem com valor inválido")]
        [Display(Name = "Id ultimo armazem")]
        public int IdArmazem { get; set; }

        /// <summary>
        /// No attributes apply from here on, so dates stay DateTime.MinValue and strings stay null
        /// unless assigned.
        /// </summary>
        public DateTime UltimoAcesso { get; set; }
        public bool Ativo { get; set; }
        public bool Termos { get; set; }
        public bool MostraPendentes { get; set; }
        public string UtilizadorCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataCriacao { get; set; }
        public DateTime DataAlteracao { get; set; }

        public string GrupoUtilizadorDesignacao { get; set; }
        public string SenhaDesencriptada { get; set; }

        public string NomeCliente { get; set; }

        public string NomeVendedor { get; set; }
        public string NomeGestor { get; set; }

        public string Email { get; set; }

        #endregion

    }
}
