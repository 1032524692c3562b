/*
 * Holds one chart series: its label, background colours as strings and decimal data points.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalGestao
{
    public class GraficoDataSet
    {
        public string label { get; set; }
        public List<string> backgroundColor { get; set; }
        public List<decimal> data { get; set; }
    }
}
