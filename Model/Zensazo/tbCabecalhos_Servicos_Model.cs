/*
 * Holds inServico and teDesignacao beside a teDocumento_Tipo and inDocumento_Numero pair; no
 * logic.
 */
namespace Model.Zensazo
{
    public class tbCabecalhos_Servicos_Model
    {
        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public int inServico { get; set; }

        public string teDesignacao { get; set; }
    }
}
