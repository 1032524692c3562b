/*
 * Contract for attachment type records. Create, change and delete return success with a message in
 * saiMensagem, and NovoRegisto also outputs the new id.
 */
using Logic.GestocOnline.Model.TipoAnexos;
using System.Collections.Generic;

namespace Logic.GestocOnline.Data.TipoAnexos.Interfaces
{
    public interface ITipoAnexosLogic
    {
        bool AlterarRegisto(TipoAnexosModel documento, out string saiMensagem);
        bool ApagaRegisto(int id, out string saiMensagem);
        TipoAnexosModel DevolveRegistoPorId(int id);
        List<TipoAnexosModel> DevolveRegistos(int id, string nome);
        bool NovoRegisto(TipoAnexosModel documento, out string saiMensagem, out int saiId);
    }
}
