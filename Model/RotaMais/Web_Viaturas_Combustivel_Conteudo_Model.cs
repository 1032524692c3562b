/*
 * Holds a teDesignacao and teCaminho string pair under an inRegistoCombustivel int, the same shape
 * as the incidence and maintenance content models.
 */
namespace Model.RotaMais
{
    public class Web_Viaturas_Combustivel_Conteudo_Model
    {
        public int inCodigo { get; set; }

        public int inRegistoCombustivel { get; set; }

        public string teDesignacao { get; set; }

        public string teCaminho { get; set; }
    }
}
