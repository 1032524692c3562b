/*
 * Holds inCodigo, teDescricao and the bool loProdutiva, which defaults to false.
 */
namespace Model.Zensazo
{
    public class tbTempos_Ocupacoes_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }

        public bool loProdutiva { get; set; }
    }
}
