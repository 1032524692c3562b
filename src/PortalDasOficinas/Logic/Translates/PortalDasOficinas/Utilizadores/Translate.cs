/*
 * Converts three kinds of user-related records between data-layer Tb types and logic-layer models:
 * users, their access history and their external logins. Each kind has a single-record ToLogic
 * that maps null to null, a list ToLogic, a single-record ToDal with no null check, and a list
 * ToDal. Fields are copied by name, except that the group designation moves between
 * NmGrupoUtilizadorDesignacao and GrupoUtilizadorDesignacao. For history and external logins, the
 * model setters turn null strings into "" and lift early dates to a floor before anything is
 * written back.
 */
using System.Collections.Generic;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores;
using PortalDasOficinas.Logic.Model.PortalDasOficinas.Utilizadores;


namespace PortalDasOficinas.Logic.Translates.PortalDasOficinas.Utilizadores
{
    /// <summary>
    /// função de extensão para Translate
    /// </summary>
    public static class Translate
    {
        /// <summary>
        /// converte TbUtilizadores para UtilizadoresModel
        /// </summary>
        /// <param name="input">TbUtilizadores</param>
        /// <returns>UtilizadoresModel</returns>
        public static UtilizadoresModel ToLogic(this TbUtilizadores input)
        {
            // Null maps to null so that list conversions keep a null entry in place.
            if (input == null) return null;

            // Twenty-two fields are copied. GrupoUtilizadorDesignacao is filled from
            // NmGrupoUtilizadorDesignacao, the one field whose name differs between the two types,
            // and ToDal maps it back.
            UtilizadoresModel i = new UtilizadoresModel()
            {
                IdGrupoUtilizador = input.IdGrupoUtilizador,
                Utilizador = input.Utilizador,
                SenhaAcesso = input.SenhaAcesso,
                ChaveDesbloqueio = input.ChaveDesbloqueio,
                Chave = input.Chave,
                UltimoAcesso = input.UltimoAcesso,
                IdCliente = input.IdCliente,
                Ativo = input.Ativo,
                UtilizadorCriacao = input.UtilizadorCriacao,
                UtilizadorAlteracao = input.UtilizadorAlteracao,
                DataCriacao = input.DataCriacao,
                DataAlteracao = input.DataAlteracao,
                GrupoUtilizadorDesignacao = input.NmGrupoUtilizadorDesignacao,


                IdMembro = input.IdMembro,
                NifRegisto = input.NifRegisto,
                Email = input.Email,
                Nome = input.Nome,
                Telemovel = input.Telemovel,
                Genero = input.Genero,
                AgregadoNumeroAdultos = input.AgregadoNumeroAdultos,
                AgregadoNumeroCriancas = input.AgregadoNumeroCriancas,
                ContaConfirmada = input.ContaConfirmada


            };

            return i;
        }

        /// <summary>
        /// converte List<TbUtilizadores> para List<UtilizadoresModel>
        /// </summary>
        /// <param name="input">List<TbUtilizadores></param>
        /// <returns>List<UtilizadoresModel></returns>
        public static List<UtilizadoresModel> ToLogic(this List<TbUtilizadores> input)
        {
            // Output keeps the input order and length; a null list throws in the foreach.
            List<UtilizadoresModel> i = new List<UtilizadoresModel>();

            foreach (var p in input)
            {
                // Each element goes through the single-record ToLogic above, chosen by its
                // TbUtilizadores type, so null elements stay null.
                i.Add(p.ToLogic());
            }

            return i;
        }

        /// <summary>
        /// converte UtilizadoresModel para TbUtilizadores
        /// </summary>
        /// <param name="input">UtilizadoresModel</param>
        /// <returns>TbUtilizadores</returns> 
        public static TbUtilizadores ToDal(this UtilizadoresModel input)
        {
            // No null check, so a null model throws. The same twenty-two fields as ToLogic are
            // written, so a field added to either type needs both initialisers updated.
            TbUtilizadores i = new TbUtilizadores()
            {
                IdGrupoUtilizador = input.IdGrupoUtilizador,
                Utilizador = input.Utilizador,
                SenhaAcesso = input.SenhaAcesso,
                ChaveDesbloqueio = input.ChaveDesbloqueio,
                Chave = input.Chave,
                UltimoAcesso = input.UltimoAcesso,
                IdCliente = input.IdCliente,
                Ativo = input.Ativo,
                UtilizadorCriacao = input.UtilizadorCriacao,
                UtilizadorAlteracao = input.UtilizadorAlteracao,
                DataCriacao = input.DataCriacao,
                DataAlteracao = input.DataAlteracao,
                NmGrupoUtilizadorDesignacao = input.GrupoUtilizadorDesignacao,


                IdMembro = input.IdMembro,
                NifRegisto = input.NifRegisto,
                Email = input.Email,
                Nome = input.Nome,
                Telemovel = input.Telemovel,
                Genero = input.Genero,
                AgregadoNumeroAdultos = input.AgregadoNumeroAdultos,
                AgregadoNumeroCriancas = input.AgregadoNumeroCriancas,
                ContaConfirmada = input.ContaConfirmada

            };

            return i;
        }

