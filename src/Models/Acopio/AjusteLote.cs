/*
 * Holds one deduction line on a lot within a determination, with its current and original amounts.
 */
namespace Logic.Models.Acopio
{
    public class AjusteLote
    {
        public int Id_Determinacion { get; set; }
        public string Descripcion { get; set; }
        /// <summary>
        /// For example, Descripcion "Merma", Comentario "humedad" and Lote 3 give "Merma (humedad)
        /// L.3".
        /// </summary>
        public string DescripcionCustom => $"{Descripcion} ({Comentario}) L.{Lote}";
        public int Lote { get; set; }
        public string Comentario { get; set; }
        public double Importe { get; set; }
        public double Importe_original { get; set; }
        public int Id_Descuento { get; set; }
    }
}
