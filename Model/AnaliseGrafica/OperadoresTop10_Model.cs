/*
 * Holds one ranked operator total; the two Gafrico strings hold rgba colours chosen by rank, alpha
 * 0.2 for the background and 1 for the border.
 */
namespace Model.AnaliseGrafica
{
    public class OperadoresTop10_Model
    {
        public int byOperador { get; set; }
        public string teNome { get; set; }
        public decimal moTotal { get; set; }
        public string GafricoBackgroung { get; set; }
        public string GafricoBorder { get; set; }
    }
}
