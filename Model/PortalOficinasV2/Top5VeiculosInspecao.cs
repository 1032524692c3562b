/*
 * Holds a plate and its inspection date for a short vehicle list.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class Top5VeiculosInspecao
    {
        public string Matricula { get; set; }

        public DateTime DataInspecao { get; set; }
    }
}
