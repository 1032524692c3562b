/*
 * Holds a record as plain get/set properties with no validation or defaulting, so unset strings
 * stay null, Ordem stays 0 and both dates stay DateTime.MinValue.
 */
using System;

namespace Logic.GestocOnline.Model.Slides
{
    public class SlidesModel
    {

        #region PROPRIEDADES

        public int Id { get; set; }
        public string Designacao { get; set; }
        
        public int Ordem { get; set; }
        
        public string Caminho { get; set; }        
        
        public bool Ativo { get; set; }
        
        public string UtilizadorCriacao { get; set; }
        
        public string UtilizadorAlteracao { get; set; }
        
        public DateTime DataCriacao { get; set; }
        
        public DateTime DataAlteracao { get; set; }

        #endregion
    }
}
