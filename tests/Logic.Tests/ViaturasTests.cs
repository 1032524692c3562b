using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Logic.Viaturas;
using Logic.Zensazo;
using Model.Viaturas;
using Model.Zensazo;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Viaturas: vehicles for sale, the articles, taxes and extras of a vehicle's proposal, the proposal's state and
    /// e-mail, and the order and delivery-note lines that the sale changes.
    /// </summary>
    public class ViaturasTests
    {
        /// <summary>
        /// Article 97302 has no stock, and the vehicles use states 9731 and 9732. VX-03-AA alone
        /// sits on branch 2, and the filters below rely on these values.
        /// </summary>
        private const string Artigos = "DELETE FROM tbArtigos WHERE inNumero BETWEEN 97301 AND 97399;" +
            "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, moPreco_Venda, nuStock_Real, byIva) VALUES " +
            "(97301, 'VX-CLIO', 'Renault Clio VX', 12000, 1, 23), (97302, 'VX-MEGANE', 'Renault Megane VX', 18000, 0, 23)," +
            "(97303, 'VX-GOLF', 'VW Golf VX', 21000, 1, 23), (97304, 'VX-DIVERSOS', 'Diversos VX', 0, 5, 23)," +
            "(97311, 'VX-ISV', 'ISV VX', 0, 0, 0), (97312, 'VX-IUC', 'IUC VX', 0, 0, 0), (97321, 'VXE-TAPETES', 'Tapetes VX', 40, 3, 23), (97322, 'VXE-BARRAS', 'Barras VX', 150, 0, 23);" +
            "DELETE FROM tbViaturas WHERE teMatricula LIKE 'VX-%';" +
            "INSERT INTO tbViaturas (teMatricula, inMarca, teMarca, inModelo, teModelo, teChassi, teCilindrada, teTipo, teCombustivel, inEstado, inArtigo, byFilial) VALUES " +
            "('VX-01-AA', 9731, 'Renault', 97311, 'Clio', 'VF1CLIO01', '1200', 'Ligeiro', 'Gasolina', 9731, 97301, 1)," +
            "('VX-02-AA', 9731, 'Renault', 97312, 'Megane', 'VF1MEG002', '1500', 'Ligeiro', 'Gasoleo', 9731, 97302, 1)," +
            "('VX-03-AA', 9732, 'VW', 97321, 'Golf', 'WVWGOLF03', '1600', 'Ligeiro', 'Gasoleo', 9732, 97303, 2);" +
            "DELETE FROM tbViaturas_Estados WHERE inCodigo IN (9731, 9732);" +
            "INSERT INTO tbViaturas_Estados (inCodigo, teDescricao) VALUES (9731, 'VX Disponivel'), (9732, 'VX Reservada');";

        /// <summary>
        /// This also clears the ISV, IUC and extras rows that only the second test inserts.
        /// </summary>
        private const string Limpa = "DELETE FROM tbArtigos WHERE inNumero BETWEEN 97301 AND 97399; DELETE FROM tbViaturas WHERE teMatricula LIKE 'VX-%';" +
            "DELETE FROM tbViaturas_Estados WHERE inCodigo IN (9731, 9732); DELETE FROM tbViaturas_ISV WHERE inArtigo = 97311;" +
            "DELETE FROM tbViaturas_IUC WHERE inArtigo = 97312; DELETE FROM tbViaturas_Extras WHERE inArtigo BETWEEN 97301 AND 97399;";

        [Fact]
        public void ViaturasAVendaFiltradasPorEstadoStockMarcaEPreco()
        {
            BaseDados.Executa("gestoc", Artigos);
            try
            {
                var r = AspNet.Executa(() =>
                {
                    var logic = new Viaturas_Logic();
                    // State 9731 keeps the two Renaults, each showing its description from
                    // tbViaturas_Estados.
                    var disponiveis = logic.DevolveRegistos("VX-", 9731, false, 0, 0, 0, "", "", "", "", null, null, 1, 10, 0);
                    // The stock flag drops VX-02-AA, whose article 97302 has nuStock_Real 0.
                    var emStock = logic.DevolveRegistos("VX-", 0, true, 0, 0, 0, "", "", "", "", null, null, 1, 10, 0);
                    // Gasoleo within 15000–20000 keeps the Megane at 18000. The Golf, at 21000, is
                    // over the top.
                    var gasoleoAte20000 = logic.DevolveRegistos("VX-", 0, false, 0, 0, 0, "", "", "", "Gasoleo", 15000m, 20000m, 1, 10, 0);
                    // Page 2 of size 2 over three vehicles holds only the third, VX-03-AA.
                    var segundaPagina = logic.DevolveRegistos("VX-", 0, false, 0, 0, 0, "", "", "", "", null, null, 2, 2, 0);
                    // The last argument 2 matches VX-03-AA's byFilial, and the article reference,
                    // brand and model come back with it.
                    var golf = logic.DevolveRegistos("", 0, false, 0, 9732, 97321, "GOLF", "1600", "Ligeiro", "", null, null, 1, 10, 2).Single();
                    // The state-9731 vehicles are on branch 1, so branch 2 leaves none.
                    var nenhuma = logic.DevolveRegistos("VX-", 9731, false, 0, 0, 0, "", "", "", "", null, null, 1, 10, 2).Count;
                    return (string.Join(";", disponiveis.Select(v => v.teMatricula + "/" + v.teEstado)), string.Join(";", emStock.Select(v => v.teMatricula)),
                        string.Join(";", gasoleoAte20000.Select(v => v.teMatricula + "/" + v.moPreco_Venda.ToString("0"))), string.Join(";", segundaPagina.Select(v => v.teMatricula)),
                        golf.teReferencia + "/" + golf.teMarca + "/" + golf.teModelo, nenhuma);
                });
                Assert.Equal("VX-01-AA/VX Disponivel;VX-02-AA/VX Disponivel", r.Item1);
                Assert.Equal("VX-01-AA;VX-03-AA", r.Item2);
                Assert.Equal("VX-02-AA/18000", r.Item3);
                Assert.Equal("VX-03-AA", r.Item4);
                Assert.Equal("VX-GOLF/VW/Golf", r.Item5);
                Assert.Equal(0, r.Item6);
            }
            finally
            {
                BaseDados.Executa("gestoc", Limpa);
            }
        }

        [Fact]
        public void ArtigosImpostosEExtrasDaProposta()
        {
            BaseDados.Executa("gestoc", Artigos +
                "DELETE FROM tbViaturas_ISV WHERE inArtigo = 97311; DELETE FROM tbViaturas_IUC WHERE inArtigo = 97312; DELETE FROM tbViaturas_Extras WHERE inArtigo BETWEEN 97301 AND 97399;" +
                "INSERT INTO tbViaturas_ISV (inArtigo, inCilindrada_Minima, inCilindrada_Maxima, moValor) VALUES (97311, 0, 1250, 1100.5), (97311, 1251, 9999, 2300);" +
                "INSERT INTO tbViaturas_IUC (inArtigo, inCilindrada_Minima, inCilindrada_Maxima, moValor) VALUES (97312, 0, 1300, 120), (97312, 1301, 1750, 180.25);" +
                "INSERT INTO tbViaturas_Extras (inArtigo) VALUES (97321), (97322);");
            try
            {
                var r = AspNet.Executa(() =>
                {
                    var logic = new Viaturas_Logic();
                    // With the stock flag, VX-MEGANE, with stock 0, is dropped.
                    var artigos = logic.DevolveRegistos_Artigos("VX-", 0, true, 97304, null, null, null, null);
                    // Brand 9731 pairs each article with its vehicle's plate.
                    var renault = logic.DevolveRegistos_Artigos("VX-", 0, false, 97304, 1, 10, 9731, 0);
                    // Model 97312 narrows the result to the Megane's article.
                    var megane = logic.DevolveRegistos_Artigos("", 0, false, 0, 1, 10, 9731, 97312).Single();
                    // 1200 cc falls in band 0–1250, whose value is 1100.50.
                    var isv = logic.DevolveRegistos_ArtigosISV(97311, 1200).Single();
                    // 1500 cc falls in band 1301–1750, whose value is 180.25.
                    var iuc = logic.DevolveRegistos_ArtigosIUC(97312, 1500).Single();
                    // With no displacement, every band comes back, here two.
                    var escaloesIsv = logic.DevolveRegistos_ArtigosISV(97311, null).Count;
                    // 2000 cc is above the last IUC band, which ends at 1750, so nothing matches.
                    var semIuc = logic.DevolveRegistos_ArtigosIUC(97312, 2000).Count;
                    // With false, the text matches from the start of the reference. Results come
                    // in reference order, BARRAS before TAPETES.
                    var extrasInicio = logic.DevolveRegistos_Extras("VXE-", false, 1, 10);
                    // With true, the text matches anywhere in the reference. With false it finds
                    // nothing, since no reference starts with "BARRAS".
                    var extrasContida = logic.DevolveRegistos_Extras("BARRAS", true, null, null);
                    var semExtras = logic.DevolveRegistos_Extras("BARRAS", false, null, null).Count;
                    return (string.Join(";", artigos.Select(a => a.teReferencia)), string.Join(";", renault.Select(a => a.teReferencia + "/" + a.teMatricula)),
                        megane.inArtigo + "/" + megane.moPreco_Venda.ToString("0"), isv.teReferencia + "/" + isv.moValor.ToString("0.00") + "/" + isv.inCilindrada_Maxima,
                        iuc.teDesignacao + "/" + iuc.moValor.ToString("0.00"), escaloesIsv, semIuc,
                        string.Join(";", extrasInicio.Select(e => e.teReferencia + "/" + e.moPreco_Venda.ToString("0"))),
                        string.Join(";", extrasContida.Select(e => e.teReferencia)), semExtras);
                });
                Assert.Equal("VX-CLIO;VX-GOLF", r.Item1);
                Assert.Equal("VX-CLIO/VX-01-AA;VX-MEGANE/VX-02-AA", r.Item2);
                Assert.Equal("97302/18000", r.Item3);
                Assert.Equal("VX-ISV/1100,50/1250", r.Item4);
                Assert.Equal("IUC VX/180,25", r.Item5);
                Assert.Equal(2, r.Item6);
                Assert.Equal(0, r.Item7);
                Assert.Equal("VXE-BARRAS/150;VXE-TAPETES/40", r.Item8);
                Assert.Equal("VXE-BARRAS", r.Item9);
                Assert.Equal(0, r.Item10);
            }
            finally
            {
                BaseDados.Executa("gestoc", Limpa);
            }
        }

        [Fact]
        public void EstadoDaPropostaAlterado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViatura_Propostas WHERE teDocumento_Tipo = 'PVX';" +
                "INSERT INTO tbViatura_Propostas (teDocumento_Tipo, inDocumento_Numero, inEstado, teCliente_Nome) VALUES ('PVX', 7301, 1, 'Cliente VX');");
            try
            {
                var r = AspNet.Executa(() =>
                {
                    var logic = new Viaturas_Logic();
                    // Success leaves the message empty. An unknown number returns false with the
                    // type and number in the message.
                    var alterado = logic.Proposta_AlteraEstado(new tbViatura_Propostas_Model { teDocumento_Tipo = "PVX", inDocumento_Numero = 7301, inEstado = 3 }, out var mensagem);
                    var inexistente = logic.Proposta_AlteraEstado(new tbViatura_Propostas_Model { teDocumento_Tipo = "PVX", inDocumento_Numero = 7399, inEstado = 3 }, out var erro);
                    return (alterado, mensagem, inexistente, erro);
                });
                Assert.True(r.alterado);
                Assert.Equal("", r.mensagem);
                Assert.Equal(3, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inEstado FROM tbViatura_Propostas WHERE teDocumento_Tipo = 'PVX' AND inDocumento_Numero = 7301")));
                Assert.False(r.inexistente);
                Assert.Equal("Proposta inexistente: PVX 7399", r.erro);
            }
            finally
            {
                BaseDados.Executa("gestoc", "DELETE FROM tbViatura_Propostas WHERE teDocumento_Tipo = 'PVX'");
            }
        }

        [Fact]
        public void LinhasDeEncomendaEGuiaLigadasAoDocumentoDaVenda()
        {
            const string limpa = "DELETE FROM tbVendas_Encomendas_Linhas WHERE teEncomenda_Tipo = 'VXE'; DELETE FROM tbVendas_Guias_Linhas WHERE teGuia_Tipo = 'VXG';";
            BaseDados.Executa("gestoc", limpa +
                "INSERT INTO tbVendas_Encomendas_Linhas (teEncomenda_Tipo, inEncomenda_Numero, inNumero_Linha, inArtigo, teReferencia, nuQuantidade) VALUES " +
                "('VXE', 7301, 1, 97301, 'VX-CLIO', 1), ('VXE', 7301, 2, 97321, 'VXE-TAPETES', 0);" +
                "INSERT INTO tbVendas_Guias_Linhas (teGuia_Tipo, inGuia_Numero, inNumero_Linha, inArtigo, teReferencia, nuQuantidade) VALUES ('VXG', 7302, 1, 97301, 'VX-CLIO', 1);");
            try
            {
                // inCodigo is generated on insert, so the ids are read back before the calls.
                var encomenda = Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inCodigo FROM tbVendas_Encomendas_Linhas WHERE teEncomenda_Tipo = 'VXE' AND inNumero_Linha = 1"));
                var semQuantidade = Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inCodigo FROM tbVendas_Encomendas_Linhas WHERE teEncomenda_Tipo = 'VXE' AND inNumero_Linha = 2"));
                var guia = Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inCodigo FROM tbVendas_Guias_Linhas WHERE teGuia_Tipo = 'VXG'"));
                var r = AspNet.Executa(() =>
                {
                    var logic = new Viaturas_Logic();
                    var linhas = new tbVendas_Encomendas_Linhas_Logic().DevolveRegistos(0, 7301, "VXE", "", "", 0);
                    var encomendaOk = logic.Vendas_Encomendas_AlteraLinha(new tbVendas_Encomendas_Linhas_Model
                    {
                        inCodigo = linhas[0].inCodigo, teGuia_Tipo = "VXG", inGuia_Numero = 7302, inGuia_Codigo = 55, loIntegrado = true, loGuia_Saida = true, loStock = true
                    }, true, out var mensagemEncomenda);
                    // Both models leave nuQuantidade unset, yet only this line is deleted.
                    // Deletion therefore follows the stored quantity of 0, and the first line
                    // keeps its 1.
                    var apagada = logic.Vendas_Encomendas_AlteraLinha(new tbVendas_Encomendas_Linhas_Model { inCodigo = linhas[1].inCodigo }, true, out var mensagemApagada);
                    var guias = new tbVendas_Guias_Linhas_Logic().DevolveRegistos(0, 7302, "VXG", "", "", 0);
                    // The guide line keeps inGuia_Numero 7302 while gaining the invoice link.
                    var guiaOk = logic.Vendas_Guias_AlteraLinha(new tbVendas_Guias_Linhas_Model
                    {
                        inCodigo = guias[0].inCodigo, teDocumento_Tipo = "FVX", inDocumento_Numero = 7303, inDocumento_Codigo = 66, loIntegrado = true, loDocumento_Saida = true, loStock = true
                    }, false, out var mensagemGuia);
                    // An inCodigo with no row returns false and "Linha inexistente".
                    var inexistente = logic.Vendas_Guias_AlteraLinha(new tbVendas_Guias_Linhas_Model { inCodigo = -1 }, false, out var erro);
                    return (encomendaOk, mensagemApagada, apagada, guiaOk, inexistente, erro);
                });
                Assert.True(r.encomendaOk);
                // Booleans read back as 1.
                Assert.Equal("VXG/7302/55/1/1/1/1", BaseDados.Escalar("gestoc",
                    $"SELECT CONCAT_WS('/', teGuia_Tipo, inGuia_Numero, inGuia_Codigo, loIntegrado, loGuia_Saida, loStock, FLOOR(nuQuantidade)) FROM tbVendas_Encomendas_Linhas WHERE inCodigo = {encomenda}"));
                Assert.True(r.apagada);
                Assert.Equal(0L, BaseDados.Escalar("gestoc", $"SELECT COUNT(*) FROM tbVendas_Encomendas_Linhas WHERE inCodigo = {semQuantidade}"));
                Assert.True(r.guiaOk);
                Assert.Equal("FVX/7303/66/1/1/1/7302", BaseDados.Escalar("gestoc",
                    $"SELECT CONCAT_WS('/', teDocumento_Tipo, inDocumento_Numero, inDocumento_Codigo, loIntegrado, loDocumento_Saida, loStock, inGuia_Numero) FROM tbVendas_Guias_Linhas WHERE inCodigo = {guia}"));
                Assert.False(r.inexistente);
                Assert.Equal("Linha inexistente", r.erro);
            }
            finally
            {
                BaseDados.Executa("gestoc", limpa);
            }
        }

        [Fact]
        public void PropostaEnviadaPorEmailPeloFuncionarioDoOperador()
        {
            var anexo = Path.Combine(Path.GetTempPath(), "x3_proposta_7301.pdf");
            File.WriteAllText(anexo, "%PDF proposta VX");
            BaseDados.Executa("gestoc", "DELETE FROM tbOperadores WHERE byNumero = 73; DELETE FROM tbFuncionarios WHERE byCodigo = 9731;" +
                "INSERT INTO tbFuncionarios (byCodigo, teNome, teMail, teTelefone, byFilial) VALUES (9731, 'Vendedor VX', 'vendedor.vx@localhost', '910000731', 1);" +
                "INSERT INTO tbOperadores (byNumero, byCodigo, teNome, teMail, inFuncionario) VALUES (73, 1, 'OPVX', 'operador.vx@localhost', 9731);");
            // The assertions read the sender, recipients and body from what this server on port
            // 2525 captured.
            var servidor = new ServidorSmtp(2525);
            try
            {
                var r = AspNet.Executa(() =>
                {
                    var cabecalho = new CabecalhoProposta_Model
                    {
                        inDocumentoNumero = 7301, byFilial = 1, teNomeCliente = "Cliente VX", teMoradaCliente = "Rua VX", teNifCliente = "501000731",
                        teObservacoesCliente = "Entrega em 8 dias", moSubTotal = 12040m, moDescontoTotal = 40m, moTotalComDesconto = 12000m, moValorFinal = 14760m
                    };
                    var linhas = new List<LinhasProposta_Model>
                    {
                        new LinhasProposta_Model { teReferencia = "VX-CLIO", teDescricao = "Renault Clio VX", nuQuantidade = 1, nuIva_Taxa = 23, moPreco_Unitario_Bruto = 12000, moPreco_Unitario_Liquido = 12000, moPreco_Total_Liquido = 12000 },
                        new LinhasProposta_Model { teReferencia = "VXE-TAPETES", teDescricao = "Tapetes VX", nuQuantidade = 1, nuIva_Taxa = 23, moPreco_Unitario_Bruto = 40, nuDesconto_Linha_Primeiro_Percentagem = 100, moPreco_Unitario_Liquido = 0, moPreco_Total_Liquido = 0 }
                    };
                    // The trailing semicolon yields one recipient. The sender is the mail of the
                    // employee linked to operator OPVX, not the operator's own mail.
                    var enviado = new Viaturas_Logic().EnviarEmailProposta(cabecalho, linhas, "cliente.vx@localhost;", Path.Combine(Path.GetTempPath(), "x3_proposta_7301.pdf"), "OPVX", out var mensagem);
                    return (enviado, mensagem);
                });
                Assert.True(r.enviado);
                Assert.Equal("OK", r.mensagem);
                // Delivery can land after the call returns, so the wait allows up to 10 seconds.
                Assert.True(servidor.Recebido.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal("vendedor.vx@localhost", servidor.Remetente);
                Assert.Equal(new[] { "cliente.vx@localhost" }, servidor.Destinatarios);
                Assert.Contains("Subject: Proposta Nr 7301", servidor.Mensagem);
                Assert.Contains("x3_proposta_7301.pdf", servidor.Mensagem);
                var corpo = servidor.Corpo;
                Assert.Contains("Cliente VX<br/>Rua VX<br/>501000731<br/>", corpo);
                // Quantities, rates and amounts print with two decimals and a comma.
                Assert.Contains("<td>VX-CLIO</td><td>Renault Clio VX</td><td>1,00</td><td>23,00</td><td>0,00</td><td>12000,00</td><td>0,00</td><td>12000,00</td><td>12000,00</td>", corpo);
                Assert.Contains("<td>VXE-TAPETES</td><td>Tapetes VX</td>", corpo);
                // 12040 − 40 = 12000, and 12000 × 1.23 = 14760.
                Assert.Contains("12040,00 Desconto: 40,00", corpo);
                Assert.Contains("12000,00 Total: 14760,00", corpo);
                Assert.Contains("Vendedor VX<br />vendedor.vx@localhost<br />910000731", corpo);
            }
            finally
            {
                // This stops the server and removes the file and rows even when an assertion
                // fails.
                servidor.Termina();
                File.Delete(anexo);
                BaseDados.Executa("gestoc", "DELETE FROM tbOperadores WHERE byNumero = 73; DELETE FROM tbFuncionarios WHERE byCodigo = 9731;");
            }
        }
    }
}
