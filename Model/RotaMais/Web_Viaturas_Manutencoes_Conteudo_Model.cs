/*
 * Same shape as the other content models, with inManutencao as the int beside teDesignacao and
 * teCaminho.
 */
namespace Model.RotaMais
{
    public class Web_Viaturas_Manutencoes_Conteudo_Model
    {
        public int inCodigo { get; set; }

        public int inManutencao { get; set; }

        public string teDesignacao { get; set; }

        public string teCaminho { get; set; }
    }
}
