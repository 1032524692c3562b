/*
 * Contract for member storage that TbMembrosDal fulfils: list, lookup by id, and insert, update
 * and delete, each reporting a flag, a message and an id.
 */
using System.Collections.Generic;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Membros;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Membros
{
    public interface ITbMembrosDal
    {
        List<TbMembros> DevolveTodos();
        TbMembros DevolveRegistoPeloId(int id);
        bool AdicionaRegisto(TbMembros modelo, out string saiMensagem, out int saiId);
        bool AlteraRegisto(TbMembros modelo, out string saiMensagem, out int saiId);
        bool ApagaRegisto(int id, out string saiMensagem, out int saiId);
    }
}
