using System;
using System.Collections.Generic;
using System.Linq;
using Logic.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Zensazo group Z1: sales headers with their sales lines (tbVendas_Cabecalhos_Logic, tbVendas_Linhas_Logic),
    /// which build once group Z2's purchase classes are in (they share DllGestoc.Codice_0047501).
    /// </summary>
    public class ZensazoZ1CabecalhosTests
    {
        private const string Preparacao =
            "DELETE FROM tbVendas_Linhas WHERE teDocumento_Tipo LIKE 'Z1%'; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo LIKE 'Z1%';" +
            "DELETE FROM tbDocumentos_Serie WHERE teDocumento_Tipo LIKE 'Z1%';" +
            "INSERT INTO tbDocumentos_Serie (teTipo_Entidade, teDocumento_Tipo, byFilial, teSerie, teCodigo_Unico_Validacao, inNumerador) VALUES ('Clientes','Z1FT',1,'A','ATCUD1',10);" +
            "DELETE FROM tbCCCliDocumentos WHERE teCodigo IN ('Z1FT','Z1SS'); INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo, loStock_Movimenta, loStock_Entrada) VALUES ('Z1FT','Fatura Z1',0,1,0),('Z1SS','Sem série Z1',0,0,0);" +
            "DELETE FROM tbArtigos WHERE inNumero = 9101; INSERT INTO tbArtigos (inNumero, teReferencia, nuStock_Real, loStock, loGenerico) VALUES (9101,'Z1-FLT',10,0,1);" +
            "DELETE FROM tbStocks WHERE inArtigo = 9101; INSERT INTO tbStocks (inArtigo, byArmazem, nuStock) VALUES (9101,1,10)";

        [Fact]
        public void DocumentoCriadoComLinhasNumeradoListadoAlteradoEAnulado()
        {
            BaseDados.Executa("gestoc", Preparacao);
            BaseDados.Executa("gestochistorico", "DELETE FROM tbRemocoes WHERE teDocumento_tipo LIKE 'Z1%'");
            var (primeiro, segundo, semSerie, pagina, totalPaginas, porCliente, nenhum, estado, anulado) = AspNet.Executa(() =>
            {
                var logic = new tbVendas_Cabecalhos_Logic();
                var linhas = new List<tbLinhas_Model> { new tbLinhas_Model { inArtigo = 9101, teReferencia = "Z1-FLT", teDescricao = "Filtro", quantidade = 3, moPreco_Unitario_Bruto = 10, moPreco_Unitario_Descontado = 10, nuIva_Taxa = 23 } };
                var n1 = logic.AdicionaRegisto(new tbVendas_Cabecalhos_Model { teDocumento_Tipo = "Z1FT", byFilial = 1, byArmazem = 1, inEntidade = 77, teNome = "Oficina Z1", dhData_Emissao = new DateTime(2026, 3, 2), moTotal_Liquido = 36.9m }, out _, new List<Tuple<int, decimal>>(), linhas);
                var n2 = logic.AdicionaRegisto(new tbVendas_Cabecalhos_Model { teDocumento_Tipo = "Z1FT", byFilial = 1, byArmazem = 1, inEntidade = 78, teNome = "Garagem Z1", dhData_Emissao = new DateTime(2026, 3, 3), moTotal_Liquido = 12m }, out _, new List<Tuple<int, decimal>>(), null);
                var n0 = logic.AdicionaRegisto(new tbVendas_Cabecalhos_Model { teDocumento_Tipo = "Z1SS", byFilial = 1 }, out _, new List<Tuple<int, decimal>>(), null);
                var lista = logic.DevolveRegistos(new List<int>(), false, new List<string> { "Z1FT" }, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue,
                    0, "", 1, 1, out int paginas, "", "", 0, 0, null, null, null, "", null, "", "", null, null, "", "");
                var cliente = logic.DevolveRegistosV2("Z1FT", DateTime.MinValue, DateTime.MinValue, "", 1, 10, out int totalCliente, 1, "Oficina", null).Single().inDocumento_Numero;
                var vazio = logic.DevolveRegistos(new List<int>(), false, new List<string> { "Z1FT" }, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, new DateTime(2026, 4, 1), DateTime.MinValue,
                    0, "", 1, 10, out _, "", "", 0, 0, null, null, null, "", null, "", "", null, null, "", "").Count;
                var mudou = logic.AlteraEstado(n1, "Z1FT", 3, out _) && logic.AlteraEstadoLinhasDocumento(n1, "Z1FT", 3, out _);
                var anula = logic.AnularVenda(new tbVendas_Cabecalhos_Model { teDocumento_Tipo = "Z1FT", inDocumento_Numero = n1 }, 5, "Erro", out _);
                return (n1, n2, n0, lista.Single().inDocumento_Numero, paginas, cliente, vazio, mudou, anula);
            });
            Assert.Equal(11, primeiro);
            Assert.Equal(12, segundo);
            Assert.Equal(0, semSerie);
            Assert.Equal(12, pagina);
            Assert.Equal(2, totalPaginas);
            Assert.Equal(11, porCliente);
            Assert.Equal(0, nenhum);
            Assert.True(estado);
            Assert.True(anulado);
            Assert.Equal(12, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumerador FROM tbDocumentos_Serie WHERE teDocumento_Tipo = 'Z1FT'")));
            Assert.Equal(7m, BaseDados.Escalar("gestoc", "SELECT nuStock FROM tbStocks WHERE inArtigo = 9101 AND byArmazem = 1"));
            Assert.Equal("12", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(inDocumento_Numero) FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'Z1FT'"));
            Assert.Equal(0L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'Z1FT'")));
            Assert.Equal(36.9m, Convert.ToDecimal(BaseDados.Escalar("gestochistorico", "SELECT moTotal FROM tbRemocoes WHERE teDocumento_tipo = 'Z1FT' AND inDocumento_Numero = 11")));
        }

        [Fact]
        public void LinhasDeGuiaTransferemStockFiltradasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Guias_Linhas WHERE teGuia_Tipo LIKE 'Z1%'; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo LIKE 'Z1%';" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, byArmazem) VALUES ('Z1GT',5,77,'2026-03-02',2);" +
                "DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'Z1GT'; INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo, byProcesso, loStock_Movimenta) VALUES ('Z1GT','Guia Z1',1,2,1);" +
                "DELETE FROM tbArtigos WHERE inNumero = 9101; INSERT INTO tbArtigos (inNumero, teReferencia, nuStock_Real, loStock, loGenerico) VALUES (9101,'Z1-FLT',10,0,1);" +
                "DELETE FROM tbStocks WHERE inArtigo = 9101; INSERT INTO tbStocks (inArtigo, byArmazem, nuStock) VALUES (9101,1,10)");
            var (ids, filtro, vazio, alterou, restantes, recusa) = AspNet.Executa(() =>
            {
                var logic = new tbVendas_Guias_Linhas_Logic();
                var novas = logic.AdicionaLinha(new List<tbVendas_Guias_Linhas_Model> {
                    new tbVendas_Guias_Linhas_Model { teGuia_Tipo = "Z1GT", inGuia_Numero = 5, inArtigo = 9101, byArmazem = 1, teReferencia = "Z1-FLT", teDescricao = "Filtro", nuQuantidade = 2, inEntidade = 77 },
                    new tbVendas_Guias_Linhas_Model { teGuia_Tipo = "Z1GT", inGuia_Numero = 5, inArtigo = 0, teDescricao = "Transporte", nuQuantidade = 1, inEntidade = 77 } }, out _);
                var filtradas = logic.DevolveRegistos(0, 5, "Z1GT", "Z1-FLT", "", 77);
                var nenhuma = logic.DevolveRegistos(0, 5, "Z1GT", "", "", 78).Count;
                var transporte = logic.DevolveRegistos(novas[1], 0, "", "", "", 0).Single();
                transporte.nuQuantidade = 0;
                var ok = logic.AlteraLinha(transporte, true, out _);
                var mau = logic.AdicionaLinha(new List<tbVendas_Guias_Linhas_Model> { new tbVendas_Guias_Linhas_Model { teGuia_Tipo = "Z1XX", inGuia_Numero = 1 } }, out string msg).Count + ":" + msg;
                return (novas.Count, string.Join(",", filtradas.Select(l => l.inNumero_Linha + ":" + l.nuQuantidade + ":" + l.loGuia_Saida)), nenhuma, ok, logic.DevolveRegistos(0, 5, "Z1GT", "", "", 0).Count, mau);
            });
            Assert.Equal(2, ids);
            Assert.Equal("1:2:True", filtro);
            Assert.Equal(0, vazio);
            Assert.True(alterou);
            Assert.Equal(1, restantes);
            Assert.Equal("0:Documento nao identificado!", recusa);
            Assert.Equal("1:8.000,2:2.000", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(byArmazem, ':', nuStock ORDER BY byArmazem) FROM tbStocks WHERE inArtigo = 9101"));
        }

        [Fact]
        public void OrdensFechadasEmFaturaProcuradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo LIKE 'Z1%';" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, teNome, teContribuinte, moTotal_Liquido, teMatricula, teFecho_Tipo, inFecho_Numero) VALUES " +
                "('Z1FT',21,77,'2026-03-05','Oficina Z1','500000001',80,NULL,NULL,0),('Z1OR',3,77,'2026-03-01','Oficina Z1',NULL,0,'AA-00-01','Z1FT',21)," +
                "('Z1OR',4,77,'2026-03-02','Oficina Z1',NULL,0,'AA-00-02','Z1FT',21),('Z1OR',6,78,'2026-03-04','Garagem Z1',NULL,0,'BB-00-01',NULL,0)");
            var (faturadas, total, fechados, existe, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbVendas_Cabecalhos_Logic();
                var lista = logic.DevolveFaturasOrsFaturadas("Oficina", "", null, null, new List<string> { "Z1FT" }, "", null, "Z1OR", 1, 10, out int registos);
                var pelaFatura = logic.DevolveDocumentosPeloFecho("Z1FT", 21);
                return (string.Join(",", lista.Select(f => f.inDocumento_Numero + ":" + f.inOr_Numero + ":" + f.teMatricula)), registos,
                    string.Join(",", pelaFatura.Select(d => d.Item1 + d.Item2)), logic.VerificaExisteDocumentoFecho("Z1OR", "Z1FT", 21),
                    logic.DevolveFaturasOrsFaturadas("", "", new DateTime(2026, 4, 1), null, new List<string> { "Z1FT" }, "", null, "", 1, 10, out _).Count);
            });
            Assert.Equal("21:3:AA-00-01,21:4:AA-00-02", string.Join(",", faturadas.Split(',').OrderBy(x => x)));
            Assert.Equal(2, total);
            Assert.Equal("Z1OR3,Z1OR4", fechados);
            Assert.True(existe);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void LinhasDeVendaComStockMatriculaEApagadasComDevolucao()
        {
            BaseDados.Executa("gestoc", Preparacao + ";INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, teMatricula) VALUES ('Z1FT',30,77,'2026-03-02','AA-11-22')");
            var (ids, posicao, matricula, outraMatricula, apagou, semLinhas) = AspNet.Executa(() =>
            {
                var logic = new tbVendas_Linhas_Logic();
                var novas = logic.AdicionaLinha(new List<tbVendas_Linhas_Model> {
                    new tbVendas_Linhas_Model { teDocumento_Tipo = "Z1FT", inDocumento_Numero = 30, inArtigo = 9101, byArmazem = 1, teReferencia = "Z1-FLT", nuQuantidade = 4, tePosicao = "A1", inEntidade = 77 },
                    new tbVendas_Linhas_Model { teDocumento_Tipo = "Z1FT", inDocumento_Numero = 30, inArtigo = 9101, byArmazem = 1, teReferencia = "Z1-FLT", nuQuantidade = 1, tePosicao = "B2", inEntidade = 77 } }, out _);
                var a1 = logic.DevolveRegistos(0, 30, "Z1FT", "", "", 0, "A1").Single().nuQuantidade;
                var porMatricula = logic.DevolveRegistosMatricula(30, "Z1FT", "AA-11-22").Count;
                var outra = logic.DevolveRegistosMatricula(30, "Z1FT", "ZZ-99-99").Count;
                var ok = logic.ApagaLinha(novas[0], out _);
                var vazio = logic.AdicionaLinha(new List<tbVendas_Linhas_Model>(), out string msg).Count + ":" + msg;
                return (novas.Count, a1, porMatricula, outra, ok, vazio);
            });
            Assert.Equal(2, ids);
            Assert.Equal(4d, posicao);
            Assert.Equal(2, matricula);
            Assert.Equal(0, outraMatricula);
            Assert.True(apagou);
            Assert.Equal("0:Sem linhas a registar", semLinhas);
            Assert.Equal(9m, BaseDados.Escalar("gestoc", "SELECT nuStock FROM tbStocks WHERE inArtigo = 9101 AND byArmazem = 1"));
            Assert.Equal("1:True", BaseDados.Escalar("gestoc", "SELECT CONCAT(COUNT(*), ':', IF(MIN(loDocumento_Saida) = 1, 'True', 'False')) FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'Z1FT' AND inDocumento_Numero = 30"));
        }
    }
}
