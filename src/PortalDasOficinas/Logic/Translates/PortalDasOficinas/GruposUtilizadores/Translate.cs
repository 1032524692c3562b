/*
 * Converts user-group records, and the records that link a group to pages, between data-layer Tb
 * types and logic-layer models. Each pair has four extension methods: a single-record ToLogic that
 * returns null for null input, a list ToLogic, a single-record ToDal without a null check, and a
 * list ToDal. Fields are copied by name with no transformation. A field added to one side must
 * therefore be added to both initialisers, in both directions, or it is lost on a round trip. The
 * receiver's type picks the overload.
 */
using System.Collections.Generic;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.GruposUtilizadores;
using PortalDasOficinas.Logic.Model.PortalDasOficinas.GruposUtilizadores;


namespace PortalDasOficinas.Logic.Translates.PortalDasOficinas.GruposUtilizadores
{
    /// <summary>
    /// função de extensão para Translate
    /// </summary>
    public static class Translate
    {
        /// <summary>
        /// converte TbGruposUtilizadores para GruposUtilizadoresModel
        /// </summary>
        /// <param name="input">TbGruposUtilizadores</param>
        /// <returns>GruposUtilizadoresModel</returns>
        public static GruposUtilizadoresModel ToLogic(this TbGruposUtilizadores input)
        {
            // Null maps to null, so a list containing nulls yields a model list with null entries
            // at the same positions.
            if (input == null) return null;

            // Ten fields are copied: identity, software code, designation, client entity, active
            // flag, the four audit fields and Defeito. ToDal writes back the same set.
            GruposUtilizadoresModel i = new GruposUtilizadoresModel()
            {
                Id = input.Id,
                CodigoSoftware = input.CodigoSoftware,
                Designacao = input.Designacao,
                EntidadeCliente = input.EntidadeCliente,
                Ativo = input.Ativo,
                UtilizadorCriacao = input.UtilizadorCriacao,
                UtilizadorAlteracao = input.UtilizadorAlteracao,
                DataCriacao = input.DataCriacao,
                DataAlteracao = input.DataAlteracao,
                Defeito = input.Defeito


            };

            return i;
        }

        /// <summary>
        /// converte List<TbGruposUtilizadores> para List<GruposUtilizadoresModel>
        /// </summary>
        /// <param name="input">List<TbGruposUtilizadores></param>
        /// <returns>List<GruposUtilizadoresModel></returns>
        public static List<GruposUtilizadoresModel> ToLogic(this List<TbGruposUtilizadores> input)
        {
            // The result has as many entries as the input, in input order. An empty list gives an
            // empty list, and a null list throws in the foreach.
            List<GruposUtilizadoresModel> i = new List<GruposUtilizadoresModel>();

            foreach (var p in input)
            {
                i.Add(p.ToLogic());
            }

            return i;
        }

        /// <summary>
        /// converte GruposUtilizadoresModel para TbGruposUtilizadores
        /// </summary>
        /// <param name="input">GruposUtilizadoresModel</param>
        /// <returns>TbGruposUtilizadores</returns> 
        public static TbGruposUtilizadores ToDal(this GruposUtilizadoresModel input)
        {
            // input is dereferenced at once, so a null model throws instead of returning null as
            // ToLogic does.
            TbGruposUtilizadores i = new TbGruposUtilizadores()
            {
                Id = input.Id,
                CodigoSoftware = input.CodigoSoftware,
                Designacao = input.Designacao,
                EntidadeCliente = input.EntidadeCliente,
                Ativo = input.Ativo,
                UtilizadorCriacao = input.UtilizadorCriacao,
                UtilizadorAlteracao = input.UtilizadorAlteracao,
                DataCriacao = input.DataCriacao,
                DataAlteracao = input.DataAlteracao,
                Defeito = input.Defeito

            };

            return i;
        }

