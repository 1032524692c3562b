/*
 * A total amount for one year and month, for operators.
 */
namespace Model.AnaliseGrafica
{
    public class OperadoresTotais_Model
    {
        public int inAno { get; set; }
        public int inMes { get; set; }
        public decimal moTotal { get; set; }
    }
}
