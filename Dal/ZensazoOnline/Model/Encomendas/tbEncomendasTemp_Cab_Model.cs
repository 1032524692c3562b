/*
 * The basket header that tbEncomendasTemp_Cab_Dal reads and inserts; the insert binds every
 * property except Id by name.
 */
namespace Dal.ZensazoOnline.Model.Encomendas
{
    public class tbEncomendasTemp_Cab_Model
    {
        /// <summary>
        /// The insert does not write this; the new id comes back separately through saiId.
        /// </summary>
        public int Id { get; set; }

        public string Utilizador { get; set; }

        public int IdCliente { get; set; }

        public string TipoDocumento { get; set; }

        public string Nome { get; set; }

        public string Morada { get; set; }

        public string LocalidadePostal { get; set; }

        public string CodigoPostal { get; set; }

        public string Nif { get; set; }

        public int IdTipo { get; set; }

        public int IdVendedor { get; set; }

        public int IdArmazem { get; set; }
    }
}
