/*
 * Holds a vehicle brand code with its description; it is plain data.
 */
namespace Model.Zensazo
{
    public class tbViaturas_Marcas_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
