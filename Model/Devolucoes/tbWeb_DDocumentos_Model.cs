/*
 * A document's type, number and issue date, with a requisition text.
 */
namespace Model.Devolucoes
{
    public class tbWeb_DDocumentos_Model
    {
        public string TipoDocumento { get; set; }

        public int NumeroDocumento { get; set; }

        public System.DateTime DataEmissao { get; set; }

        public string Requisicao { get; set; }
    }
}
