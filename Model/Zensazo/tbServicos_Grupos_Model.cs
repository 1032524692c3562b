/*
 * Holds the int inGrupo and two strings, teCodigo and teDescricao, without validation.
 */
namespace Model.Zensazo
{
    public class tbServicos_Grupos_Model
    {
        public int inGrupo { get; set; }

        public string teCodigo { get; set; }

        public string teDesignacao { get; set; }
    }
}
