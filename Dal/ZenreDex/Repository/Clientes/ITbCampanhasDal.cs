/*
 * Declares the campaign operations: listing by member, fetching by id, and adding, changing and
 * deleting, with each write reporting a message and a record id.
 */
using System.Collections.Generic;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Campanhas;

namespace ZenreDex.Dal.Repository.ZenreDex.Clientes
{
    public interface ITbCampanhasDal
    {
        List<TbCampanhas> DevolveTodos(int idMembro);
        TbCampanhas DevolveRegistoPeloId(int id);
        bool AdicionaRegisto(TbCampanhas modelo, out string saiMensagem, out int saiId);
        /// <summary>
        /// saiId gives back a record id for changes and deletes as well as for adds.
        /// </summary>
        bool AlteraRegisto(TbCampanhas modelo, out string saiMensagem, out int saiId);
        bool ApagaRegisto(int id, out string saiMensagem, out int saiId);
    }
}