        /// <summary>
        /// converte List<UtilizadoresModel> para List<TbUtilizadores>
        /// </summary>
        /// <param name="input">List<UtilizadoresModel></param>
        /// <returns>List<TbUtilizadores></returns>
        public static List<TbUtilizadores> ToDal(this List<UtilizadoresModel> input)
        {
            // Any null element throws inside ToDal.
            List<TbUtilizadores> i = new List<TbUtilizadores>();

            foreach (var p in input)
            {
                i.Add(p.ToDal());
            }

            return i;
        }

      





        /// <summary>
        /// converte TbUtilizadoresHistoricoAcessos para UtilizadoresHistoricoAcessosModel
        /// </summary>
        /// <param name="input">TbUtilizadoresHistoricoAcessos</param>
        /// <returns>UtilizadoresHistoricoAcessosModel</returns>
        public static UtilizadoresHistoricoAcessosModel ToLogic(this TbUtilizadoresHistoricoAcessos input)
        {
            // Null maps to null, as for users.
            if (input == null) return null;

            // The initialiser runs after the model constructor and goes through its setters. A
            // null NomeComputador from the data layer becomes "", and a DataAcesso of
            // DateTime.MinValue becomes the model's _dataMinima floor. ToDal then writes those
            // normalised values back, not the originals.
            UtilizadoresHistoricoAcessosModel i = new UtilizadoresHistoricoAcessosModel()
            {
                Id = input.Id,
                GrupoUtilizador = input.GrupoUtilizador,
                Utilizador = input.Utilizador,
                IpExterno = input.IpExterno,
                IpInterno = input.IpInterno,
                DataAcesso = input.DataAcesso,
                NomeComputador = input.NomeComputador,
                Resultado = input.Resultado

            };

            return i;
        }

        /// <summary>
        /// converte List<TbUtilizadoresHistoricoAcessos> para List<UtilizadoresHistoricoAcessosModel>
        /// </summary>
        /// <param name="input">List<TbUtilizadoresHistoricoAcessos></param>
        /// <returns>List<UtilizadoresHistoricoAcessosModel></returns>
        public static List<UtilizadoresHistoricoAcessosModel> ToLogic(this List<TbUtilizadoresHistoricoAcessos> input)
        {
            // One model per element, in order; null elements become null entries.
            List<UtilizadoresHistoricoAcessosModel> i = new List<UtilizadoresHistoricoAcessosModel>();

            foreach (var p in input)
            {
                i.Add(p.ToLogic());
            }

            return i;
        }

        /// <summary>
        /// converte UtilizadoresHistoricoAcessosModel para TbUtilizadoresHistoricoAcessos
        /// </summary>
        /// <param name="input">UtilizadoresHistoricoAcessosModel</param>
        /// <returns>TbUtilizadoresHistoricoAcessos</returns> 
        public static TbUtilizadoresHistoricoAcessos ToDal(this UtilizadoresHistoricoAcessosModel input)
        {
            // Values read from the model are already normalised, so the record receives no null
            // strings and no DataAcesso earlier than the floor. A null model throws here.
            TbUtilizadoresHistoricoAcessos i = new TbUtilizadoresHistoricoAcessos()
            {
                Id = input.Id,
                GrupoUtilizador = input.GrupoUtilizador,
                Utilizador = input.Utilizador,
                IpExterno = input.IpExterno,
                IpInterno = input.IpInterno,
                DataAcesso = input.DataAcesso,
                NomeComputador = input.NomeComputador,
                Resultado = input.Resultado

            };

            return i;
        }

