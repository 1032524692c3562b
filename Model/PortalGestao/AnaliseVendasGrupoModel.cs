/*
 * Holds the sales quantity and total of one client within one group, the group given by code and
 * name.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalGestao
{
    public class AnaliseVendasGrupoModel
    {
        public int inGrupo { get; set; }
        public string teGrupo { get; set; }
        public int inCliente { get; set; }
        public decimal nuQuantidade { get; set; }
        public decimal moTotal { get; set; }
    }
}
