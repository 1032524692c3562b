/*
 * Holds inCodigo, inGrupo and teDesignacao, and inGrupo is a plain int with no checks.
 */
namespace Model.Zensazo
{
    public class tbServicos_Efectuar_Model
    {
        public int inCodigo { get; set; }

        public int inGrupo { get; set; }

        public string teDesignacao { get; set; }
    }
}
