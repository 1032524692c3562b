/*
 * Contract for portal user groups: list all, fetch by id, and add, change and delete. Each write
 * returns success, a message and an id.
 */
using PortalDasOficinas.Logic.Model.PortalDasOficinas.GruposUtilizadores;
using System.Collections.Generic;

namespace PortalDasOficinas.Logic.Repository.PortalDasOficinas.GruposUtilizadores
{
    public interface IGruposUtilizadoresLogic
    {
        List<GruposUtilizadoresModel> DevolveTodos();

        GruposUtilizadoresModel DevolveRegistoPeloId(int id);

        bool AdicionaRegisto(GruposUtilizadoresModel modelo, out string saiMensagem, out int saiId);

        bool AlteraRegisto(GruposUtilizadoresModel modelo, out string saiMensagem, out int saiId);

        bool ApagaRegisto(int id, out string saiMensagem, out int saiId);

        /// <summary>
        /// Checks for an existing group by id and designation.
        /// </summary>
        bool VerificaSeExiste(int id, string designacao);
    }
}
