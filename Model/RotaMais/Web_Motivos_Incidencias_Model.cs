/*
 * Pairs an int inCodigo with a teDescricao string and holds no logic.
 */
namespace Model.RotaMais
{
    public class Web_Motivos_Incidencias_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
