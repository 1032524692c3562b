/*
 * Pairs an int byCodigo with a string teDescricao and has no logic.
 */
namespace Model.Zensazo
{
    public class tbEtiquetas_Tipo_Model
    {
        public int byCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
