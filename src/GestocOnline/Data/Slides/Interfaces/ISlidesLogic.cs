/*
 * Contract for slide records. Create, change and delete return success with a message in
 * saiMensagem, and NovoRegisto also outputs the new id.
 */
using Logic.GestocOnline.Model.Slides;
using System.Collections.Generic;

namespace Logic.GestocOnline.Data.Slides.Interfaces
{
    public interface ISlidesLogic
    {
        bool AlterarRegisto(SlidesModel documento, out string saiMensagem);
        bool ApagaRegisto(int id, out string saiMensagem);
        SlidesModel DevolveRegistoPorId(int id);
        List<SlidesModel> DevolveRegistos(int id, string nome);
        bool NovoRegisto(SlidesModel documento, out string saiMensagem, out int saiId);
    }
}
