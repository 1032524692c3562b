/*
 * Holds one stock row: origin text, document type and number, date, article id and reference, and
 * a decimal quantity.
 */
using System;

namespace Model.WsStocks
{
    public class StocksModel
    {
        public string teOrigem { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public DateTime dhData { get; set; }

        public int inArtigo { get; set; }

        public string teReferencia { get; set; }

        public decimal nuQuantidade { get; set; }
    }
}
