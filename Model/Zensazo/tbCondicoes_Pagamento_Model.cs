/*
 * byCodigo is a short while byValor is an int; there is no logic.
 */
namespace Model.Zensazo
{
    public class tbCondicoes_Pagamento_Model
    {
        public short byCodigo { get; set; }

        public string teDescricao { get; set; }

        public int byValor { get; set; }
    }
}
