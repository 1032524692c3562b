/*
 * Forwards incident-type records to the data layer as they are: a listing by id, and create,
 * update and delete calls that return the DAL's bool with its message.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Devolucoes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Devolucoes;

namespace Logic.Devolucoes
{
    public class tbWeb_DTiposIncidencia_Logic
    {
        /// <summary>
        /// Built per instance from the Valor of the Global_ConnectionGestoc configuration record.
        /// </summary>
        private readonly tbWeb_DTiposIncidencia_Dal tbWebDTiposIncidenciasDal = new tbWeb_DTiposIncidencia_Dal(
            new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        public List<tbWeb_DTiposIncidencia_Model> DevolveRegistos(int id)
        {
            return tbWebDTiposIncidenciasDal.DevolveRegistos(id);
        }

        public bool NovoTipoIncidencia(tbWeb_DTiposIncidencia_Model model, out string saiMensagem)
        {
            return tbWebDTiposIncidenciasDal.NovoTipoIncidencia(model, out saiMensagem);
        }

        public bool AlteraTipoIncidencia(tbWeb_DTiposIncidencia_Model model, out string saiMensagem)
        {
            return tbWebDTiposIncidenciasDal.AlteraTipoIncidencia(model, out saiMensagem);
        }

        /// <summary>
        /// Deletes by id only; no existence check happens here, unlike user-group deletion.
        /// </summary>
        public bool ApagaTipoIncidencia(int id, out string saiMensagem)
        {
            return tbWebDTiposIncidenciasDal.ApagaTipoIncidencia(id, out saiMensagem);
        }
    }
}
