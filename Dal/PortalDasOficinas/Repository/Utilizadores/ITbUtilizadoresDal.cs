/*
 * Contract for the user store, keyed by the login string. Besides full writes, it offers narrow
 * updates for account confirmation, last access and password, and existence checks by login, email
 * and NIF.
 */
using System.Collections.Generic;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores
{
    public interface ITbUtilizadoresDal
    {
        List<TbUtilizadores> DevolveTodos();
        TbUtilizadores DevolveRegistoPeloId(string utilizador);
        TbUtilizadores DevolveRegistoPeloNif(string nif);
        /// <summary>
        /// TbUtilizadoresDal sets saiId to 0 in every write, because users have no numeric key.
        /// </summary>
        bool AdicionaRegisto(TbUtilizadores modelo, out string saiMensagem, out int saiId);
        bool AlteraRegisto(TbUtilizadores modelo, out string saiMensagem, out int saiId);
        bool ConfirmarConta(string utilizador, out string saiMensagem, out int saiId);
        bool AlteraDataUltimoAcesso(string utilizador, out string saiMensagem, out int saiId);
        bool AlteraPassword(string utilizador, string password, out string saiMensagem, out int saiId);
        bool ApagaRegisto(string utilizador, out string saiMensagem, out int saiId);
        bool VerificaSeExiste(string utilizador);
        bool VerificaSeExistePeloEmail(string email);
        bool VerificaSeExistePeloNifRegisto(string nif);
    }
}
