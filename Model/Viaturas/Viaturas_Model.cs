/*
 * Holds a vehicle row together with its article: ids and text for state, make and model, technical
 * strings, registration date, sale price, stock and branch.
 */
using System;

namespace Model.Viaturas
{
    public class Viaturas_Model
    {
        public string teMatricula { get; set; }

        public int inArtigo { get; set; }

        public string teReferencia { get; set; }

        public string teDesignacao { get; set; }

        public int inEstado { get; set; }

        public string teEstado { get; set; }

        public int inMarca { get; set; }

        public string teMarca { get; set; }

        public int inModelo { get; set; }

        public string teModelo { get; set; }

        public string teChassi { get; set; }

        /// <summary>
        /// This is a string, while ArtigosISV_Model and ArtigosIUC_Model bound cilindrada with
        /// ints, so comparing it to those ranges needs a numeric parse first.
        /// </summary>
        public string teCilindrada { get; set; }

        public string teTipo { get; set; }

        public string teCombustivel { get; set; }

        public string teCor { get; set; }

        /// <summary>
        /// Nullable, so a missing registration date stays null rather than becoming
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? dhData_Matricula { get; set; }

        public decimal moPreco_Venda { get; set; }

        public double nuStock_Real { get; set; }

        public int byFilial { get; set; }
    }
}
