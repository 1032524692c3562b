/*
 * Holds one branch's financial summary: process counts split into closed, not adjudicated and
 * other, the invoiced, labour, parts and not adjudicated values, and two charts.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalGestao
{
    public class AnaliseFinanceiraModel
    {
        public int IdFilial { get; set; }
        public string NomeFilial { get; set; }
        /// <summary>
        /// Nothing in this class requires TotalProcessos to equal the sum of the three split
        /// counts.
        /// </summary>
        public int TotalProcessos { get; set; }
        public int TotalProcessosFechados { get; set; }
        public int TotalProcessosNaoAdjudicados { get; set; }
        public int TotalOutrosProcessos { get; set; }
        public decimal ValorFaturado { get; set; }
        public decimal ValorMaoObra { get; set; }
        public decimal ValorPecas { get; set; }
        public decimal ValorNaoAdjudicado { get; set; }
        public AnaliseFinanceiraGraficoModel graficoServicoPecas { get; set; }
        public AnaliseFinanceiraGraficoModel graficoFaturacaoNaoAdjudicado { get; set; }
    }
}
