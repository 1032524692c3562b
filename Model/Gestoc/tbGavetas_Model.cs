/*
 * Pairs an int inCodigo and a string teDescricao with an int inFilial.
 */
namespace Model.Gestoc
{
    public class tbGavetas_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }

        public int inFilial { get; set; }
    }
}
