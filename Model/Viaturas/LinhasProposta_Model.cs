/*
 * Holds one proposal line with every quantity, rate and price as decimal, unlike
 * LinhaGenerica_Model, where quantity, gross price and rates are float.
 */
namespace Model.Viaturas
{
    public class LinhasProposta_Model
    {
        public string teReferencia { get; set; }

        public string teDescricao { get; set; }

        public decimal nuQuantidade { get; set; }

        public decimal nuIva_Taxa { get; set; }

        /// <summary>
        /// A plain int; nothing here relates it to nuIva_Taxa.
        /// </summary>
        public int inMotivo_Isencao { get; set; }

        public decimal moPreco_Unitario_Bruto { get; set; }

        public decimal nuDesconto_Linha_Primeiro_Percentagem { get; set; }

        public decimal moPreco_Unitario_Liquido { get; set; }

        public decimal moPreco_Total_Liquido { get; set; }
    }
}
