using System.Linq;
using Logic.BravaTro;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/BravaTro: the sales and purchase lines that an integration document brought in.
    /// </summary>
    public class BravaTroTests
    {
        [Fact]
        public void LinhasIntegradasPorDocumento()
        {
            // The whole table is emptied first, so only these rows exist. The only sales order
            // line belongs to integration document 8, not 7.
            BaseDados.Executa("gestoc", "DELETE FROM tbIntegracao_Documentos;" +
                "INSERT INTO tbIntegracao_Documentos (teTabela, teDocumento_Tipo_Integracao, inDocumento_Numero_Integracao, teDocumento_Tipo, inDocumento_Numero, inLinha) VALUES " +
                "('tbVendas_Linhas','BT',7,'FT',30,302),('tbVendas_Linhas','BT',7,'FT',30,301),('tbVendas_Guias_Linhas','BT',7,'GR',4,41)," +
                "('tbVendas_Encomendas_Linhas','BT',8,'EC',2,21),('tbCompras_Linhas','BT',7,'FF',9,91),('tbCompras_Guias_Linhas','BT',7,'GF',3,31)," +
                "('tbCompras_Encomendas_Linhas','BT',7,'EF',5,51),('tbCompras_Encomendas_Linhas','BT',7,'EF',5,52)");
            var r = AspNet.Executa(() =>
            {
                var logic = new IntegracaoDocumentos_Logic();
                // Lines come back sorted by line number, 301 before 302, although they were
                // inserted the other way round.
                return (string.Join(",", logic.DevolveDocumentosIntegradosVendasLinhas("BT", 7).Select(l => l.teDocumento_Tipo + l.inDocumento_Numero + "/" + l.inLinha)),
                    string.Join(",", logic.DevolveDocumentosIntegradosVendasGuiasLinhas("BT", 7).Select(l => l.inLinha)),
                    logic.DevolveDocumentosIntegradosVendasEncomendasLinhas("BT", 7).Count,
                    string.Join(",", logic.DevolveLinhasComprasLinhasIntegradasVendas("BT", 7)),
                    string.Join(",", logic.DevolveLinhasComprasGuiasLinhasIntegradasVendas("BT", 7)),
                    string.Join(",", logic.DevolveLinhasComprasEncomendasLinhasIntegradasVendas("BT", 7)));
            });
            Assert.Equal("FT30/301,FT30/302", r.Item1);
            Assert.Equal("41", r.Item2);
            Assert.Equal(0, r.Item3);
            Assert.Equal("91", r.Item4);
            Assert.Equal("31", r.Item5);
            // The purchase lookups return bare line numbers, one per matching row.
            Assert.Equal("51,52", r.Item6);
        }
    }
}
