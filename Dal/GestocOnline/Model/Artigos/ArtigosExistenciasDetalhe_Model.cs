/*
 * One article's stock line: number, reference, name, average cost and real stock with a Total.
 * NumeroRegistos is a count carried on each row.
 */
namespace Dal.GestocOnline.Model.Artigos
{
    public class ArtigosExistenciasDetalhe_Model
    {
        public int inNumero { get; set; }

        public string teReferencia { get; set; }

        public string teDesignacao { get; set; }

        public decimal moPreco_Custo_Medio { get; set; }

        public decimal nuStock_Real { get; set; }

        public decimal Total { get; set; }

        public int NumeroRegistos { get; set; }
    }
}
