/*
 * Converts prospect contact records between the data-access model and the logic model, copying the
 * same three properties in each direction so that a round trip keeps their values.
 */
using System.Collections.Generic;
using System.Linq;

namespace Logic.ZensazoOnline.Translate.Contactos
{
    using Model = Logic.GestocOnline.Model;
    public static class Contactos_Prospecao_Translate
    {
        /// <summary>
        /// Builds a new logic object from the data-access row; because extension methods accept a
        /// null receiver, a null argument gets past the call and throws NullReferenceException at
        /// the first property read.
        /// </summary>
        public static Model.Contactos.Contactos_Prospecao_Model ToLogicObject(this Dal.ZensazoOnline.Model.Contactos.Contactos_Prospecao_Model contactoProspecaoBd)
        {
            var contacto = new Model.Contactos.Contactos_Prospecao_Model
            {
                Condicao = contactoProspecaoBd.Condicao,
                Estado = contactoProspecaoBd.Estado,
                Observacoes = contactoProspecaoBd.Observacoes
            };

            return contacto;
        }

        public static Dal.ZensazoOnline.Model.Contactos.Contactos_Prospecao_Model ToDalObject(this Model.Contactos.Contactos_Prospecao_Model contactoProspecaoModel)
        {
            var contacto = new Dal.ZensazoOnline.Model.Contactos.Contactos_Prospecao_Model
            {
                Condicao = contactoProspecaoModel.Condicao,
                Estado = contactoProspecaoModel.Estado,
                Observacoes = contactoProspecaoModel.Observacoes
            };

            return contacto;
        }

        /// <summary>
        /// Projects each element through the single-item overload, keeping order and count, so an
        /// empty input gives a new empty list.
        /// </summary>
        public static List<Model.Contactos.Contactos_Prospecao_Model> ToLogicObject(this List<Dal.ZensazoOnline.Model.Contactos.Contactos_Prospecao_Model> listacontactoProspecaoBd)
        {
            return listacontactoProspecaoBd.Select(x => x.ToLogicObject()).ToList();
        }
    }
}
