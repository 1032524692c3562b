/*
 * Serves agenda task data through AgendaTarefasDal. Each read method builds the path of a SQL file
 * in the app's ~/Querys/Agenda/ folder and passes it to the DAL along with its filters.
 * DevolveResumoOcupacoes walks each day in a date range and cuts a start and end time out of the
 * "Tempos;Horario" global value. For every day it joins the DAL occupancy summary with that day's
 * task total and total rate. DevolveTarefa reuses the task list query with only the id set. The
 * write methods convert the agenda model to tbFuncionarios_Tarefas_Model and pass it to
 * tbFuncionarios_Tarefas_Logic.
 */
using Dal.Agenda;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.Zensazo;
using Model.Agenda;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Model.Gestoc;
using System.Web;

namespace Logic.Agenda
{
    public class AgendaTarefas_Logic
    {
        #region Declaracoes

        /// <summary>
        /// The connection string comes from configuration key "Global_ConnectionGestoc" when the
        /// instance is built, so every instance reads configuration and owns its own DAL.
        /// </summary>
        private readonly Dal.Agenda.AgendaTarefas_Dal AgendaTarefasDal =
            new Dal.Agenda.AgendaTarefas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        /// <summary>
        /// HttpContext.Current is null outside a web request, so building this class outside a
        /// request throws. File names are appended directly, so the folder path must keep its
        /// trailing separator.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Agenda/");

        #endregion

        #region Devolve

        /// <summary>
        /// Every filter is passed through unchanged. Whether zero, empty or MinValue means "no
        /// filter" is decided by the DAL and AgendaDevolveTarefas.sql.
        /// </summary>
        public List<AgendaTarefa_Model> DevolveRegistos(int inCodigo, int inFuncionario, List<string> teDocumento_Tipo,
            int inDocumento_Numero, DateTime dhData_Inicio, DateTime dhData_Fim, string teDescricao, string matricula,
            int inGrupo, bool excluiDocumentosFechados, List<string> fechosTipoExcluir, int filial)
        {
            string pasta = pastaFicheirosSql + "AgendaDevolveTarefas.sql";

            return AgendaTarefasDal.DevolveRegistos(inCodigo, inFuncionario, teDocumento_Tipo, inDocumento_Numero,
                dhData_Inicio, dhData_Fim, teDescricao, matricula, inGrupo, excluiDocumentosFechados, fechosTipoExcluir,
                filial, pasta);
        }

        public List<AgendaResumoOcupacoes_Model> DevolveResumoOcupacoes(DateTime diaInicio, DateTime diaFim, int filial)
        {
            string pasta = pastaFicheirosSql + "AgendaDevolveTaxasOcupacaoPorDia.sql";

            var resposta = new List<AgendaResumoOcupacoes_Model>();

            CultureInfo provider = CultureInfo.InvariantCulture;
            
            // First() throws InvalidOperationException if no global row is returned for
            // "Tempos;Horario".
            var returnHorario =
                new tbGlobais_Logic().DevolveRegistos("Tempos;Horario").First();

            var inicioHTemp = returnHorario.teValor;
            string fromDateTemp = string.Empty;

            var days = new Auxiliar_Logic().EachDay(diaInicio, diaFim);

            DateTime from = new DateTime();
            DateTime to = new DateTime();
            foreach (var day in days)
            {

                // The schedule is read by position: characters 0 to 4 give the start time and 18
                // to 22 give the end time. teValor must therefore be at least 23 characters long,
                // or Substring throws. For example, if those ranges hold "09:00" and "18:00", each
                // day gets a 09:00 to 18:00 window.
                fromDateTemp = $"{day:dd/MM/yyyy} {inicioHTemp.Substring(0, 5)}";
                @from = DateTime.Parse(fromDateTemp);

                fromDateTemp = $"{day:dd/MM/yyyy} {inicioHTemp.Substring(18, 5)}";
                to = DateTime.Parse(fromDateTemp);
                
                var resumoOcupacoes = new AgendaResumoOcupacoes_Model();

                // from2 and to2 hold the same start and end times in yyyy-MM-dd HH:mm:ss form.
                // They bound the working window given to the occupancy query.
                DateTime from2 = DateTime.Parse(day.ToString("yyyy-MM-dd") + " " + inicioHTemp.Substring(0, 5) +
                                                          ":00");

                DateTime to2 = DateTime.Parse(day.ToString("yyyy-MM-dd") + " " + inicioHTemp.Substring(18, 5) +
                                                        ":00");

                // This configuration value is read again on every pass of the loop and sent to the
                // query as the closure types to hide.
                string fechoTipoEsconder = new Configuracoes_Logic().DevolveRegistoUnico("Agenda_FechoTipoEscondidos").Valor;

                // The DAL returns the summary object for the day, which replaces the empty one
                // created above.
                resumoOcupacoes =
                    AgendaTarefasDal.DevolveResumoOcupacoes(day, from2, to2, filial, 
                    fechoTipoEsconder, pasta);

                // Both totals are fetched with separate queries and take `from`, the day set to
                // its start time.
                resumoOcupacoes.TotalTarefas = DevolveTotalTarefasDia(from, filial);
                resumoOcupacoes.TaxaOcupacaoTotal = DevolveTaxaTotalDia(from, filial);

                resposta.Add(resumoOcupacoes);
                
            }


            // The list holds one entry per day from EachDay, in that order. It is empty if EachDay
            // yields no days.
            return resposta;
        }

