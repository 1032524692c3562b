/*
 * Holds one row as 22 independent properties: four ints, a DateTime dhData_Saida, fifteen decimals
 * and two strings. Nothing derives one figure from another. For instance, nuFalta is not computed
 * here from nuStock and nuStock_Minimo, and dhData_Saida stays DateTime.MinValue until set.
 */
namespace Model.Zensazo
{
    public class tbStocks_Model
    {
        public int inArtigo { get; set; }

        /// <summary>
        /// byArmazem is int here, while tbLinhas_Model declares it as short, so copying between
        /// them needs a cast.
        /// </summary>
        public int byArmazem { get; set; }

        public System.DateTime dhData_Saida { get; set; }

        public decimal nuStock { get; set; }

        public decimal nuStock_Maximo { get; set; }

        public decimal nuStock_Minimo { get; set; }

        public decimal nuStock_Transito { get; set; }

        public decimal nuAcerto_Stock_Real { get; set; }

        public decimal nuEncomendas { get; set; }

        public decimal nuFalta { get; set; }

        public decimal nuPedidos { get; set; }

        public decimal nuRequisicoes { get; set; }

        public decimal nuPreEncomendas_Cliente_Quantidade { get; set; }

        public decimal nuPreEncomendas_Cliente_Desconto { get; set; }

        public int inPreEncomendas_Cliente_Codigo { get; set; }

        public decimal moPreEncomendas_Cliente_Preco { get; set; }

        public decimal nuPreEncomendas_Fornecedor_Quantidade { get; set; }

        public decimal nuPreEncomendas_Fornecedor_Desconto { get; set; }

        public int inPreEncomendas_Fornecedor_Codigo { get; set; }

        public decimal moPreEncomendas_Fornecedor_Preco { get; set; }

        public string tePreEncomendas_Fornecedor_Referencia { get; set; }

        public string teLocalizacao { get; set; }
    }
}
