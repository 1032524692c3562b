/*
 * Plain record of three settable properties, inCodigo, inMarca and teDescricao, with no logic.
 */
namespace Model.Zensazo
{
    public class tbViaturas_Modelos_Model
    {
        public int inCodigo { get; set; }

        public int inMarca { get; set; }

        public string teDescricao { get; set; }
    }
}