        /// <summary>
        /// converte List<GruposUtilizadoresModel> para List<TbGruposUtilizadores>
        /// </summary>
        /// <param name="input">List<GruposUtilizadoresModel></param>
        /// <returns>List<TbGruposUtilizadores></returns>
        public static List<TbGruposUtilizadores> ToDal(this List<GruposUtilizadoresModel> input)
        {
            // Each element goes through ToDal, so any null element throws.
            List<TbGruposUtilizadores> i = new List<TbGruposUtilizadores>();

            foreach (var p in input)
            {
                i.Add(p.ToDal());
            }

            return i;
        }

  


        /// <summary>
        /// converte TbGruposUtilizadoresPaginas para GruposUtilizadoresPaginasModel
        /// </summary>
        /// <param name="input">TbGruposUtilizadoresPaginas</param>
        /// <returns>GruposUtilizadoresPaginasModel</returns>
        public static GruposUtilizadoresPaginasModel ToLogic(this TbGruposUtilizadoresPaginas input)
        {
            // Group-page records carry no Id of their own. They refer to a group through
            // IdGrupoUtilizador and hold the page in ControllerPagina.
            if (input == null) return null;

            // Six fields are copied, matching the six that the ToDal counterpart sets.
            GruposUtilizadoresPaginasModel i = new GruposUtilizadoresPaginasModel()
            {
                IdGrupoUtilizador = input.IdGrupoUtilizador,
                ControllerPagina = input.ControllerPagina,
                UtilizadorCriacao = input.UtilizadorCriacao,
                UtilizadorAlteracao = input.UtilizadorAlteracao,
                DataCriacao = input.DataCriacao,
                DataAlteracao = input.DataAlteracao

            };

            return i;
        }

        /// <summary>
        /// converte List<TbGruposUtilizadoresPaginas> para List<GruposUtilizadoresPaginasModel>
        /// </summary>
        /// <param name="input">List<TbGruposUtilizadoresPaginas></param>
        /// <returns>List<GruposUtilizadoresPaginasModel></returns>
        public static List<GruposUtilizadoresPaginasModel> ToLogic(this List<TbGruposUtilizadoresPaginas> input)
        {
            // Same per-element mapping as the group list: order is kept, and null elements become
            // null entries.
            List<GruposUtilizadoresPaginasModel> i = new List<GruposUtilizadoresPaginasModel>();

            foreach (var p in input)
            {
                i.Add(p.ToLogic());
            }

            return i;
        }

        /// <summary>
        /// converte GruposUtilizadoresPaginasModel para TbGruposUtilizadoresPaginas
        /// </summary>
        /// <param name="input">GruposUtilizadoresPaginasModel</param>
        /// <returns>TbGruposUtilizadoresPaginas</returns> 
        public static TbGruposUtilizadoresPaginas ToDal(this GruposUtilizadoresPaginasModel input)
        {
            // As with the group ToDal there is no null check, so a null model throws when its
            // fields are read.
            TbGruposUtilizadoresPaginas i = new TbGruposUtilizadoresPaginas()
            {
                IdGrupoUtilizador = input.IdGrupoUtilizador,
                ControllerPagina = input.ControllerPagina,
                UtilizadorCriacao = input.UtilizadorCriacao,
                UtilizadorAlteracao = input.UtilizadorAlteracao,
                DataCriacao = input.DataCriacao,
                DataAlteracao = input.DataAlteracao

            };

            return i;
        }

        /// <summary>
        /// converte List<GruposUtilizadoresPaginasModel> para List<TbGruposUtilizadoresPaginas>
        /// </summary>
        /// <param name="input">List<GruposUtilizadoresPaginasModel></param>
        /// <returns>List<TbGruposUtilizadoresPaginas></returns>
        public static List<TbGruposUtilizadoresPaginas> ToDal(this List<GruposUtilizadoresPaginasModel> input)
        {
            // Output follows input order; a null element throws inside ToDal.
            List<TbGruposUtilizadoresPaginas> i = new List<TbGruposUtilizadoresPaginas>();

            foreach (var p in input)
            {
                i.Add(p.ToDal());
            }

            return i;
        }


    }
}
