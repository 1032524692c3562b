/*
 * The pending amount for one year and month.
 */
namespace Model.AnaliseGrafica
{
    public class PendentesMes_Model
    {
        public int inAno { get; set; }
        public int inMes { get; set; }
        public decimal moPendente { get; set; }
    }
}
