/*
 * Contract for attachment types: listing by id and name, fetching one, and insert, update and
 * delete, each returning a message through out parameters.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.TipoAnexos;

namespace Dal.GestocOnline.Data.TipoAnexos.Interfaces
{
    public interface ItbTipoAnexos_Dal
    {
        List<tbTipoAnexo_Model> DevolveRegistos(int id, string nome);
        tbTipoAnexo_Model DevolveRegistosPorId(int id);
        bool NovoRegisto(tbTipoAnexo_Model registo, out string saiMensagem, out int saiId);
        bool AlteraRegisto(tbTipoAnexo_Model registo, out string saiMensagem);
        bool ApagaRegisto(int id, out string saiMensagem);
    }
}
