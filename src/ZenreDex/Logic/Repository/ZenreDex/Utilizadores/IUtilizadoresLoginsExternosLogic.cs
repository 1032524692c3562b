/*
 * Declares the contract for records linking a user to an external login provider and key: lookups
 * by user, by provider and key, or by provider and user, plus adding, deleting and existence
 * checks.
 */
using System.Collections.Generic;
using PortalDasOficinas.Logic.Model.PortalDasOficinas.Utilizadores;

namespace ZenreDex.Logic.Repository.ZenreDex.Utilizadores
{
    public interface IUtilizadoresLoginsExternosLogic
    {
        List<UtilizadoresLoginsExternosModel> DevolveTodos();
        /// <summary>
        /// Lookup by user returns a list, so one user can have several records.
        /// </summary>
        List<UtilizadoresLoginsExternosModel> DevolveRegistoPeloUtilizador(string utilizador);
        UtilizadoresLoginsExternosModel DevolveRegistoPeloFornecedorLogin(string fornecedorLogin, string chaveLogin);
        UtilizadoresLoginsExternosModel DevolveRegistoPeloFornecedorLoginUtilizador(string fornecedorLogin, string utilizador);

        /// <summary>
        /// Both write methods return success as a bool and give back a message and an id through
        /// out parameters.
        /// </summary>
        bool AdicionaRegisto(UtilizadoresLoginsExternosModel modelo, out string saiMensagem, out int saiId);
        bool ApagaRegisto(string utilizador, string fornecedorLogin, out string saiMensagem, out int saiId);

        bool VerificaSeExiste(string utilizador, string fornecedorLogin);
    }
}
