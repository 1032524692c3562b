/*
 * Turns per-branch financial figures into rows ready for charts. GetAnalisePorFilial loads rows
 * through AnaliseFinanceiraDal and appends a totals row, then attaches two small charts to every
 * row. It next appends a carrier row holding a chart of invoiced value across rows and sorts
 * everything by IdFilial. The reserved ids 999 (totals) and 9999 (combined chart) mark the
 * synthetic rows.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.PortalGestao;
using Model.PortalGestao;
using System;
using System.Web;

namespace Logic.PortalGestao
{
    public class AnaliseFinanceiraLogic
    {
        private AnaliseFinanceiraDal _analiseFinanceiraDal;

        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/PortalGestao/");

        private string con = "";

        public AnaliseFinanceiraLogic()
        {
            con = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            _analiseFinanceiraDal = new AnaliseFinanceiraDal(con);
        }

        public AnaliseFinanceiraLogic(string con)
        {
            this.con = con;
            _analiseFinanceiraDal = new AnaliseFinanceiraDal(con);
        }

        public List<AnaliseFinanceiraModel> GetAnalisePorFilial(DateTime dataDe, DateTime dataAte, int byFilial)
        {
            var pastaFicheirosSql = this.pastaFicheirosSql + "AnaliseFinanceira.sql";

            var listaTipoDoc = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("PortalGestao_TipoDocumentosAnaliseFinanceira").Valor.Split(';').ToList();

            List<AnaliseFinanceiraModel> result = _analiseFinanceiraDal.GetAnalisePorFilial(dataDe, dataAte, listaTipoDoc, byFilial, pastaFicheirosSql).ToList();

            // Totals row with reserved id 999 and name Geral, summed over the Dal rows only; on an
            // empty result every sum is zero. Because it is added before the loop, it also gets
            // its own two charts and, having a positive id, its own bar in the combined chart.
            result.Add(new AnaliseFinanceiraModel
            {
                IdFilial = 999,
                NomeFilial = "Geral",
                TotalOutrosProcessos = result.Sum(p => p.TotalOutrosProcessos),
                TotalProcessos = result.Sum(p => p.TotalProcessos),
                TotalProcessosFechados = result.Sum(p => p.TotalProcessosFechados),
                TotalProcessosNaoAdjudicados = result.Sum(p => p.TotalProcessosNaoAdjudicados),
                ValorFaturado = result.Sum(p => p.ValorFaturado),
                ValorMaoObra = result.Sum(p => p.ValorMaoObra),
                ValorNaoAdjudicado = result.Sum(p => p.ValorNaoAdjudicado),
                ValorPecas = result.Sum(p => p.ValorPecas),
            });

            // Palette for the combined chart's bars: 19 colours, reused cyclically by the modulo
            // below.
            string[] cores = { "#E44424", "#FF9009", "#A2AB58", "#FFE658", "#67BCDB", "#98b296", "#8b2252", "#8e481a", "#7b68ee", "#27d683", "#436FC0", "#E87A31", "#A1A1A1", "#F9BC01", "#5997D0", "#6DA946", "#264376", "#EB9459", "#87e6cb" };

            AnaliseFinanceiraGraficoModel graficoServicoPecas = new AnaliseFinanceiraGraficoModel();

            AnaliseFinanceiraGraficoModel modelGrafico = new AnaliseFinanceiraGraficoModel()
            {
                datasets = new List<GraficoDataSet>(),
                labels = new List<string>()
            };
            // One dataset shared by all bars of the combined chart. Each qualifying row adds a
            // label, a colour and its ValorFaturado at the same index, so the three lists stay
            // aligned.
            GraficoDataSet dataSet = new GraficoDataSet()
            {
                backgroundColor = new List<string>(),
                data = new List<decimal>()
            };

            int pos = 0;
            foreach (var item in result)
            {
                // Only rows with a positive IdFilial become bars, but pos advances for every row,
                // so colours follow row position rather than bar count. Example: the 20th row has
                // pos 19, 19 % 19 = 0, and reuses the first colour.
                if (item.IdFilial > 0)
                {
                    modelGrafico.labels.Add(item.NomeFilial);
                    dataSet.backgroundColor.Add(cores[pos % cores.Length]);
                    dataSet.data.Add(item.ValorFaturado);
                    // Overwritten on each qualifying row, so the dataset label ends as Geral, the
                    // last row in the list at this point.
                    dataSet.label = item.NomeFilial;
                }

                // Per-row chart of ValorMaoObra against ValorPecas. A new instance is built for
                // each chart and stored in the row before the variable is reassigned, so the two
                // charts stay separate objects.
                graficoServicoPecas = new AnaliseFinanceiraGraficoModel()
                {
                    labels = new List<string> { "Mão Obra", "Peças" },
                    datasets = new List<GraficoDataSet>()
                    {
                      new GraficoDataSet{
                          backgroundColor = new List<string>{"#E44424","#FF9009"},
                          data = new List<decimal>{item.ValorMaoObra, item.ValorPecas},
                          label = item.NomeFilial
                      }
                   }
                };
                item.graficoServicoPecas = graficoServicoPecas;

                graficoServicoPecas = new AnaliseFinanceiraGraficoModel()
                {
                    labels = new List<string> { "Faturação", "Não Adjudicado" },
                    datasets = new List<GraficoDataSet>()
                    {
                      new GraficoDataSet{
                          backgroundColor = new List<string>{"#A2AB58","#FFE658"},
                          data = new List<decimal>{item.ValorFaturado, item.ValorNaoAdjudicado },
                          label = item.NomeFilial
                      }
                   }
                };
                item.graficoFaturacaoNaoAdjudicado = graficoServicoPecas;

                pos++;

            }
            
            modelGrafico.datasets.Add(dataSet);
            // Carrier row with id 9999 and zeroed figures; its graficoServicoPecas field holds the
            // combined chart instead of a per-row chart.
            result.Add(new AnaliseFinanceiraModel
            {
                IdFilial = 9999,
                NomeFilial = "",
                TotalOutrosProcessos = 0,
                TotalProcessos = 0,
                TotalProcessosFechados = 0,
                TotalProcessosNaoAdjudicados = 0,
                ValorFaturado = 0,
                ValorMaoObra = 0,
                ValorNaoAdjudicado = 0,
                ValorPecas = 0,
                graficoServicoPecas = modelGrafico,
            });

            // Stable sort by id: with branch ids 1, 2 and 3 the order becomes 1, 2, 3, 999
            // (Geral), 9999 (chart). Branch ids above 999 would sort after Geral.
            result = result.OrderBy(p => p.IdFilial).ToList();

            return result;
        }

    }
}
