/*
 * Contract for the portal's access history: list all entries, list one user's entries, and add an
 * entry that returns success, a message and an id.
 */
using PortalDasOficinas.Logic.Model.PortalDasOficinas.Utilizadores;
using System.Collections.Generic;

namespace PortalDasOficinas.Logic.Repository.PortalDasOficinas.Utilizadores
{
    public interface IUtilizadoresHistoricoAcessosLogic
    {
        List<UtilizadoresHistoricoAcessosModel> DevolveTodos();

        List<UtilizadoresHistoricoAcessosModel> DevolveRegistoPeloUtilizador(string utilizador);

        bool AdicionaRegisto(UtilizadoresHistoricoAcessosModel modelo, out string saiMensagem, out int saiId);
    }
}
