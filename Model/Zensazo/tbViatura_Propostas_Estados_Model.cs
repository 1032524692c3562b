/*
 * Holds a proposal state code with its description and an internal flag.
 */
namespace Model.Zensazo
{
    public class tbViatura_Propostas_Estados_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }

        public bool loInterno { get; set; }
    }
}
