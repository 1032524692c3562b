/*
 * Converts campaign records between the data-layer TbCampanhas and the logic-layer CampanhasModel
 * as extension methods. Every field is copied by name except Imagem. Reading prepends the prefix
 * from the linkImagensCampnahas app setting, and writing strips it again. The list overloads call
 * the single-record conversions for each element and keep the input order.
 */
using System.Collections.Generic;

using PortalDasOficinas.Dal.Model.PortalDasOficinas.Campanhas;
using ZenreDex.Dal.Model.ZenreDex.Campanhas;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores;
using PortalDasOficinas.Logic.Model.PortalDasOficinas.Utilizadores;
using System.Configuration;

namespace PortalDasOficinas.Logic.Translates.PortalDasOficinas.Clientes
{
    /// <summary>
    /// função de extensão para Translate
    /// </summary>
    public static class Translate
    {
        /// <summary>
        /// converte TbCampanhas para CampanhasModel
        /// </summary>
        /// <param name="input">TbCampanhas</param>
        /// <returns>CampanhasModel</returns>
        public static CampanhasModel ToLogic(this TbCampanhas input)
        {
            // A null record maps to null, which the list overload then adds as a null entry.
            if (input == null) return null;

            // The setting must exist, because ToString is called on its value and a missing key
            // throws here. It is read again for every record converted.
            string byLink = ConfigurationManager.AppSettings["linkImagensCampnahas"].ToString();

            // Imagem is the only transformed field. Example: with the setting "img/" and a stored
            // "a.png", the model gets "img/a.png". A null stored Imagem yields the prefix alone.
            CampanhasModel i = new CampanhasModel()
            {
                Id = input.Id,
                Titulo = input.Titulo,
                SubTitulo = input.SubTitulo,
                Descricao = input.Descricao,
                DataInicio = input.DataInicio,
                DataFim = input.DataFim,
                Imagem = byLink+input.Imagem,
                Ativo = input.Ativo,
                UtilizadorCriacao = input.UtilizadorCriacao,
                UtilizadorAlteracao = input.UtilizadorAlteracao,
                DataCriacao = input.DataCriacao,
                DataAlteracao = input.DataAlteracao,
                IdMembro = input.IdMembro
            };

            return i;
        }

        /// <summary>
        /// converte List<TbCampanhas> para List<CampanhasModel>
        /// </summary>
        /// <param name="input">List<TbCampanhas></param>
        /// <returns>List<CampanhasModel></returns>
        public static List<CampanhasModel> ToLogic(this List<TbCampanhas> input)
        {
            // One output entry per input element, in the same order; an empty list gives an empty
            // list, and a null list makes the foreach throw.
            List<CampanhasModel> i = new List<CampanhasModel>();

            foreach (var p in input)
            {
                i.Add(p.ToLogic());
            }

            return i;
        }

        /// <summary>
        /// converte CampanhasModel para TbCampanhas
        /// </summary>
        /// <param name="input">CampanhasModel</param>
        /// <returns>TbCampanhas</returns> 
        public static TbCampanhas ToDal(this CampanhasModel input)
        {
            // The link prefix that ToLogic adds to Imagem is removed again, so the stored path
            // stays the same after each round trip.
            string byLink = ConfigurationManager.AppSettings["linkImagensCampnahas"];

            // Unlike ToLogic there is no null check, so input must not be null. Example for
            // Imagem: "img/a.png" becomes "a.png". A value without the exact, case-sensitive
            // prefix is written unchanged, as is any value when the setting is missing or empty. A
            // model Imagem equal to the prefix alone becomes an empty string.
            TbCampanhas i = new TbCampanhas()
            {
                Id = input.Id,
                Titulo = input.Titulo,
                SubTitulo = input.SubTitulo,
                Descricao = input.Descricao,
                DataInicio = input.DataInicio,
                DataFim = input.DataFim,
                Imagem = !string.IsNullOrEmpty(byLink) && input.Imagem != null && input.Imagem.StartsWith(byLink, System.StringComparison.Ordinal)
                    ? input.Imagem.Substring(byLink.Length)
                    : input.Imagem,
                Ativo = input.Ativo,
                UtilizadorCriacao = input.UtilizadorCriacao,
                UtilizadorAlteracao = input.UtilizadorAlteracao,
                DataCriacao = input.DataCriacao,
                DataAlteracao = input.DataAlteracao,
                IdMembro = input.IdMembro
            };

            return i;
        }

        /// <summary>
        /// converte List<CampanhasModel> para List<TbCampanhas>
        /// </summary>
        /// <param name="input">List<CampanhasModel></param>
        /// <returns>List<TbCampanhas></returns>
        public static List<TbCampanhas> ToDal(this List<CampanhasModel> input)
        {
            // Every element must be non-null, since ToDal reads its fields directly.
            List<TbCampanhas> i = new List<TbCampanhas>();

            foreach (var p in input)
            {
                i.Add(p.ToDal());
            }

            return i;
        }

    }
}
