/*
 * Holds per-branch sales figures: a document count and three totals, for the row, the period and
 * the accumulated amount.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalGestao
{
    public class AnaliseFiliaisModel
    {
        public int byFilial { get; set; }
        public int inDocumentos { get; set; }
        public decimal moTotal { get; set; }
        public decimal moTotal_Periodo { get; set; }
        public decimal moTotal_Acumulado { get; set; }
    }
}
