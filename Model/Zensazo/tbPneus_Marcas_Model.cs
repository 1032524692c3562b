/*
 * Pairs the int inCodigo with the string teDescricao, with storage only and no behaviour.
 */
namespace Model.Zensazo
{
    public class tbPneus_Marcas_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
