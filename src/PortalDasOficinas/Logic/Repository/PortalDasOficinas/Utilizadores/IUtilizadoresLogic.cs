/*
 * Contract for portal user accounts, keyed by username and also looked up by NIF. It covers
 * listing, fetching, add, change, delete, account confirmation, last access update and password
 * change, each returning success, a message and an id.
 */
using PortalDasOficinas.Logic.Model.PortalDasOficinas.Utilizadores;
using System.Collections.Generic;

namespace PortalDasOficinas.Logic.Repository.PortalDasOficinas.Utilizadores
{
    public interface IUtilizadoresLogic
    {
        List<UtilizadoresModel> DevolveTodos();

        UtilizadoresModel DevolveRegistoPeloNif(string nif);

        UtilizadoresModel DevolveRegistoPeloId(string utilizador);

        bool AdicionaRegisto(UtilizadoresModel modelo, out string saiMensagem, out int saiId);

        bool AlteraRegisto(UtilizadoresModel modelo, out string saiMensagem, out int saiId);

        bool ConfirmarConta(string utilizador, out string saiMensagem, out int saiId);

        bool AlteraDataUltimoAcesso(string utilizador, out string saiMensagem, out int saiId);

        bool AlteraPassword(string utilizador, string password, out string saiMensagem, out int saiId);

        bool ApagaRegisto(string utilizador, out string saiMensagem, out int saiId);

        bool VerificaSeExiste(string utilizador);

        bool VerificaSeExistePeloNifRegisto(string nif);

        /// <summary>
        /// Checks a username and password and outputs an id. A separate call recovers a password
        /// for a username.
        /// </summary>
        bool LoginCorrecto(string utilizador, string senhaAcesso, out int saiId);

        bool RecuperaPassword(string utilizador, out int saiId);
    }
}
