/*
 * Tests the vehicle health check logic against the gestoc database. The first test seeds a header
 * of byTipo 0, 1 and 2, each with lines in its own table, plus three articles, one of them an
 * internal service. It reads the lines through VendasLinhas_Logic by type, number, search text and
 * entity, and also reads the services and parts lists. The second test seeds a company with an
 * external link, three headers, a series for type VHD and one article. It creates a VHD document,
 * sends it again, rejects a null, appends a line and lists the day's documents by link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Logic.Vhc;
using Model.Vhc;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Vhc: the lines of a sales document of any level for the vehicle health check, and the services and parts it offers.
    /// </summary>
    public class VhcTests
    {
        /// <summary>
        /// Document lines are deleted before their headers, and then the test articles are removed.
        /// </summary>
        private const string Limpa = "DELETE FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'VHO'; DELETE FROM tbVendas_Guias_Linhas WHERE teGuia_Tipo = 'VHG';" +
            "DELETE FROM tbVendas_Encomendas_Linhas WHERE teEncomenda_Tipo = 'VHE'; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo IN ('VHO', 'VHG', 'VHE');" +
            "DELETE FROM tbArtigos WHERE inNumero IN (97901, 97902, 97903);";

        [Fact]
        public void LinhasServicosEPecas()
        {
            // Each document type keeps its lines in a different table: VHO in tbVendas_Linhas, VHG
            // in tbVendas_Guias_Linhas and VHE in tbVendas_Encomendas_Linhas. All three headers
            // belong to entity 7.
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
                    // With an empty search text, every line of VHO 1 for entity 7 is returned, in
                    // insertion order.
                    return (string.Join(";", logic.DevolveLinha("VHO", 1, "", 7).Select(x => x.inArtigo + ":" + x.moTotalLiquido)),
                        string.Join(",", logic.DevolveLinha("VHO", 1, "FILTRO", 7).Select(x => x.teReferencia)),
                        string.Join(",", logic.DevolveLinha("VHG", 1, "", 7).Select(x => x.teDescricao + ":" + x.moTotalLiquido)),
                        string.Join(",", logic.DevolveLinha("VHE", 1, "", 7).Select(x => x.teReferencia + ":" + x.moTotalLiquido)),
                        logic.DevolveLinha("VHO", 1, "", 8).Count, logic.DevolveLinha("VHO", 2, "", 7).Count,
                        string.Join(",", logic.DevolveLinhasServicos("VHO", 1).Where(x => x.DMSLabourCode.StartsWith("VH-")).Select(x => x.DMSLabourCode + ":" + x.Priceinctax + ":" + x.description)),
                        string.Join(";", logic.DevolveLinhasPecas("VHO", 1, "", "VH-", "").Select(x => x.PartId + ":" + x.PartNo + ":" + x.PartPrice + ":" + x.Quantity)));
                });
                Assert.Equal("97902:15,5000;97903:40,0000", orcamento);
                Assert.Equal("VH-FILTRO", filtro);
                Assert.Equal("Oleo VH:10,0000", guia);
                Assert.Equal("VH-FILTRO:31,0000", encomenda);
                Assert.Equal(0, outroCliente);
                Assert.Equal(0, semDocumento);
                Assert.Equal("VH-MAO:35,0000:Mao de obra VH", servicos);
                Assert.Equal("97902:VH-FILTRO:15,5000:6;97903:VH-OLEO:10,0000:20", pecas);
            }
            finally
            {
                BaseDados.Executa("gestoc", Limpa);
            }
        }
        /// <summary>
        /// Removes the VHD lines, the VHD and VHL headers, the VHD series and type, company 97 and
        /// article 97911.
        /// </summary>
        private const string LimpaDocumentos = "DELETE FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'VHD'; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo IN ('VHD', 'VHL');" +
            "DELETE FROM tbDocumentos_Serie WHERE teDocumento_Tipo = 'VHD'; DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'VHD'; DELETE FROM tbEmpresas WHERE byCodigo = 97;" +
            "DELETE FROM tbArtigos WHERE inNumero = 97911;";

        [Fact]
        public void DocumentosDoDiaEDocumentoRecebido()
        {
            // Company 97 has the link 'VHC-LOC'. VHL 1 and 2 belong to branch 97 on consecutive
            // days, and VHL 3 to branch 1. The VHD series numerator is 40, so the next document is
            // expected to be number 41.
            BaseDados.Executa("gestoc", LimpaDocumentos +
                "INSERT INTO tbEmpresas (byCodigo, teDesignacao_Primeira, teLigacao_Externa) VALUES (97, 'VH Oficina', 'VHC-LOC');" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, teNome, dhData_Emissao, byFilial, moTotal_Liquido) VALUES " +
                "('VHL', 1, 7, 'Cliente VH', '2026-03-10 09:00', 97, 50), ('VHL', 2, 7, 'Cliente VH', '2026-03-11 09:00', 97, 60), ('VHL', 3, 8, 'Outro VH', '2026-03-10 10:00', 1, 70);" +
                "INSERT INTO tbDocumentos_Serie (teTipo_Entidade, teDocumento_Tipo, byFilial, teSerie, inNumerador) VALUES ('Clientes', 'VHD', 1, 'A', 40);" +
                "INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo) VALUES ('VHD', 'Orcamento VHC', 0);" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, moPreco_Venda) VALUES (97911, 'VH-MO1', 'Mao de obra VHC', 30)");
            try
            {
                var (dia, outroLocal, novo, repetido, nulo, adicionou) = AspNet.Executa(() =>
                {
                    var logic = new VendasCabecalhos_Logic();
                    var documento = new VendasCabecalhos_Model { teDocumento_Tipo = "VHD", inEntidade = 7, teNome = "Cliente VH", teProcesso = "AA-11-VH",
                        linhasDocumento = new List<Linhas_Model> {
                            new Linhas_Model { TipoDocumento = "VHD", PecaId = "MO", PecaReferencia = "VH-MO1", Descricao = "Mao de obra VHC", Quantidade = 2, PrecoOriginal = 30, PrecoUnitarioDescontado = 30, TaxaIva = 23 },
                            new Linhas_Model { TipoDocumento = "VHD", PecaId = "X", Descricao = "Nota", Quantidade = 1 } } };
                    // The first call has no document number, so a new one is taken from the
                    // series.
                    var criado = logic.AdicionaDocumento(documento, "VHD");
                    // Sent again with its number and lines: the header and its lines are kept as they are.
                    documento.inDocumento_Numero = 41;
                    // Both calls are expected to return true, and afterwards only one VHD header,
                    // number 41, exists.
                    var outraVez = logic.AdicionaDocumento(documento, "VHD");
                    bool recusado;
                    // A null document throws ArgumentNullException before any write.
                    try { logic.AdicionaDocumento(null, "VHD"); recusado = false; } catch (ArgumentNullException) { recusado = true; }
                    // The appended line is addressed by type and number 41. Its reference has no
                    // seeded article here, so it is stored with article 0.
                    var linhas = logic.AdicionaLinhas(new List<Linhas_Model> { new Linhas_Model { TipoDocumento = "VHD", NumeroDocumento = 41, PecaReferencia = "VH-OLEO", Descricao = "Oleo", Quantidade = 1, PrecoOriginal = 10, PrecoUnitarioDescontado = 10 } });
                    // Only VHL1 is returned. VHL2 falls a day later even though the end is
                    // DateTime.MaxValue, and VHL3 belongs to a branch without that link. Totals
                    // are formatted with two decimals.
                    return (string.Join(",", logic.DevolveRegistos(new DateTime(2026, 3, 10), DateTime.MaxValue, "VHC-LOC").Select(x => x.teDocumento_Tipo + x.inDocumento_Numero + ":" + x.moTotal_Liquido)),
                        logic.DevolveRegistos(new DateTime(2026, 3, 10), DateTime.MaxValue, "NADA").Count, criado, outraVez, recusado, linhas);
                });
                Assert.Equal("VHL1:50,00", dia);
                Assert.Equal(0, outroLocal);
                Assert.True(novo);
                Assert.True(repetido);
                Assert.True(nulo);
                Assert.True(adicionou);
                Assert.Equal("41", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(inDocumento_Numero) FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'VHD'"));
                // Lines in insertion order. VH-MO1 resolves to article 97911, and its total 73.8
                // is 2 × 30 × 1.23. The note line with PecaId "X" has no reference and a zero
                // total, and the appended line keeps its 10.
                Assert.Equal("97911:VH-MO1:2.000:73.8000,0::1.000:0.0000,0:VH-OLEO:1.000:10.0000", BaseDados.Escalar("gestoc",
                    "SELECT GROUP_CONCAT(CONCAT_WS(':', inArtigo, COALESCE(teReferencia, ''), nuQuantidade, moPreco_Total_Liquido) ORDER BY inCodigo) FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'VHD' AND inDocumento_Numero = 41"));
            }
            finally
            {
                BaseDados.Executa("gestoc", LimpaDocumentos);
            }
        }
    }
}
