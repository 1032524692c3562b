/*
 * Same four-property shape as the fuel and maintenance content models, with inIncidencia as the
 * int beside teDesignacao and teCaminho.
 */
namespace Model.RotaMais
{
    public class Web_Viaturas_Incidencias_Conteudo_Model
    {
        public int inCodigo { get; set; }

        public int inIncidencia { get; set; }

        public string teDesignacao { get; set; }

        public string teCaminho { get; set; }
    }
}
