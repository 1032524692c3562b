/*
 * Holds one sales document header for management analysis: type and number, client, plate, branch,
 * state, type, sales channel, closing number, issue date and net total.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalGestao
{
    public class VendasCabecalhosModel
    {
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public int inCliente { get; set; }
        public string teMatricula { get; set; }
        public int byFilial { get; set; }
        public int inEstado { get; set; }
        public int byTipo { get; set; }
        public int inCanal_Venda { get; set; }
        public int inFecho_Numero { get; set; }
        public DateTime dhData_Emissao { get; set; }
        public decimal moTotal_Liquido { get; set; }
    }
}
