/*
 * Holds a budget's document header: type, number, date and total.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class OrcamentoModel
    {
        public string TipoDocumento { get; set; }

        public int NumeroDocumento { get; set; }

        public DateTime Data { get; set; }

        public decimal Total { get; set; }
    }
}
