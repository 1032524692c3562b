/*
 * Tests the catalogue matching, stock lookup, product ordering and online order integration
 * against the gestoc database. The first test seeds a brand, two warehouses, three articles and
 * their stock rows. It runs EquivalenciasArtigosLogic, ExistenciasLogic and OrdenacaoArtigosLogic
 * inside AspNet.Executa and compares their joined results with fixed strings. The second test
 * seeds three document types, a customer with a payment restriction, carriers, a warehouse and one
 * article, then sets the numerators setting in the web configuration file to false. It then
 * integrates one header with two lines as an order, an invoice and a delivery note and reads the
 * written rows back with SQL.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Logic.Tecdoc;
using Model.Tecdoc;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Tecdoc: catalogue references matched to the shop's articles, their stock and prices, and the order of a product list.
    /// </summary>
    public class TecdocTests
    {
        /// <summary>
        /// Deletes only the keys that the seed script inserts, stock rows before their articles, so
        /// the same script can run before seeding and again after the test.
        /// </summary>
        private const string Limpa = "DELETE FROM tbStocks WHERE inArtigo IN (97801, 97802, 97803); DELETE FROM tbArtigos WHERE inNumero IN (97801, 97802, 97803);" +
            "DELETE FROM tbMarcas WHERE inCodigo = 9781; DELETE FROM tbArmazens WHERE byCodigo IN (9781, 9782);";

        /// <summary>
        /// Brand 9781 carries catalogue id 97810, the IdMarca of the request. Articles 97801 and
        /// 97802 share one catalogue reference written with different case and padding ('OC 90' and
        /// ' oc 90 '), and real stock 4 and 0. 97803 is the only highlighted article. Stock puts 3
        /// of 97801 in warehouse 9781 and 1 in 9782, and 2 of 97803 only in 9782.
        /// </summary>
        private const string Dados = "INSERT INTO tbMarcas (inCodigo, teDescricao, loTecdoc, inTecdoc) VALUES (9781, 'TD Marca', 1, 97810);" +
            "INSERT INTO tbArmazens (byCodigo, teDescricao) VALUES (9781, 'TD Central'), (9782, 'TD Loja');" +
            "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, inMarca, teReferencia_Tecdoc, moPreco_Venda, nuStock_Real, loDestaque) VALUES " +
            "(97801, 'TD-F1', 'Filtro TD', 9781, 'OC 90', 12.5, 4, 0), (97802, 'TD-F2', 'Filtro TD bis', 9781, ' oc 90 ', 10, 0, 0), (97803, 'TD-P1', 'Pastilhas TD', 9781, 'P 1', 30, 2, 1);" +
            "INSERT INTO tbStocks (inArtigo, byArmazem, nuStock, teLocalizacao) VALUES (97801, 9781, 3, 'A1'), (97801, 9782, 1, 'B1'), (97803, 9782, 2, 'B2');";

        [Fact]
        public void EquivalenciasExistenciasEOrdenacao()
        {
            // Cleanup runs ahead of the inserts, so rows left by an aborted run cannot break the
            // primary keys.
            BaseDados.Executa("gestoc", Limpa + Dados);
            try
            {
                // Every call runs inside the delegate given to AspNet.Executa; only the returned
                // tuple of strings and one count reaches the asserts.
                var (emStock, todas, referencia, semReferencia, existencias, ordem, nenhum) = AspNet.Executa(() =>
                {
                    // The single request is for "oc 90", catalogue id 555 and brand 97810; 555
                    // comes back as IdTecDoc on each match.
                    var pedido = new List<EquivalenciasArtigosRequest> { new EquivalenciasArtigosRequest { IdTecdoc = 555, IdMarca = 97810, Referencia = "oc 90" } };
                    var equivalencias = new EquivalenciasArtigosLogic();
                    // Id 97899 has no article, and the expected result has no entry for it, so
                    // unknown ids are dropped rather than returned empty.
                    var existencias = new ExistenciasLogic().DevolveExistencias(new List<int> { 97801, 97803, 97899 }, 0, 9781);
                    var ordenacao = new OrdenacaoArtigosLogic();
                    // The two calls differ in the third and fifth arguments. The first is expected
                    // to give only 97801, the match with real stock, together with its price. The
                    // second gives both 97801 and 97802. The decimal values are concatenated with
                    // the current culture, so the expected strings use a comma separator.
                    return (string.Join(";", equivalencias.DevolveEquivalencias(pedido, 9781, true, 0, false).Select(x => x.IdGestoc + ":" + x.IdTecDoc + ":" + x.Preco)),
                        string.Join(",", equivalencias.DevolveEquivalencias(pedido, 9781, false, 0, true).Select(x => x.IdGestoc + ":" + x.IdTecDoc)),
                        equivalencias.DevolveReferenciaTecdoc("TD-P1"), equivalencias.DevolveReferenciaTecdoc("TD-NADA"),
                        string.Join(";", existencias.Select(x => x.IdGestoc + ":" + x.Preco + ":" + x.Localizacao + ":" + x.QuantidadePrimeiroArmazem + ":" + x.QuantidadeStock)),
                        string.Join(",", ordenacao.DevolveEquivalencias(new List<OrdenacaoProdutosRequest> { new OrdenacaoProdutosRequest { IdGestoc = 97802 },
                            new OrdenacaoProdutosRequest { IdGestoc = 97801 }, new OrdenacaoProdutosRequest { IdGestoc = 97803 } }).Select(x => x.Ordem + ":" + x.IdGestoc)),
                        ordenacao.DevolveEquivalencias(new List<OrdenacaoProdutosRequest>()).Count);
                });
                Assert.Equal("97801:555:12,5000", emStock);
                Assert.Equal("97801:555,97802:555", todas);
                // The catalogue reference is returned as stored on article TD-P1.
                Assert.Equal("P 1", referencia);
                // A reference with no article yields an empty string; a null would fail this
                // assert.
                Assert.Equal("", semReferencia);
                // For 97801, location A1 and 3,000 come from its warehouse-9781 row and 4 is
                // nuStock_Real. 97803 has no row in 9781, so its location is empty and that
                // quantity is 0, while its total is still 2.
                Assert.Equal("97801:12,5000:A1:3,000:4;97803:30,0000::0:2", existencias);
                // The input order was 97802, 97801, 97803. The result puts the highlighted 97803
                // first, then 97801 with stock ahead of 97802 without, and numbers the positions
                // from 1.
                Assert.Equal("1:97803,2:97801,3:97802", ordem);
                // An empty request list gives an empty result instead of an exception.
                Assert.Equal(0, nenhum);
            }
            finally
            {
                BaseDados.Executa("gestoc", Limpa);
            }
        }

        /// <summary>
        /// Lines of each document type are deleted before their headers. tbVendas_Linhas is also
        /// cleared for an empty type on entity 97811. The vehicle TD-77-EC is removed because the
        /// integration creates it.
        /// </summary>
        private const string LimpaEncomenda = "DELETE FROM tbVendas_Encomendas_Linhas WHERE teEncomenda_Tipo = 'TDEC'; DELETE FROM tbVendas_Guias_Linhas WHERE teGuia_Tipo = 'TDGT'; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo IN ('TDEC', 'TDFT', 'TDGT');" +
            "DELETE FROM tbVendas_Linhas WHERE teDocumento_Tipo IN ('TDFT', '') AND inEntidade = 97811;" +
            "DELETE FROM tbDocumentos_Serie WHERE teDocumento_Tipo IN ('TDEC', 'TDFT', 'TDGT'); DELETE FROM tbCCCliDocumentos WHERE teCodigo IN ('TDEC', 'TDFT', 'TDGT'); DELETE FROM tbClientes WHERE inCodigo = 97811;" +
            "DELETE FROM tbRestricoes WHERE inCodigo = 97811; DELETE FROM tbCondicoes_Pagamento WHERE byCodigo = 9781; DELETE FROM tbExpedicoes WHERE byCodigo IN (9781, 9782);" +
            "DELETE FROM tbArmazens WHERE byCodigo = 9783; DELETE FROM tbArtigos WHERE inNumero = 97811; DELETE FROM tbViaturas WHERE teMatricula = 'TD-77-EC'; DELETE FROM tbMarcas WHERE inCodigo = 9785;";

        [Fact]
        public void EncomendaDoCatalogoComCabecalhoELinhas()
        {
            // Types TDEC, TDFT and TDGT have byTipo 2, 0 and 1, and their lines land in the order,
            // sales and delivery-note line tables as the later queries show. Each series numerator
            // starts at 0, so the first document of each type is number 1. The customer's payment
            // condition 9781 comes from tbRestricoes.
            BaseDados.Executa("gestoc", LimpaEncomenda +
                "INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo, teFiliais_Numeradores, inNumerador, loStock_Movimenta, loStock_Entrada) VALUES ('TDEC', 'Encomenda TD', 2, '1;0;0', 0, 0, 0), ('TDFT', 'Fatura TD', 0, '1;0;0', 0, 0, 0), ('TDGT', 'Guia TD', 1, '1;0;0', 0, 0, 0);" +
                "INSERT INTO tbDocumentos_Serie (teTipo_Entidade, teDocumento_Tipo, byFilial, teSerie, teCodigo_Unico_Validacao, inNumerador) VALUES ('Clientes', 'TDEC', 1, 'A', 'ATCTD', 0), ('Clientes', 'TDFT', 1, 'A', 'ATFTD', 0), ('Clientes', 'TDGT', 1, 'A', 'ATGTD', 0);" +
                "INSERT INTO tbClientes (inCodigo, teNome, teContribuinte, teContacto, teTelefone, teMail, byExpedicao, nuDesconto) VALUES (97811, 'Oficina TD', '501000001', 'Rui', '210000000', 'td@oficina.pt', 9781, 5);" +
                "INSERT INTO tbRestricoes (inCodigo, byTipo, teEntidade_Tipo, inEntidade, byCondicao_Pagamento) VALUES (97811, 1, 'C', 97811, 9781);" +
                "INSERT INTO tbCondicoes_Pagamento (byCodigo, teDescricao, byValor) VALUES (9781, '30 dias TD', 30);" +
                "INSERT INTO tbExpedicoes (byCodigo, teDescricao) VALUES (9781, 'Carrinha TD'), (9782, 'Transportadora TD');" +
                "INSERT INTO tbArmazens (byCodigo, teDescricao, byFilial) VALUES (9783, 'TD Encomendas', 1);" +
                "INSERT INTO tbMarcas (inCodigo, teDescricao, loTecdoc, inTecdoc) VALUES (9785, 'Marca TD', 1, 19785);" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, inMarca, teReferencia_Tecdoc, teUnidade, loStock) VALUES (97811, 'TD-E1', 'Filtro TD', 9785, 'TD ENC 1', 'UN', 0);");
            // With the document numerators not updated, the lines keep the numbers that the order gives them.
            var ficheiro = Path.Combine(AspNet.RaizWeb, "Configuracoes", "Online", "Configuracoes.xml");
            // The unchanged text is kept so that the finally block can write it back.
            var original = File.ReadAllText(ficheiro);
            try
            {
                // Replace matches the whole attribute text exactly. If the file holds it
                // differently, nothing changes and no error is raised.
                File.WriteAllText(ficheiro, original.Replace("Id=\"global_NumeradoresAtualizados\" Designacao=\"Numeradores de documentos atualizados\" Valor=\"true\"",
                    "Id=\"global_NumeradoresAtualizados\" Designacao=\"Numeradores de documentos atualizados\" Valor=\"false\""));
                var (criada, recusada, fatura, guia) = AspNet.Executa(() =>
                {
                    var logic = new Encomendas_Logic();
                    // The first line's brand catalogue id 19785 and reference 'TD ENC 1' match
                    // article 97811. 'TD SEM ART' matches no article and is expected to be stored
                    // with article 0, keeping the text as its reference.
                    var linhas = new List<EncomendasLinhas_Model> {
                        new EncomendasLinhas_Model { nmIdMarca = 19785, nmNomeMarca = "TD ENC 1", Designacao = "Filtro de óleo", Matricula = "TD-77-EC", IdArmazem = 9783, Quantidade = 2, PrecoUni = 10, PrecoUniDescontado = 10, PrecoUniComIva = 12.3m, TaxaIva = 23, TotalIliquido = 20, TotalLiquido = 20, TotalIva = 4.6m, Total = 24.6m },
                        new EncomendasLinhas_Model { nmIdMarca = 19785, nmNomeMarca = "TD SEM ART", Designacao = "Pastilhas", Matricula = "TD-77-EC", IdArmazem = 9783, Quantidade = 1, PrecoUni = 30, PrecoUniDescontado = 27, PrecoUniComIva = 33.21m, DscPrimeiro = 10, TotalPrimeiroDsc = 3, TaxaIva = 23, TotalIliquido = 30, TotalDescontos = 3, TotalLiquido = 27, TotalIva = 6.21m, Total = 33.21m } };
                    // The empty Requisicao is stored as 'ENCOMENDAS ONLINE'. The observations
                    // become a third line with article -2.
                    var cab = new EncomendasCabecalhos_Model { IdCliente = 97811, Nome = "Oficina TD", Morada = "Rua A", LocalidadePostal = "Lisboa", CodigoPostal = "1000-001", IdVendedor = 3, IdTransportadora = 9782, TipoDocumento = "TDEC", Requisicao = "", Observacoes = "Entregar de manhã" };
                    var ok = logic.IntegraEncomendasGestoc(cab, linhas);
                    // The same header and line objects are reused, so each change of TipoDocumento
                    // must come after the previous call.
                    cab.TipoDocumento = "TDFT";
                    var ft = logic.IntegraEncomendasGestoc(cab, linhas);
                    cab.TipoDocumento = "TDGT";
                    var gt = logic.IntegraEncomendasGestoc(cab, linhas);
                    // Customer 97899 does not exist, so this last integration is expected to
                    // return false.
                    cab.IdCliente = 97899;
                    return (ok, logic.IntegraEncomendasGestoc(cab, linhas), ft, gt);
                });
                Assert.True(criada);
                Assert.False(recusada);
                Assert.True(fatura);
                Assert.True(guia);
                // ORDER BY inArtigo < 0 places the observation line last; the article line comes
                // first and the unmatched line follows as 0.
                Assert.Equal("1:97811,2:0,3:-2", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(CONCAT_WS(':', inNumero_Linha, inArtigo) ORDER BY inArtigo < 0, inNumero_Linha) FROM tbVendas_Guias_Linhas WHERE teGuia_Tipo = 'TDGT' AND inGuia_Numero = 1"));
                Assert.Equal("1:97811:TD-E1,2:0:TD SEM ART,3:-2:", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(CONCAT_WS(':', inNumero_Linha, inArtigo, teReferencia) ORDER BY inArtigo < 0, inNumero_Linha) FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'TDFT' AND inDocumento_Numero = 1"));
                Assert.Equal("1", BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'TDEC'").ToString());
                // Trace of the header: the liquid total 57.81 is 24.6 + 33.21, the merchandise 50
                // is 20 + 30, and the discount is 3. Carrier 9782 supplies both the code and the
                // description, payment 9781 comes from the restriction and warehouse 9783 from the
                // lines.
                Assert.Equal("1|97811|Oficina TD|ENCOMENDAS ONLINE|Transportadora TD|9782|9781|57.81|50.0000|3.0000|9783",
                    BaseDados.Escalar("gestoc", "SELECT CONCAT_WS('|', inDocumento_Numero, inCliente, teNome, teRequisicao, teExpedicao_Descricao, byExpedicao, byCondicao_Pagamento, moTotal_Liquido, moTotal_Mercadoria, moTotal_Desconto, byArmazem) FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'TDEC'"));
                // The observation line carries the observations text as its description with a
                // zero total.
                Assert.Equal("1:97811:TD-E1:Filtro de óleo:24.6000,2:0:TD SEM ART:Pastilhas:33.2100,3:-2::Entregar de manhã:0.0000",
                    BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(CONCAT_WS(':', inNumero_Linha, inArtigo, teReferencia, teDescricao, moPreco_Total_Liquido) ORDER BY inArtigo < 0, inNumero_Linha) FROM tbVendas_Encomendas_Linhas WHERE teEncomenda_Tipo = 'TDEC' AND inEncomenda_Numero = 1"));
                // One vehicle row for the plate shows that repeated integrations for that plate do
                // not duplicate it.
                Assert.Equal("1", BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbViaturas WHERE teMatricula = 'TD-77-EC'").ToString());
            }
            finally
            {
                // The configuration file is restored before the rows are removed, even when an
                // assert fails.
                File.WriteAllText(ficheiro, original);
                BaseDados.Executa("gestoc", LimpaEncomenda);
            }
        }
    }
}
