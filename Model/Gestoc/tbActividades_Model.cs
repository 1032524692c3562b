/*
 * An activity's code and description.
 */
namespace Model.Gestoc
{
    public class tbActividades_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
