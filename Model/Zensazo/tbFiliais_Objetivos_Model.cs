/*
 * Holds eight int or short values plus the decimals moValor and nuQuantidade. byFilial is short
 * here, so assigning an int needs an explicit cast, and the value must fit -32768 to 32767.
 */
namespace Model.Zensazo
{
    public class tbFiliais_Objetivos_Model
    {
        public int inCodigo { get; set; }

        public short byFilial { get; set; }

        public int inAno { get; set; }

        public int inMes { get; set; }

        public int inFamilia { get; set; }

        public int inSubfamilia { get; set; }

        public int inArtigo_Grupo { get; set; }

        public int inMarca { get; set; }

        public decimal moValor { get; set; }

        public decimal nuQuantidade { get; set; }
    }
}
