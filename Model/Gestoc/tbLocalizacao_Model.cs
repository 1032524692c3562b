/*
 * Pairs an int inCodigo with a string teDescricao, with no logic.
 */
namespace Model.Gestoc
{
    public class tbLocalizacao_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
