/*
 * Converts rapel detail rows read by the data layer into the logic layer's model of the same name,
 * either one object or a whole list, by copying each property across unchanged.
 */
using System.Collections.Generic;

namespace Logic.GestocOnline.Translate.Rapel
{
    public static class Translates
    {
        /// <summary>
        /// Builds a new logic model by assigning all eight properties from the data row. A null
        /// argument throws NullReferenceException on the first property read.
        /// </summary>
        public static Logic.GestocOnline.Model.Rapel.RapelDetaheModel ToLogicObject(this Dal.GestocOnline.Model.Rapel.RapelDetaheModel artigoBd)
        {
            Logic.GestocOnline.Model.Rapel.RapelDetaheModel artigoModel = new Logic.GestocOnline.Model.Rapel.RapelDetaheModel
            {
                Designacao = artigoBd.Designacao,
                Documento = artigoBd.Documento,
                NRegistos = artigoBd.NRegistos,
                PrecoUnitario = artigoBd.PrecoUnitario,
                Quantidade = artigoBd.Quantidade,
                Referencia = artigoBd.Referencia,
                TipoDocumento = artigoBd.TipoDocumento,
                Total = artigoBd.Total
            };
            return artigoModel;
        }

        /// <summary>
        /// Converts the rows in order, so each output position matches its input position. An empty
        /// source gives an empty list.
        /// </summary>
        public static List<Logic.GestocOnline.Model.Rapel.RapelDetaheModel> ToLogicObject(this List<Dal.GestocOnline.Model.Rapel.RapelDetaheModel> listaArtigoBd)
        {
            List<Logic.GestocOnline.Model.Rapel.RapelDetaheModel> listaArtigoModel = new List<Logic.GestocOnline.Model.Rapel.RapelDetaheModel>();

            foreach (Dal.GestocOnline.Model.Rapel.RapelDetaheModel artigoBd in listaArtigoBd)
            {
                listaArtigoModel.Add(artigoBd.ToLogicObject());
            }

            return listaArtigoModel;
        }
    }
}
