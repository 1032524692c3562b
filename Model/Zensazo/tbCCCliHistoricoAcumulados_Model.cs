/*
 * Carries a single decimal TotalAcumulado, which is 0 until something assigns it.
 */
namespace Model.Zensazo
{
    public class tbCCCliHistoricoAcumulados_Model
    {
        public decimal TotalAcumulado { get; set; }
    }
}
