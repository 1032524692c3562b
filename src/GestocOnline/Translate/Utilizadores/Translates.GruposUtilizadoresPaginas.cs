/*
 * Adds to the partial Translates class the mappings for records that link a user group to a page,
 * between tbGruposUtilizadoresPaginas_Model and GruposUtilizadoresPaginas_Model. Each record
 * carries IdGrupoUtilizador, PaginaController and PaginaPagina. It also carries the audit fields:
 * the active flag and the created and altered date and user.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Utilizadores;
using Logic.GestocOnline.Model.Utilizadores;

namespace Logic.GestocOnline.Translate.Utilizadores
{
    public static partial class Translates
    {
        /// <summary>
        /// Assigns the eight properties one to one. A null row throws NullReferenceException when
        /// DataCriacao, the first property, is read.
        /// </summary>
        public static GruposUtilizadoresPaginas_Model ToLogicObject(this tbGruposUtilizadoresPaginas_Model grupoUtilizadorpPaginaBd)
        {
            GruposUtilizadoresPaginas_Model grupoUtilizadorPaginaModel = new GruposUtilizadoresPaginas_Model
            {
                DataCriacao = grupoUtilizadorpPaginaBd.DataCriacao,
                UtilizadorCriacao = grupoUtilizadorpPaginaBd.UtilizadorCriacao,
                Ativo = grupoUtilizadorpPaginaBd.Ativo,
                DataAlteracao = grupoUtilizadorpPaginaBd.DataAlteracao,
                UtilizadorAlteracao = grupoUtilizadorpPaginaBd.UtilizadorAlteracao,
                IdGrupoUtilizador = grupoUtilizadorpPaginaBd.IdGrupoUtilizador,
                PaginaController = grupoUtilizadorpPaginaBd.PaginaController,
                PaginaPagina = grupoUtilizadorpPaginaBd.PaginaPagina
            };
            return grupoUtilizadorPaginaModel;
        }

        /// <summary>
        /// Reverses ToLogicObject over the same eight properties, so a model read and written back
        /// keeps their values unchanged.
        /// </summary>
        public static tbGruposUtilizadoresPaginas_Model ToDalObject(
            this GruposUtilizadoresPaginas_Model grupoUtilizadorPaginaModel)
        {
            tbGruposUtilizadoresPaginas_Model grupoUtilizadorPaginaBd = new tbGruposUtilizadoresPaginas_Model
            {
                DataCriacao = grupoUtilizadorPaginaModel.DataCriacao,
                UtilizadorCriacao = grupoUtilizadorPaginaModel.UtilizadorCriacao,
                Ativo = grupoUtilizadorPaginaModel.Ativo,
                DataAlteracao = grupoUtilizadorPaginaModel.DataAlteracao,
                UtilizadorAlteracao = grupoUtilizadorPaginaModel.UtilizadorAlteracao,
                IdGrupoUtilizador = grupoUtilizadorPaginaModel.IdGrupoUtilizador,
                PaginaController = grupoUtilizadorPaginaModel.PaginaController,
                PaginaPagina = grupoUtilizadorPaginaModel.PaginaPagina
            };
            return grupoUtilizadorPaginaBd;
        }

        /// <summary>
        /// Produces a new list in the same order as the source, with one converted element per row.
        /// An empty source gives an empty list rather than null.
        /// </summary>
        public static List<GruposUtilizadoresPaginas_Model> ToLogicObject(this List<tbGruposUtilizadoresPaginas_Model> listaGrupoUtilizadorpPaginaBd)
        {
            List<GruposUtilizadoresPaginas_Model> listaGrupoUtilizadorpPaginaModel = new List<GruposUtilizadoresPaginas_Model>();

            foreach (tbGruposUtilizadoresPaginas_Model grupoUtilizadorpPaginaBd in listaGrupoUtilizadorpPaginaBd)
            {
                listaGrupoUtilizadorpPaginaModel.Add(grupoUtilizadorpPaginaBd.ToLogicObject());
            }

            return listaGrupoUtilizadorpPaginaModel;
        }
    }
}
