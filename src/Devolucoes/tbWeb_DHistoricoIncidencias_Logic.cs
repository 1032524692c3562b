/*
 * Pass-through to the incident history DAL for listing by id and incident, adding an entry and
 * deleting one; tbWeb_DIncidencias_Logic creates entries here when an incident is created or
 * changes state.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Devolucoes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Devolucoes;

namespace Logic.Devolucoes
{
    public class tbWeb_DHistoricoIncidencias_Logic
    {
        /// <summary>
        /// The connection comes from the Valor of Global_ConnectionGestoc, looked up per instance.
        /// </summary>
        private readonly tbWeb_DHistoricoIncidencias_Dal tbWebDHistoricoIncidenciasDal = new tbWeb_DHistoricoIncidencias_Dal(
            new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        public List<tbWeb_DHistoricoIncidencias_Model> DevolveRegistos(int id, int idIncidencia)
        {
            return tbWebDHistoricoIncidenciasDal.DevolveRegistos(id, idIncidencia);
        }

        public bool NovoRegisto(tbWeb_DHistoricoIncidencias_Model model, out string saiMensagem)
        {
            return tbWebDHistoricoIncidenciasDal.NovoRegisto(model, out saiMensagem);
        }

        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            return tbWebDHistoricoIncidenciasDal.ApagaRegisto(id, out saiMensagem);
        }
    }
}
