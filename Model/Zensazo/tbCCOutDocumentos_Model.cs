/*
 * Five auto-properties with no logic; inNumerador is a plain int that nothing here increments.
 */
namespace Model.Zensazo
{
    public class tbCCOutDocumentos_Model
    {
        public string teCodigo { get; set; }

        public string teDescricao { get; set; }

        public int inNumerador { get; set; }

        public string teNumExterno { get; set; }

        public string teFiliais_Numeradores { get; set; }
    }
}
