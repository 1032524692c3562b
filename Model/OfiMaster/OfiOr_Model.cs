/*
 * Holds three strings, two ints inDocumento_Numero and inEstado, a DateTime dhData_Emissao and a
 * double nuTempo, with no logic.
 */
using System;

namespace Model.OfiMaster
{
    public class OfiOr_Model
    {
        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public string teMatricula { get; set; }

        public string teNome { get; set; }

        public DateTime dhData_Emissao { get; set; }

        public int inEstado { get; set; }

        public double nuTempo { get; set; }
    }
}
