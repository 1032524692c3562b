/*
 * Holds a proposal keyed by document type and number. It stores the customer's name, tax number
 * and contact as plain text, while brand, model, series, branch and seller are integer ids. It has
 * no logic, so the date starts at DateTime.MinValue until set.
 */
namespace Model.Zensazo
{
    public class tbViatura_Propostas_Model
    {
        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public int inEstado { get; set; }

        public System.DateTime dhData { get; set; }

        public string teCliente_Nome { get; set; }

        public string teCliente_Contribuinte { get; set; }

        public string teCliente_Contacto { get; set; }

        public int inMarca { get; set; }

        public int inModelo { get; set; }

        public int inSerie { get; set; }

        public int byFilial { get; set; }

        public int byVendedor { get; set; }
    }
}
