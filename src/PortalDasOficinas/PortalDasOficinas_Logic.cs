using Logic.Agenda;
using Logic.Zensazo;
using Model.Agenda;
using Model.PortalDasOficinas;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Logic.PortalDasOficinas
{
    public class PortalDasOficinas_Logic
    {
        private class Periodo
        {
            public DateTime Inicio { get; set; }
            public DateTime Fim { get; set; }
        }

        private class Feriado
        {
            public int Dia { get; set; }
            public int Mes { get; set; }
            public int Ano { get; set; }
        }

        /// <summary>
        /// Returns free slots per employee of the branch, for each day in the range that is not a
        /// holiday. A slot is a run of consecutive 45-minute periods that overlap no task and no
        /// leave.
        /// </summary>
        public List<Vagas_Model> DevolveVagas(DateTime diaInicio, DateTime diaFim, int byFilial)
        {
            List<Vagas_Model> vagas = new List<Vagas_Model>();
            // hTrabalho is read by fixed positions as "HH:mm" fields: 0-4 morning start, 6-10
            // morning end, 12-16 afternoon start, 18-22 afternoon end. A shorter value makes
            // Substring throw.
            string hTrabalho = new Zensazo.tbGlobais_Logic().DevolveRegistos("Tempos;Horario").First().teValor;
            var provider = CultureInfo.InvariantCulture;
            var data = DateTime.Now;
            string strInicioManha = String.Format("{0:dd/MM/yyyy} {1}", data, hTrabalho.Substring(0, 5));
            DateTime dtInicioManha = DateTime.ParseExact(strInicioManha, "dd/MM/yyyy HH:mm", provider);
            string strFimManha = String.Format("{0:dd/MM/yyyy} {1}", data, hTrabalho.Substring(6, 5));
            DateTime dtFimManha = DateTime.ParseExact(strFimManha, "dd/MM/yyyy HH:mm", provider);
            string strInicioTarde = String.Format("{0:dd/MM/yyyy} {1}", data, hTrabalho.Substring(12, 5));
            DateTime dtInicioTarde = DateTime.ParseExact(strInicioTarde, "dd/MM/yyyy HH:mm", provider);
            string strFimTarde = String.Format("{0:dd/MM/yyyy} {1}", data, hTrabalho.Substring(18, 5));
            DateTime dtFimTarde = DateTime.ParseExact(strFimTarde, "dd/MM/yyyy HH:mm", provider);
            // The second morning defaults to 08:00-08:00 and is only read when the value holds at
            // least 35 characters. Neither parsed time is used further below.
            string strInicioManha2 = String.Format("{0:dd/MM/yyyy} 08:00", data);
            string strFimManha2 = String.Format("{0:dd/MM/yyyy} 08:00", data);
            if(hTrabalho.Length >= 35)
            {
                strInicioManha2 = String.Format("{0:dd/MM/yyyy} {1}", data, hTrabalho.Substring(24, 5));
                strFimManha2 = String.Format("{0:dd/MM/yyyy} {1}", data, hTrabalho.Substring(30, 5));
            }
            DateTime dtInicioManha2 = DateTime.ParseExact(strInicioManha2, "dd/MM/yyyy HH:mm", provider);
            DateTime dtFimManha2 = DateTime.ParseExact(strFimManha2, "dd/MM/yyyy HH:mm", provider);

            int minutos = 45;
            List<Periodo> periodosManha = new List<Periodo>();
            List<Periodo> periodosTarde = new List<Periodo>();
            // Periods are laid from the start in 45-minute steps, so the last one can run past the
            // end of the shift. For example, 09:00-12:00 gives four periods, the last ending at
            // 12:00, while 09:00-12:10 gives five, the last ending at 12:45.
            while (dtInicioManha < dtFimManha)
            {
                periodosManha.Add(new Periodo() { Inicio = dtInicioManha, Fim = dtInicioManha.AddMinutes(minutos) });
                dtInicioManha = dtInicioManha.AddMinutes(minutos);
            }
            while (dtInicioTarde < dtFimTarde)
            {
                periodosTarde.Add(new Periodo() { Inicio = dtInicioTarde, Fim = dtInicioTarde.AddMinutes(minutos) });
                dtInicioTarde = dtInicioTarde.AddMinutes(minutos);
            }

            Zensazo.tbFeriados_Logic logicFeriados = new Zensazo.tbFeriados_Logic();
            List<Feriado> feriados = new List<Feriado>();
            var resultado = logicFeriados.DevolveRegistos(0, DateTime.MinValue, "").ToList();
            if (resultado != null)
            {
                foreach (var feriado in resultado)
                {
                    // Day and month are taken by splitting the date's default ToString on '/', so
                    // this assumes a day/month order in the current culture.
                    feriados.Add(new Feriado()
                    {
                        Dia = Int32.Parse(feriado.dhData_Feriado.ToString().Split('/')[0]),
                        Mes = Int32.Parse(feriado.dhData_Feriado.ToString().Split('/')[1]),
                        Ano = feriado.dhData_Feriado.Year
                    });
                }
            }

            var funcionarios = new Zensazo.tbFuncionarios_Logic().DevolveRegistos(0, 0, string.Empty, byFilial, null, null, null, null);
            DateTime minInicio = DateTime.MinValue;
            DateTime minFim = DateTime.MinValue;
            // This is the same list as periodosManha, not a copy, so the afternoon periods are
            // appended to the morning list.
            List<Periodo> horarioTrabalho = periodosManha;
            horarioTrabalho.AddRange(periodosTarde);
            bool disponivel = true;
            List<DateTime> days = new Auxiliar_Logic().EachDay(diaInicio, diaFim);
            foreach (var funcionario in funcionarios)
            {
                int totalFerias;
                var ferias = new Zensazo.tbFuncionarios_Ferias_Logic().DevolveRegistos(0, funcionario.byCodigo, DateTime.MinValue, DateTime.MinValue, 0, 0, null, null, out totalFerias);
                // Tasks are loaded from the earliest day in the range. If days is empty, First()
                // throws.
                var tarefas = new AgendaTarefas_Logic().DevolveRegistos(0, funcionario.byCodigo, new List<string>(), 0, days.OrderBy(x => x.Date).First().Date, DateTime.MinValue, string.Empty, string.Empty, 0, false, new List<string>(), 0);
                // Holidays are matched on day and month only, so a holiday recorded in one year
                // also blocks that date in every year.
                foreach (var day in days.Where(x => !feriados.Any(y => y.Dia == x.Day && y.Mes == x.Month)))
                {

                    // Each period's date is overwritten in place with the current day, keeping
                    // only its time of day. The list is reused for every day and every employee.
                    foreach (Periodo periodo in horarioTrabalho)
                    {
                        periodo.Inicio = DateTime.ParseExact(String.Format("{0:dd/MM/yyyy} {1:HH:mm}", day, periodo.Inicio), "dd/MM/yyyy HH:mm", provider);
                        periodo.Fim = DateTime.ParseExact(String.Format("{0:dd/MM/yyyy} {1:HH:mm}", day, periodo.Fim), "dd/MM/yyyy HH:mm", provider);
                        // This is a half-open overlap test: a task ending exactly when a period
                        // starts does not block that period.
                        disponivel = !tarefas.Any(x => x.dhData_Inicio < periodo.Fim && periodo.Inicio < x.dhData_Fim) && !ferias.Any(x => x.dhInicio < periodo.Fim && periodo.Inicio < x.dhFim);
                        if (disponivel)
                        {
                            // Consecutive free periods are merged: the open slot is kept and only
                            // its end is extended.
                            if (minInicio != DateTime.MinValue)
                            {
                                minFim = periodo.Fim;
                            }
                            else
                            {
                                minInicio = periodo.Inicio;
                                minFim = periodo.Fim;
                            }
                        }
                        else
                        {
                            // A busy period closes the open slot, if there is one, and records it.
                            if (minInicio != DateTime.MinValue)
                            {
                                vagas.Add(new Vagas_Model()
                                {
                                    IdGrupoGestoc = funcionario.inGrupo,
                                    DataInicio = minInicio,
                                    DataFim = minFim
                                });
                                minInicio = DateTime.MinValue;
                                minFim = DateTime.MinValue;
                            }
                        }
                    }

                    // Closes a slot still open at the end of the day, so slots never cross from
                    // one day to the next.
                    if (minInicio != DateTime.MinValue)
                    {
                        vagas.Add(new Vagas_Model()
                        {
                            IdGrupoGestoc = funcionario.inGrupo,
                            DataInicio = minInicio,
                            DataFim = minFim
                        });
                        minInicio = DateTime.MinValue;
                        minFim = DateTime.MinValue;
                    }
                }
            }
            return vagas;
        }
    }
}
