/*
 * Adds to the partial Translates class the mappings for user access-history entries, between
 * tbUtilizadoresHistoricoAcessos_Model and UtilizadoresHistoricoAcesso_Model. Each entry carries
 * the user and group, the access date, internal and external IP, computer name, Resultado and
 * TotalLinhas. Both directions copy the same nine properties, so a round trip keeps all of them.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Utilizadores;
using Logic.GestocOnline.Model.Utilizadores;

namespace Logic.GestocOnline.Translate.Utilizadores
{
    public static partial class Translates
    {
        /// <summary>
        /// Assigns each property by name with no conversion. TotalLinhas is passed along per row
        /// like any other field.
        /// </summary>
        public static UtilizadoresHistoricoAcesso_Model ToLogicObject(
            this tbUtilizadoresHistoricoAcessos_Model utilizadorHistoricoAcessoBd)
        {
            UtilizadoresHistoricoAcesso_Model utilizadorHistoricoAcessoModel = new UtilizadoresHistoricoAcesso_Model
            {
                Utilizador = utilizadorHistoricoAcessoBd.Utilizador,
                Id = utilizadorHistoricoAcessoBd.Id,
                DataAcesso = utilizadorHistoricoAcessoBd.DataAcesso,
                GrupoUtilizador = utilizadorHistoricoAcessoBd.GrupoUtilizador,
                IpExterno = utilizadorHistoricoAcessoBd.IpExterno,
                IpInterno = utilizadorHistoricoAcessoBd.IpInterno,
                NomeComputador = utilizadorHistoricoAcessoBd.NomeComputador,
                Resultado = utilizadorHistoricoAcessoBd.Resultado,
                TotalLinhas = utilizadorHistoricoAcessoBd.TotalLinhas
            };
            return utilizadorHistoricoAcessoModel;
        }

        /// <summary>
        /// Mirrors ToLogicObject. A null model throws NullReferenceException on its first property
        /// read.
        /// </summary>
        public static tbUtilizadoresHistoricoAcessos_Model ToDalObject(
            this UtilizadoresHistoricoAcesso_Model utilizadorHistoricoAcessoModel)
        {
            tbUtilizadoresHistoricoAcessos_Model utilizadorHistoricoAcessoBd = new tbUtilizadoresHistoricoAcessos_Model
            {
                Utilizador = utilizadorHistoricoAcessoModel.Utilizador,
                Id = utilizadorHistoricoAcessoModel.Id,
                DataAcesso = utilizadorHistoricoAcessoModel.DataAcesso,
                GrupoUtilizador = utilizadorHistoricoAcessoModel.GrupoUtilizador,
                IpExterno = utilizadorHistoricoAcessoModel.IpExterno,
                IpInterno = utilizadorHistoricoAcessoModel.IpInterno,
                NomeComputador = utilizadorHistoricoAcessoModel.NomeComputador,
                Resultado = utilizadorHistoricoAcessoModel.Resultado,
                TotalLinhas = utilizadorHistoricoAcessoModel.TotalLinhas
            };
            return utilizadorHistoricoAcessoBd;
        }

        /// <summary>
        /// Loops with foreach into a fresh list, so the result is a separate list object that keeps
        /// the source order. For a source of three rows it returns three converted models in the
        /// same positions.
        /// </summary>
        public static List<UtilizadoresHistoricoAcesso_Model> ToLogicObject(
            this List<tbUtilizadoresHistoricoAcessos_Model> listaUtilizadorHistoricoAcessoBd)
        {
            List<UtilizadoresHistoricoAcesso_Model> listaUtilizadorHistoricoAcessoModel =
                new List<UtilizadoresHistoricoAcesso_Model>();

            foreach (tbUtilizadoresHistoricoAcessos_Model utilizadorHistoricoAcessoBd in
                listaUtilizadorHistoricoAcessoBd)
            {
                listaUtilizadorHistoricoAcessoModel.Add(utilizadorHistoricoAcessoBd.ToLogicObject());
            }

            return listaUtilizadorHistoricoAcessoModel;
        }
    }
}
