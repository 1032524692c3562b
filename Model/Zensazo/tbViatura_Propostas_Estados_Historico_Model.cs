/*
 * Records one state of a proposal document, identified by type and number, with the time and
 * operator that recorded it; it is plain data.
 */
namespace Model.Zensazo
{
    public class tbViatura_Propostas_Estados_Historico_Model
    {
        public int inCodigo { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public int inEstado { get; set; }

        public System.DateTime dhData { get; set; }

        public int byOperador { get; set; }
    }
}
