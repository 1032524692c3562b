/*
 * One document line: the document's type, number and issue date, then the article id, reference,
 * description and quantity.
 */
namespace Model.Devolucoes
{
    public class tbWeb_DDocumentosLinhas_Model
    {
        public string TipoDocumento { get; set; }

        public int NumeroDocumento { get; set; }

        public System.DateTime DataEmissao { get; set; }

        public int IdArtigo { get; set; }

        public string Referencia { get; set; }

        public string Descricao { get; set; }

        public decimal Quantidade { get; set; }
    }
}
