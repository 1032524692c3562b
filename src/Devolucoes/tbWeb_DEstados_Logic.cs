/*
 * Thin pass-through to the state DAL: a listing filtered by id and an optional operacional flag,
 * plus create, update and delete calls that each return the DAL's bool and message.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Devolucoes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Devolucoes;

namespace Logic.Devolucoes
{
    public class tbWeb_DEstados_Logic
    {
        /// <summary>
        /// The field initializer looks up the Global_ConnectionGestoc record per instance and hands
        /// its Valor to the DAL.
        /// </summary>
        private readonly tbWeb_DEstados_Dal tbWebDEstadosDal = new tbWeb_DEstados_Dal(
            new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        public List<tbWeb_DEstados_Model> DevolveRegistos(int id, bool? operacional)
        {
            return tbWebDEstadosDal.DevolveRegistos(id, operacional);
        }

        public bool NovoEstado(tbWeb_DEstados_Model estado, out string saiMensagem)
        {
            return tbWebDEstadosDal.NovoEstado(estado, out saiMensagem);
        }

        public bool AlteraEstado(tbWeb_DEstados_Model estado, out string saiMensagem)
        {
            return tbWebDEstadosDal.AlteraEstado(estado, out saiMensagem);
        }

        public bool ApagaEstado(int id, out string saiMensagem)
        {
            return tbWebDEstadosDal.ApagaEstado(id, out saiMensagem);
        }
    }
}
