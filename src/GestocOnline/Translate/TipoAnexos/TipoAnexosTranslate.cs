/*
 * Copies attachment-type records between tbTipoAnexo_Model and the logic TipoAnexosModel, in both
 * directions and for single objects or lists. Each list method projects its elements through the
 * matching single-object method. The two directions stay in step only while both single-object
 * methods copy the same properties.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.GestocOnline.Model.TipoAnexos;

namespace Logic.GestocOnline.Translate.TipoAnexos
{
    /// <summary>
    /// Maps attachment types between the DAL and logic models.
    /// </summary>
    public static class TipoAnexosTranslate
    {
        /// <summary>
        /// Copies seven properties: the id, the active flag, the designation, and the created and
        /// altered date and user pairs.
        /// </summary>
        public static Logic.GestocOnline.Model.TipoAnexos.TipoAnexosModel ToLogicObject(this tbTipoAnexo_Model tipoAnexoBd)
        {
            var tipoAnexoModel = new Logic.GestocOnline.Model.TipoAnexos.TipoAnexosModel()
            {
                Id = tipoAnexoBd.Id,
                Ativo = tipoAnexoBd.Ativo,
                    DataAlteracao = tipoAnexoBd.DataAlteracao,
                    DataCriacao = tipoAnexoBd.DataCriacao,
                    Designacao = tipoAnexoBd.Designacao,
                    UtilizadorAlteracao = tipoAnexoBd.UtilizadorAlteracao,
                    UtilizadorCriacao = tipoAnexoBd.UtilizadorCriacao

            };
                
            return tipoAnexoModel;
        }

        /// <summary>
        /// Mirrors ToLogicObject over the same seven properties, so a round trip keeps their
        /// values.
        /// </summary>
        public static tbTipoAnexo_Model ToDalObject(this
            Logic.GestocOnline.Model.TipoAnexos.TipoAnexosModel tipoAnexoModel)
        {
            var tipoAnexoBd = new tbTipoAnexo_Model
            {
                Id = tipoAnexoModel.Id,
                    Ativo = tipoAnexoModel.Ativo,
                    DataAlteracao = tipoAnexoModel.DataAlteracao,
                    DataCriacao = tipoAnexoModel.DataCriacao,
                    Designacao = tipoAnexoModel.Designacao,
                    UtilizadorAlteracao = tipoAnexoModel.UtilizadorAlteracao,
                    UtilizadorCriacao = tipoAnexoModel.UtilizadorCriacao
            };

            return tipoAnexoBd;
        }
        
        /// <summary>
        /// Returns a new list in source order. An empty input gives an empty list, and a null input
        /// throws ArgumentNullException from Select.
        /// </summary>
        public static List<Logic.GestocOnline.Model.TipoAnexos.TipoAnexosModel> 
            ToLogicObject(this List<tbTipoAnexo_Model> listaTipoAnexoBd)
        {
            return listaTipoAnexoBd.Select(x => x.ToLogicObject()).ToList();
        }

        public static List<tbTipoAnexo_Model> ToDalObject(this List<Logic.GestocOnline.Model.TipoAnexos.TipoAnexosModel> listaTipoAnexoModel)
        {
            return listaTipoAnexoModel.Select(x => x.ToDalObject()).ToList();
        }
    }
}
