using System;
using System.Linq;
using Logic.WsStocks;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/WsStocks: the stock movements of a period from the sales and purchase documents that Web.config names.
    /// </summary>
    public class WsStocksTests
    {
        /// <summary>
        /// Only the configured document types count. The GR inside the period is left out, and so
        /// is the FS dated after it. The FF on the period's first day is kept, so the start day is
        /// inclusive.
        /// </summary>
        [Fact]
        public void MovimentosDeStockDoPeriodo()
        {
            // Documents 9601 to 9603 are deleted from both the sales and the purchase tables
            // first, so a rerun never meets its own rows.
            BaseDados.Executa("gestoc",
                "DELETE FROM tbVendas_Linhas WHERE inDocumento_Numero BETWEEN 9601 AND 9603 AND teDocumento_Tipo IN ('FT','FS','GR','FF'); DELETE FROM tbVendas_Cabecalhos WHERE inDocumento_Numero BETWEEN 9601 AND 9603 AND teDocumento_Tipo IN ('FT','FS','GR','FF');" +
                "DELETE FROM tbCompras_Linhas WHERE inDocumento_Numero BETWEEN 9601 AND 9603 AND teDocumento_Tipo IN ('FT','FS','GR','FF'); DELETE FROM tbCompras_Cabecalhos WHERE inDocumento_Numero BETWEEN 9601 AND 9603 AND teDocumento_Tipo IN ('FT','FS','GR','FF');" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao) VALUES ('FT',9601,1,'1996-05-02 10:00'),('FS',9602,1,'1996-05-20'),('GR',9603,1,'1996-05-03');" +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade) VALUES ('FT',9601,961,2),('FS',9602,962,1),('GR',9603,961,5);" +
                "INSERT INTO tbCompras_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inFornecedor, dhData_Emissao) VALUES ('FF',9601,1,'1996-05-01');" +
                "INSERT INTO tbCompras_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade) VALUES ('FF',9601,961,10)");
            var (maio, nenhum) = AspNet.Executa(() =>
            {
                var logic = new StocksLogic();
                return (string.Join(";", logic.DevolveMovimentosStock(new DateTime(1996, 5, 1), new DateTime(1996, 5, 10))
                        .Select(m => m.teOrigem + m.teDocumento_Tipo + m.inDocumento_Numero + ":" + m.inArtigo + ":" + m.nuQuantidade.ToString("0"))),
                    logic.DevolveMovimentosStock(new DateTime(1996, 6, 1), new DateTime(1996, 6, 30)).Count);
            });
            // A purchase adds and a sale subtracts: the FF of 10 gives 10, the FT of 2 gives -2,
            // and the purchase comes first.
            Assert.Equal("CFF9601:961:10;VFT9601:961:-2", maio);
            // Nothing is dated in June, so that window gives an empty list rather than null.
            Assert.Equal(0, nenhum);
        }
    }
}
