/*
 * Holds an article's stock and price answer: four decimal prices, a Localizacao string, two
 * quantities and a TemArtigosComplementares flag. None of these values is derived from the others
 * here.
 */
namespace Model.Tecdoc
{
    public class ExistenciasResponseModel
    {
        public int IdGestoc { get; set; }

        public decimal Preco { get; set; }

        public decimal Desconto { get; set; }

        public decimal PrecoLiquido { get; set; }

        public decimal PrecoILiquido { get; set; }

        public string Localizacao { get; set; }

        public decimal QuantidadePrimeiroArmazem { get; set; }

        public decimal QuantidadeStock { get; set; }

        public bool TemArtigosComplementares { get; set; }
    }
}
