/*
 * Maps lines from three line tables (sales, delivery note and order) onto one flat shape for a
 * vehicle history; each public constructor passes the same eight source fields to the private
 * constructor, so all three sources fill the properties the same way.
 */
namespace Model.OfiMaster
{
    public class OfiViaturasHistorico_Linhas_Model
    {
        public int Id { get; set; }

        public int NumeroLinha { get; set; }

        public string Referencia { get; set; }

        public string Descricao { get; set; }

        public decimal Quantidade { get; set; }

        public decimal PrecoUnitario { get; set; }

        public decimal Desconto { get; set; }

        public decimal Total { get; set; }

        /// <summary>
        /// Leaves every property at its default, for serializers or for filling by hand.
        /// </summary>
        public OfiViaturasHistorico_Linhas_Model()
        {
        }

        public OfiViaturasHistorico_Linhas_Model(Model.Zensazo.tbVendas_Linhas_Model linha)
            : this(linha.inCodigo, linha.inNumero_Linha, linha.teReferencia, linha.teDescricao, linha.nuQuantidade, linha.moPreco_Unitario_Bruto, linha.nuDesconto_Linha_Percentagem, linha.moPreco_Total_Descontado)
        {
        }

        /// <summary>
        /// Here the gross unit price is cast to decimal before forwarding; the other two sources
        /// pass it unchanged.
        /// </summary>
        public OfiViaturasHistorico_Linhas_Model(Model.Zensazo.tbVendas_Guias_Linhas_Model linha)
            : this(linha.inCodigo, linha.inNumero_Linha, linha.teReferencia, linha.teDescricao, linha.nuQuantidade, (decimal)linha.moPreco_Unitario_Bruto, linha.nuDesconto_Linha_Percentagem, linha.moPreco_Total_Descontado)
        {
        }

        public OfiViaturasHistorico_Linhas_Model(Model.Zensazo.tbVendas_Encomendas_Linhas_Model linha)
            : this(linha.inCodigo, linha.inNumero_Linha, linha.teReferencia, linha.teDescricao, linha.nuQuantidade, linha.moPreco_Unitario_Bruto, linha.nuDesconto_Linha_Percentagem, linha.moPreco_Total_Descontado)
        {
        }

        private OfiViaturasHistorico_Linhas_Model(int id, int numeroLinha, string referencia, string descricao, double quantidade, decimal precoUnitario, decimal desconto, decimal total)
        {
            Id = id;
            NumeroLinha = numeroLinha;
            Referencia = referencia;
            Descricao = descricao;
            // The quantity arrives as double; the explicit cast throws OverflowException for NaN,
            // infinity or values outside decimal's range.
            Quantidade = (decimal)quantidade;
            PrecoUnitario = precoUnitario;
            // Desconto receives the line's discount percentage, not an amount, while Total
            // receives the line total after discount.
            Desconto = desconto;
            Total = total;
        }
    }
}
