namespace Model.Zensazo
{
    public class tbDescontos_Quantidade_Model
    {
        public int inCodigo { get; set; }

        public int inDesconto { get; set; }

        public decimal nuQuantidade { get; set; }

        public decimal nuDesconto { get; set; }
    }
}
