/*
 * A total amount for one year and month, for salespeople.
 */
namespace Model.AnaliseGrafica
{
    public class VendedoresTotais_Model
    {
        public int inAno { get; set; }
        public int inMes { get; set; }
        public decimal moTotal { get; set; }
    }
}