        /// <summary>
        /// Uses the same positional schedule window as DevolveResumoOcupacoes, but for a single day
        /// and filtered by group and branch.
        /// </summary>
        public List<AgendaTaxaOcupacaoFuncionario_Model> DevolveTaxaFuncionarios(DateTime dia, int inGrupo,
            int filial)
        {
            string pasta = pastaFicheirosSql + "AgendaDevolveTaxaOcupacaoFuncionariosPorDia.sql";

            var returnHorario =
                new tbGlobais_Logic().DevolveRegistos("Tempos;Horario").First();

            var inicioHTemp = returnHorario.teValor;

            DateTime inicioH = DateTime.Parse(dia.ToString("yyyy-MM-dd") + " " + inicioHTemp.Substring(0, 5) +
                                              ":00");
            DateTime fimH = DateTime.Parse(dia.ToString("yyyy-MM-dd") + " " + inicioHTemp.Substring(18, 5) +
                                           ":00");

            string fechoTipoEsconder = new Configuracoes_Logic().DevolveRegistoUnico("Agenda_FechoTipoEscondidos").Valor;
            

            return AgendaTarefasDal.DevolveTaxaFuncionarios(dia, inicioH, fimH, inGrupo, filial,
                fechoTipoEsconder, pasta);
        }

        public int DevolveTotalTarefasDia(DateTime dia, int filial)
        {
            string pasta = pastaFicheirosSql + "AgendaDevolveTotalTarefasDia.sql";

            return AgendaTarefasDal.DevolveTotalTarefasDia(dia, filial, pasta);
        }

        public decimal DevolveTaxaTotalDia(DateTime dia, int filial)
        {
            string pasta = pastaFicheirosSql + "AgendaDevolveTaxaOcupacaoTotalDia.sql";

            return AgendaTarefasDal.DevolveTaxaTotalDia(dia, filial, pasta);
        }

        /// <summary>
        /// The list query is run with only the id set: zeros, empty lists, empty strings and
        /// DateTime.MinValue fill every other filter. The method returns null when no row comes
        /// back, and the first row when several do.
        /// </summary>
        public AgendaTarefa_Model DevolveTarefa(int id)
        {
            string pasta = pastaFicheirosSql + "AgendaDevolveTarefas.sql";

            var resposta = AgendaTarefasDal.DevolveRegistos(id, 0, new List<string>(), 0, DateTime.MinValue, DateTime.MinValue,
                string.Empty, string.Empty, 0, false, new List<string>(), 0,
                pasta);

            if (resposta == null || !resposta.Any())
            {
                return null;
            }

            return resposta.First();
        }

        #endregion

        #region Nova / Altera / Apaga

        /// <summary>
        /// The success flag and message come from tbFuncionarios_Tarefas_Logic.AlteraRegisto once
        /// the model has been converted.
        /// </summary>
        public bool AlteraTarefa(AgendaTarefa_Model model, out string saiMensagem)
        {
            var tarefa = new tbFuncionarios_Tarefas_Model(model);

            return new tbFuncionarios_Tarefas_Logic().AlteraRegisto(tarefa, out saiMensagem);
        }

        /// <summary>
        /// The int result is whatever InsereRegisto returns, and saiMensagem carries its message.
        /// </summary>
        public int NovaTarefa(AgendaTarefa_Model model, out string saiMensagem)
        {
            var tarefa = new tbFuncionarios_Tarefas_Model(model);

            return new tbFuncionarios_Tarefas_Logic().InsereRegisto(tarefa, out saiMensagem);
        }

        public bool ApagaTarefa(int inCodigo, out string saiMensagem)
        {
            return new tbFuncionarios_Tarefas_Logic().ApagaRegisto(inCodigo, out saiMensagem);
        }

        #endregion
    }
}
