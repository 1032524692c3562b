/*
 * Holds an int byOperador, two DateTime values, an int inDocumento_Numero, a bool, a decimal
 * moTotal and a string teDocumento_tipo. Names are case-sensitive, and this one has a lowercase t
 * where other classes use teDocumento_Tipo.
 */
using System;

namespace Model.GestocHistorico
{
    public class tbRemocoes_Model
    {
        public int byOperador { get; set; }

        public DateTime dhData { get; set; }

        public DateTime dhData_Documento { get; set; }

        public int inDocumento_Numero { get; set; }

        public bool loLiquidado { get; set; }

        public decimal moTotal { get; set; }

        public string teDocumento_tipo { get; set; }
    }
}
