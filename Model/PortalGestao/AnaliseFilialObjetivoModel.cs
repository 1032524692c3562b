/*
 * Holds one branch's target amount and achieved amount for a single year and month.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalGestao
{
    public class AnaliseFilialObjetivoModel
    {
        public int byFilial { get; set; }
        public int inAno { get; set; }
        public int inMes { get; set; }
        public decimal moObjetivo { get; set; }
        public decimal moRealizado { get; set; }
    }
}
