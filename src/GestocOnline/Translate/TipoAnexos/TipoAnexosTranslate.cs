using System.Collections.Generic;
using System.Linq;
using Dal.GestocOnline.Model.TipoAnexos;

namespace Logic.GestocOnline.Translate.TipoAnexos
{
    /// <summary>
    /// Maps attachment types between the DAL and logic models; the contacto names describe
    /// attachment types, not contacts.
    /// </summary>
    public static class TipoAnexosTranslate
    {
        /// <summary>
        /// Copies seven fields; a property added to either model has to be added here and in
        /// ToDalObject.
        /// </summary>
        public static Logic.GestocOnline.Model.TipoAnexos.TipoAnexosModel ToLogicObject(this tbTipoAnexo_Model contactoBd)
        {
            var contactoModel = new Logic.GestocOnline.Model.TipoAnexos.TipoAnexosModel()
            {
                Id = contactoBd.Id,
                Ativo = contactoBd.Ativo,
                    DataAlteracao = contactoBd.DataAlteracao,
                    DataCriacao = contactoBd.DataCriacao,
                    Designacao = contactoBd.Designacao,
                    UtilizadorAlteracao = contactoBd.UtilizadorAlteracao,
                    UtilizadorCriacao = contactoBd.UtilizadorCriacao

            };
                
            return contactoModel;
        }

        /// <summary>
        /// Mirror of ToLogicObject, Id included, so that a round trip keeps the same row.
        /// </summary>
        public static tbTipoAnexo_Model ToDalObject(this
            Logic.GestocOnline.Model.TipoAnexos.TipoAnexosModel contactoModel)
        {
            var contactoBd = new tbTipoAnexo_Model
            {
                Id = contactoModel.Id,
                    Ativo = contactoModel.Ativo,
                    DataAlteracao = contactoModel.DataAlteracao,
                    DataCriacao = contactoModel.DataCriacao,
                    Designacao = contactoModel.Designacao,
                    UtilizadorAlteracao = contactoModel.UtilizadorAlteracao,
                    UtilizadorCriacao = contactoModel.UtilizadorCriacao
            };

            return contactoBd;
        }
        
        /// <summary>
        /// The LINQ Select keeps the input order; a null list throws an ArgumentNullException.
        /// </summary>
        public static List<Logic.GestocOnline.Model.TipoAnexos.TipoAnexosModel> 
            ToLogicObject(this List<tbTipoAnexo_Model> contactoBd)
        {
            return contactoBd.Select(x => x.ToLogicObject()).ToList();
        }

        public static List<tbTipoAnexo_Model> ToDalObject(this List<Logic.GestocOnline.Model.TipoAnexos.TipoAnexosModel> contactoModel)
        {
            return contactoModel.Select(x => x.ToDalObject()).ToList();
        }
    }
}
