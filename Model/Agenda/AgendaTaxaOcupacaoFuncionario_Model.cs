/*
 * An employee's id and name with occupied minutes and occupation rate.
 */
namespace Model.Agenda
{
    public class AgendaTaxaOcupacaoFuncionario_Model
    {
        public int inFuncionario { get; set; }

        public string teFuncionario { get; set; }

        public decimal MinutosOcupados { get; set; }

        public decimal TaxaOcupacao { get; set; }
    }
}