        /// <summary>
        /// converte List<UtilizadoresHistoricoAcessosModel> para List<TbUtilizadoresHistoricoAcessos>
        /// </summary>
        /// <param name="input">List<UtilizadoresHistoricoAcessosModel></param>
        /// <returns>List<TbUtilizadoresHistoricoAcessos></returns>
        public static List<TbUtilizadoresHistoricoAcessos> ToDal(this List<UtilizadoresHistoricoAcessosModel> input)
        {
            // A null element throws inside ToDal; otherwise the order is kept.
            List<TbUtilizadoresHistoricoAcessos> i = new List<TbUtilizadoresHistoricoAcessos>();

            foreach (var p in input)
            {
                i.Add(p.ToDal());
            }

            return i;
        }





        /// <summary>
        /// converte TbUtilizadoresLoginsExternos para UtilizadoresLoginsExternosModel
        /// </summary>
        /// <param name="input">TbUtilizadoresLoginsExternos</param>
        /// <returns>UtilizadoresLoginsExternosModel</returns>
        public static UtilizadoresLoginsExternosModel ToLogic(this TbUtilizadoresLoginsExternos input)
        {
            // Null maps to null, keeping list positions.
            if (input == null) return null;

            // The model's parameterless constructor first sets UtilizadorCriacao and
            // UtilizadorAlteracao to "ACTIVEX" and both dates to DateTime.Now. The initialiser
            // then overwrites all four with the stored values. A null or empty stored user code
            // becomes "", not "ACTIVEX", and a date before the floor is raised to it.
            UtilizadoresLoginsExternosModel i = new UtilizadoresLoginsExternosModel()
            {
                Utilizador = input.Utilizador,
                FornecedorLogin = input.FornecedorLogin,
                ChaveLogin = input.ChaveLogin,

                UtilizadorCriacao = input.UtilizadorCriacao,
                UtilizadorAlteracao = input.UtilizadorAlteracao,
                DataCriacao = input.DataCriacao,
                DataAlteracao = input.DataAlteracao

            };

            return i;
        }

        /// <summary>
        /// converte List<TbUtilizadoresLoginsExternos> para List<UtilizadoresLoginsExternosModel>
        /// </summary>
        /// <param name="input">List<TbUtilizadoresLoginsExternos></param>
        /// <returns>List<UtilizadoresLoginsExternosModel></returns>
        public static List<UtilizadoresLoginsExternosModel> ToLogic(this List<TbUtilizadoresLoginsExternos> input)
        {
            // Order and count follow the input; a null list throws in the foreach.
            List<UtilizadoresLoginsExternosModel> i = new List<UtilizadoresLoginsExternosModel>();

            foreach (var p in input)
            {
                i.Add(p.ToLogic());
            }

            return i;
        }

        /// <summary>
        /// converte UtilizadoresLoginsExternosModel para TbUtilizadoresLoginsExternos
        /// </summary>
        /// <param name="input">UtilizadoresLoginsExternosModel</param>
        /// <returns>TbUtilizadoresLoginsExternos</returns> 
        public static TbUtilizadoresLoginsExternos ToDal(this UtilizadoresLoginsExternosModel input)
        {
            // Writes the model's normalised values. There is no null check on input, so a null
            // model throws.
            var i = new TbUtilizadoresLoginsExternos()
            {
                Utilizador = input.Utilizador,
                FornecedorLogin = input.FornecedorLogin,
                ChaveLogin = input.ChaveLogin,

                UtilizadorCriacao = input.UtilizadorCriacao,
                UtilizadorAlteracao = input.UtilizadorAlteracao,
                DataCriacao = input.DataCriacao,
                DataAlteracao = input.DataAlteracao


            };

            return i;
        }

        /// <summary>
        /// converte List<UtilizadoresLoginsExternosModel> para List<TbUtilizadoresLoginsExternos>
        /// </summary>
        /// <param name="input">List<UtilizadoresLoginsExternosModel></param>
        /// <returns>List<TbUtilizadoresLoginsExternos></returns>
        public static List<TbUtilizadoresLoginsExternos> ToDal(this List<UtilizadoresLoginsExternosModel> input)
        {
            // Null elements throw inside ToDal; otherwise the input order is kept.
            var i = new List<TbUtilizadoresLoginsExternos>();

            foreach (var p in input)
            {
                i.Add(p.ToDal());
            }

            return i;
        }



 
    }
}
