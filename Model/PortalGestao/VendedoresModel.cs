/*
 * Holds one seller's sales total next to preparation costs, bonus and a CSU amount.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalGestao
{
    public class VendedoresModel
    {
        public int byVendedor { get; set; }
        public decimal moVendas { get; set; }
        public decimal moCustos_Preparacao { get; set; }
        public decimal moBonus { get; set; }
        public decimal moCSU { get; set; }
    }
}
