/*
 * A description with a quantity and a value, for supplier analysis.
 */
using System;

namespace Model.AnaliseGrafica
{
    public class FornecedoresQuantitativaQualitativa_Model
    {
        public string Descricao { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Valor { get; set; }
    }
}
