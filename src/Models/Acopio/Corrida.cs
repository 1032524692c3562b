/*
 * Holds one cut record tied to a producer, orchard and lot, with its approval count.
 */
using System;

namespace Logic.Models.Acopio
{
    public class Corrida
    {
        public string Folio_Corte { get; set; }
        public DateTime Fecha_Corte { get; set; }
        public string Nombre_Productor { get; set; }
        public string Registro_Huerto { get; set; }
        public string Huerto { get; set; }
        public int Lote { get; set; }
        public DateTime Fecha_Ingreso_Corrida { get; set; }
        public long IsAprobado { get; set; }

        /// <summary>
        /// Any positive IsAprobado reads as "Si"; zero or a negative value reads as "No".
        /// </summary>
        public string Aprobado => IsAprobado > 0 ? "Si" : "No";
    }
}
