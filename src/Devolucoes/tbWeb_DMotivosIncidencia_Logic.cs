/*
 * Passes incident-reason records to the data layer unchanged: a listing filtered by id and
 * incident type, plus create, update and delete calls, each returning the DAL's bool and filling
 * saiMensagem from it.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Devolucoes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Devolucoes;

namespace Logic.Devolucoes
{
    public class tbWeb_DMotivosIncidencia_Logic
    {
        /// <summary>
        /// Each instance looks up Global_ConnectionGestoc and builds its DAL from that record's
        /// Valor.
        /// </summary>
        private readonly tbWeb_DMotivosIncidencia_Dal tbWebDMotivosIncidenciasDal = new tbWeb_DMotivosIncidencia_Dal(
            new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        /// <summary>
        /// Both filters go to the DAL as given; this layer adds no defaults.
        /// </summary>
        public List<tbWeb_DMotivosIncidencia_Model> DevolveRegistos(int id, int tipoIncidencia)
        {
            return tbWebDMotivosIncidenciasDal.DevolveRegistos(id, tipoIncidencia);
        }

        public bool NovoMotivoIncidencia(tbWeb_DMotivosIncidencia_Model model, out string saiMensagem)
        {
            return tbWebDMotivosIncidenciasDal.NovoMotivoIncidencia(model, out saiMensagem);
        }

        public bool AlteraMotivoIncidencia(tbWeb_DMotivosIncidencia_Model model, out string saiMensagem)
        {
            return tbWebDMotivosIncidenciasDal.AlteraMotivoIncidencia(model, out saiMensagem);
        }

        public bool ApagaMotivoIncidencia(int id, out string saiMensagem)
        {
            return tbWebDMotivosIncidenciasDal.ApagaMotivoIncidencia(id, out saiMensagem);
        }
    }
}
