/*
 * Flat row of eight auto-properties with no behaviour; moValor defaults to 0 and the three strings
 * default to null.
 */
namespace Model.Zensazo
{
    public class tbCCCliLinhas_Model
    {
        public int inCodigo { get; set; }

        public string teDocTipo { get; set; }

        public int inDocNumero { get; set; }

        public int inOrdem { get; set; }

        public string teLiqTipo { get; set; }

        public int inLiqNumero { get; set; }

        public string teDescricao { get; set; }

        public decimal moValor { get; set; }
    }
}
