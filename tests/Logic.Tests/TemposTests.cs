using Logic.Tempos;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Tempos: a sales document read with its lines, and lines added to it (an article's, or a free "diverse" one).
    /// </summary>
    public class TemposTests
    {
        /// <summary>
        /// Every row here is keyed by codes only this test uses, so it runs before seeding and
        /// again in finally. Article 1 goes only when its reference is TP-DIVERSOS, and the INSERT
        /// IGNORE below leaves any other article 1 in place.
        /// </summary>
        private const string Limpa = "DELETE FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'TPO'; DELETE FROM tbVendas_Guias_Linhas WHERE teGuia_Tipo = 'TPG';" +
            "DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo IN ('TPO', 'TPG'); DELETE FROM tbArtigos WHERE inNumero = 97951 OR (inNumero = 1 AND teReferencia = 'TP-DIVERSOS');" +
            "DELETE FROM tbOperadores WHERE byNumero = 97; DELETE FROM tbCCCliDocumentos WHERE teCodigo IN ('TPO', 'TPG');";

        [Fact]
        public void DocumentoELinhasAdicionadas()
        {
            BaseDados.Executa("gestoc", Limpa +
                "INSERT INTO tbOperadores (byNumero, byCodigo, teNome) VALUES (97, 1, 'TP Operador');" +
                "INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo) VALUES ('TPO', 'Orcamento TP', 0), ('TPG', 'Guia TP', 1);" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, teUnidade, moPreco_Venda, loStock) VALUES (97951, 'TP-PASTILHAS', 'Pastilhas TP', 'UN', 40, 1);" +
                "INSERT IGNORE INTO tbArtigos (inNumero, teReferencia, teDesignacao, loGenerico) VALUES (1, 'TP-DIVERSOS', 'Diversos', 1);" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, byTipo, byArmazem, teProcesso) VALUES ('TPO', 20110021, 7, NOW(), 0, 1, 'AA-00-TP'), ('TPG', 5, 7, NOW(), 1, 1, '');" +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inNumero_Linha, inEntidade, inArtigo, teReferencia, teDescricao, nuQuantidade, moPreco_Total_Liquido) VALUES " +
                "('TPO', 20110021, 1, 7, 97951, 'TP-PASTILHAS', 'Pastilhas TP', 1, 49.2), ('TPO', 20110021, 5, 7, 97951, 'TP-PASTILHAS', 'Pastilhas TP', 1, 49.2);" +
                "INSERT INTO tbVendas_Guias_Linhas (teGuia_Tipo, inGuia_Numero, inNumero_Linha, inEntidade, inArtigo, teReferencia, teDescricao, nuQuantidade) VALUES ('TPG', 5, 1, 7, 97951, 'TP-PASTILHAS', 'Pastilhas TP', 3)");
            try
            {
                var (linhas, guia, nenhum, adicionada, semOperador, diversos, semDesignacao) = AspNet.Executa(() =>
                {
                    var logic = new Tempos_Logic();
                    var doc = logic.DevolveDocumento("TPO", 20110021);
                    var docGuia = logic.DevolveDocumento("TPG", 5);
                    return (doc.teProcesso + ":" + string.Join(",", doc.Linhas.ConvertAll(x => x.inNumero_Linha + "/" + x.teDocumento_tipo + "/" + x.nuQuantidade)),
                        string.Join(",", docGuia.Linhas.ConvertAll(x => x.teDocumento_tipo + "/" + x.inDocumento_Numero + "/" + x.nuQuantidade)),
                        logic.DevolveDocumento("TPO", 1).Linhas.Count,
                        logic.AdicionaLinha("TPO", 20110021, 97951, 2, 97),
                        logic.AdicionaLinha("TPO", 20110021, 97951, 2, 32123),
                        logic.AdicionaLinhaDiversos("TPO", 20110021, 97, "Escovas", "ESC-1", "", 2, 5, 0, 12.5m, 10),
                        logic.AdicionaLinhaDiversos("TPO", 20110021, 97, "", "ESC-1", "", 2, 5, 0, 12.5m, 10));
                });
                Assert.Equal("AA-00-TP:1/TPO/1,5/TPO/1", linhas);
                Assert.Equal("TPG/5/3", guia);
                Assert.Equal(0, nenhum);
                Assert.True(adicionada);
                Assert.False(semOperador);
                Assert.True(diversos);
                Assert.False(semDesignacao);
                Assert.Equal("6:TP-PASTILHAS:Pastilhas TP:2.000:97,7:ESC-1:Escovas:2.000:97", BaseDados.Escalar("gestoc",
                    "SELECT GROUP_CONCAT(CONCAT_WS(':', inNumero_Linha, teReferencia, teDescricao, nuQuantidade, byOperador) ORDER BY inNumero_Linha) FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'TPO' AND inNumero_Linha > 5"));
                // 22.5 is 2 × 12.5 = 25 less 10 %, from the quantity, unit price and last argument
                // of the first free line.
                Assert.Equal(22.5m, BaseDados.Escalar("gestoc",
                    "SELECT moPreco_Total_Liquido FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'TPO' AND teReferencia = 'ESC-1'"));
            }
            finally
            {
                BaseDados.Executa("gestoc", Limpa);
            }
        }
    }
}
