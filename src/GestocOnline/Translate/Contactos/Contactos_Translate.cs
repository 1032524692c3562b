/*
 * Converts contact records between the Dal and Logic Contactos_Model types with extension methods.
 * The single-item methods copy 22 same-named properties in each direction into a new object, and
 * the list methods map every element through them with LINQ Select and ToList, keeping order and
 * count.
 */
using System.Collections.Generic;
using System.Linq;
using Logic.GestocOnline.Model.Contactos;

namespace Logic.GestocOnline.Translate.Contactos
{
    public static class Contactos_Translate
    {
        #region TranslateObjetos

        /// <summary>
        /// The unqualified Contactos_Model resolves to the Logic type through the using directive.
        /// A property added to either model but not listed here is left at its default after
        /// conversion.
        /// </summary>
        public static Contactos_Model ToLogicObject(this Dal.GestocOnline.Model.Contactos.Contactos_Model contactoBd)
        {
            Contactos_Model contacto = new Contactos_Model()
            {
                Id = contactoBd.Id,
                Actividade = contactoBd.Actividade,
                Categoria = contactoBd.Categoria,
                Codigo_Postal = contactoBd.Codigo_Postal,
                Contacto = contactoBd.Contacto,
                Contacto_Preferencial = contactoBd.Contacto_Preferencial,
                Email = contactoBd.Email,
                Fax = contactoBd.Fax,
                Gestor = contactoBd.Gestor,
                Localidade = contactoBd.Localidade,
                Morada = contactoBd.Morada,
                Nib = contactoBd.Nib,
                Nome = contactoBd.Nome,
                Segundo_Nome = contactoBd.Segundo_Nome,
                Site = contactoBd.Site,
                Sms = contactoBd.Sms,
                SubZona = contactoBd.SubZona,
                Telefone = contactoBd.Telefone,
                Zona = contactoBd.Zona,
                Contribuinte = contactoBd.Contribuinte,
                Vendedor = contactoBd.Vendedor,
                Observacoes = contactoBd.Observacoes
            };

            return contacto;

        }

        /// <summary>
        /// Lists the same 22 properties as ToLogicObject, so the Dal and Logic models round-trip
        /// without loss for these fields.
        /// </summary>
        public static Dal.GestocOnline.Model.Contactos.Contactos_Model ToDalObject(this Contactos_Model contactoModel)
        {
            Dal.GestocOnline.Model.Contactos.Contactos_Model contacto = new Dal.GestocOnline.Model.Contactos.Contactos_Model()
            {
                Id = contactoModel.Id,
                Actividade = contactoModel.Actividade,
                Categoria = contactoModel.Categoria,
                Codigo_Postal = contactoModel.Codigo_Postal,
                Contacto = contactoModel.Contacto,
                Contacto_Preferencial = contactoModel.Contacto_Preferencial,
                Email = contactoModel.Email,
                Fax = contactoModel.Fax,
                Gestor = contactoModel.Gestor,
                Localidade = contactoModel.Localidade,
                Morada = contactoModel.Morada,
                Nib = contactoModel.Nib,
                Nome = contactoModel.Nome,
                Segundo_Nome = contactoModel.Segundo_Nome,
                Site = contactoModel.Site,
                Sms = contactoModel.Sms,
                SubZona = contactoModel.SubZona,
                Telefone = contactoModel.Telefone,
                Zona = contactoModel.Zona,
                Contribuinte = contactoModel.Contribuinte,
                Vendedor = contactoModel.Vendedor,
                Observacoes = contactoModel.Observacoes
            };

            return contacto;

        }

        /// <summary>
        /// Select is lazy, but ToList runs it at once, so every element is converted before
        /// returning; a null list throws ArgumentNullException from Select, and a null element
        /// throws when its properties are read.
        /// </summary>
        public static List<Contactos_Model> ToLogicObject(this List<Dal.GestocOnline.Model.Contactos.Contactos_Model> contactoBd)
        {
            return contactoBd.Select(x => x.ToLogicObject()).ToList();
        }

        /// <summary>
        /// The lambda parameter has the Logic type, so x.ToDalObject() binds to the single-item
        /// method above, and the result is a new list of new Dal objects.
        /// </summary>
        public static List<Dal.GestocOnline.Model.Contactos.Contactos_Model> ToDalObject(this List<Contactos_Model> contactoModel)
        {
            return contactoModel.Select(x => x.ToDalObject()).ToList();
        }

        #endregion
    }
}
