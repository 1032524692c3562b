/*
 * Contract for campaigns: list by member id, fetch by id, and add, change and delete. Each write
 * returns success, a message and an id.
 */
using ZenreDex.Dal.Model.ZenreDex.Campanhas;
using System.Collections.Generic;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Movimentos
{
    public interface ICampanhasLogic
    {
        List<CampanhasModel> DevolveTodos(int idMembro);

        CampanhasModel DevolveRegistoPeloId(int id);

        bool AdicionaRegisto(CampanhasModel modelo, out string saiMensagem, out int saiId);

        bool AlteraRegisto(CampanhasModel modelo, out string saiMensagem, out int saiId);

        bool ApagaRegisto(int id, out string saiMensagem, out int saiId);
    }
}
