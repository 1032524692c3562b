/*
 * Holds an int key, a string teMatricula, an int byOperador, a DateTime, the decimals nuLitros and
 * moValor, and an int inQuilometros. Nothing here relates these values to each other.
 */
using System;

namespace Model.Gestoc
{
    public class tbWebViaturas_Combustivel_Model
    {
        public int inCodigo { get; set; }

        public string teMatricula { get; set; }

        public int byOperador { get; set; }

        public DateTime dhData { get; set; }

        public decimal nuLitros { get; set; }

        public decimal moValor { get; set; }

        public int inQuilometros { get; set; }
    }
}
