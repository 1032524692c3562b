/*
 * Holds inCodigo, teMatricula, teDocumento_Tipo, inDocumento_Numero and dhData, and dhData stays
 * DateTime.MinValue until assigned.
 */
namespace Model.Zensazo
{
    public class tbDossier_Model
    {
        public int inCodigo { get; set; }

        public string teMatricula { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public System.DateTime dhData { get; set; }
    }
}
