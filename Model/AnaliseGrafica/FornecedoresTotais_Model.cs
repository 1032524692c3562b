/*
 * A total amount for one year and month, for suppliers.
 */
using System;

namespace Model.AnaliseGrafica
{
    public class FornecedoresTotais_Model
    {
        public int inAno { get; set; }
        public int inMes { get; set; }
        public decimal moTotal { get; set; }
    }
}
