namespace Model.Vhc
{
    /// <summary>
    /// A line of a document sent by the vehicle health check: a part (PecaId "MO" for labour) with its prices.
    /// </summary>
    public class Linhas_Model
    {
        public string TipoDocumento { get; set; }

        public int NumeroDocumento { get; set; }

        public string PecaId { get; set; }

        public string PecaReferencia { get; set; }

        public string Descricao { get; set; }

        public int IdGestoc { get; set; }

        public decimal Quantidade { get; set; }

        public decimal PrecoOriginal { get; set; }

        public decimal TaxaDesconto { get; set; }

        public decimal PrecoUnitarioDescontado { get; set; }

        public decimal TaxaIva { get; set; }
    }
}
