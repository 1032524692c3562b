using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Logic.Zensazo;
using Model.Gestoc;
using Model.Zensazo;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Zensazo: zones and globals, clients and their current account (group Z3), treasury,
    /// accounting and lookup tables (group Z4).
    /// </summary>
    public class ZensazoTests
    {
        [Fact]
        public void ZonasFiltradasPaginadasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbZonas; INSERT INTO tbZonas VALUES (1,'Norte'),(2,'Centro'),(3,'Sul'),(4,'Norte Litoral')");
            var (norte, codigo, pagina2, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbZonas_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Norte", null, null).Select(z => z.byCodigo)),
                    logic.DevolveRegistos(3, "", null, null).Single().teDescricao,
                    string.Join(",", logic.DevolveRegistos(0, "", 2, 3).Select(z => z.teDescricao)),
                    logic.DevolveRegistos(0, "Oeste", 1, 10).Count);
            });
            Assert.Equal("1,4", norte);
            Assert.Equal("Sul", codigo);
            Assert.Equal("Norte Litoral", pagina2);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void GlobalLidoEAlterado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbGlobais WHERE teDesignacao LIKE 'Teste;%'; INSERT INTO tbGlobais VALUES ('Teste;Pasta','/tmp/a')");
            var (lido, alterado, inexistente) = AspNet.Executa(() =>
            {
                var logic = new tbGlobais_Logic();
                var valor = logic.DevolveRegistos("Teste;Pasta").Single().teValor;
                var ok = logic.AlteraRegisto(new tbGlobais_Model { teDesignacao = "Teste;Pasta", teValor = "/tmp/b" });
                return (valor, ok, logic.AlteraRegisto(new tbGlobais_Model { teDesignacao = "Teste;Nada", teValor = "x" }));
            });
            Assert.Equal("/tmp/a", lido);
            Assert.True(alterado);
            Assert.False(inexistente);
            Assert.Equal("/tmp/b", BaseDados.Escalar("gestoc", "SELECT teValor FROM tbGlobais WHERE teDesignacao = 'Teste;Pasta'"));
        }

        [Fact]
        public void ContactosDoCliente()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbClientes_Contactos WHERE inCliente IN (9301, 9302);" +
                "INSERT INTO tbClientes_Contactos (inCliente, teNome, teTelefone, teEmail) VALUES (9301,'Rui','210000001','rui@a.pt'),(9301,'Ana','210000002',NULL),(9302,'Luis',NULL,NULL)");
            var (nomes, email, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbClientes_Contactos_Logic();
                var lista = logic.DevolveRegistos(9301);
                return (string.Join(",", lista.Select(c => c.teNome)), lista.Single(c => c.teNome == "Rui").teEmail, logic.DevolveRegistos(9399).Count);
            });
            Assert.Equal("Ana,Rui", nomes);
            Assert.Equal("rui@a.pt", email);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void GruposFiltradosPaginadosEVazios()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbClientes_Grupos WHERE inCodigo BETWEEN 9300 AND 9399;" +
                "INSERT INTO tbClientes_Grupos VALUES (9301,'Z3 Oficinas'),(9302,'Z3 Revenda'),(9303,'Z3 Oficinas Norte')");
            var (oficinas, codigo, pagina2, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbClientes_Grupos_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Z3 Oficinas", null, null).Select(g => g.inCodigo)),
                    logic.DevolveRegistos(9302, "", null, null).Single().teDescricao,
                    string.Join(",", logic.DevolveRegistos(0, "Z3 ", 2, 2).Select(g => g.teDescricao)),
                    logic.DevolveRegistos(0, "Z3 Sem grupo", 1, 10).Count);
            });
            Assert.Equal("9301,9303", oficinas);
            Assert.Equal("Z3 Revenda", codigo);
            Assert.Equal("Z3 Oficinas Norte", pagina2);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void MoradasDaEntidadePorTipo()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbMoradas WHERE inEntidade = 9301;" +
                "INSERT INTO tbMoradas (inEntidade, teEntidade_Tipo, teMorada, teCodigo_Postal, teLocalidade) VALUES " +
                "(9301,'C','Rua A 1','4000-001','Porto'),(9301,'C','Rua B 2','4000-002','Porto'),(9301,'F','Rua do Fornecedor','1000-001','Lisboa')");
            var (cliente, fornecedor, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbMoradas_Logic();
                return (string.Join(",", logic.DevolveRegistos(9301, "C").Select(m => m.teMorada)),
                    logic.DevolveRegistos(9301, "F").Single().teLocalidade,
                    logic.DevolveRegistos(9301, "X").Count);
            });
            Assert.Equal("Rua A 1,Rua B 2", cliente);
            Assert.Equal("Lisboa", fornecedor);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void TerceirosCriadosProcuradosEAlterados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTerceiros WHERE teNome LIKE 'Z3 %'");
            var (id1, id2, porNome, porNif, alterado, mensagens) = AspNet.Executa(() =>
            {
                var logic = new tbTerceiros_Logic();
                var a = logic.AdicionaRegisto(new tbTerceiros_Model { teNome = "Z3 Seguradora", teContribuinte = "930000001" }, out string m1);
                var b = logic.AdicionaRegisto(new tbTerceiros_Model { teNome = "Z3 Reboques", teContribuinte = "930000002", teTelefone = "220000000" }, out string m2);
                var semNome = logic.AdicionaRegisto(new tbTerceiros_Model { teContribuinte = "930000003" }, out string m3);
                var ok = logic.AtualizaRegisto(new tbTerceiros_Model { inCodigo = b, teNome = "Z3 Reboques Lda", teContribuinte = "930000002", teTelefone = "220000001" }, out string m4);
                var inexistente = logic.AtualizaRegisto(new tbTerceiros_Model { inCodigo = -1, teNome = "Z3 Nada" }, out string m5);
                return (a, b, string.Join(",", logic.DevolveRegistos(0, "Z3 ", null, 1, 10).Select(t => t.teNome)),
                    logic.DevolveRegistos(0, "", "930000002", null, null).Single().teNome,
                    ok && !inexistente && semNome == 0,
                    new List<string> { m1, m2, m3, m4, m5 });
            });
            Assert.True(id1 > 0 && id2 > id1);
            Assert.Equal("Z3 Reboques Lda,Z3 Seguradora", porNome);
            Assert.Equal("Z3 Reboques Lda", porNif);
            Assert.True(alterado);
            Assert.Equal("", mensagens[0] + mensagens[1] + mensagens[3]);
            Assert.Contains("teNome", mensagens[2]);
            Assert.NotEmpty(mensagens[4]);
            Assert.Equal("220000001", BaseDados.Escalar("gestoc", $"SELECT teTelefone FROM tbTerceiros WHERE inCodigo = {id2}"));
            Assert.Equal(2L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbTerceiros WHERE teNome LIKE 'Z3 %'")));
        }

        [Fact]
        public void ContactosCriadosEEncontrados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbContactos WHERE teNome LIKE 'Z3 %'");
            var (id, porNome, doCliente, semNome, mensagem) = AspNet.Executa(() =>
            {
                var logic = new tbContactos_Logic();
                var novo = logic.NovoContacto(new tbContactos_Model { teNome = "Z3 Joana Silva", inCliente = 9301, teEmail = "joana@a.pt" }, out string m1);
                logic.NovoContacto(new tbContactos_Model { teNome = "Z3 Joao Silva", teTelefone = "910000000" }, out string m2);
                var falhado = logic.NovoContacto(new tbContactos_Model { inCliente = 9301 }, out string m3);
                return (novo, string.Join(",", logic.DevolveRegistos("Z3 Jo", null).Select(c => c.teNome)),
                    string.Join(",", logic.DevolveRegistos("Z3 ", 9301).Select(c => c.teEmail)), falhado, m1 + m2 + "|" + m3);
            });
            Assert.True(id > 0);
            Assert.Equal("Z3 Joana Silva,Z3 Joao Silva", porNome);
            Assert.Equal("joana@a.pt", doCliente);
            Assert.Equal(0, semNome);
            Assert.StartsWith("|", mensagem);
            Assert.True(mensagem.Length > 1);
            Assert.Equal(9301, Convert.ToInt32(BaseDados.Escalar("gestoc", $"SELECT inCliente FROM tbContactos WHERE inCodigo = {id}")));
        }

        [Fact]
        public void VisitasDoContacto()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbContactos_Visitas WHERE inContacto IN (9301, 9302);" +
                "INSERT INTO tbContactos_Visitas (inContacto, dhData, teObservacoes) VALUES (9301,'2026-01-10 10:00','Primeira'),(9301,'2026-02-10 15:30','Segunda'),(9302,'2026-03-01 09:00','Outro')");
            var (observacoes, data, nenhuma) = AspNet.Executa(() =>
            {
                var lista = new tbContactos_Visitas_Logic().DevolveRegistos(9301);
                return (string.Join(",", lista.Select(v => v.teObservacoes)), lista.First().dhData.ToString("yyyy-MM-dd HH:mm"),
                    new tbContactos_Visitas_Logic().DevolveRegistos(9399).Count);
            });
            Assert.Equal("Segunda,Primeira", observacoes);
            Assert.Equal("2026-02-10 15:30", data);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void ClientesProcuradosCriadosEAlterados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbClientes WHERE inCodigo BETWEEN 9300 AND 9399 OR teNome LIKE 'Z3 %';" +
                "INSERT INTO tbClientes (inCodigo, teNome, teContribuinte, byVendedor, loInativo, teMail) VALUES " +
                "(9301,'Z3 Auto Norte','930000001',1,0,NULL),(9302,'Z3 Auto Sul','930000002',2,1,NULL),(9303,'Z3 Pneus Norte','931000003',1,0,'pneus@norte.pt')");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbClientes_Logic();
                string Nomes(List<tbClientes_Model> l) => string.Join(",", l.Select(c => c.teNome));
                var resultados = new List<string>
                {
                    Nomes(logic.DevolveRegistos("Z3 Auto", 0, "", null, null, null, "", "", "", null, null)),
                    Nomes(logic.DevolveRegistos("", 0, "930000002", null, null, null, "", "", "", null, null)),
                    Nomes(logic.DevolveRegistos("Z3 ", 0, "9300", null, null, null, "", "", "", true, null)),
                    Nomes(logic.DevolveRegistosbyVendedor("Z3 ", 0, "", null, false, null, "", "", "", null, null, 1)),
                    Nomes(logic.DevolveRegistos("", 0, "", null, null, null, "pneus@", "", "", null, null)),
                    Nomes(logic.DevolveRegistos("Z3 ", 0, "", 2, null, 2, "", "inCodigo", "", null, null)),
                    logic.DevolveRegistos("Z3 Nenhum", 0, "", 1, null, 10, "", "", "", null, null).Count.ToString(),
                    string.Join(",", logic.DevolveRegistosV2("Norte", 0, "", null, null, null, "", "teContribuinte", "", null, null).Select(c => c.teContribuinte)),
                    Nomes(logic.DevolveRegistosDevolucoes(0, "", "9302", "", null, null, null, "")),
                    logic.DevolveClienteNome("Z3 Pneus Norte").inCodigo + "|" + logic.DevolveDadosClienteNif("930000001").teNome
                };
                var id = logic.NovoCliente(new tbClientes_Model { teNome = "Z3 Novo Cliente", teContribuinte = "930000009", byPreco = 2 }, out string m1);
                var novo = logic.DevolveRegistos("", id, "", null, null, null, "", "", "", null, null).Single();
                novo.teNome = "Z3 Novo Cliente Lda";
                novo.teMail = "novo@a.pt";
                var alterado = logic.AtualizaCliente(novo, out string m2);
                var semNome = logic.NovoCliente(new tbClientes_Model { teContribuinte = "930000010" }, out string m3);
                var inexistente = logic.AtualizaCliente(new tbClientes_Model { inCodigo = -1, teNome = "Z3 Nada" }, out string m4);
                resultados.AddRange(new[] { id.ToString(), m1 + m2, alterado.ToString(), semNome + "|" + m3, inexistente + "|" + m4 });
                return resultados;
            });
            Assert.Equal("Z3 Auto Norte,Z3 Auto Sul", r[0]);
            Assert.Equal("Z3 Auto Sul", r[1]);
            Assert.Equal("Z3 Auto Norte,Z3 Auto Sul", r[2]);
            Assert.Equal("Z3 Auto Norte,Z3 Pneus Norte", r[3]);
            Assert.Equal("Z3 Pneus Norte", r[4]);
            Assert.Equal("Z3 Pneus Norte", r[5]);
            Assert.Equal("0", r[6]);
            Assert.Equal("930000001,931000003", r[7]);
            Assert.Equal("Z3 Auto Sul", r[8]);
            Assert.Equal("9303|Z3 Auto Norte", r[9]);
            Assert.True(int.Parse(r[10]) > 0);
            Assert.Equal("", r[11]);
            Assert.Equal("True", r[12]);
            Assert.StartsWith("0|", r[13]);
            Assert.Contains("teNome", r[13]);
            Assert.StartsWith("False|", r[14]);
            Assert.True(r[14].Length > "False|".Length);
            Assert.Equal("Z3 Novo Cliente Lda|novo@a.pt|2", BaseDados.Escalar("gestoc", $"SELECT CONCAT(teNome, '|', teMail, '|', byPreco) FROM tbClientes WHERE inCodigo = {r[10]}"));
            Assert.Equal(0L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbClientes WHERE teContribuinte = '930000010'")));
        }

        /// <summary>
        /// The seller's clients with their pending invoices (FA), receipts (FR) and delivery notes (GR).
        /// </summary>
        [Fact]
        public void ClientesComPendentesAcumulados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbClientes WHERE inCodigo BETWEEN 9300 AND 9399 OR teNome LIKE 'Z3 %';" +
                "DELETE FROM tbCCCliPendentes WHERE inCliente BETWEEN 9300 AND 9399;" +
                "INSERT INTO tbClientes (inCodigo, teNome, byVendedor) VALUES (9301,'Z3 Auto Norte',5),(9302,'Z3 Auto Sul',5),(9303,'Z3 Auto Centro',6);" +
                "INSERT INTO tbCCCliPendentes (teDocTipo, inDocNumero, inCliente, dhDatEmissao, dhDatVencimento, moPendente) VALUES " +
                "('FA',932001,9301,'2026-01-05','2026-02-05',500),('FR',932002,9301,'2026-01-06','2026-01-06',120)," +
                "('GR',932003,9301,'2026-01-07','2026-02-07',80),('GR',932004,9301,'2026-01-08','2026-02-08',20),('FA',932005,9302,'2026-01-09','2026-02-09',50)");
            var r = AspNet.Executa(() => new tbClientes_Logic().DevolveRegistosAcumulados("Z3 ", 0, "", null, null, 0, null, "", "FA;", "FR", "GR", false, 5)
                .Select(c => c.teNome + ":" + c.nmAcumuladoFa.ToString("0") + "/" + c.nmAcumuladoFr.ToString("0") + "/" + c.nmAcumuladoGuias.ToString("0")).ToList());
            Assert.Equal(new List<string> { "Z3 Auto Norte:500/120/100", "Z3 Auto Sul:50/0/0" }, r);
        }

        /// <summary>
        /// Four clients with invoices (FT) this year; the settings ask for a family analysis ordered by quantity
        /// (quantitative) and by value (qualitative), descending.
        /// </summary>
        [Fact]
        public void GraficosDosClientes()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbClientes WHERE inCodigo BETWEEN 9300 AND 9399;" +
                "DELETE FROM tbVendas_Linhas WHERE inDocumento_Numero BETWEEN 930000 AND 939999;" +
                "DELETE FROM tbVendas_Cabecalhos WHERE inDocumento_Numero BETWEEN 930000 AND 939999;" +
                "DELETE FROM tbArtigos WHERE inNumero BETWEEN 9300 AND 9399; DELETE FROM tbFamilias WHERE inCodigo BETWEEN 9300 AND 9399;" +
                "INSERT INTO tbClientes (inCodigo, teNome) VALUES (9301,'Z3 Auto Norte'),(9302,'Z3 Auto Sul'),(9303,'Z3 Auto Centro'),(9304,'Z3 Auto Litoral');" +
                "INSERT INTO tbFamilias VALUES (9301,'Z3 Travoes'),(9302,'Z3 Filtros');" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, inFamilia) VALUES (9301,'Z3-PAST',9301),(9302,'Z3-FILT',9302);" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, moTotal_Liquido) VALUES ('FT',930001,9301,NOW(),900000000),('FT',930002,9302,NOW(),800000000)," +
                "('FT',930003,9303,NOW(),700000000),('FT',930004,9301,NOW(),100000000),('FT',930005,9304,NOW(),600000000);" +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade, moTotal_Liquido) VALUES " +
                "('FT',930001,9301,2,300),('FT',930001,9302,10,50),('FT',930002,9301,1,900)");
            var (top, cores, quantitativa, qualitativaGrupo, descricao, vendasCliente, tipoErrado) = AspNet.Executa(() =>
            {
                var logic = new Clientes_Logic();
                var lista = logic.TopVendasAnoAtual(4);
                var quant = logic.AnaliseQuantitativa(9301, out string tipo);
                var qual = logic.AnaliseQualitativaGruposdeCliente(new List<int> { 9301, 9302 }, out string tipoGrupo);
                var mes = logic.DevolveClienteVendas(9301).Single(t => t.inAno == DateTime.Now.Year && t.inMes == DateTime.Now.Month);
                return (string.Join(",", lista.Take(3).Select(c => c.teNome + ":" + c.moTotal.ToString("0"))),
                    string.Join(";", lista.Select(c => c.GafricoBackgroung)),
                    string.Join(",", quant.Select(a => a.Descricao + ":" + a.Quantidade.ToString("0"))),
                    string.Join(",", qual.Select(a => a.Descricao + ":" + a.Valor.ToString("0"))),
                    tipo + "|" + tipoGrupo,
                    mes.moTotal,
                    logic.AnaliseQuantitativaTipo(7, 0).Count);
            });
            Assert.Equal("Z3 Auto Norte:1000000000,Z3 Auto Sul:800000000,Z3 Auto Centro:700000000", top);
            Assert.StartsWith("rgba(54, 162, 235, 1);rgba(255, 99, 132, 1);rgba(255, 206, 86, 1);rgba(75, 192, 192, 1)", cores);
            Assert.Equal("Z3 Filtros:10,Z3 Travoes:2", quantitativa);
            Assert.Equal("Z3 Travoes:1200,Z3 Filtros:50", qualitativaGrupo);
            Assert.Equal("Descrição Familia|Descrição Familia", descricao);
            Assert.Equal(1000000000m, vendasCliente);
            Assert.Equal(0, tipoErrado);
        }

        /// <summary>
        /// Orders (the ENC type in the settings) of the last 15 days; an invoice and an order older than that are left out.
        /// </summary>
        [Fact]
        public void EncomendasDosUltimos15Dias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Cabecalhos WHERE inDocumento_Numero BETWEEN 930000 AND 939999;" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, moTotal_Liquido) VALUES ('ENC',931001,9301,NOW(),10),('ENC',931002,9302,NOW(),10)," +
                "('ENC',931003,9301,CURDATE() - INTERVAL 2 DAY,10),('FT',931004,9301,CURDATE() - INTERVAL 2 DAY,10)," +
                "('ENC',931005,9301,CURDATE() - INTERVAL 20 DAY,10)");
            var (dias, hoje, anteontem, total, primeira, ultima, cores) = AspNet.Executa(() =>
            {
                var lista = new ClientesDocumentos_Logic().EncomendasUltimos15Dias();
                return (lista.Count, lista.Last().NumeroRegistos, lista[12].NumeroRegistos, lista.Sum(d => d.NumeroRegistos),
                    lista.First().DataDocumento.ToString("yyyy-MM-dd"), lista.Last().DataDocumento.ToString("yyyy-MM-dd"),
                    lista.Last().GafricoBackgroung + ";" + lista[11].GafricoBackgroung + ";" + lista[8].GafricoBackgroung);
            });
            Assert.Equal(15, dias);
            Assert.Equal(2, hoje);
            Assert.Equal(1, anteontem);
            Assert.Equal(3, total);
            Assert.Equal(DateTime.Today.AddDays(-14).ToString("yyyy-MM-dd"), primeira);
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), ultima);
            Assert.Equal("rgba(54, 162, 235, 1);rgba(75, 192, 192, 1);rgba(54, 162, 235, 1)", cores);
        }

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

        [Fact]
        public void CCOutDocumentosFiltradosEAlterados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCCOutDocumentos; INSERT INTO tbCCOutDocumentos VALUES " +
                "('RD','Recebimentos diversos',5,'5','1;4;4;2;5;5'),('PD','Pagamentos diversos',2,'2','1;2;2')");
            var (diversos, rd, nenhum, alterado, (recusado, mensagem)) = AspNet.Executa(() =>
            {
                var logic = new tbCCOutDocumentos_Logic();
                var doc = logic.DevolveRegistos("RD", "").Single();
                doc.inNumerador = 6;
                var ok = logic.AlteraRegisto(doc, out _);
                var falha = logic.AlteraRegisto(new tbCCOutDocumentos_Model { teCodigo = "ZZ", teDescricao = "x" }, out string msg);
                return (logic.DevolveRegistos("", "diversos").Count, doc.teDescricao, logic.DevolveRegistos("ZZ", "").Count, ok, (falha, msg));
            });
            Assert.Equal(2, diversos);
            Assert.Equal("Recebimentos diversos", rd);
            Assert.Equal(0, nenhum);
            Assert.True(alterado);
            Assert.Equal(6, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumerador FROM tbCCOutDocumentos WHERE teCodigo = 'RD'")));
            Assert.False(recusado);
            Assert.Contains("ZZ", mensagem);
        }

        [Fact]
        public void CCOutHistoricoLancaLinhasEMovimentoDeCaixa()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCCOutDocumentos; DELETE FROM tbCCOutHistorico; DELETE FROM tbFinanceiros_Linhas; " +
                "DELETE FROM tbConMovimentos WHERE teMovTipo = '1'; DELETE FROM tbConDocumentos WHERE teCodigo = '1'; " +
                "INSERT INTO tbCCOutDocumentos VALUES ('RD','Recebimentos diversos',40,'40','1;40;40;2;17;17'); " +
                "INSERT INTO tbConDocumentos (teCodigo, byNumero, teDescricao, inNumerador) VALUES ('1',1,'Caixa',10); " +
                "INSERT INTO tbCCOutHistorico (inOrdem, teDocTipo, inDocNumero, dhData_Execucao, byFilial) VALUES " +
                "(1,'RD',16,'2026-01-10',2),(2,'RD',17,'2026-02-10',2),(3,'PD',2,'2026-02-11',1)");
            var (numero, recusado, (pagina2, total), (fevereiro, totalFevereiro), nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbCCOutHistorico_Logic();
                var n = logic.AdicionaRegisto(new tbCCOutHistorico_Model
                {
                    teDocTipo = "RD", byFilial = 2, byOperador_Numero = 3, teDescricao = "Venda de sucata",
                    nmRubricaMovimento = 12, moTotal = 50, moDebito = 50, dhData_Execucao = new DateTime(2026, 3, 1)
                }, out _);
                var falha = logic.AdicionaRegisto(new tbCCOutHistorico_Model { teDocTipo = "XX", byFilial = 2 }, out _);
                var pagina = logic.DevolveRegistos("RD", 0, DateTime.MinValue, DateTime.MinValue, 2, 2, out int t, 2, 0);
                var fev = logic.DevolveRegistos("", 0, new DateTime(2026, 2, 1), new DateTime(2026, 2, 10), null, null, out int tf, 0, 0);
                return (n, falha, (pagina.Single().inDocNumero, t), (fev.Single().inDocNumero, tf),
                    logic.DevolveRegistos("XX", 0, DateTime.MinValue, DateTime.MinValue, 1, 10, out _, 0, 0).Count);
            });
            Assert.Equal(18, numero);
            Assert.Equal(0, recusado);
            Assert.Equal((16, 3), (pagina2, total));
            Assert.Equal((17, 1), (fevereiro, totalFevereiro));
            Assert.Equal(0, nenhum);
            Assert.Equal("1;40;40;2;18;18", BaseDados.Escalar("gestoc", "SELECT teFiliais_Numeradores FROM tbCCOutDocumentos WHERE teCodigo = 'RD'"));
            Assert.Equal("Venda de sucata", BaseDados.Escalar("gestoc", "SELECT teDescricao FROM tbCCOutHistorico WHERE teDocTipo = 'RD' AND inDocNumero = 18"));
            Assert.Equal("12:50.00:0.00,70:0.00:50.00", BaseDados.Escalar("gestoc",
                "SELECT GROUP_CONCAT(CONCAT(inRubrica, ':', moPagar, ':', moReceber) ORDER BY inLinha) FROM tbFinanceiros_Linhas WHERE teCabecalho_Tipo = 'RD' AND inCabecalho_Numero = 18"));
            Assert.Equal("0.00:50.00", BaseDados.Escalar("gestoc", "SELECT CONCAT(moDebito, ':', moCredito) FROM tbConMovimentos WHERE teMovTipo = '1' AND inMovNumero = 11 AND teDocTipo = 'RD' AND inDocNumero = 18"));
            Assert.Equal(11, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumerador FROM tbConDocumentos WHERE teCodigo = '1' AND byNumero = 1")));
        }

        [Fact]
        public void ConDocumentosFiltradosEAtualizados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbConDocumentos WHERE teCodigo IN ('CX','BC'); INSERT INTO tbConDocumentos " +
                "(teCodigo, byNumero, teDescricao, inNumerador, loCaixa) VALUES ('CX',1,'Caixa',7,1),('CX',2,'Caixa 2',3,1),('BC',1,'Banco',9,0)");
            var (caixas, caixa2, nenhum, atualizado, (recusado, mensagem)) = AspNet.Executa(() =>
            {
                var logic = new tbConDocumentos_Logic();
                var ok = logic.AtualizaRegisto(new tbConDocumentos_Model { teCodigo = "CX", byNumero = 2, inNumerador = 4 }, out _);
                var falha = logic.AtualizaRegisto(new tbConDocumentos_Model { teCodigo = "ZZ", byNumero = 1, inNumerador = 1 }, out string msg);
                return (logic.DevolveRegistos("CX", 0).Count, logic.DevolveRegistos("CX", 2).Single().teDescricao, logic.DevolveRegistos("ZZ", 0).Count, ok, (falha, msg));
            });
            Assert.Equal(2, caixas);
            Assert.Equal("Caixa 2", caixa2);
            Assert.Equal(0, nenhum);
            Assert.True(atualizado);
            Assert.Equal(4, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumerador FROM tbConDocumentos WHERE teCodigo = 'CX' AND byNumero = 2")));
            Assert.False(recusado);
            Assert.Contains("ZZ", mensagem);
        }

        [Fact]
        public void ConMovimentosAdicionadosFiltradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbConMovimentos WHERE teMovTipo IN ('CX','BC')");
            var (doDocumento, caixa, nenhum, (duplicado, mensagem), apagado, apagadoOutraVez) = AspNet.Executa(() =>
            {
                var logic = new tbConMovimentos_Logic();
                logic.AdicionaRegisto(new tbConMovimentos_Model { teMovTipo = "CX", inMovNumero = 1, teDocTipo = "FT", inDocNumero = 5, moDebito = 10, dhData = DateTime.Now }, out _);
                logic.AdicionaRegisto(new tbConMovimentos_Model { teMovTipo = "CX", inMovNumero = 2, teDocTipo = "FT", inDocNumero = 6, moDebito = 20 }, out _);
                logic.AdicionaRegisto(new tbConMovimentos_Model { teMovTipo = "BC", inMovNumero = 1, teDocTipo = "FT", inDocNumero = 5, moCredito = 5 }, out _);
                var repetido = logic.AdicionaRegisto(new tbConMovimentos_Model { teMovTipo = "CX", inMovNumero = 2 }, out string msg);
                var doc = string.Join(",", logic.DevolveRegistos("", 0, 5, "FT").Select(m => m.teMovTipo + m.moDebito.ToString("0") + "/" + m.moCredito.ToString("0")));
                var cx = logic.DevolveRegistos("CX", 0, 0, "").Count;
                var vazio = logic.DevolveRegistos("ZZ", 0, 0, "").Count;
                var apaga = logic.ApagaRegisto(new tbConMovimentos_Model { teMovTipo = "CX", inMovNumero = 1 }, out _);
                return (doc, cx, vazio, (repetido, msg), apaga, logic.ApagaRegisto(new tbConMovimentos_Model { teMovTipo = "CX", inMovNumero = 1 }, out _));
            });
            Assert.Equal("BC0/5,CX10/0", doDocumento);
            Assert.Equal(2, caixa);
            Assert.Equal(0, nenhum);
            Assert.False(duplicado);
            Assert.Contains("Duplicate", mensagem);
            Assert.True(apagado);
            Assert.False(apagadoOutraVez);
            Assert.Equal("2", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(inMovNumero) FROM tbConMovimentos WHERE teMovTipo = 'CX'"));
        }

        [Fact]
        public void ConRubricasAdicionadasELidas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbConRubricas; INSERT INTO tbConRubricas VALUES (12,'Vendas diversas',1,'NUMERARIO')");
            var (adicionada, lida, todas, nenhuma, (recusada, mensagem)) = AspNet.Executa(() =>
            {
                var logic = new tbConRubricas_Logic();
                var ok = logic.AdicionaRegisto(new tbConRubricas_Model { inCodigo = 70, teDescricao = "Caixa", byGrupo = 1, teGruDescricao = "NUMERARIO" }, out _);
                var falha = logic.AdicionaRegisto(new tbConRubricas_Model { inCodigo = 12, teDescricao = "Outra" }, out string msg);
                return (ok, logic.DevolveRegistos(70).Single().teDescricao, logic.DevolveRegistos(0).Count, logic.DevolveRegistos(99).Count, (falha, msg));
            });
            Assert.True(adicionada);
            Assert.Equal("Caixa", lida);
            Assert.Equal(2, todas);
            Assert.Equal(0, nenhuma);
            Assert.False(recusada);
            Assert.Contains("Duplicate", mensagem);
            Assert.Equal("Vendas diversas", BaseDados.Escalar("gestoc", "SELECT teDescricao FROM tbConRubricas WHERE inCodigo = 12"));
        }

        [Fact]
        public void FinanceirosLinhasNumeradasAdicionadasEFiltradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFinanceiros_Linhas");
            var (primeiro, seguinte, doCabecalho, linha2, nenhuma, recusada) = AspNet.Executa(() =>
            {
                var logic = new tbFinanceiros_Linhas_Logic();
                var codigo = logic.GetMaxInCodigo();
                logic.AdicionaRegisto(new tbFinanceiros_Linhas_Model { inCodigo = codigo, inLinha = 1, teCabecalho_Tipo = "RD", inCabecalho_Numero = 18, moPagar = 50 }, out _);
                logic.AdicionaRegisto(new tbFinanceiros_Linhas_Model { inCodigo = codigo, inLinha = 2, teCabecalho_Tipo = "RD", inCabecalho_Numero = 18, moReceber = 50, loContrapartida = true }, out _);
                var falha = logic.AdicionaRegisto(new tbFinanceiros_Linhas_Model { inCodigo = codigo, inLinha = 2 }, out _);
                return (codigo, logic.GetMaxInCodigo(), logic.DevolveRegistos(0, 0, "RD", 18).Count,
                    logic.DevolveRegistos(codigo, 2, "", 0).Single().loContrapartida, logic.DevolveRegistos(0, 0, "ZZ", 0).Count, falha);
            });
            Assert.Equal(1, primeiro);
            Assert.Equal(2, seguinte);
            Assert.Equal(2, doCabecalho);
            Assert.True(linha2);
            Assert.Equal(0, nenhuma);
            Assert.False(recusada);
            Assert.Equal(50m, BaseDados.Escalar("gestoc", "SELECT SUM(moReceber) FROM tbFinanceiros_Linhas"));
        }

        [Fact]
        public void CondicoesPagamentoPorCodigo()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCondicoes_Pagamento; INSERT INTO tbCondicoes_Pagamento VALUES (1,'Pronto pagamento',0),(2,'30 dias',30)");
            var (dias, todas, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbCondicoes_Pagamento_Logic();
                return (logic.DevolveRegistos(2).Single().byValor, logic.DevolveRegistos(0).Count, logic.DevolveRegistos(9).Count);
            });
            Assert.Equal(30, dias);
            Assert.Equal(2, todas);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void MeiosLiquidacaoPorCodigoEFlags()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbMeiLiquidacao; INSERT INTO tbMeiLiquidacao (byCodigo, teDescricao, loFinanceira, loWeb_Ativo, teConta) VALUES " +
                "(1,'Numerário',1,1,'CX'),(2,'Multibanco',1,0,'BC'),(3,'Cheque',0,0,'CH')");
            var (conta, financeiras, web, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbMeiLiquidacao_Logic();
                return (logic.DevolveRegistos(2).Single().teConta, logic.DevolveRegistos(0, true, null).Count,
                    string.Join(",", logic.DevolveRegistos(0, true, true).Select(m => m.teDescricao)), logic.DevolveRegistos(9, null, null).Count);
            });
            Assert.Equal("BC", conta);
            Assert.Equal(2, financeiras);
            Assert.Equal("Numerário", web);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void GavetasPorDescricaoEFilial()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbGavetas; INSERT INTO tbGavetas VALUES (1,'Gaveta loja',1),(2,'Gaveta oficina',1),(3,'Gaveta loja',2)");
            var (loja, filial1, lojaFilial2, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbGavetas_Logic();
                return (logic.DevolveRegistos(0, "loja", 0).Count, logic.DevolveRegistos(0, "", 1).Count,
                    logic.DevolveRegistos(0, "loja", 2).Single().inCodigo, logic.DevolveRegistos(0, "armazém", 0).Count);
            });
            Assert.Equal(2, loja);
            Assert.Equal(2, filial1);
            Assert.Equal(3, lojaFilial2);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void TiposContasFiltradosEPaginados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTipos_Contas; INSERT INTO tbTipos_Contas VALUES (1,'Conta corrente'),(2,'Conta poupança'),(3,'Caixa'),(4,'Conta cartão')");
            var (contas, pagina2, codigo, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbTipos_Contas_Logic();
                return (logic.DevolveRegistos(0, "Conta", null, null).Count, string.Join(",", logic.DevolveRegistos(0, "", 2, 3).Select(t => t.teDescricao)),
                    logic.DevolveRegistos(3, "", null, null).Single().teDescricao, logic.DevolveRegistos(0, "Prazo", 1, 10).Count);
            });
            Assert.Equal(3, contas);
            Assert.Equal("Conta cartão", pagina2);
            Assert.Equal("Caixa", codigo);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void CentrosCustoTodosOuNenhum()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCentros_Custo");
            var vazio = AspNet.Executa(() => new tbCentros_Custo_Logic().DevolveRegistos().Count);
            BaseDados.Executa("gestoc", "INSERT INTO tbCentros_Custo VALUES (2,'Oficina'),(1,'Loja')");
            var todos = AspNet.Executa(() => string.Join(",", new tbCentros_Custo_Logic().DevolveRegistos().Select(c => c.teDescricao)));
            Assert.Equal(0, vazio);
            Assert.Equal("Loja,Oficina", todos);
        }

        [Fact]
        public void IvaPorTaxaDescricaoEPagina()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbIva; INSERT INTO tbIva VALUES (1,'Normal',23),(2,'Intermédia',13),(3,'Reduzida',6),(4,'Isento',0)");
            var (normal, pagina2, reduzida, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbIva_Logic();
                return (logic.DevolveRegistos(23m, string.Empty, 1, 1).Single().byCodigo, string.Join(",", logic.DevolveRegistos(null, "", 2, 2).Select(i => i.byCodigo)),
                    logic.DevolveRegistos(null, "Reduz", null, null).Single().nuTaxa, logic.DevolveRegistos(99m, "", null, null).Count);
            });
            Assert.Equal(1, normal);
            Assert.Equal("3,4", pagina2);
            Assert.Equal(6m, reduzida);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void MesasFiltradasEAtualizadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbMesas; INSERT INTO tbMesas VALUES (1,'M1','Janela',1,1,0),(2,'M2','Balcão',1,2,0),(3,'M1','Esplanada',2,1,0)");
            var (m1, zona2, nenhuma, atualizada, (recusada, mensagem)) = AspNet.Executa(() =>
            {
                var logic = new tbMesas_Logic();
                var mesa = logic.DevolveRegistos(2, "", 0, 0).Single();
                mesa.loOcupada = true;
                var ok = logic.AtualizaRegisto(mesa, out _);
                var falha = logic.AtualizaRegisto(new tbMesas_Model { inCodigo = 9, teCodigo = "M9" }, out string msg);
                return (logic.DevolveRegistos(0, "M1", 0, 0).Count, logic.DevolveRegistos(0, "", 1, 2).Single().teDescricao,
                    logic.DevolveRegistos(0, "", 3, 0).Count, ok, (falha, msg));
            });
            Assert.Equal(2, m1);
            Assert.Equal("Balcão", zona2);
            Assert.Equal(0, nenhuma);
            Assert.True(atualizada);
            Assert.Equal(1, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT loOcupada FROM tbMesas WHERE inCodigo = 2")));
            Assert.False(recusada);
            Assert.Contains("9", mensagem);
        }

        [Fact]
        public void GavetaMovimentoNumeradoPeloDocumento()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbGaveta_Movimentos; DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'GV';" +
                "INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, inNumerador, teFiliais_Numeradores) VALUES ('GV','Gaveta',40,'1;40;40;2;17;17')");
            var (criado, numero, ultimo, (recusado, mensagem)) = AspNet.Executa(() =>
            {
                var logic = new tbGaveta_Movimentos_Logic();
                var ok = logic.AdicionaRegisto(new tbGaveta_Movimentos_Model { teDocumento_Tipo = "GV", inFilial = 2, inCaixa = 1, byOperador = 3, dhData = DateTime.Today, moValor = 20 }, out _);
                var falha = logic.AdicionaRegisto(new tbGaveta_Movimentos_Model { teDocumento_Tipo = "ZZ", inFilial = 2 }, out string msg);
                return (ok, logic.DevolveRegistos(0, "GV", 0, 2, null, 0, null, null).Single().inDocumento_Numero,
                    logic.DevolveUltimoMovimento(2, 1, 3).moValor, (falha, msg));
            });
            Assert.True(criado);
            Assert.Equal(18, numero);
            Assert.Equal(20m, ultimo);
            Assert.Equal("1;40;40;2;18;18", BaseDados.Escalar("gestoc", "SELECT teFiliais_Numeradores FROM tbCCCliDocumentos WHERE teCodigo = 'GV'"));
            Assert.False(recusado);
            Assert.Equal("", mensagem);
        }

        [Fact]
        public void LocalidadesProcuradasPaginadasECriadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbLocalidades; INSERT INTO tbLocalidades (inCodigo, teDescricao) VALUES (1,'Braga'),(2,'Porto'),(3,'Porto Salvo')");
            var (porto, codigo, pagina2, nenhuma, nova, mensagem, recusada, erro) = AspNet.Executa(() =>
            {
                var logic = new tbLocalidades_Logic();
                var id = logic.NovaLocalidade(new Model.Gestoc.tbLocalidades_Model { teDescricao = "Faro" }, out string msg);
                var semNome = logic.NovaLocalidade(new Model.Gestoc.tbLocalidades_Model(), out string msgErro);
                return (string.Join(",", logic.DevolveRegistos(0, "Porto", null, null).Select(l => l.inCodigo)),
                    logic.DevolveRegistos(3, "", null, null).Single().teDescricao,
                    string.Join(",", logic.DevolveRegistos(0, "", 2, 2).Select(l => l.teDescricao)),
                    logic.DevolveRegistos(0, "Lagos", 1, 10).Count, id, msg, semNome, msgErro);
            });
            Assert.Equal("2", porto);
            Assert.Equal("Porto Salvo", codigo);
            Assert.Equal("Porto,Porto Salvo", pagina2);
            Assert.Equal(0, nenhuma);
            Assert.True(nova > 3);
            Assert.Equal("", mensagem);
            Assert.Equal("Faro", BaseDados.Escalar("gestoc", "SELECT teDescricao FROM tbLocalidades WHERE inCodigo = " + nova));
            Assert.Equal(0, recusada);
            Assert.NotEmpty(erro);
        }

        [Fact]
        public void CodigosPostaisProcuradosPaginadosECriados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCodigos_Postais; INSERT INTO tbCodigos_Postais (inCodigo, teDescricao) VALUES (1,'4700-001 Braga'),(2,'4000-001 Porto'),(3,'4000-002 Porto')");
            var (porto, codigo, pagina2, nenhum, novo, mensagem, recusado, erro) = AspNet.Executa(() =>
            {
                var logic = new tbCodigos_Postais_Logic();
                var id = logic.NovoCodigo_Postal(new Model.Zensazo.tbCodigos_Postais_Model { teDescricao = "8000-001 Faro" }, out string msg);
                var semNome = logic.NovoCodigo_Postal(new Model.Zensazo.tbCodigos_Postais_Model(), out string msgErro);
                return (string.Join(",", logic.DevolveRegistos(0, "4000-002 Porto", null, null).Select(c => c.inCodigo)),
                    logic.DevolveRegistos(1, "", null, null).Single().teDescricao,
                    string.Join(",", logic.DevolveRegistos(0, "", 2, 2).Select(c => c.teDescricao)),
                    logic.DevolveRegistos(0, "9999-999 Nada", 1, 10).Count, id, msg, semNome, msgErro);
            });
            Assert.Equal("3", porto);
            Assert.Equal("4700-001 Braga", codigo);
            Assert.Equal("4700-001 Braga,8000-001 Faro", pagina2);
            Assert.Equal(0, nenhum);
            Assert.Equal("", mensagem);
            Assert.Equal("8000-001 Faro", BaseDados.Escalar("gestoc", "SELECT teDescricao FROM tbCodigos_Postais WHERE inCodigo = " + novo));
            Assert.Equal(0, recusado);
            Assert.NotEmpty(erro);
        }

        [Fact]
        public void SubZonasPorZonaPaginadasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbSubZonas; INSERT INTO tbSubZonas VALUES (1,'Minho',1),(2,'Douro',1),(3,'Trás-os-Montes',1),(4,'Algarve',3)");
            var (zona1, douro, pagina2, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbSubZonas_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "", null, null, 1).Select(s => s.byCodigo)),
                    logic.DevolveRegistos(0, "our", null, null, 0).Single().byCodigo,
                    string.Join(",", logic.DevolveRegistos(0, "", 2, 2, 1).Select(s => s.teDescricao)),
                    logic.DevolveRegistos(4, "", 1, 10, 1).Count);
            });
            Assert.Equal("1,2,3", zona1);
            Assert.Equal(2, douro);
            Assert.Equal("Trás-os-Montes", pagina2);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void RotasTodasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbRotas; INSERT INTO tbRotas VALUES (2,'Rota B'),(1,'Rota A')");
            var rotas = AspNet.Executa(() => string.Join(",", new tbRotas_Logic().DevolveRegistos().Select(r => r.byCodigo + ":" + r.teDescricao)));
            Assert.Equal("1:Rota A,2:Rota B", rotas);
            BaseDados.Executa("gestoc", "DELETE FROM tbRotas");
            Assert.Equal(0, AspNet.Executa(() => new tbRotas_Logic().DevolveRegistos().Count));
        }

        [Fact]
        public void ExpedicoesComPortesPeloPeso()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbExpedicoes; DELETE FROM tbExpedicao_Tabela; " +
                "INSERT INTO tbExpedicoes VALUES (1,'Transportadora',9.99),(2,'Correio',3.50),(3,'Correio Expresso',6.00); " +
                "INSERT INTO tbExpedicao_Tabela (byMeio, nuPeso_Inferior, nuPeso_Superior, moTabela) VALUES (1,0,5,4.00),(1,5,10,7.50),(2,0,100,1.00)");
            var (semPeso, cinco, pesado, correio, pagina2, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbExpedicoes_Logic();
                return (logic.DevolveRegistos(1, null, "", null, null).Single().nmValorPortes,
                    logic.DevolveRegistos(1, 5m, "", null, null).Single().nmValorPortes,
                    logic.DevolveRegistos(1, 20m, "", null, null).Single().nmValorPortes,
                    string.Join(",", logic.DevolveRegistos(0, null, "Correio", null, null).Select(e => e.byCodigo)),
                    string.Join(",", logic.DevolveRegistos(0, null, "", 2, 2).Select(e => e.teDescricao)),
                    logic.DevolveRegistos(0, 3m, "Avião", 1, 10).Count);
            });
            Assert.Equal(9.99m, semPeso);
            Assert.Equal(7.50m, cinco);
            Assert.Equal(0m, pesado);
            Assert.Equal("2,3", correio);
            Assert.Equal("Correio Expresso", pagina2);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void TabelaDeExpedicaoPorMeio()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbExpedicao_Tabela; " +
                "INSERT INTO tbExpedicao_Tabela (byMeio, nuPeso_Inferior, nuPeso_Superior, moTabela) VALUES (1,5,10,7.50),(1,0,5,4.00),(2,0,100,1.00)");
            var (meio1, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbExpedicao_Tabela_Logic();
                return (logic.DevolveRegistos(1).SelectMany(t => new[] { t.nuPeso_Inferior, t.nuPeso_Superior, t.moTabela }).ToList(),
                    logic.DevolveRegistos(9).Count);
            });
            Assert.Equal(new[] { 0m, 5m, 4m, 5m, 10m, 7.5m }, meio1);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void MotivosFiltradosEVazios()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbMotivos; INSERT INTO tbMotivos VALUES (1,'Avaria'),(2,'Devolução'),(3,'Avaria grave')");
            var (avarias, codigo, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbMotivos_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Avaria").Select(m => m.inCodigo)),
                    logic.DevolveRegistos(2, "").Single().teDescricao,
                    logic.DevolveRegistos(0, "Roubo").Count);
            });
            Assert.Equal("1,3", avarias);
            Assert.Equal("Devolução", codigo);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void MotivosAnulacaoFiltradosEVazios()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbMotivos_Anulacao; INSERT INTO tbMotivos_Anulacao VALUES (1,'Erro de preço'),(2,'Cliente desistiu'),(3,'Erro de cliente')");
            var (erros, codigo, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbMotivos_Anulacao_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Erro").Select(m => m.inCodigo)),
                    logic.DevolveRegistos(2, "").Single().teDescricao,
                    logic.DevolveRegistos(2, "Erro").Count);
            });
            Assert.Equal("1,3", erros);
            Assert.Equal("Cliente desistiu", codigo);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void MotivosIsencaoIvaPorCodigoEVazios()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbMotivos_Isencao_IVA; INSERT INTO tbMotivos_Isencao_IVA VALUES " +
                "(1,'M07','Isento Artigo 9.º do CIVA'),(2,'M16','Isento Artigo 14.º do RITI'),(3,'M40','IVA - autoliquidação')");
            var (m16, porId, todos, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbMotivos_Isencao_IVA_Logic();
                return (logic.DevolveRegistos(0, "M16").Single().teDescricao,
                    logic.DevolveRegistos(3, "").Single().teCodigo,
                    logic.DevolveRegistos(0, "").Count,
                    logic.DevolveRegistos(0, "M99").Count);
            });
            Assert.Equal("Isento Artigo 14.º do RITI", m16);
            Assert.Equal("M40", porId);
            Assert.Equal(3, todos);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void DocumentacaoPorChaveOuCodigo()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbDocumentacao; INSERT INTO tbDocumentacao VALUES (1,'Vendas','Ajuda vendas'),(2,'Compras','Ajuda compras'),(3,'Vendas','Mais vendas')");
            var (vendas, porCodigo, todos, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbDocumentacao_Logic();
                return (string.Join(",", logic.DevolveRegistos(2, "Vendas", true).Select(d => d.inCodigo)),
                    logic.DevolveRegistos(2, "Vendas", false).Single().teDescricao,
                    logic.DevolveRegistos(0, "", false).Count,
                    logic.DevolveRegistos(0, "Stocks", true).Count);
            });
            Assert.Equal("1,3", vendas);
            Assert.Equal("Ajuda compras", porCodigo);
            Assert.Equal(3, todos);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void SerieDeDocumentoLidaENumeradorAlterado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbDocumentos_Serie; INSERT INTO tbDocumentos_Serie (inCodigo, teTipo_Entidade, teDocumento_Tipo, byFilial, teSerie, teCodigo_Unico_Validacao, inNumerador) VALUES " +
                "(1,'Clientes','FT',1,'FT2026A','ATCUD-A',41),(2,'Fornecedores','FT',1,'VFT2026','ATCUD-F',7)");
            var (serie, outraFilial, alterado, mensagem, inexistente, erro) = AspNet.Executa(() =>
            {
                var logic = new tbDocumentos_Serie_Logic();
                var modelo = logic.DevolveRegistos("FT", "Clientes", 1);
                modelo.inNumerador = modelo.inNumerador + 1;
                var ok = logic.AlteraRegisto(modelo, out string msg);
                var falha = logic.AlteraRegisto(new Model.Zensazo.tbDocumentos_Serie_Model { inCodigo = 99, teSerie = "X" }, out string msgErro);
                return (modelo.teSerie + "/" + modelo.teCodigo_Unico_Validacao, logic.DevolveRegistos("FT", "Clientes", 2) == null, ok, msg, falha, msgErro);
            });
            Assert.Equal("FT2026A/ATCUD-A", serie);
            Assert.True(outraFilial);
            Assert.True(alterado);
            Assert.Equal("", mensagem);
            Assert.Equal(42, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumerador FROM tbDocumentos_Serie WHERE inCodigo = 1")));
            Assert.Equal(7, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumerador FROM tbDocumentos_Serie WHERE inCodigo = 2")));
            Assert.False(inexistente);
            Assert.Equal("Série de documento inexistente.", erro);
        }

        [Fact]
        public void AssinaturasGravadasEmBmpComFundoBranco()
        {
            var pasta = Path.Combine(Path.GetTempPath(), "i4b_assinaturas") + Path.DirectorySeparatorChar;
            if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
            Directory.CreateDirectory(pasta);
            BaseDados.Executa("gestoc", "DELETE FROM tbTemp_Assinaturas_Documentos; " +
                "INSERT INTO tbGlobais VALUES ('Clientes;Edicao;Caminho_Imagem','" + pasta + "') ON DUPLICATE KEY UPDATE teValor = VALUES(teValor)");
            var (gravado, mensagem, recusado, erro) = AspNet.Executa(() =>
            {
                // 2x1 PNG: a transparent pixel and a black one.
                var png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAABCAYAAAD0In+KAAAADElEQVR4nGNggID/AAEIAQBNGY85AAAAAElFTkSuQmCC");
                var logic = new tbTemp_Assinaturas_Documentos_Logic();
                var ok = logic.CriaRegistoTemporario(12, "FT", png, png, true, out string msg);
                var falha = logic.CriaRegistoTemporario(13, "F/T", png, png, true, out string msgErro);
                return (ok, msg, falha, msgErro);
            });
            Assert.True(gravado);
            Assert.Equal("", mensagem);
            Assert.False(recusado);
            Assert.Equal("Tipo de documento inválido!", erro);
            Assert.Equal(new[] { "FT_12.bmp", "Responsavel_FT_12.bmp" }, Directory.GetFiles(pasta).Select(Path.GetFileName).OrderBy(f => f));
            var bmp = File.ReadAllBytes(pasta + "FT_12.bmp");
            int inicio = BitConverter.ToInt32(bmp, 10), bytesPixel = BitConverter.ToInt16(bmp, 28) / 8;
            Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(bmp, 0, 2));
            Assert.Equal(new byte[] { 255, 255, 255, 0, 0, 0 }, bmp.Skip(inicio).Take(3).Concat(bmp.Skip(inicio + bytesPixel).Take(3)).ToArray());
            Assert.Equal(pasta + "Responsavel_FT_12.bmp", BaseDados.Escalar("gestoc",
                "SELECT teAssinaturaResponsavel FROM tbTemp_Assinaturas_Documentos WHERE teDocumentoTipo = 'FT' AND inDocumentoNumero = 12 AND loAutorizoTratamentoDados = 1"));
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbTemp_Assinaturas_Documentos")));
        }

        [Fact]
        public void CanaisDeVendaFiltradosEVazios()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCanal_Venda; INSERT INTO tbCanal_Venda VALUES (1,'Loja'),(2,'Loja online'),(3,'Telefone')");
            var (lojas, porId, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbCanal_Venda_Logic();
                return (string.Join(",", logic.DevolveRegistos("Loja", 0).Select(c => c.inCodigo)),
                    logic.DevolveRegistos("", 3).Single().teDesignacao,
                    logic.DevolveRegistos("Loja", 3).Count);
            });
            Assert.Equal("1,2", lojas);
            Assert.Equal("Telefone", porId);
            Assert.Equal(0, nenhum);
        }
    }
}
