using System;
using System.Collections.Generic;
using System.Linq;
using Logic.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// Group Z3, second half: customer current account (document types, history, lines, pending items) and rappel.
    /// The rows are the tests' own: document types Z3*, customers 93xx, rappels named 'Z3b%'.
    /// </summary>
    public class ZensazoZ3bTests
    {
        [Fact]
        public void TiposDocumentoLidosBloqueadosENumerados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCCCliDocumentos WHERE teCodigo LIKE 'Z3%';" +
                "INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo, inNumerador, teFiliais_Numeradores, loIntegracao_Interna, loStock_Movimenta) VALUES " +
                "('Z3F','Fatura Z3',0,10,'1;10;10;2;5;5',1,1),('Z3G','Guia Z3',1,3,'1;3;3',0,1),('Z3E','Encomenda Z3',2,0,'',1,0)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCCCliDocumentos_Logic();
                var fatura = logic.DevolveRegistos("Z3F").Single();
                var integracao = string.Join(",", logic.DevolveRegistosIntegracaoInterna("").Select(d => d.teCodigo).Where(c => c.StartsWith("Z3")));
                var livre = logic.ValidaDocumentoBloqueado("Z3F");
                var ocupado = logic.ValidaDocumentoBloqueado("Z3F");
                var desbloqueado = logic.DesbloqueiaDocumento("Z3F");
                var numerador = logic.DevolveRegistosNumeradores("Z3F").Single();
                numerador.inNumerador = 11;
                numerador.teNumExterno = "11";
                numerador.teFiliais_Numeradores = "1;11;11;2;5;5";
                var alterado = logic.AlteraRegisto(numerador, out string mensagem);
                var inexistente = logic.AlteraRegisto(new tbCCCliDocumentos_Model { teCodigo = "Z3X", teDescricao = "Nada" }, out string mensagemErro);
                return (fatura.teDescricao, fatura.loStock_Movimenta, integracao, livre, ocupado, desbloqueado,
                    string.Join(",", logic.DevolveTiposDocumentoPorNivel(1).Where(c => c.StartsWith("Z3"))),
                    logic.DevolveNivelDocumento_PorCodigo("Z3E"), logic.DevolveNivelDocumento_PorCodigo("Z3X"),
                    alterado, inexistente, mensagemErro);
            });
            Assert.Equal("Fatura Z3", r.Item1);
            Assert.True(r.Item2);
            Assert.Equal("Z3E,Z3F", r.Item3);
            Assert.False(r.Item4);
            Assert.True(r.Item5);
            Assert.True(r.Item6);
            Assert.Equal("Z3G", r.Item7);
            Assert.Equal(2, r.Item8);
            Assert.Equal(-1, r.Item9);
            Assert.True(r.Item10);
            Assert.False(r.Item11);
            Assert.Contains("Z3X", r.Item12);
            Assert.Equal("11|1;11;11;2;5;5|0", BaseDados.Escalar("gestoc",
                "SELECT CONCAT(inNumerador, '|', teFiliais_Numeradores, '|', loBloqueado) FROM tbCCCliDocumentos WHERE teCodigo = 'Z3F'"));
        }

        [Fact]
        public void HistoricoFiltradoAcumuladoEAdicionado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCCCliHistorico WHERE inCliente BETWEEN 9300 AND 9399;" +
                "INSERT INTO tbCCCliHistorico (teDocTipo, inDocNumero, dhDatEmissao, dhDatVencimento, inCliente, inEntidade, byFilial, moDebito, moCredito) VALUES " +
                "('Z3F',1,'2026-01-10','2026-02-10',9301,9311,1,100,0),('Z3F',2,'2026-03-05','2026-04-05',9301,9311,1,50,0)," +
                "('Z3N',1,'2026-03-20','2026-03-20',9301,9311,2,0,30),('Z3F',3,'2026-03-06','2026-04-06',9302,9312,1,70,0)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCCCliHistorico_Logic();
                var faturas = logic.DevolveRegistos(9301, new List<string> { "Z3F" }, null, null, 0, null, null);
                var marco = logic.DevolveRegistos(9301, new List<string>(), new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), 0, 2, 1);
                var entidade = logic.DevolveRegistosEntidade(9311, null, null, null, 2, null, null);
                var saldo = logic.DevolveAcumulados(new List<int> { 9301 }, new List<string> { "Z3F", "Z3N" }, false, 0).Single().TotalAcumulado;
                var novo = new tbCCCliHistorico_Model { teDocTipo = "Z3F", inDocNumero = 4, teDescricao = "FATURA Nº 4", dhDatEmissao = DateTime.Now, dhDatVencimento = DateTime.Now.AddDays(30),
                    inCliente = 9302, inEntidade = 9312, byFilial = 1, moDebito = 25, moTotal = 25, nuCambio = 1, meImprimir = "",
                    teDocNumExterno = "4", teLetTipo = "", teLetConta = "", teOperador_Nome = "", teOperador_Chave = "", teValor_Extenso = "", teComplementar_Tipo = "",
                    teContrapartida_Tipo = "", teDocumento_Fornecedor = "", teCodigo_Unico = "", dhData_Liquidacao = DateTime.Now, dhData_Execucao = DateTime.Now, dhData_Transferencia = DateTime.Now };
                var adicionado = logic.AdicionaRegisto(novo, out string mensagem);
                var repetido = logic.AdicionaRegisto(novo, out string mensagemRepetido);
                return (string.Join(",", faturas.Select(h => h.inDocNumero)), string.Join(",", marco.Select(h => h.teDocTipo + h.inDocNumero)),
                    entidade.Single().teDocTipo, saldo, adicionado, repetido, mensagemRepetido,
                    logic.DevolveRegistoUnico(4, "Z3F").Single().inCliente, logic.DevolveRegistoUnico(9, "Z3F").Count, logic.GetMaxInCodigo());
            });
            Assert.Equal("1,2", r.Item1);
            Assert.Equal("Z3N1", r.Item2);
            Assert.Equal("Z3N", r.Item3);
            Assert.Equal(120m, r.Item4);
            Assert.True(r.Item5);
            Assert.False(r.Item6);
            Assert.Contains("Duplicate", r.Item7);
            Assert.Equal(9302, r.Item8);
            Assert.Equal(0, r.Item9);
            Assert.Equal(Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT MAX(inCodigo) FROM tbCCCliHistorico")), r.Item10);
            Assert.Equal(95m, BaseDados.Escalar("gestoc", "SELECT SUM(moDebito) FROM tbCCCliHistorico WHERE inCliente = 9302"));
        }

        [Fact]
        public void LinhasDeUmDocumento()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCCCliLinhas WHERE teDocTipo LIKE 'Z3%';" +
                "INSERT INTO tbCCCliLinhas (teDocTipo, inDocNumero, inOrdem, teLiqTipo, inLiqNumero, moValor) VALUES " +
                "('Z3R',7,2,'Z3F',2,50),('Z3R',7,1,'Z3F',1,100),('Z3R',8,1,'Z3F',3,70)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCCCliLinhas_Logic();
                var linhas = logic.DevolveRegistos(7, "Z3R");
                return (string.Join(",", linhas.Select(l => l.teLiqTipo + l.inLiqNumero)), linhas.Sum(l => l.moValor), logic.DevolveRegistos(7, "Z3F").Count);
            });
            Assert.Equal("Z3F1,Z3F2", r.Item1);
            Assert.Equal(150m, r.Item2);
            Assert.Equal(0, r.Item3);
        }

        [Fact]
        public void PendentesListadosTotalizadosEAdicionados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCCCliPendentes WHERE inCliente BETWEEN 9300 AND 9399;" +
                "INSERT INTO tbCCCliPendentes (teDocTipo, inDocNumero, dhDatEmissao, dhDatVencimento, inCliente, byFilial, byTipo, moValor, moPendente) VALUES " +
                "('Z3F',1,'2026-01-10','2026-02-10',9301,1,0,100,100),('Z3F',2,CURDATE(),CURDATE() + INTERVAL 30 DAY,9301,1,0,50,50)," +
                "('Z3G',1,'2026-01-12','2026-01-12',9301,1,1,40,40),('Z3F',3,'2026-01-15','2026-02-15',9302,1,0,70,70)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCCCliPendentes_Logic();
                var faturas = logic.DevolveRegistos(9301, 0, new List<string> { "Z3F" }, null, null, 1, null, null);
                var guias = logic.DevolveRegistos(9301, 1, null, null, null, 0, null, null);
                var pagina = logic.DevolveRegistosIdClienteDocs(9301, 2, 2);
                var total = logic.DevolveAcumulados(new List<int> { 9301, 9302 }, new List<string> { "Z3F" }, false, 0).Single().TotalAcumulado;
                var vencido = logic.DevolveAcumulados(new List<int> { 9301 }, new List<string> { "Z3F" }, true, 0).Single().TotalAcumulado;
                var semTipos = logic.DevolveAcumulados(new List<int> { 9301 }, new List<string>(), false, 0).Single().TotalAcumulado;
                var maximo = logic.GetMaxInCodigo();
                var novo = new tbCCCliPendentes_Model { teDocTipo = "Z3F", inDocNumero = 4, teDocNumExterno = "4", teConta = "21", bySeccao = 1, inCliente = 9302,
                    dhDatEmissao = DateTime.Now, dhDatVencimento = DateTime.Now, teDescricao = "Z3F Nº 4", moValor = 30, moPendente = 30, inOrdem = maximo + 1,
                    teDocumentos_Liquidacao = "Z3R", byFilial = 1, dhData_Execucao = DateTime.Now, nuCambio = 1 };
                var adicionado = logic.AdicionaRegisto(novo, out string mensagem);
                var repetido = logic.AdicionaRegisto(novo, out string mensagemRepetido);
                return (string.Join(",", faturas.Select(p => p.inDocNumero)), guias.Single().teDocTipo, string.Join(",", pagina.Select(p => p.teDocTipo + p.inDocNumero)),
                    total, vencido, semTipos, adicionado, repetido, mensagemRepetido);
            });
            Assert.Equal("1,2", r.Item1);
            Assert.Equal("Z3G", r.Item2);
            Assert.Equal("Z3F2", r.Item3);
            Assert.Equal(220m, r.Item4);
            Assert.Equal(100m, r.Item5);
            Assert.Equal(0m, r.Item6);
            Assert.True(r.Item7);
            Assert.False(r.Item8);
            Assert.Contains("Duplicate", r.Item9);
            Assert.Equal(100m, BaseDados.Escalar("gestoc", "SELECT SUM(moPendente) FROM tbCCCliPendentes WHERE inCliente = 9302"));
        }

        [Fact]
        public void RapelCriadoFiltradoAlteradoEApagadoComExcecoes()
        {
            BaseDados.Executa("gestoc", "DELETE e FROM tbRapel_Excecao e JOIN tbRapel r ON r.inCodigo = e.inRapel WHERE r.teNome LIKE 'Z3b%';" +
                "DELETE FROM tbRapel WHERE teNome LIKE 'Z3b%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbRapel_Logic();
                logic.AdicionaRegisto(new tbRapel_Model { teNome = "Z3b Cliente", teEntidade_Tipo = "Cliente", inEntidade = 9301, teCategoria = "", dhData_Inicio = new DateTime(2026, 1, 1),
                    dhData_Fim = new DateTime(2026, 6, 30), moTotal_Compras = 1000, moPercentagem_Devolucao = 2 }, out _, out int idCliente);
                logic.AdicionaRegisto(new tbRapel_Model { teNome = "Z3b Categoria", teEntidade_Tipo = "Cliente", inEntidade = 0, teCategoria = "Oficinas", dhData_Inicio = new DateTime(2026, 3, 1),
                    dhData_Fim = new DateTime(2026, 12, 31), moTotal_Compras = 5000, moPercentagem_Devolucao = 3 }, out _, out int idCategoria);
                logic.AdicionaRegisto(new tbRapel_Model { teNome = "Z3b Outro", teEntidade_Tipo = "Cliente", inEntidade = 9302, teCategoria = "", dhData_Inicio = new DateTime(2026, 1, 1),
                    dhData_Fim = new DateTime(2026, 12, 31) }, out _, out int idOutro);
                var doCliente = logic.DevolveTodos(0, "Cliente", 9301, "", new DateTime(2026, 5, 1), new DateTime(2026, 5, 31)).Where(x => x.teNome.StartsWith("Z3b"));
                var antesDeMarco = logic.DevolveTodos(0, "Cliente", 9301, "", new DateTime(2026, 1, 1), new DateTime(2026, 2, 28)).Where(x => x.teNome.StartsWith("Z3b"));
                var rapel = logic.DevolveTodos(idCliente, "", 0, "", DateTime.MinValue, DateTime.MinValue).Single();
                rapel.moPercentagem_Devolucao = 2.5m;
                var alterado = logic.AlteraRegisto(rapel, out string mensagem);
                var excecoes = new tbRapel_Excecao_Logic();
                excecoes.AdicionaRegisto(new tbRapel_Excecao_Model { inRapel = idCliente, inArtigo = 501 }, out _, out _);
                excecoes.AdicionaRegisto(new tbRapel_Excecao_Model { inRapel = idCliente, inArtigo = 502 }, out _, out _);
                var apagado = logic.ApagaRegisto(rapel, out string mensagemApaga);
                var inexistente = logic.AlteraRegisto(rapel, out string mensagemErro);
                return (string.Join(",", doCliente.Select(x => x.teNome)), string.Join(",", antesDeMarco.Select(x => x.teNome)), alterado, apagado,
                    excecoes.DevolveTodos(0, idCliente).Count, inexistente, mensagemErro);
            });
            Assert.Equal("Z3b Cliente,Z3b Categoria", r.Item1);
            Assert.Equal("Z3b Cliente", r.Item2);
            Assert.True(r.Item3);
            Assert.True(r.Item4);
            Assert.Equal(0, r.Item5);
            Assert.False(r.Item6);
            Assert.Contains("inexistente", r.Item7);
            Assert.Equal("Z3b Categoria,Z3b Outro", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teNome ORDER BY inCodigo) FROM tbRapel WHERE teNome LIKE 'Z3b%'"));
        }

        [Fact]
        public void ExcecoesDeRapelListadasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbRapel_Excecao WHERE inRapel BETWEEN 930000 AND 930099");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbRapel_Excecao_Logic();
                logic.AdicionaRegisto(new tbRapel_Excecao_Model { inRapel = 930001, inArtigo = 11 }, out _, out int primeira);
                var adicionada = logic.AdicionaRegisto(new tbRapel_Excecao_Model { inRapel = 930001, inArtigo = 12 }, out string mensagem, out int segunda);
                logic.AdicionaRegisto(new tbRapel_Excecao_Model { inRapel = 930002, inArtigo = 13 }, out _, out _);
                var doRapel = string.Join(",", logic.DevolveTodos(0, 930001).Select(e => e.inArtigo));
                var apagada = logic.ApagaRegisto(new tbRapel_Excecao_Model { inCodigo = primeira }, out _);
                var outraVez = logic.ApagaRegisto(new tbRapel_Excecao_Model { inCodigo = primeira }, out string mensagemErro);
                return (adicionada, segunda > primeira, doRapel, apagada, outraVez, mensagemErro, logic.DevolveTodos(segunda, 0).Single().inArtigo);
            });
            Assert.True(r.Item1);
            Assert.True(r.Item2);
            Assert.Equal("11,12", r.Item3);
            Assert.True(r.Item4);
            Assert.False(r.Item5);
            Assert.Contains("inexistente", r.Item6);
            Assert.Equal(12, r.Item7);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbRapel_Excecao WHERE inRapel BETWEEN 930000 AND 930099"));
        }
    }
}
