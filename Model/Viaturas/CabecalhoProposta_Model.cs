/*
 * Holds a proposal header: number, branch, customer text fields and four decimal totals.
 */
namespace Model.Viaturas
{
    public class CabecalhoProposta_Model
    {
        public int inDocumentoNumero { get; set; }

        public int byFilial { get; set; }

        public string teNomeCliente { get; set; }

        public string teMoradaCliente { get; set; }

        public string teNifCliente { get; set; }

        public string teObservacoesCliente { get; set; }

        /// <summary>
        /// moSubTotal, moDescontoTotal, moTotalComDesconto and moValorFinal are stored separately,
        /// and none is computed from the others here.
        /// </summary>
        public decimal moSubTotal { get; set; }

        public decimal moDescontoTotal { get; set; }

        public decimal moTotalComDesconto { get; set; }

        public decimal moValorFinal { get; set; }
    }
}
