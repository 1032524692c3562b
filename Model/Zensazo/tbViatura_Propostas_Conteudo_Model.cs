/*
 * Links a proposal document, by type and number, to a stored path with its creation time and
 * operator; it is plain data.
 */
namespace Model.Zensazo
{
    public class tbViatura_Propostas_Conteudo_Model
    {
        public int inRegisto { get; set; }

        public int inDocumento_Numero_Proposta { get; set; }

        public string teDocumento_Tipo { get; set; }

        public string teCaminho { get; set; }

        public System.DateTime dhData_Criacao { get; set; }

        public int byOperador { get; set; }
    }
}
