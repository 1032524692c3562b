/*
 * Business-layer wrapper over the agendamento data access: each method creates a new
 * AgendamentoDal and forwards the call. Only creation and deletion add checks of their own.
 * Creation first asks UtilizadoresDal whether the creating user exists. Deletion first reloads the
 * record through DevolveRegistoId and refuses unless its IdEstado is 0. These checks report
 * refusal as false plus a text in the out parameter rather than by throwing.
 */
using Model.PortalOficinasV2;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Logic.PortalOficinasV2
{
    public class AgendamentoLogic
    {
        /// <summary>
        /// Adiciona Registo
        /// </summary>
        /// <param name="model">Model</param>
        /// <returns>bool</returns>
        public bool AdicionaRegisto(AgendamentosModel model, out string saiMensagem)
        {
            Dal.PortalOficinasV2.UtilizadoresDal _utilizadoresDal = new Dal.PortalOficinasV2.UtilizadoresDal();

            // The existence check runs before any AgendamentoDal is created, so a model whose
            // UtilizadorCriacao is unknown never reaches the insert.
            var utilizadorExiste = _utilizadoresDal.ExisteRegisto(model.UtilizadorCriacao);

            if (!utilizadorExiste)
            {
                // As an out parameter, saiMensagem must be set on every return path; on this path
                // it holds the refusal reason shown to the caller.
                saiMensagem = "Utilizador não existe!";
                return false;
            }


            Dal.PortalOficinasV2.AgendamentoDal agendamentoDal = new Dal.PortalOficinasV2.AgendamentoDal();

            // Past the user check, both the boolean result and the message come straight from the
            // data layer's insert.
            return agendamentoDal.AdicionaRegisto(model, out saiMensagem);
        }

        /// <summary>
        /// Altera Registo
        /// </summary>
        /// <param name="model">Model</param>
        /// <returns>bool</returns>
        public bool AlterarRegisto(AgendamentosModel model, out string saiMensagem)
        {
            Dal.PortalOficinasV2.AgendamentoDal agendamentoDal = new Dal.PortalOficinasV2.AgendamentoDal();
            // No checks are made here; the model goes as given to the data layer's update.
            return agendamentoDal.AlterarRegisto(model, out saiMensagem);
        }

        /// <summary>
        /// Apaga Registo
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns>bool</returns>
        public bool ApagaRegisto(int id,out string saiMensagem)
        {

            Dal.PortalOficinasV2.AgendamentoDal agendamentoDal = new Dal.PortalOficinasV2.AgendamentoDal();

            // The state is read from the stored record, not from anything the caller passes, so
            // the check reflects the persisted state.
            Model.PortalOficinasV2.AgendamentosModel agendamento = this.DevolveRegistoId(id);

            // Only a record whose IdEstado is 0 may be deleted; any other value returns false with
            // this message and no delete is issued.
            if (agendamento.IdEstado != 0)
            {
                saiMensagem = "Não é possivél apagar agendamentos que não se encontrem no estado pedido!";
                return false;
            }

            return agendamentoDal.ApagaRegisto(id, out saiMensagem);
        }

        /// <summary>
        /// Devolve Registos paginados
        /// </summary>
        /// <param name="matricula">Matricula</param>
        /// <returns>Lista de Models</returns>
        public List<AgendamentosModel> DevolveRegistos(string matricula, int pagina, int numeroRegistos, int idCliente, out int totalRegistos)
        {
            Dal.PortalOficinasV2.AgendamentoDal agendamentoDal = new Dal.PortalOficinasV2.AgendamentoDal();
            // Paging values and the filters go through unchanged, and totalRegistos is whatever
            // the data layer reports.
            return agendamentoDal.DevolveRegistos(matricula, pagina, numeroRegistos, idCliente, out totalRegistos);

        }

        /// <summary>
        /// Devolve Registo por Id
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns>Model</returns>
        public AgendamentosModel DevolveRegistoId(int id)
        {
            Dal.PortalOficinasV2.AgendamentoDal agendamentoDal = new Dal.PortalOficinasV2.AgendamentoDal();
            return agendamentoDal.DevolveRegistoId(id);
        }

        public List<Top5VeiculosAgendados> DevolveTop5VeiculosAgendados(DateTime data, int idCliente)
        {
            Dal.PortalOficinasV2.AgendamentoDal agendamentoDal = new Dal.PortalOficinasV2.AgendamentoDal();
            List<Top5VeiculosAgendados> lstretorno = agendamentoDal.DevolveTop5VeiculosAgendados(data, idCliente);

            // Each entry is copied into a new object carrying only Matricula and Data, so any
            // other field the data layer filled is left at its default in the returned list.
            List<Top5VeiculosAgendados> lstVeiculos = lstretorno
        .Select(x => new Top5VeiculosAgendados { Matricula = x.Matricula, Data = x.Data }).ToList();

            return lstVeiculos;
        }
    }
}
