/*
 * Holds one dated chart point: DataDocumento, the count NumeroRegistos, and the strings
 * GafricoBackgroung and GafricoBorder.
 */
using System;

namespace Model.AnaliseGrafica
{
    public class DocumentosClientesUltimos15Dias_Model
    {
        public DateTime DataDocumento { get; set; }

        public int NumeroRegistos { get; set; }

        public string GafricoBackgroung { get; set; }
        public string GafricoBorder { get; set; }
    }
}
