/*
 * Same single-decimal shape as tbCCCliHistoricoAcumulados_Model; TotalAcumulado is 0 until it is
 * set.
 */
namespace Model.Zensazo
{
    public class tbCCCliPendentesAcumulados_Model
    {
        public decimal TotalAcumulado { get; set; }
    }
}
