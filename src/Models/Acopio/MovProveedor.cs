/*
 * Describes one supplier movement on a lot, with decimal total, price per kilo and kilos.
 */
using System;

namespace Logic.Models.Acopio
{
    public class MovProveedor
    {
        public DateTime Fecha { get; set; }
        public int Lote { get; set; }
        public string Concepto { get; set; }
        public decimal ImporteTotalAPagar { get; set; }
        public decimal PrecioPorKilo { get; set; }
        public decimal KilosTotales { get; set; }
    }
}
