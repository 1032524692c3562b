/*
 * Contract linking portal user groups to pages: list all links, add one, and delete one addressed
 * by group id and a controller-page string.
 */
using PortalDasOficinas.Logic.Model.PortalDasOficinas.GruposUtilizadores;
using System.Collections.Generic;

namespace PortalDasOficinas.Logic.Repository.PortalDasOficinas.GruposUtilizadores
{
    public interface IGruposUtilizadoresPaginasLogic
    {
        List<GruposUtilizadoresPaginasModel> DevolveTodos();

        bool AdicionaRegisto(GruposUtilizadoresPaginasModel modelo, out string saiMensagem, out int saiId);

        bool ApagaRegisto(int idGrupoUtilizador, string controllerPagina, out string saiMensagem, out int saiId);
    }
}
