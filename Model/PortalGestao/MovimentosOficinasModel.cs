/*
 * Holds workshop activity per branch and document type: process count with goods, services and net
 * totals as separate amounts.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalGestao
{
    public class MovimentosOficinasModel
    {
        public int byFilial { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int inProcessos { get; set; }
        public decimal moTotal_Mercadoria { get; set; }
        public decimal moTotal_Servicos { get; set; }
        public decimal moTotal_Liquido { get; set; }
    }
}
