using System.Collections.Generic;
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
        private const string Limpa = "DELETE FROM tbStocks WHERE inArtigo IN (97801, 97802, 97803); DELETE FROM tbArtigos WHERE inNumero IN (97801, 97802, 97803);" +
            "DELETE FROM tbMarcas WHERE inCodigo = 9781; DELETE FROM tbArmazens WHERE byCodigo IN (9781, 9782);";

        private const string Dados = "INSERT INTO tbMarcas (inCodigo, teDescricao, loTecdoc, inTecdoc) VALUES (9781, 'TD Marca', 1, 97810);" +
            "INSERT INTO tbArmazens (byCodigo, teDescricao) VALUES (9781, 'TD Central'), (9782, 'TD Loja');" +
            "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, inMarca, teReferencia_Tecdoc, moPreco_Venda, nuStock_Real, loDestaque) VALUES " +
            "(97801, 'TD-F1', 'Filtro TD', 9781, 'OC 90', 12.5, 4, 0), (97802, 'TD-F2', 'Filtro TD bis', 9781, ' oc 90 ', 10, 0, 0), (97803, 'TD-P1', 'Pastilhas TD', 9781, 'P 1', 30, 2, 1);" +
            "INSERT INTO tbStocks (inArtigo, byArmazem, nuStock, teLocalizacao) VALUES (97801, 9781, 3, 'A1'), (97801, 9782, 1, 'B1'), (97803, 9782, 2, 'B2');";

        [Fact]
        public void EquivalenciasExistenciasEOrdenacao()
        {
            BaseDados.Executa("gestoc", Limpa + Dados);
            try
            {
                var (emStock, todas, referencia, semReferencia, existencias, ordem, nenhum) = AspNet.Executa(() =>
                {
                    var pedido = new List<EquivalenciasArtigosRequest> { new EquivalenciasArtigosRequest { IdTecdoc = 555, IdMarca = 97810, Referencia = "oc 90" } };
                    var equivalencias = new EquivalenciasArtigosLogic();
                    var existencias = new ExistenciasLogic().DevolveExistencias(new List<int> { 97801, 97803, 97899 }, 0, 9781);
                    var ordenacao = new OrdenacaoArtigosLogic();
                    return (string.Join(",", equivalencias.DevolveEquivalencias(pedido, 9781, true, 0, false).Select(x => x.IdGestoc + ":" + x.IdTecDoc + ":" + x.Preco)),
                        string.Join(",", equivalencias.DevolveEquivalencias(pedido, 9781, false, 0, true).Select(x => x.IdGestoc + ":" + x.IdTecDoc)),
                        equivalencias.DevolveReferenciaTecdoc("TD-P1"), equivalencias.DevolveReferenciaTecdoc("TD-NADA"),
                        string.Join(",", existencias.Select(x => x.IdGestoc + ":" + x.Preco + ":" + x.Localizacao + ":" + x.QuantidadePrimeiroArmazem + ":" + x.QuantidadeStock)),
                        string.Join(",", ordenacao.DevolveEquivalencias(new List<OrdenacaoProdutosRequest> { new OrdenacaoProdutosRequest { IdGestoc = 97802 },
                            new OrdenacaoProdutosRequest { IdGestoc = 97801 }, new OrdenacaoProdutosRequest { IdGestoc = 97803 } }).Select(x => x.Ordem + ":" + x.IdGestoc)),
                        ordenacao.DevolveEquivalencias(new List<OrdenacaoProdutosRequest>()).Count);
                });
                Assert.Equal("97801:555:12.5000", emStock);
                Assert.Equal("97801:555,97802:555", todas);
                Assert.Equal("P 1", referencia);
                Assert.Equal("", semReferencia);
                Assert.Equal("97801:12.5000:A1:3.000:4,97803:30.0000::0:2", existencias);
                Assert.Equal("1:97803,2:97801,3:97802", ordem);
                Assert.Equal(0, nenhum);
            }
            finally
            {
                BaseDados.Executa("gestoc", Limpa);
            }
        }
    }
}
