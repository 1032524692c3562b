/*
 * Holds one SMS payment notice: destination phone, message text, status and delivery error.
 */
namespace Logic.Models.Acopio
{
    public class Notify_SmsPagoProductores
    {
        public int IdSmsPagoProductores { get; set; }
        public int Id_Usuario { get; set; }
        public string Phone_Dest { get; set; }
        public string Message { get; set; }
        public int Status { get; set; }
        public string ErrorDelivery { get; set; }
    }
}
