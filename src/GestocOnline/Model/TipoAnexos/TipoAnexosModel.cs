/*
 * Plain record of Id, Designacao, Ativo and audit fields as auto-properties with no validation or
 * defaults, so unset dates read DateTime.MinValue and unset strings read null.
 */
using System;

namespace Logic.GestocOnline.Model.TipoAnexos
{
    public class TipoAnexosModel
    {

        #region PROPRIEDADES
        public int Id { get; set; }
        public string Designacao { get; set; }
        public bool Ativo { get; set; }
        public string UtilizadorCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataCriacao { get; set; }
        public DateTime DataAlteracao { get; set; }
        #endregion
    }
}
