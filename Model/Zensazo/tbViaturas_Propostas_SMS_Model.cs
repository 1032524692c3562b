/*
 * Plain record linking a teMensagem text to an inMotivo number, with no logic.
 */
namespace Model.Zensazo
{
    public class tbViaturas_Propostas_SMS_Model
    {
        public int inCodigo { get; set; }

        public int inMotivo { get; set; }

        public string teMensagem { get; set; }
    }
}
