/*
 * Pairs a string inCodigo with a string teDescricao, so inCodigo compares and sorts as text.
 */
namespace Model.Gestoc
{
    public class tbVidros_Tipos_Model
    {
        public string inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
