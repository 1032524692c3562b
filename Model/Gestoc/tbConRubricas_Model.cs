/*
 * A heading's code and description, with its group code and group description.
 */
namespace Model.Gestoc
{
    public class tbConRubricas_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }

        public int byGrupo { get; set; }

        public string teGruDescricao { get; set; }
    }
}
