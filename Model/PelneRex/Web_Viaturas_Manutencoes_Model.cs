/*
 * Holds one maintenance entry of a vehicle, keyed by plate, with its date, description, value and
 * kilometre reading.
 */
using System;

namespace Model.PelneRex
{
    public class Web_Viaturas_Manutencoes_Model
    {
        public int inCodigo { get; set; }

        public string teMatricula { get; set; }

        public DateTime dhData { get; set; }

        public string teDescricao { get; set; }

        public decimal moValor { get; set; }

        public int inQuilometros { get; set; }
    }
}
