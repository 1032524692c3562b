using System.Linq;
using Logic.Vhc;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Vhc: the lines of a sales document of any level for the vehicle health check, and the services and parts it offers.
    /// </summary>
    public class VhcTests
    {
        private const string Limpa = "DELETE FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'VHO'; DELETE FROM tbVendas_Guias_Linhas WHERE teGuia_Tipo = 'VHG';" +
            "DELETE FROM tbVendas_Encomendas_Linhas WHERE teEncomenda_Tipo = 'VHE'; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo IN ('VHO', 'VHG', 'VHE');" +
            "DELETE FROM tbArtigos WHERE inNumero IN (97901, 97902, 97903);";

        [Fact]
        public void LinhasServicosEPecas()
        {
            BaseDados.Executa("gestoc", Limpa +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, byTipo) VALUES ('VHO', 1, 7, NOW(), 0), ('VHG', 1, 7, NOW(), 1), ('VHE', 1, 7, NOW(), 2);" +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inEntidade, inArtigo, teReferencia, teDescricao, nuQuantidade, moPreco_Total_Liquido) VALUES " +
                "('VHO', 1, 7, 97902, 'VH-FILTRO', 'Filtro VH', 1, 15.5), ('VHO', 1, 7, 97903, 'VH-OLEO', 'Oleo VH', 4, 40);" +
                "INSERT INTO tbVendas_Guias_Linhas (teGuia_Tipo, inGuia_Numero, inEntidade, inArtigo, teReferencia, teDescricao, nuQuantidade, moPreco_Total_Liquido) VALUES ('VHG', 1, 7, 97903, 'VH-OLEO', 'Oleo VH', 1, 10);" +
                "INSERT INTO tbVendas_Encomendas_Linhas (teEncomenda_Tipo, inEncomenda_Numero, inEntidade, inArtigo, teReferencia, teDescricao, nuQuantidade, moPreco_Total_Liquido) VALUES ('VHE', 1, 7, 97902, 'VH-FILTRO', 'Filtro VH', 2, 31);" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, moPreco_Venda, nuStock_Real, loServico_Interno) VALUES " +
                "(97901, 'VH-MAO', 'Mao de obra VH', 35, 1, 1), (97902, 'VH-FILTRO', 'Filtro VH', 15.5, 6, 0), (97903, 'VH-OLEO', 'Oleo VH', 10, 20, 0)");
            try
            {
                var (orcamento, filtro, guia, encomenda, outroCliente, semDocumento, servicos, pecas) = AspNet.Executa(() =>
                {
                    var logic = new VendasLinhas_Logic();
                    return (string.Join(",", logic.DevolveLinha("VHO", 1, "", 7).Select(x => x.inArtigo + ":" + x.moTotalLiquido)),
                        string.Join(",", logic.DevolveLinha("VHO", 1, "FILTRO", 7).Select(x => x.teReferencia)),
                        string.Join(",", logic.DevolveLinha("VHG", 1, "", 7).Select(x => x.teDescricao + ":" + x.moTotalLiquido)),
                        string.Join(",", logic.DevolveLinha("VHE", 1, "", 7).Select(x => x.teReferencia + ":" + x.moTotalLiquido)),
                        logic.DevolveLinha("VHO", 1, "", 8).Count, logic.DevolveLinha("VHO", 2, "", 7).Count,
                        string.Join(",", logic.DevolveLinhasServicos("VHO", 1).Where(x => x.DMSLabourCode.StartsWith("VH-")).Select(x => x.DMSLabourCode + ":" + x.Priceinctax + ":" + x.description)),
                        string.Join(",", logic.DevolveLinhasPecas("VHO", 1, "", "VH-", "").Select(x => x.PartId + ":" + x.PartNo + ":" + x.PartPrice + ":" + x.Quantity)));
                });
                Assert.Equal("97902:15.5000,97903:40.0000", orcamento);
                Assert.Equal("VH-FILTRO", filtro);
                Assert.Equal("Oleo VH:10.0000", guia);
                Assert.Equal("VH-FILTRO:31.0000", encomenda);
                Assert.Equal(0, outroCliente);
                Assert.Equal(0, semDocumento);
                Assert.Equal("VH-MAO:35.0000:Mao de obra VH", servicos);
                Assert.Equal("97902:VH-FILTRO:15.5000:6,97903:VH-OLEO:10.0000:20", pecas);
            }
            finally
            {
                BaseDados.Executa("gestoc", Limpa);
            }
        }
    }
}
