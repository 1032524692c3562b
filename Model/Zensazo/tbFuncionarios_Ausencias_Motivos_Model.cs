/*
 * Pairs the int inCodigo with the string teDescricao and holds plain data with no logic.
 */
namespace Model.Zensazo
{
    public class tbFuncionarios_Ausencias_Motivos_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
