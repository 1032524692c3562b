/*
 * Summary row per Calibre and Clase over FECHA_INICIAL to FECHA_FINAL. It holds COSTO_PROM,
 * COSTO_MED and DESV_EST values in USA/US and MX forms, plus TOTAL_KILOS, all as double.
 */
using System;

namespace Logic.Models.Produccion
{
    public class ResumenCalibre
    {
        public DateTime FECHA_INICIAL { get; set; }
        public DateTime FECHA_FINAL { get; set; }
        public string? Calibre { get; set; }
        public string? Clase { get; set; }
        public double COSTO_PROM_USA { get; set; }
        public double COSTO_PROM_MX { get; set; }
        public double COSTO_MED_USA { get; set; }
        public double COSTO_MED_MX { get; set; }
        public double DESV_EST_US { get; set; }
        public double DESV_EST_MX { get; set; }
        public double TOTAL_KILOS { get; set; }
    }
}
