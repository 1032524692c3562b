/*
 * Plain record pairing an integer code with a teDescricao text; it holds data only.
 */
namespace Model.Zensazo
{
    public class tbViaturas_Propostas_SMS_Motivos_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
