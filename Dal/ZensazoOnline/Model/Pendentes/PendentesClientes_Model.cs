/*
 * A client's code and name with their total pending amount.
 */
namespace Dal.ZensazoOnline.Model.Pendentes
{
    public class PendentesClientes_Model
    {
        public decimal Total { get; set; }

        public int inCodigo { get; set; }

        public string teNome { get; set; }
    }
}
