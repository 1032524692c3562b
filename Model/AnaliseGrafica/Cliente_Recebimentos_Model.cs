/*
 * Amount received in one year and month, for a client chart.
 */
namespace Model.AnaliseGrafica
{
    public class Cliente_Recebimentos_Model
    {
        public int inAno { get; set; }
        public int inMes { get; set; }
        public decimal moRecebido { get; set; }
    }
}
