/*
 * Records one access entry for a user: group, user, external and internal IP, computer name,
 * result and access time, plus TotalLinhas. Every string setter replaces null or empty input, so
 * after assignment no string reads as null; Id differs in that it receives a fresh GUID rather
 * than "".
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Logic.GestocOnline.Model.Utilizadores
{
    public class UtilizadoresHistoricoAcesso_Model
    {
        private string _Id;
        private string _GrupoUtilizador;
        private string _Utilizador;
        private string _IpExterno;
        private string _IpInterno;
        /// <summary>
        /// These two fields start as "", so they read as empty even if never assigned, while the
        /// other string fields read as null until their setter runs.
        /// </summary>
        private string _NomeComputador = "";
        private string _Resultado = "";

        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "Id")]
        public string Id
        {
            get { return _Id; }
            // Each null or empty assignment generates a new GUID, so assigning "" twice gives two
            // different Ids; the default Guid.ToString() format is 36 characters, inside the
            // 50-character limit.
            set { _Id = string.IsNullOrEmpty(value) ? Guid.NewGuid().ToString() : value; }
        }


        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "Grupo Utilizador")]
        public string GrupoUtilizador
        {
            get { return _GrupoUtilizador; }
            set { _GrupoUtilizador = string.IsNullOrEmpty(value) ? "" : value; }
        }

        [Required()]
        [StringLength(50, MinimumLength = 1)]
        [DataType(DataType.Text)]
        [Display(Name = "Utilizador")]
        public string Utilizador
        {
            get { return _Utilizador; }
            set { _Utilizador = string.IsNullOrEmpty(value) ? "" : value; }
        }

        [Required()]
        [StringLength(50, MinimumLength = 1)]
        [DataType(DataType.Text)]
        [Display(Name = "IpExterno")]
        public string IpExterno
        {
            get { return _IpExterno; }
            set { _IpExterno = string.IsNullOrEmpty(value) ? "" : value; }
        }

        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "IpInterno")]
        public string IpInterno
        {
            get { return _IpInterno; }
            set { _IpInterno = string.IsNullOrEmpty(value) ? "" : value; }
        }
        
        /// <summary>
        /// DataAcesso has no MinValue substitution, unlike the audit dates in the group models, so
        /// an unset value stays DateTime.MinValue.
        /// </summary>
        public DateTime DataAcesso { get; set; }

        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "IpInterno")]
        public string NomeComputador
        {
            get { return _NomeComputador; }
            set { _NomeComputador = string.IsNullOrEmpty(value) ? "" : value; }
        }

        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "Resultado")]
        public string Resultado
        {
            get { return _Resultado; }
            set { _Resultado = string.IsNullOrEmpty(value) ? "" : value; }
        }

        public int TotalLinhas { get; set; }

    }
}
