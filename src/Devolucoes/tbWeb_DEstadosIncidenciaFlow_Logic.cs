/*
 * Passes flow-of-incident-state records between callers and the data layer without changing them:
 * each method forwards its arguments to the matching DAL call and returns its result, including
 * the paging total and the out message.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Devolucoes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Devolucoes;

namespace Logic.Devolucoes
{
    public class tbWeb_DEstadosIncidenciaFlow_Logic
    {
        /// <summary>
        /// Built per instance from the Valor of the Global_ConnectionGestoc configuration record,
        /// so creating this class looks up that setting first.
        /// </summary>
        private readonly tbWeb_DEstadosIncidenciaFlow_Dal tbWebDEstadosIncidenciaFlowDal = new tbWeb_DEstadosIncidenciaFlow_Dal(
            new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        public List<tbWeb_DEstadosIncidenciaFlow_Model> DevolveRegistos(int id, int estado, int incidencia, int flow, int grupoUtilizador, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            return tbWebDEstadosIncidenciaFlowDal.DevolveRegistos(id, estado, incidencia, flow, grupoUtilizador, pagina, numeroRegistos, out totalRegistos);
        }
        public bool NovoRegisto(tbWeb_DEstadosIncidenciaFlow_Model estado, out string saiMensagem)
        {
            return tbWebDEstadosIncidenciaFlowDal.NovoRegisto(estado, out saiMensagem);
        }
        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            return tbWebDEstadosIncidenciaFlowDal.ApagaRegisto(id, out saiMensagem);
        }
    }
}
