/*
 * Links a Costo_General row (Id_CostoGeneral) to a wallet, and optionally to an Xml record through
 * the nullable Xml_Id. It adds processing, disabled and selection flags and three amounts.
 */
using Logic.Models;

namespace Logic.Models
{
    public class CtrlLotesDebt : BaseModel
    {
        public int CtrlLotesDebt_Id { get; set; }
        public int Id_CostoGeneral { get; set; }
        public int? Xml_Id { get; set; }
        public int Wallet_Id { get; set; }
        public string? Productor { get; set; }
        public string? Acopio { get; set; }
        public string? Description { get; set; }
        public int Id_DeterminacionWeb { get; set; }
        public bool IsProcessing { get; set; }
        public bool IsDisabled { get; set; }
        /// <summary>
        /// Lotes is free text. TotalPagar, TotalPagarDescuento and Descuentos are stored
        /// separately, and nothing here computes one from the others.
        /// </summary>
        public string? Lotes { get; set; }
        public bool IsSelected { get; set; }
        public double TotalPagar { get; set; }
        public double TotalPagarDescuento { get; set; }
        public double Descuentos { get; set; }
    }
}
