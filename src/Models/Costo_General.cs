/*
 * Cost row keyed by Id_CostoGeneral and tied to a lot by Id_Palletizado. It holds three weighings
 * stored as text, kilogram deductions by category, four discounts, the amounts to pay and a
 * selection flag.
 */
using System;

namespace Logic.Models
{
    public class Costo_General
    {
        public DateTime Fecha { get; set; }
        public int Id_CostoGeneral { get; set; }
        public int Id_Palletizado { get; set; }
        public string? Productor { get; set; }
        public string? Huerto { get; set; }
        public string? Acopio { get; set; }
        public double Precio { get; set; }
        public string? Corte { get; set; }
        public string? Pesada1 { get; set; }
        public string? Pesada2 { get; set; }
        public string? Pesada3 { get; set; }
        /// <summary>
        /// TotalDescuentos is the only nullable amount, so a row can lack it entirely while every
        /// other amount defaults to 0.
        /// </summary>
        public double? TotalDescuentos { get; set; }
        public string? PesadasTotal { get; set; }
        public double KgDese { get; set; }
        public double KgDesh { get; set; }
        public double KgGolp { get; set; }
        public double KgMarc { get; set; }
        public double KgMues { get; set; }
        public double TotalPagarImporteMX { get; set; }
        public double Bonificacion { get; set; }
        public double TotalPagar { get; set; }

        public double DiscountTrash { get; set; }
        public double DiscountGang { get; set; }
        public double DiscountFreight { get; set; }
        public double DiscountGangAndFreight { get; set; }

        /// <summary>
        /// Nullable link to a CtrlLotesDebt row. It is null when no such link is set.
        /// </summary>
        public int? CtrlLotesDebt_Id { get; set; }
        public bool IsSelected { get; set; }
    }
}
