/*
 * Holds one document entry, typed by teDocumento_Tipo and numbered by inDocumento_Numero, against
 * an inRegisto_Viatura int, with a loEntregue flag.
 */
namespace Model.RotaMais
{
    public class Web_Viatura_Documentos_Model
    {
        public int inCodigo { get; set; }

        public int inRegisto_Viatura { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public bool loEntregue { get; set; }
    }
}
