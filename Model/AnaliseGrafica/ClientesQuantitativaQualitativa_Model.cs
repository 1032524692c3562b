/*
 * A description with a quantity and a value, for client analysis.
 */
namespace Model.AnaliseGrafica
{
    public class ClientesQuantitativaQualitativa_Model
    {
        public string Descricao { get; set; }

        public decimal Quantidade { get; set; }

        public decimal Valor { get; set; }
    }
}
