/*
 * Holds chart data as a list of labels and a list of GraficoDataSet series.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalGestao
{
    public class AnaliseFinanceiraGraficoModel
    {
        public List<string> labels { get; set; }
        public List<GraficoDataSet> datasets { get; set; }
    }
}
