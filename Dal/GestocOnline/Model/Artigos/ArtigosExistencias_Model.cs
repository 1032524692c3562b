/*
 * A stock summary: quantity, average and plain cost price, and a total.
 */
namespace Dal.GestocOnline.Model.Artigos
{
    public class ArtigosExistencias_Model
    {
        public decimal Quantidade { get; set; }

        public decimal PrecoCustoMedio { get; set; }

        public decimal PrecoCusto { get; set; }

        public decimal Total { get; set; }
    }
}
