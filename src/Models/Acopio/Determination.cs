/*
 * Summarizes a determination: beneficiary, amounts and discount totals, status and review flags,
 * sync state, the user who last updated it, and comma-style text lists of its lots, cut folios and
 * orchards.
 */
using System;

namespace Logic.Models.Acopio
{
    public class Determination
    {
        public int Id_Determinacion { get; set; }
        public DateTime Fecha { get; set; }
        public string Beneficiario { get; set; }
        public double Importe { get; set; }
        /// <summary>
        /// The explicit zero defaults match what a double starts with anyway, so an object built
        /// without these values totals to zero.
        /// </summary>
        public double Subtotal { get; set; } = 0;
        public double TotalDescuentos { get; set; } = 0;
        public double TotalDescuentoBasura { get; set; } = 0;
        public int Estatus { get; set; }
        public int Id_Usuario { get; set; }
        public string NombreUsuario { get; set; }
        public DateTime Fecha_Actualizacion { get; set; }
        public bool IsSync { get; set; }
        public bool IsRevision1 { get; set; }
        public bool IsRevision2 { get; set; }
        public string LotesDeterminados { get; set; }
        public string FoliosCorte { get; set; }
        public string Huertos { get; set; }
        public int TotalCamiones { get; set; }
        public double PendientePagar { get; set; }
        public string Comentario { get; set; }
    }
}
