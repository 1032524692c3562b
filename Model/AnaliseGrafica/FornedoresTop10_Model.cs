/*
 * Holds one ranking row: inFornecedor, teNome, the decimal moTotal, and the strings
 * GafricoBackgroung and GafricoBorder.
 */
using System;

namespace Model.AnaliseGrafica
{
    public class FornedoresTop10_Model
    {
        public int inFornecedor { get; set; }
        public string teNome { get; set; }
        public decimal moTotal { get; set; }
        public string GafricoBackgroung { get; set; }
        public string GafricoBorder { get; set; }
    }
}
