/*
 * Holds sales and cost totals for one subfamily, the same shape as the family-level row.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalGestao
{
    public class AnaliseVendasSubFamiliasModel
    {
        public int inSubFamilia { get; set; }
        public string teSubFamilia { get; set; }
        public decimal moVendas { get; set; }
        public decimal moCusto { get; set; }
    }
}
