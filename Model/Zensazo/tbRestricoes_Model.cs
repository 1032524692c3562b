/*
 * Holds nine values: three ints, the short byTipo, the string teEntidade_Tipo, two bools that
 * start false, the decimal moLimite_Dinheiro and the int inLimite_Dias. None of them is validated.
 */
namespace Model.Zensazo
{
    public class tbRestricoes_Model
    {
        public int inCodigo { get; set; }

        public short byTipo { get; set; }

        public string teEntidade_Tipo { get; set; }

        public int inEntidade { get; set; }

        public bool loSuspenso { get; set; }

        public bool loCredito { get; set; }

        public int byCondicao_Pagamento { get; set; }

        public decimal moLimite_Dinheiro { get; set; }

        public int inLimite_Dias { get; set; }
    }
}
