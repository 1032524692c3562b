namespace Model.Zensazo
{
    /// <summary>
    /// Holds one row of values: three ints, four strings, six decimal prices and a decimal nmStock.
    /// The prices are separate properties and nothing computes one from another, so the caller must
    /// set each one.
    /// </summary>
    public class tbEquivalencias_Internas_Model
    {
        public int inCodigo { get; set; }

        public int inArtigo { get; set; }

        public int inComponente { get; set; }

        public string nmReferencia { get; set; }

        public string nmCodigo { get; set; }

        public string nmDesignacao { get; set; }

        public string nmMarca { get; set; }

        public decimal nmPrecoCusto { get; set; }

        public decimal nmPrecoPrimeiro { get; set; }

        public decimal nmPrecoSegundo { get; set; }

        public decimal nmPrecoTerceiro { get; set; }

        public decimal nmPrecoQuarto { get; set; }

        public decimal nmPrecoQuinto { get; set; }

        public decimal nmStock { get; set; }
    }
}
