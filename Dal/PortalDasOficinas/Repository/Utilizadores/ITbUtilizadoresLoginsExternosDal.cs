/*
 * Contract for external login links: lookups by login, by provider and key, or by provider and
 * login, plus add, delete and an existence check, with each link addressed by login and provider.
 */
using System.Collections.Generic;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores
{
    public interface ITbUtilizadoresLoginsExternosDal
    {
        List<TbUtilizadoresLoginsExternos> DevolveTodos();
        List<TbUtilizadoresLoginsExternos> DevolveRegistoPeloUtilizador(string utilizador);
        /// <summary>
        /// TbUtilizadoresLoginsExternosDal returns null here when no link matches.
        /// </summary>
        TbUtilizadoresLoginsExternos DevolveRegistoPeloFornecedorLogin(string fornecedorLogin, string chaveLogin);
        TbUtilizadoresLoginsExternos DevolveRegistoPeloFornecedorLoginUtilizador(string fornecedorLogin, string utilizador);
        bool AdicionaRegisto(TbUtilizadoresLoginsExternos modelo, out string saiMensagem, out int saiId);
        bool ApagaRegisto(string utilizador, string fornecedorLogin, out string saiMensagem, out int saiId);
        bool VerificaSeExiste(string utilizador, string fornecedorLogin);
    }
}
