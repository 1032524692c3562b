using System.Collections.Generic;
using System.Linq;
using Logic.Tornevan;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Tornevan: the quantity of a reference held on unbilled workshop orders, and the sales headers to integrate.
    /// </summary>
    public class TornevanTests
    {
        /// <summary>
        /// LIKE 'TV%' takes every TV type the tests seed, both orders and invoices.
        /// </summary>
        private const string Limpa = "DELETE FROM tbVendas_Linhas WHERE teDocumento_Tipo LIKE 'TV%'; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo LIKE 'TV%';" +
            "DELETE FROM tbArtigos WHERE inNumero IN (9601, 9602);";

        [Fact]
        public void QuantidadeCativaNasOrdensPorFaturar()
        {
            // Only TV-FILTRO lines count. TVOR in warehouse 1 gives 2 + 1.5 = 3.5, adding TVOS
            // gives 6.5, and warehouse 2 gives 4. Order 3, in state 5 with 7 units, stays out with
            // first argument 2.
            BaseDados.Executa("gestoc", Limpa + "INSERT INTO tbArtigos (inNumero, teReferencia) VALUES (9601, 'TV-FILTRO'), (9602, 'TV-JUNTA');" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, inEstado) VALUES " +
                "('TVOR', 1, 1, NOW(), 2), ('TVOR', 2, 1, NOW(), 2), ('TVOS', 1, 1, NOW(), 2), ('TVOR', 3, 1, NOW(), 5);" +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade, byArmazem) VALUES " +
                "('TVOR', 1, 9601, 2, 1), ('TVOR', 2, 9601, 1.5, 1), ('TVOR', 2, 9601, 4, 2), ('TVOS', 1, 9601, 3, 1), ('TVOR', 3, 9601, 7, 1), ('TVOR', 1, 9602, 9, 1)");
            try
            {
                var (ordens, tiposDois, outroArmazem, nenhuma) = AspNet.Executa(() =>
                {
                    var logic = new Artigo_Cativo_Logic();
                    return (logic.DevolveQuantidadeEncomendadaArtigoCativo(2, new List<string> { "TVOR" }, "TV-FILTRO", 1),
                        logic.DevolveQuantidadeEncomendadaArtigoCativo(2, new List<string> { "TVOR", "TVOS" }, "TV-FILTRO", 1),
                        logic.DevolveQuantidadeEncomendadaArtigoCativo(2, new List<string> { "TVOR" }, "TV-FILTRO", 2),
                        logic.DevolveQuantidadeEncomendadaArtigoCativo(2, new List<string> { "TVOR" }, "TV-NADA", 1));
                });
                // Exact float equality holds because these sums are exact in binary.
                Assert.Equal(3.5f, ordens);
                Assert.Equal(6.5f, tiposDois);
                Assert.Equal(4f, outroArmazem);
                Assert.Equal(0f, nenhuma);
            }
            finally
            {
                BaseDados.Executa("gestoc", Limpa);
            }
        }

        [Fact]
        public void DocumentosPorIntegrarEExistentes()
        {
            // Number 11 has the earlier date, so it is listed before 12 although inserted after.
            // Number 13 is already integrated and left out.
            BaseDados.Executa("gestoc", Limpa + "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, moTotal_Liquido, loIntegrado) VALUES " +
                "('TVF', 12, 7, '2026-03-02', 120.5, 0), ('TVF', 11, 7, '2026-03-01', 80, 0), ('TVF', 13, 8, '2026-03-03', 10, 1)");
            try
            {
                var (integrar, existe, outroNumero, outroTipo) = AspNet.Executa(() =>
                {
                    var logic = new tbVendasCabecalhos_Logic();
                    // Other unintegrated headers in the database also come back, hence the TVF
                    // filter.
                    return (string.Join(";", logic.DevolveDocumentosIntegrar().Where(c => c.teDocumento_Tipo == "TVF").Select(c => c.inDocumento_Numero + ":" + c.moTotal_Liquido)),
                        logic.VerificaExite("TVF", "13"), logic.VerificaExite("TVF", "14"), logic.VerificaExite("TVG", "12"));
                });
                // The expected strings assume a culture whose decimal separator is a comma.
                Assert.Equal("11:80,00;12:120,50", integrar);
                Assert.True(existe);
                Assert.False(outroNumero);
                Assert.False(outroTipo);
            }
            finally
            {
                BaseDados.Executa("gestoc", Limpa);
            }
        }
    }
}
