/*
 * A brand's code and description with its quantity and total value.
 */
namespace Model.AnaliseGrafica
{
    public class MarcasTop10_Model
    {
        public int inMarca { get; set; }
        public string teDescricao { get; set; }
        public decimal nuQuantidade { get; set; }
        public decimal moTotal { get; set; }
    }
}
