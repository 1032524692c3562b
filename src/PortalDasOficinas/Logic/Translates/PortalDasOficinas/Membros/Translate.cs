/*
 * Converts member records between TbMembros and MembrosModel as extension methods. Nine fields are
 * copied by name in both directions with no transformation, among them the colour settings, logo,
 * name and ConnectionString. The list overloads run the single-record conversion over each element
 * in order.
 */
using System.Collections.Generic;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Membros;
using PortalDasOficinas.Logic.Model.PortalDasOficinas.Membros;


namespace PortalDasOficinas.Logic.Translates.PortalDasOficinas.Membros
{
    /// <summary>
    /// função de extensão para Translate
    /// </summary>
    public static class Translate
    {
        /// <summary>
        /// converte TbMembros para MembrosModel
        /// </summary>
        /// <param name="input">TbMembros</param>
        /// <returns>MembrosModel</returns>
        public static MembrosModel ToLogic(this TbMembros input)
        {
            // Null maps to null here, so the list ToLogic can produce null entries.
            if (input == null) return null;

            // The nine fields set here are the same nine that ToDal writes. A field added to
            // either type is lost on a round trip unless it is added to both initialisers.
            MembrosModel i = new MembrosModel()
            {

                BackgroundColor = input.BackgroundColor,
                BackgroundColorSelected = input.BackgroundColorSelected,
                CodigoSoftware = input.CodigoSoftware,
                ConnectionString = input.ConnectionString,
                ForegoundColor = input.ForegoundColor,
                ForegoundColorSelected = input.ForegoundColorSelected,
                Id = input.Id,
                Logotipo = input.Logotipo,
                Nome = input.Nome
            };


            return i;
        }

        /// <summary>
        /// converte List<TbMembros> para List<MembrosModel>
        /// </summary>
        /// <param name="input">List<TbMembros></param>
        /// <returns>List<MembrosModel></returns>
        public static List<MembrosModel> ToLogic(this List<TbMembros> input)
        {
            // One entry per element, in input order; a null list throws in the foreach.
            List<MembrosModel> i = new List<MembrosModel>();

            foreach (var p in input)
            {
                i.Add(p.ToLogic());
            }

            return i;
        }

        /// <summary>
        /// converte MembrosModel para TbMembros
        /// </summary>
        /// <param name="input">MembrosModel</param>
        /// <returns>TbMembros</returns> 
        public static TbMembros ToDal(this MembrosModel input)
        {
            // There is no null check, so a null model throws when its fields are read.
            TbMembros i = new TbMembros()
            {

                BackgroundColor = input.BackgroundColor,
                BackgroundColorSelected = input.BackgroundColorSelected,
                CodigoSoftware = input.CodigoSoftware,
                ConnectionString = input.ConnectionString,
                ForegoundColor = input.ForegoundColor,
                ForegoundColorSelected = input.ForegoundColorSelected,
                Id = input.Id,
                Logotipo = input.Logotipo,
                Nome = input.Nome
            };

            return i;
        }

        /// <summary>
        /// converte List<MembrosModel> para List<TbMembros>
        /// </summary>
        /// <param name="input">List<MembrosModel></param>
        /// <returns>List<TbMembros></returns>
        public static List<TbMembros> ToDal(this List<MembrosModel> input)
        {
            // Each element must be non-null for ToDal to succeed.
            List<TbMembros> i = new List<TbMembros>();

            foreach (var p in input)
            {
                i.Add(p.ToDal());
            }

            return i;
        }


    }
}
