/*
 * Row for a company keyed by Id_Empresa, with a main photo and an enabled flag. It also holds
 * LiveCharts series, axis labels and a formatter that turns y values into text.
 */
using LiveCharts;
using System;
using System.Collections.Generic;




namespace Logic.Models
{
    public class Company : BaseModel
    {
        public int Id_Empresa { get; set; }
        public string? Empresa { get; set; }
        public string? MainPhoto { get; set; }
        public bool IsEnabled { get; set; }

        //Grafico
        public SeriesCollection? ChartSeries { get; set; }
        public List<string>? AxisLabels { get; set; }
        public Func<double, string>? YFormatter { get; set; }
    }
}
