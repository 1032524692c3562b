/*
 * Describes a user group with an Id, an optional CodigoSoftware, a required Designacao, an active
 * flag, a TipoEntidade number and audit fields. Setters normalize on assignment: null strings
 * become empty, empty audit users get a fixed default, and MinValue dates become the current time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Logic.GestocOnline.Model.Utilizadores
{
    public class GruposUtilizadores_Model
    {
        private string _CodigoSoftware;
        private string _Designacao;
        private string _UtilizadorCriacao;
        private DateTime _DataCriacao;
        private string _UtilizadorAlteracao;
        private DateTime _DataAlteracao;

        public int Id { get; set; }
                       
        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "Codigo Software")]
        public string CodigoSoftware
        {
            get { return _CodigoSoftware; }
            // CodigoSoftware allows a minimum length of 0 and has no [Required], so the ""
            // produced from null passes validation, unlike Designacao.
            set { _CodigoSoftware = string.IsNullOrEmpty(value) ? "" : value; }
        }
        
        [Required()]
        [StringLength(250, MinimumLength = 1)]
        [DataType(DataType.Text)]
        [Display(Name = "Designacao")]
        public string Designacao
        {
            get { return _Designacao; }
            set { _Designacao = string.IsNullOrEmpty(value) ? "" : value; }
        }
        public bool Ativo { get; set; }
        public int TipoEntidade { get; set; }
        public string UtilizadorCriacao
        {
            get { return _UtilizadorCriacao; }
            // Empty values fall back to the fixed value "BRIBERIA".
            set { _UtilizadorCriacao = string.IsNullOrEmpty(value) ? "BRIBERIA" : value; }
        }
        public string UtilizadorAlteracao
        {
            get { return _UtilizadorAlteracao; }
            set { _UtilizadorAlteracao = string.IsNullOrEmpty(value) ? "BRIBERIA" : value; }
        }
        public DateTime DataCriacao
        {
            get { return _DataCriacao; }
            set { _DataCriacao = (value == DateTime.MinValue) ? DateTime.Now : value; }
        }
        public DateTime DataAlteracao
        {
            get { return _DataAlteracao; }
            // As with DataCriacao, an unset date assigned back in is stamped with DateTime.Now, so
            // copying an unpopulated instance through these setters gives it the time of the copy.
            set { _DataAlteracao = (value == DateTime.MinValue) ? DateTime.Now : value; }
        }
    }
}
