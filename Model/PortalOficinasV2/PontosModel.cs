/*
 * Holds one points movement: the originating document type and number, its date and value.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalOficinasV2
{
    public class PontosModel
    {
        public string TipoDocumento { get; set; }

        public int NumeroDocumento { get; set; }

        public DateTime Data { get; set; }

        public decimal Valor { get; set; }
    }
}
