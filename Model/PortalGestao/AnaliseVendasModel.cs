/*
 * Holds the document count and total for one branch and one document type.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalGestao
{
    public class AnaliseVendasModel
    {
        public int byFilial { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int inDocumentos { get; set; }
        public decimal moTotal { get; set; }
    }
}
