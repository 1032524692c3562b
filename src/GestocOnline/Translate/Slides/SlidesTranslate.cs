using System.Collections.Generic;
using System.Linq;
using Dal.GestocOnline.Model.Slides;

namespace Logic.GestocOnline.Translate.Slides
{
    /// <summary>
    /// Maps slides between the DAL and logic models; the contacto names describe slides, not
    /// contacts.
    /// </summary>
    public static class SlidesTranslate
    {
        /// <summary>
        /// Caminho and Ordem are copied unchanged, so any ordering of slides is left to the caller.
        /// </summary>
        public static Logic.GestocOnline.Model.Slides.SlidesModel ToLogicObject(this tbSlides_Model contactoBd)
        {
            var contactoModel = new Logic.GestocOnline.Model.Slides.SlidesModel()
            {
                Id = contactoBd.Id,
                Ativo = contactoBd.Ativo,
                Caminho = contactoBd.Caminho,
                DataAlteracao = contactoBd.DataAlteracao,
                DataCriacao = contactoBd.DataCriacao,
                Designacao = contactoBd.Designacao,
                Ordem = contactoBd.Ordem,
                UtilizadorAlteracao = contactoBd.UtilizadorAlteracao,
                UtilizadorCriacao = contactoBd.UtilizadorCriacao

            };
                
            return contactoModel;
        }

        /// <summary>
        /// Mirror of ToLogicObject, Id included, so that a round trip keeps the same row.
        /// </summary>
        public static tbSlides_Model ToDalObject(this
            Logic.GestocOnline.Model.Slides.SlidesModel contactoModel)
        {
            var contactoBd = new tbSlides_Model
            {
                Id = contactoModel.Id,
                Ativo = contactoModel.Ativo,
                Caminho = contactoModel.Caminho,
                DataAlteracao = contactoModel.DataAlteracao,
                DataCriacao = contactoModel.DataCriacao,
                Designacao = contactoModel.Designacao,
                Ordem = contactoModel.Ordem,
                UtilizadorAlteracao = contactoModel.UtilizadorAlteracao,
                UtilizadorCriacao = contactoModel.UtilizadorCriacao
            };

            return contactoBd;
        }
        
        /// <summary>
        /// Keeps the input order, not the Ordem values; a null list throws an
        /// ArgumentNullException.
        /// </summary>
        public static List<Logic.GestocOnline.Model.Slides.SlidesModel> 
            ToLogicObject(this List<tbSlides_Model> contactoBd)
        {
            return contactoBd.Select(x => x.ToLogicObject()).ToList();
        }

        public static List<tbSlides_Model> ToDalObject(this List<Logic.GestocOnline.Model.Slides.SlidesModel> contactoModel)
        {
            return contactoModel.Select(x => x.ToDalObject()).ToList();
        }
    }
}
