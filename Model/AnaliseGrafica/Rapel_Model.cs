/*
 * One Rapel row: a code and name, a start and end date, purchase and quantity totals, and a value
 * and a quantity.
 */
using System;
namespace Model.AnaliseGrafica
{
    public class Rapel_Model
    {
        public int inCodigo { get; set; }
        public string teNome { get; set; }
        public DateTime dhData_Inicio { get; set; }
        public DateTime dhData_Fim { get; set; }
        public decimal moTotal_Compras { get; set; }
        public decimal moTotal_Quantidade { get; set; }
        public decimal moValor { get; set; }
        public decimal nuQuantidade { get; set; }
    }
}
