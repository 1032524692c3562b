/*
 * Copies slide records between the data-layer type tbSlides_Model and the logic-layer SlidesModel,
 * in both directions, singly or as lists. The list methods pass each element to the single-object
 * methods, so which properties are carried is decided only in those two methods.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.GestocOnline.Model.Slides;

namespace Logic.GestocOnline.Translate.Slides
{
    /// <summary>
    /// Maps slides between the DAL and logic models.
    /// </summary>
    public static class SlidesTranslate
    {
        /// <summary>
        /// Assigns all nine properties, including Ordem and Caminho. ToDalObject assigns the same
        /// nine back, so a round trip returns the same values.
        /// </summary>
        public static Logic.GestocOnline.Model.Slides.SlidesModel ToLogicObject(this tbSlides_Model slideBd)
        {
            var slideModel = new Logic.GestocOnline.Model.Slides.SlidesModel()
            {
                Id = slideBd.Id,
                Ativo = slideBd.Ativo,
                Caminho = slideBd.Caminho,
                DataAlteracao = slideBd.DataAlteracao,
                DataCriacao = slideBd.DataCriacao,
                Designacao = slideBd.Designacao,
                Ordem = slideBd.Ordem,
                UtilizadorAlteracao = slideBd.UtilizadorAlteracao,
                UtilizadorCriacao = slideBd.UtilizadorCriacao

            };
                
            return slideModel;
        }

        public static tbSlides_Model ToDalObject(this
            Logic.GestocOnline.Model.Slides.SlidesModel slideModel)
        {
            var slideBd = new tbSlides_Model
            {
                Id = slideModel.Id,
                Ativo = slideModel.Ativo,
                Caminho = slideModel.Caminho,
                DataAlteracao = slideModel.DataAlteracao,
                DataCriacao = slideModel.DataCriacao,
                Designacao = slideModel.Designacao,
                Ordem = slideModel.Ordem,
                UtilizadorAlteracao = slideModel.UtilizadorAlteracao,
                UtilizadorCriacao = slideModel.UtilizadorCriacao
            };

            return slideBd;
        }
        
        /// <summary>
        /// Projects each element through the single-object overload and builds the result with
        /// ToList, so the returned list is new and keeps the source order. A null list makes Select
        /// throw ArgumentNullException.
        /// </summary>
        public static List<Logic.GestocOnline.Model.Slides.SlidesModel> 
            ToLogicObject(this List<tbSlides_Model> listaSlideBd)
        {
            return listaSlideBd.Select(x => x.ToLogicObject()).ToList();
        }

        /// <summary>
        /// Does the same projection in the other direction. A null element throws
        /// NullReferenceException inside ToDalObject.
        /// </summary>
        public static List<tbSlides_Model> ToDalObject(this List<Logic.GestocOnline.Model.Slides.SlidesModel> listaSlideModel)
        {
            return listaSlideModel.Select(x => x.ToDalObject()).ToList();
        }
    }
}
