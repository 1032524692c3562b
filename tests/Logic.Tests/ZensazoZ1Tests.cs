using System;
using System.Collections.Generic;
using System.Linq;
using Logic.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Zensazo group Z1: sales documents (headers, lines, order and delivery-note lines, temporary documents).
    /// </summary>
    public class ZensazoZ1Tests
    {
        [Fact]
        public void CabecalhoTemporarioNumeradoFiltradoMudaDeTipoEApagado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Cabecalhos_Temp WHERE teDocumento_Tipo LIKE 'Z1%';" +
                "DELETE FROM tbCCCliDocumentos WHERE teCodigo IN ('Z1FT','Z1OR'); INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo) VALUES ('Z1FT','Fatura Z1',3),('Z1OR','Orçamento Z1',1);" +
                "INSERT INTO tbVendas_Cabecalhos_Temp (teDocumento_Tipo, inDocumento_Numero, byOperador, byFilial, dhData, inMesa) VALUES ('Z1OR',4,7,1,'2026-03-02',2)");
            var (numero, mesa2, vazio, mudou, recusado, msgRecusa, apagado) = AspNet.Executa(() =>
            {
                var logic = new tbVendas_Cabecalhos_Temp_Logic();
                var n = logic.AdicionaRegisto(new tbVendas_Cabecalhos_Temp_Model { teDocumento_Tipo = "Z1OR", byOperador = 7, byFilial = 1, dhData = new DateTime(2026, 3, 5), inMesa = 3, moTotal_Liquido = 12.5m }, out _);
                var mesa = logic.DevolveRegistos("Z1OR", 0, 7, 1, null, "", 2, DateTime.MinValue).Single().inDocumento_Numero;
                var nenhum = logic.DevolveRegistos("Z1OR", 0, 7, 1, null, "", 0, new DateTime(2026, 3, 9)).Count;
                var ok = logic.AlteraRegisto(new tbVendas_Cabecalhos_Temp_Model { teDocumento_Tipo = "Z1OR", inDocumento_Numero = n, byOperador = 7, byFilial = 1 }, true, "Z1FT", out _);
                var mau = logic.AlteraRegisto(new tbVendas_Cabecalhos_Temp_Model { teDocumento_Tipo = "Z1OR", inDocumento_Numero = 4, byOperador = 7, byFilial = 1 }, true, "Z1XX", out string msg);
                var apaga = logic.ApagaRegisto(new tbVendas_Cabecalhos_Temp_Model { teDocumento_Tipo = "Z1OR", inDocumento_Numero = 4 }, out _);
                return (n, mesa, nenhum, ok, mau, msg, apaga);
            });
            Assert.Equal(5, numero);
            Assert.Equal(4, mesa2);
            Assert.Equal(0, vazio);
            Assert.True(mudou);
            Assert.False(recusado);
            Assert.Contains("inexistente", msgRecusa);
            Assert.True(apagado);
            Assert.Equal("Z1FT;3;12.50", BaseDados.Escalar("gestoc", "SELECT CONCAT(teDocumento_Tipo,';',byTipo,';',moTotal_Liquido) FROM tbVendas_Cabecalhos_Temp WHERE inDocumento_Numero = 5 AND byOperador = 7"));
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbVendas_Cabecalhos_Temp WHERE teDocumento_Tipo LIKE 'Z1%'")));
        }

        [Fact]
        public void LinhasTemporariasCriadasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Linhas_Temp WHERE teDocumento_Tipo = 'Z1OR'");
            var (ids, diversos, lidas, alterou, apagou, restantes) = AspNet.Executa(() =>
            {
                var logic = new tbVendas_Linhas_Temp_Logic();
                var novas = logic.AdicionaLinha(new List<tbVendas_Linhas_Temp_Model> {
                    new tbVendas_Linhas_Temp_Model { teDocumento_Tipo = "Z1OR", inDocumento_Numero = 8, inArtigo = 11, teReferencia = "FLT1", nuQuantidade = 2, moPreco_Unitario = 5, moTotal_Liquido = 10 },
                    new tbVendas_Linhas_Temp_Model { teDocumento_Tipo = "Z1OR", inDocumento_Numero = 8, inArtigo = 12, teReferencia = "PAS2", nuQuantidade = 1, moPreco_Unitario = 30, moTotal_Liquido = 30 } }, out _);
                var div = logic.AdicionaLinha_Diversos(new List<tbVendas_Linhas_Temp_Model> {
                    new tbVendas_Linhas_Temp_Model { teDocumento_Tipo = "Z1OR", inDocumento_Numero = 8, inArtigo = 99, teDescricao = "Mão de obra", nuQuantidade = 1 } }, out _).Count;
                var linhas = logic.DevolveRegistos(8, "Z1OR");
                var lista = string.Join(",", linhas.Select(l => (l.teReferencia ?? "") + ":" + (l.inArtigo?.ToString() ?? "-")));
                linhas[0].nuQuantidade = 3; linhas[0].moTotal_Liquido = 15;
                linhas[1].nuQuantidade = 0;
                var ok = logic.AlteraLinha(linhas.Take(2).ToList(), true, out _);
                var apaga = logic.ApagaLinha(linhas[2], out _);
                return (novas.Count, div, lista, ok, apaga, logic.DevolveRegistos(8, "Z1OR").Count);
            });
            Assert.Equal(2, ids);
            Assert.Equal(1, diversos);
            Assert.Equal("FLT1:11,PAS2:12,:-", lidas);
            Assert.True(alterou);
            Assert.True(apagou);
            Assert.Equal(1, restantes);
            Assert.Equal("3.000;15.00", BaseDados.Escalar("gestoc", "SELECT CONCAT(nuQuantidade,';',moTotal_Liquido) FROM tbVendas_Linhas_Temp WHERE teDocumento_Tipo = 'Z1OR'"));
        }

        [Fact]
        public void LinhasDeEncomendaMexemStockFiltradasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Encomendas_Linhas WHERE teEncomenda_Tipo LIKE 'Z1%';" +
                "DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'Z1EC'; INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, loStock_Movimenta, loStock_Entrada) VALUES ('Z1EC','Encomenda Z1',1,0);" +
                "DELETE FROM tbArtigos WHERE inNumero IN (9101, 9102); INSERT INTO tbArtigos (inNumero, teReferencia, nuStock_Real, loStock, loGenerico) VALUES (9101,'Z1-FLT',10,0,1),(9102,'Z1-SRV',0,1,1);" +
                "DELETE FROM tbStocks WHERE inArtigo IN (9101, 9102); INSERT INTO tbStocks (inArtigo, byArmazem, nuStock) VALUES (9101,1,10)");
            var (ids, filtro, vazio, alterou, apagou, restantes, recusa) = AspNet.Executa(() =>
            {
                var logic = new tbVendas_Encomendas_Linhas_Logic();
                var novas = logic.AdicionaLinha(new List<tbVendas_Encomendas_Linhas_Model> {
                    new tbVendas_Encomendas_Linhas_Model { teEncomenda_Tipo = "Z1EC", inEncomenda_Numero = 1, inArtigo = 9101, byArmazem = 1, teReferencia = "Z1-FLT", teDescricao = "Filtro de óleo", nuQuantidade = 3, inEntidade = 77 },
                    new tbVendas_Encomendas_Linhas_Model { teEncomenda_Tipo = "Z1EC", inEncomenda_Numero = 1, inArtigo = 9102, byArmazem = 1, teReferencia = "Z1-SRV", teDescricao = "Mão de obra", nuQuantidade = 1, inEntidade = 77 },
                    new tbVendas_Encomendas_Linhas_Model { teEncomenda_Tipo = "Z1EC", inEncomenda_Numero = 1, inArtigo = 9101, byArmazem = 1, teReferencia = "Z1-FLT", teDescricao = "Filtro de óleo", nuQuantidade = 2, inEntidade = 77 } }, out _);
                var filtradas = logic.DevolveRegistos(0, 1, "Z1EC", "", "óleo", 77);
                var nenhuma = logic.DevolveRegistos(0, 1, "Z1EC", "", "", 78).Count;
                var servico = logic.DevolveRegistos(novas[1], 0, "", "", "", 0).Single();
                servico.nuQuantidade = 0;
                var ok = logic.AlteraLinha(servico, true, out _);
                var apaga = logic.ApagaLinha(novas[2], out _);
                var mau = logic.AdicionaLinha(new List<tbVendas_Encomendas_Linhas_Model> { new tbVendas_Encomendas_Linhas_Model { teEncomenda_Tipo = "Z1XX", inEncomenda_Numero = 1 } }, out string msg).Count + ":" + msg;
                return (string.Join(",", novas.Select(i => i > 0)), string.Join(",", filtradas.Select(l => l.inNumero_Linha + ":" + l.nuQuantidade + ":" + l.loEncomenda_Saida)), nenhuma, ok, apaga,
                    logic.DevolveRegistos(0, 1, "Z1EC", "", "", 0).Count, mau);
            });
            Assert.Equal("True,True,True", ids);
            Assert.Equal("1:3:True,3:2:True", filtro);
            Assert.Equal(0, vazio);
            Assert.True(alterou);
            Assert.True(apagou);
            Assert.Equal(1, restantes);
            Assert.Equal("0:Documento nao identificado!", recusa);
            Assert.Equal(7m, BaseDados.Escalar("gestoc", "SELECT nuStock FROM tbStocks WHERE inArtigo = 9101 AND byArmazem = 1"));
        }
    }
}
