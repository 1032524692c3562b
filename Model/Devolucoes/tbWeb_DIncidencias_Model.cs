/*
 * One incident: its type, reason and state, client and supplier codes, document type and number,
 * article id, reference and quantity, notes, and creation and change stamps. No id here is
 * nullable, so any id left unset reads as 0.
 */
namespace Model.Devolucoes
{
    public class tbWeb_DIncidencias_Model
    {
        public int Id { get; set; }

        public int TipoIncidencia { get; set; }

        public int Motivo { get; set; }

        public int Estado { get; set; }

        public int Cliente { get; set; }

        public int Fornecedor { get; set; }

        public string TipoDocumento { get; set; }

        public int NumeroDocumento { get; set; }

        public int IdArtigo { get; set; }

        public string Referencia { get; set; }

        public decimal Quantidade { get; set; }

        public string Observacoes { get; set; }

        public System.DateTime DataCriacao { get; set; }

        public string UtilizadorCriacao { get; set; }

        public System.DateTime DataAlteracao { get; set; }

        public string UtilizadorAlteracao { get; set; }
    }
}
