/*
 * Contract for slides: listing by id and name, fetching one, and insert, update and delete, each
 * handing back a message through an out parameter.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Slides;

namespace Dal.GestocOnline.Data.Slides.Interfaces
{
    public interface ItbSlides_Dal
    {
        List<tbSlides_Model> DevolveRegistos(int id, string nome);
        tbSlides_Model DevolveRegistosPorId(int id);
        bool NovoRegisto(tbSlides_Model registo, out string saiMensagem, out int saiId);
        bool AlteraRegisto(tbSlides_Model registo, out string saiMensagem);
        bool ApagaRegisto(int id, out string saiMensagem);
    }
}
