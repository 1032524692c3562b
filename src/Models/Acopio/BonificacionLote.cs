/*
 * Holds one bonus line on a lot, with price, kilos and amount.
 */
namespace Logic.Models.Acopio
{
    public class BonificacionLote
    {
        public int Id_Determinacion { get; set; }
        public string Descripcion { get; set; }
        /// <summary>
        /// For example, Descripcion "Bono", Lote 5 and Importe 120.5 give "Bono L.5 $120.5", with
        /// the number formatted in the current culture.
        /// </summary>
        public string DescripcionCustom => $"{Descripcion} L.{Lote} ${Importe}";
        public int Lote { get; set; }
        public double Precio { get; set; }
        public double Cant_Kilos { get; set; }
        public double Importe { get; set; }
        public int Id_Bonificacion { get; set; }
    }
}
