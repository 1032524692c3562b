/*
 * Holds a sales header's type, number, entity, issue date, net total and an int inEstado, with no
 * logic or validation.
 */
using System;

namespace Model.Tornevan
{
    public class tbVendasCabecalhos_Model
    {
        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public int inEntidade { get; set; }

        public DateTime dhData_Emissao { get; set; }

        public decimal moTotal_Liquido { get; set; }

        public int inEstado { get; set; }
    }
}
