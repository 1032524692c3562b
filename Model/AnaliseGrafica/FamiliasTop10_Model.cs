/*
 * A product family's code and description with its quantity and total value.
 */
namespace Model.AnaliseGrafica
{
    public class FamiliasTop10_Model
    {
        public int inFamilia { get; set; }
        public string teDescricao { get; set; }
        public decimal nuQuantidade { get; set; }
        public decimal moTotal { get; set; }
    }
}
