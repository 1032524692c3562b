/*
 * One month's row comparing article sales with the year before, giving sales, credits and total
 * for each of the two years.
 */
namespace Dal.GestocOnline.Model.Artigos
{
    public class ArtigosAcumulados_Model
    {
        public int MesNumero { get; set; }

        public string Mes { get; set; }

        public decimal VendasAnoAnterior { get; set; }

        public decimal CreditosAnoAnterior { get; set; }

        public decimal TotalAnoAnterior { get; set; }

        public decimal VendasAno { get; set; }

        public decimal CreditosAno { get; set; }

        public decimal TotalAno { get; set; }
    }
}
