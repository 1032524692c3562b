/*
 * Contract for the user-group store that TbGruposUtilizadoresDal fulfils: reads by list or by id,
 * writes that return a success flag with a message and an id, and a check that a designation is
 * free for a given group.
 */
using System.Collections.Generic;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.GruposUtilizadores;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.GruposUtilizadores
{
    public interface ITbGruposUtilizadoresDal
    {
        List<TbGruposUtilizadores> DevolveTodos();
        TbGruposUtilizadores DevolveRegistoPeloId(int id);
        bool AdicionaRegisto(TbGruposUtilizadores modelo, out string saiMensagem, out int saiId);
        bool AlteraRegisto(TbGruposUtilizadores modelo, out string saiMensagem, out int saiId);
        bool ApagaRegisto(int id, out string saiMensagem, out int saiId);
        bool VerificaSeExiste(int id, string designacao);
    }
}
