/*
 * Holds a plate and its booked date for a short vehicle list.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalOficinasV2
{
    public class Top5VeiculosAgendados
    {
        public string Matricula { get; set; }

        public DateTime Data { get; set; }
    }
}
