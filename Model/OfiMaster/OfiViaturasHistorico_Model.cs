/*
 * Holds one document header from a vehicle's history: document type and number, issue date, plate,
 * state, entity code and name, and net total.
 */
using System;

namespace Model.OfiMaster
{
    public class OfiViaturasHistorico_Model
    {
        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public DateTime dhData_Emissao { get; set; }

        public string teMatricula { get; set; }

        public int inEstado { get; set; }

        public int inEntidade { get; set; }

        public string teNome { get; set; }

        public decimal moTotal_Liquido { get; set; }
    }
}
