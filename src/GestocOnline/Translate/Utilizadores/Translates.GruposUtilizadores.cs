/*
 * Adds the user-group mappings to the partial class Translates, copying between
 * tbGruposUtilizadores_Model and GruposUtilizadores_Model. The overloads share the names
 * ToLogicObject and ToDalObject and are chosen by the receiver's static type. A List of data rows
 * therefore picks the list overload rather than the single-object one.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Utilizadores;
using Logic.GestocOnline.Model.Utilizadores;

namespace Logic.GestocOnline.Translate.Utilizadores
{
    public static partial class Translates
    {
        /// <summary>
        /// Copies nine properties, including CodigoSoftware and TipoEntidade. ToDalObject assigns
        /// the same set back.
        /// </summary>
        public static GruposUtilizadores_Model ToLogicObject(this tbGruposUtilizadores_Model grupoBd)
        {
            GruposUtilizadores_Model grupoModel = new GruposUtilizadores_Model
            {
                Ativo = grupoBd.Ativo,
                CodigoSoftware = grupoBd.CodigoSoftware,
                DataAlteracao = grupoBd.DataAlteracao,
                DataCriacao = grupoBd.DataCriacao,
                Designacao = grupoBd.Designacao,
                Id = grupoBd.Id,
                TipoEntidade = grupoBd.TipoEntidade,
                UtilizadorAlteracao = grupoBd.UtilizadorAlteracao,
                UtilizadorCriacao = grupoBd.UtilizadorCriacao
            };
            return grupoModel;
        }

        public static tbGruposUtilizadores_Model ToDalObject(this GruposUtilizadores_Model grupoModel)
        {
            tbGruposUtilizadores_Model grupoBd = new tbGruposUtilizadores_Model
            {
                Ativo = grupoModel.Ativo,
                CodigoSoftware = grupoModel.CodigoSoftware,
                DataAlteracao = grupoModel.DataAlteracao,
                DataCriacao = grupoModel.DataCriacao,
                Designacao = grupoModel.Designacao,
                Id = grupoModel.Id,
                TipoEntidade = grupoModel.TipoEntidade,
                UtilizadorAlteracao = grupoModel.UtilizadorAlteracao,
                UtilizadorCriacao = grupoModel.UtilizadorCriacao
            };
            return grupoBd;
        }

        /// <summary>
        /// Builds a fresh list with foreach, keeping source order. A null list throws
        /// NullReferenceException at the foreach, and a null element fails inside ToLogicObject.
        /// </summary>
        public static List<GruposUtilizadores_Model> ToLogicObject(this List<tbGruposUtilizadores_Model> listaGrupoBd)
        {
            List<GruposUtilizadores_Model> listaGrupoModel = new List<GruposUtilizadores_Model>();

            foreach (tbGruposUtilizadores_Model grupoBd in listaGrupoBd)
            {
                listaGrupoModel.Add(grupoBd.ToLogicObject());
            }

            return listaGrupoModel;
        }
    }
}
