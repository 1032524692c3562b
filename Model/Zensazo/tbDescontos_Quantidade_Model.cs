/*
 * Every nu member is a double, not a decimal, so arithmetic on them uses binary floating point,
 * where 0.1 + 0.2 gives 0.30000000000000004. Nothing here checks nuMinimo against nuMaximo.
 */
namespace Model.Zensazo
{
    public class tbDescontos_Quantidade_Model
    {
        public int inCodigo { get; set; }

        public int inDesconto { get; set; }

        public double nuMinimo { get; set; }

        public double nuMaximo { get; set; }

        public double nuIncremento { get; set; }

        public double nuDesconto_Primeiro { get; set; }

        public double nuDesconto_Segundo { get; set; }

        public double nuDesconto_Terceiro { get; set; }

        public double nuDesconto_Quarto { get; set; }

        public double nuDesconto_Quinto { get; set; }
    }
}
