/*
 * Contract for group-page grants: list, add and delete, with each grant addressed by group id and
 * controller name because it has no id of its own.
 */
using System.Collections.Generic;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.GruposUtilizadores;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.GruposUtilizadores
{
    public interface ITbGruposUtilizadoresPaginasDal
    {
        List<TbGruposUtilizadoresPaginas> DevolveTodos();
        bool AdicionaRegisto(TbGruposUtilizadoresPaginas modelo, out string saiMensagem, out int saiId);
        bool ApagaRegisto(int idGrupoUtilizador, string controllerPagina, out string saiMensagem, out int saiId);
    }
}
