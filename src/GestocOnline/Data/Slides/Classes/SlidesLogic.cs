/*
 * Handles slide records for the logic layer. It forwards listing, lookup by id, insert, update and
 * delete to a tbSlides_Dal, using SlidesTranslate to convert SlidesModel objects to data-layer
 * objects on the way in and back on the way out. The connection string is either passed by the
 * caller or read from the Global_ConnectionGestocOnline setting.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Data.Configuracoes.Classes;
using Dal.GestocOnline.Data.Slides.Classes;
using Dal.GestocOnline.Data.Slides.Interfaces;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.Data.Slides.Interfaces;
using Logic.GestocOnline.Model.Slides;
using Logic.GestocOnline.Translate.Slides;

namespace Logic.GestocOnline.Data.Slides.Classes
{
    public class SlidesLogic : ISlidesLogic
    {
        private readonly ItbSlides_Dal _tbSlidesDal;
        private string _connectionString = "";
        public SlidesLogic()
        {
            // Both fields get the same setting value, each read through its own new
            // Configuracoes_Logic instance.
            _tbSlidesDal = new tbSlides_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor);
            _connectionString = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor;
        }
        public SlidesLogic(string connectionStrings)
        {
            // The caller's string is used as given, with no lookup in the settings file.
            _connectionString = connectionStrings;
            _tbSlidesDal = new tbSlides_Dal(_connectionString);
        }
        public List<SlidesModel> DevolveRegistos(int id, string nome)
        {
            // Filtering by id and nome is left entirely to the data layer; this method only
            // translates the rows it gets back.
            return SlidesTranslate.ToLogicObject(_tbSlidesDal.DevolveRegistos(id, nome));
        }

        public SlidesModel DevolveRegistoPorId(int id)
        {
            return SlidesTranslate.ToLogicObject(_tbSlidesDal.DevolveRegistosPorId(id));
        }

        /// <summary>
        /// The success flag, message and new id all come straight from the data layer, which gets
        /// the model after it has been translated.
        /// </summary>
        public bool NovoRegisto(SlidesModel documento, out string saiMensagem, out int saiId)
        {
            return _tbSlidesDal.NovoRegisto(SlidesTranslate.ToDalObject(documento), out saiMensagem, out saiId);
        }

        public bool AlterarRegisto(SlidesModel documento, out string saiMensagem)
        {
            return _tbSlidesDal.AlteraRegisto(SlidesTranslate.ToDalObject(documento), out saiMensagem);
        }

        /// <summary>
        /// Deletes by id alone, so no translation step is needed.
        /// </summary>
        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            return _tbSlidesDal.ApagaRegisto(id, out saiMensagem);
        }
    }
}
