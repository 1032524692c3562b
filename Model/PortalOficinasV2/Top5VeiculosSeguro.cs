/*
 * Holds a plate and its insurance date for a short vehicle list.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class Top5VeiculosSeguro
    {
        public string Matricula { get; set; }

        public DateTime DataSeguro { get; set; }
    }
}
