using Logic.Models;


namespace Logic.Models.Shopping
{
    /// <summary>
    /// Requisition header keyed by id_requi, holding Solicitante, Autorizacion and
    /// AutorizacionCompras as text.
    /// </summary>
    public class Requisicion
    {
        public int id_requi { get; set; }
        public string? Solicitante { get; set; }
        public string? Autorizacion { get; set; }
        public string? AutorizacionCompras { get; set; }
    }
}
