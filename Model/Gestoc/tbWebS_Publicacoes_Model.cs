/*
 * Holds an int key, a string, an int inProtocolo and a decimal moPercentagem, none of them
 * range-checked.
 */
namespace Model.Gestoc
{
    public class tbWebS_Publicacoes_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }

        public int inProtocolo { get; set; }

        public decimal moPercentagem { get; set; }
    }
}
