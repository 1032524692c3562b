/*
 * Holds sales and cost totals for one product family, given by code and name.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalGestao
{
    public class AnaliseVendasCustoModel
    {
        public int inFamilia { get; set; }
        public string teFamilia { get; set; }
        public decimal moVendas { get; set; }
        public decimal moCusto { get; set; }
    }
}
