/*
 * Holds teDocumento_Tipo, inDocumento_Numero, inFuncionario and the decimal nuHoras, with no
 * logic.
 */
namespace Model.Zensazo
{
    public class tbTemposHorasTrabalhadas_Model
    {
        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public int inFuncionario { get; set; }

        public decimal nuHoras { get; set; }
    }
}
