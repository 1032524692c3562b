/*
 * Contract for members: list all, fetch by id, and add, change and delete. Each write returns
 * success, a message and an id.
 */
using PortalDasOficinas.Logic.Model.PortalDasOficinas.Membros;
using System.Collections.Generic;

namespace PortalDasOficinas.Logic.Repository.PortalDasOficinas.Membros
{
    public interface IMembrosLogic
    {
        List<MembrosModel> DevolveTodos();

        MembrosModel DevolveRegistoPeloId(int id);

        bool AdicionaRegisto(MembrosModel modelo, out string saiMensagem, out int saiId);

        bool AlteraRegisto(MembrosModel modelo, out string saiMensagem, out int saiId);

        bool ApagaRegisto(int id, out string saiMensagem, out int saiId);
    }
}
