/*
 * Holds three decimals, Preco, PrecoDescontado and Desconto, none of them computed from another.
 */
namespace Model.Zensazo
{
    public class PrecosArtigoModel
    {
        public decimal Preco { get; set; }

        public decimal PrecoDescontado { get; set; }

        public decimal Desconto { get; set; }
    }
}
