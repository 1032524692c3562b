/*
 * Forwards incident-state records to the data layer unchanged: a paged listing, a listing by user
 * group, and create, update and delete calls that each report success as a bool with a message in
 * saiMensagem.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Devolucoes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Devolucoes;

namespace Logic.Devolucoes
{
    public class tbWeb_DEstadosIncidencia_Logic
    {
        /// <summary>
        /// The connection string comes from the Valor of the Global_ConnectionGestoc record, looked
        /// up each time this class is constructed.
        /// </summary>
        private readonly tbWeb_DEstadosIncidencia_Dal tbWebDEstadosIncidenciaDal = new tbWeb_DEstadosIncidencia_Dal(
            new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        /// <summary>
        /// pagina and numeroRegistos are nullable and passed on as given; totalRegistos is whatever
        /// count the DAL sets.
        /// </summary>
        public List<tbWeb_DEstadosIncidencia_Model> DevolveRegistos(int id, int estado, int incidencia, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            return tbWebDEstadosIncidenciaDal.DevolveRegistos(id, estado, incidencia, pagina, numeroRegistos, out totalRegistos);
        }

        public List<tbWeb_DEstadosIncidencia_Model> DevolveRegistos_GrupoUtilizador(int tipoIncidencia, int grupoUtilizador)
        {
            return tbWebDEstadosIncidenciaDal.DevolveRegistos_GrupoUtilizador(tipoIncidencia, grupoUtilizador);
        }

        public bool NovoRegisto(tbWeb_DEstadosIncidencia_Model estado, out string saiMensagem)
        {
            return tbWebDEstadosIncidenciaDal.NovoRegisto(estado, out saiMensagem);
        }

        public bool AlteraRegisto(tbWeb_DEstadosIncidencia_Model estado, out string saiMensagem)
        {
            return tbWebDEstadosIncidenciaDal.AlteraRegisto(estado, out saiMensagem);
        }

        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            return tbWebDEstadosIncidenciaDal.ApagaRegisto(id, out saiMensagem);
        }
    }
}
