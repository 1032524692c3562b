/*
 * Maps user accounts and Vendedores_Model records between the data and logic layers, as part of
 * the partial Translates class. Users go between tbUtilizadores_Model and Utilizadores_Model, with
 * the data layer's nm-prefixed fields renamed on the way. Each layer has its own class named
 * Vendedores_Model, so those overloads spell out full namespaces. Their fields are renamed between
 * byNumero/teNome and IdVendedor/Nome. Each list overload converts element by element with
 * foreach.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Utilizadores;
using Logic.GestocOnline.Model.Utilizadores;

namespace Logic.GestocOnline.Translate.Utilizadores
{
    public static partial class Translates
    {
        /// <summary>
        /// Copies twenty-two properties. nmSenhaDesencriptada becomes SenhaDesencriptada and
        /// nmGrupoUtilizadorDesignacao becomes GrupoUtilizadorDesignacao; all others keep their
        /// names. A null row throws NullReferenceException on the first read.
        /// </summary>
        public static Utilizadores_Model ToLogicObject(this tbUtilizadores_Model utilizadorBd)
        {
            Utilizadores_Model utilizadorModel = new Utilizadores_Model
            {
                DataAlteracao = utilizadorBd.DataAlteracao,
                UtilizadorCriacao = utilizadorBd.UtilizadorCriacao,
                UtilizadorAlteracao = utilizadorBd.UtilizadorAlteracao,
                DataCriacao = utilizadorBd.DataCriacao,
                Ativo = utilizadorBd.Ativo,
                TipoEntidade = utilizadorBd.TipoEntidade,
                IdGrupoUtilizador = utilizadorBd.IdGrupoUtilizador,
                UltimoAcesso = utilizadorBd.UltimoAcesso,
                SenhaAcesso = utilizadorBd.SenhaAcesso,
                ChaveAplicacao = utilizadorBd.ChaveAplicacao,
                ChaveDesbloqueio = utilizadorBd.ChaveDesbloqueio,
                Utilizador = utilizadorBd.Utilizador,
                IdCliente = utilizadorBd.IdCliente,
                IdOperador = utilizadorBd.IdOperador,
                IdUltimoArmazem = utilizadorBd.IdUltimoArmazem,
                IdVendedor = utilizadorBd.IdVendedor,

                SenhaDesencriptada = utilizadorBd.nmSenhaDesencriptada,
                GrupoUtilizadorDesignacao = utilizadorBd.nmGrupoUtilizadorDesignacao,

                Email = utilizadorBd.Email,
                MostraPendentes = utilizadorBd.MostraPendentes,
                IdArmazem = utilizadorBd.IdArmazem,
                Termos = utilizadorBd.Termos
            };
            return utilizadorModel;
        }

        /// <summary>
        /// Inverts ToLogicObject exactly: the same twenty-two properties go back.
        /// SenhaDesencriptada and GrupoUtilizadorDesignacao are written to their nm-prefixed
        /// data-layer fields, so a round trip keeps every value it carries.
        /// </summary>
        public static tbUtilizadores_Model ToDalObject(this Utilizadores_Model utilizadorModel)
        {
            tbUtilizadores_Model utilizadorBd = new tbUtilizadores_Model
            {
                DataAlteracao = utilizadorModel.DataAlteracao,
                UtilizadorCriacao = utilizadorModel.UtilizadorCriacao,
                UtilizadorAlteracao = utilizadorModel.UtilizadorAlteracao,
                DataCriacao = utilizadorModel.DataCriacao,
                Ativo = utilizadorModel.Ativo,
                TipoEntidade = utilizadorModel.TipoEntidade,
                IdGrupoUtilizador = utilizadorModel.IdGrupoUtilizador,
                UltimoAcesso = utilizadorModel.UltimoAcesso,
                SenhaAcesso = utilizadorModel.SenhaAcesso,
                ChaveAplicacao = utilizadorModel.ChaveAplicacao,
                ChaveDesbloqueio = utilizadorModel.ChaveDesbloqueio,
                Utilizador = utilizadorModel.Utilizador,
                IdCliente = utilizadorModel.IdCliente,
                IdOperador = utilizadorModel.IdOperador,
                IdUltimoArmazem = utilizadorModel.IdUltimoArmazem,
                IdVendedor = utilizadorModel.IdVendedor,
                nmSenhaDesencriptada = utilizadorModel.SenhaDesencriptada,
                nmGrupoUtilizadorDesignacao = utilizadorModel.GrupoUtilizadorDesignacao,

                Email = utilizadorModel.Email,
                MostraPendentes = utilizadorModel.MostraPendentes,
                IdArmazem = utilizadorModel.IdArmazem,
                Termos = utilizadorModel.Termos
            };
            return utilizadorBd;
        }

        /// <summary>
        /// Returns a new list in source order. An empty source returns an empty list.
        /// </summary>
        public static List<Utilizadores_Model> ToLogicObject(this List<tbUtilizadores_Model> listaUtilizadoresBd)
        {
            List<Utilizadores_Model> listaUtilizadoresModel = new List<Utilizadores_Model>();

            foreach (tbUtilizadores_Model utilizadorBd in listaUtilizadoresBd)
            {
                listaUtilizadoresModel.Add(utilizadorBd.ToLogicObject());
            }

            return listaUtilizadoresModel;
        }

        /// <summary>
        /// Converts a Vendedores_Model row: byNumero is stored as IdVendedor and teNome as Nome.
        /// Both using directives bring a type named Vendedores_Model into scope, so a bare name
        /// would be ambiguous; that is why the namespaces are written out in full.
        /// </summary>
        public static Logic.GestocOnline.Model.Utilizadores.Vendedores_Model ToLogicObject(this Dal.GestocOnline.Model.Utilizadores.Vendedores_Model utilizadorBd)
        {
            Logic.GestocOnline.Model.Utilizadores.Vendedores_Model utilizadorModel = new Logic.GestocOnline.Model.Utilizadores.Vendedores_Model
            {
                IdVendedor = utilizadorBd.byNumero,
                Nome = utilizadorBd.teNome
            };
            return utilizadorModel;
        }

        /// <summary>
        /// Maps the other way: IdVendedor goes to byNumero and Nome to teNome. With only these two
        /// fields, a round trip keeps both values.
        /// </summary>
        public static Dal.GestocOnline.Model.Utilizadores.Vendedores_Model ToDalObject(this Logic.GestocOnline.Model.Utilizadores.Vendedores_Model utilizadorModel)
        {
            Dal.GestocOnline.Model.Utilizadores.Vendedores_Model utilizadorBd = new Dal.GestocOnline.Model.Utilizadores.Vendedores_Model
            {
                byNumero = utilizadorModel.IdVendedor,
                teNome = utilizadorModel.Nome
            };
            return utilizadorBd;
        }

        /// <summary>
        /// Follows the same element-by-element pattern as the user list overload, producing a new
        /// list in the same order. A null element throws inside the single-object overload.
        /// </summary>
        public static List<Logic.GestocOnline.Model.Utilizadores.Vendedores_Model> ToLogicObject(this List<Dal.GestocOnline.Model.Utilizadores.Vendedores_Model> listaUtilizadoresBd)
        {
            List<Logic.GestocOnline.Model.Utilizadores.Vendedores_Model> listaUtilizadoresModel = new List<Logic.GestocOnline.Model.Utilizadores.Vendedores_Model>();

            foreach (Dal.GestocOnline.Model.Utilizadores.Vendedores_Model utilizadorBd in listaUtilizadoresBd)
            {
                listaUtilizadoresModel.Add(utilizadorBd.ToLogicObject());
            }

            return listaUtilizadoresModel;
        }
    }
}
