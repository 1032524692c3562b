/*
 * Plain pair of an integer code and a teDescricao text, with no behaviour.
 */
namespace Model.Zensazo
{
    public class tbViaturas_Situacao_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
