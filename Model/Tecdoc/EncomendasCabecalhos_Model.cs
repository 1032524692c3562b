/*
 * Holds an order header: customer id, name and address strings, seller and carrier ids,
 * TipoDocumento, Matricula, Requisicao and Observacoes.
 */
namespace Model.Tecdoc
{
    public class EncomendasCabecalhos_Model
    {
        public int IdCliente { get; set; }

        public string Nome { get; set; }

        public string Morada { get; set; }

        public string LocalidadePostal { get; set; }

        public string CodigoPostal { get; set; }

        public int IdVendedor { get; set; }

        public int IdTransportadora { get; set; }

        public string TipoDocumento { get; set; }

        /// <summary>
        /// EncomendasLinhas_Model has its own Matricula, and nothing here copies this one onto the
        /// lines.
        /// </summary>
        public string Matricula { get; set; }

        public string Requisicao { get; set; }

        public string Observacoes { get; set; }
    }
}
