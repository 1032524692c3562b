/*
 * Holds one link between a user group and a page, keyed by IdGrupoUtilizador plus the controller
 * and page strings, with data annotations for validation. Setters normalize input instead of
 * rejecting it: null strings become empty, empty audit user names get a fixed default, and
 * DateTime.MinValue becomes the current local time. This only happens on assignment, so a freshly
 * constructed instance still returns null strings and MinValue dates until each property is set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Logic.GestocOnline.Model.Utilizadores
{
    public class GruposUtilizadoresPaginas_Model
    {
        private string _PaginaController;
        private string _PaginaPagina;
        private string _UtilizadorCriacao;
        private DateTime _DataCriacao;
        private string _UtilizadorAlteracao;
        private DateTime _DataAlteracao;

        [Required()]
        [Display(Name = "Id Grupo Utilizador")]
        public int IdGrupoUtilizador { get; set; }

        [Required()]
        [StringLength(50, MinimumLength = 1)]
        [DataType(DataType.Text)]
        [Display(Name = "Controller")]
        public string PaginaController
        {
            get { return _PaginaController; }
            // Null turns into "", but [Required] and the minimum length of 1 still reject "", so a
            // missing controller shows up as a validation error rather than as a null.
            set { _PaginaController = string.IsNullOrEmpty(value) ? "" : value; }
        }
        
        [Required()]
        [StringLength(250, MinimumLength = 1)]
        [DataType(DataType.Text)]
        [Display(Name = "Pagina")]
        public string PaginaPagina
        {
            get { return _PaginaPagina; }
            set { _PaginaPagina = string.IsNullOrEmpty(value) ? "" : value; }
        }
        public bool Ativo { get; set; }
        public string UtilizadorCriacao
        {
            get { return _UtilizadorCriacao; }
            // A null or empty creating user is replaced by the fixed value "BRIBERIA", so this
            // property never reads as empty.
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
            // DateTime.MinValue, the default of an unset DateTime, is replaced with DateTime.Now
            // read at the moment of assignment; any other value, even one a tick later, is kept as
            // given.
            set { _DataCriacao = (value == DateTime.MinValue) ? DateTime.Now : value; }
        }
        public DateTime DataAlteracao
        {
            get { return _DataAlteracao; }
            set { _DataAlteracao = (value == DateTime.MinValue) ? DateTime.Now : value; }
        }

    }
}
