using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Logic.Zensazo;
using Model.Gestoc;
using Model.RececaoAtiva;
using Model.RotaMais;
using Model.Zensazo;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Zensazo: zones and globals, sales (Z1), purchases and suppliers (Z2), clients and their current
    /// account (Z3), treasury, accounting and lookups (Z4), articles and stock (Z5), catalogues (Z6), vehicles
    /// (Z7), proposals and services (Z8), employees and times (Z9), web portal tables (Z10).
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
            BaseDados.Executa("gestoc", "DELETE FROM tbClientes;" +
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
                    string.Join(";", lista.Select(c => c.GafricoBackgroung + "|" + c.GafricoBorder)),
                    string.Join(",", quant.Select(a => a.Descricao + ":" + a.Quantidade.ToString("0"))),
                    string.Join(",", qual.Select(a => a.Descricao + ":" + a.Valor.ToString("0"))),
                    tipo + "|" + tipoGrupo,
                    mes.moTotal,
                    logic.AnaliseQuantitativaTipo(7, 0).Count);
            });
            Assert.Equal("Z3 Auto Norte:1000000000,Z3 Auto Sul:800000000,Z3 Auto Centro:700000000", top);
            Assert.StartsWith("rgba(54, 162, 235, 0.2)|rgba(54, 162, 235, 1);rgba(255, 99, 132, 0.2)|rgba(255, 99, 132, 1);rgba(255, 206, 86, 0.2)", cores);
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
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Cabecalhos WHERE inDocumento_Numero BETWEEN 930000 AND 939999 OR (teDocumento_Tipo = 'ENC' AND dhData_Emissao >= CURDATE() - INTERVAL 15 DAY);" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, moTotal_Liquido) VALUES ('ENC',931001,9301,NOW(),10),('ENC',931002,9302,NOW(),10)," +
                "('ENC',931003,9301,CURDATE() - INTERVAL 2 DAY,10),('FT',931004,9301,CURDATE() - INTERVAL 2 DAY,10)," +
                "('ENC',931005,9301,CURDATE() - INTERVAL 20 DAY,10)");
            var (dias, hoje, anteontem, total, primeira, ultima, cores) = AspNet.Executa(() =>
            {
                var lista = new ClientesDocumentos_Logic().EncomendasUltimos15Dias();
                return (lista.Count, lista.Last().NumeroRegistos, lista[12].NumeroRegistos, lista.Sum(d => d.NumeroRegistos),
                    lista.First().DataDocumento.ToString("yyyy-MM-dd"), lista.Last().DataDocumento.ToString("yyyy-MM-dd"),
                    lista.Last().GafricoBackgroung + "|" + lista.Last().GafricoBorder + ";" + lista[11].GafricoBackgroung + ";" + lista[8].GafricoBackgroung);
            });
            Assert.Equal(15, dias);
            Assert.Equal(2, hoje);
            Assert.Equal(1, anteontem);
            Assert.Equal(3, total);
            Assert.Equal(DateTime.Today.AddDays(-14).ToString("yyyy-MM-dd"), primeira);
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), ultima);
            Assert.Equal("rgba(54, 162, 235, 0.2)|rgba(54, 162, 235, 1);rgba(75, 192, 192, 0.2);rgba(54, 162, 235, 0.2)", cores);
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
                ok &= logic.AdicionaRegisto(new tbGaveta_Movimentos_Model { teDocumento_Tipo = "GV", inFilial = 3, inCaixa = 1, byOperador = 3, dhData = DateTime.Today, moValor = 5 }, out _);
                var falha = logic.AdicionaRegisto(new tbGaveta_Movimentos_Model { teDocumento_Tipo = "ZZ", inFilial = 2 }, out string msg);
                return (ok, logic.DevolveRegistos(0, "GV", 0, 2, null, 0, null, null).Single().inDocumento_Numero + "/" + logic.DevolveRegistos(0, "GV", 0, 3, null, 0, null, null).Single().inDocumento_Numero,
                    logic.DevolveUltimoMovimento(2, 1, 3).moValor, (falha, msg));
            });
            Assert.True(criado);
            Assert.Equal("18/19", numero);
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

        [Fact]
        public void ArrumoCriadoAlteradoEApagado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbArtigos_Arrumo WHERE inArtigo = 9501");
            var (criado, stock, alterado, apagado, nenhum, recusado, mensagem) = AspNet.Executa(() =>
            {
                var logic = new tbArtigos_Arrumo_Logic();
                var ok = logic.AdicionaRegisto(new tbArtigos_Arrumo_Model { inArtigo = 9501, byArmazem = 1, inLocalizacao = 7, nuStock = 3, dhData_Alteracao = DateTime.Now }, out _);
                var alt = logic.AtualizaRegisto(new tbArtigos_Arrumo_Model { inArtigo = 9501, byArmazem = 1, inLocalizacao = 7, nuStock = 5, loPrincipal = true, dhData_Alteracao = DateTime.Now }, out _);
                var lido = logic.DevolveRegisto(9501, 1, 7).nuStock;
                var apg = logic.ApagaRegisto(new tbArtigos_Arrumo_Model { inArtigo = 9501, byArmazem = 1, inLocalizacao = 7 }, out _);
                var rec = logic.AtualizaRegisto(new tbArtigos_Arrumo_Model { inArtigo = 9501, byArmazem = 1, inLocalizacao = 7 }, out string msg);
                return (ok, lido, alt, apg, logic.DevolveRegisto(9501, 1, 7) == null, rec, msg);
            });
            Assert.True(criado);
            Assert.True(alterado);
            Assert.Equal(5m, stock);
            Assert.True(apagado);
            Assert.True(nenhum);
            Assert.False(recusado);
            Assert.Equal("Arrumo inexistente", mensagem);
        }

        [Fact]
        public void AssociadosERelacionadosDoArtigo()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbArtigos WHERE inNumero BETWEEN 9501 AND 9503; DELETE FROM tbArtigos_Associados WHERE inArtigo = 9501;" +
                "DELETE FROM tbArtigos_Relacionados WHERE inArtigo = 9501;" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao) VALUES (9501,'Z5-A','Filtro'),(9502,'Z5-B','Junta'),(9503,'Z5-C','Anilha');" +
                "INSERT INTO tbArtigos_Associados (inArtigo, inArtigo_Associado, nuQuantidade) VALUES (9501,9502,2),(9501,9503,1);" +
                "INSERT INTO tbArtigos_Relacionados (inArtigo, inArtigo_Relacionado) VALUES (9501,9503)");
            var (associados, quantidade, relacionado, nenhum) = AspNet.Executa(() =>
            {
                var associadosLogic = new tbArtigos_Associados_Logic();
                var relacionadosLogic = new tbArtigos_Relacionados_Logic();
                var lista = associadosLogic.DevolveRegistos(9501);
                return (string.Join(",", lista.Select(a => a.teReferencia)), lista.First().nuQuantidade,
                    relacionadosLogic.DevolveRegistos(9501).Single().teDesignacao, associadosLogic.DevolveRegistos(9502).Count + relacionadosLogic.DevolveRegistos(9502).Count);
            });
            Assert.Equal("Z5-B,Z5-C", associados);
            Assert.Equal(2m, quantidade);
            Assert.Equal("Anilha", relacionado);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void CaracteristicasCriadasFiltradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbArtigos_Caracteristicas WHERE inArtigo = 9501");
            var (novo, filtradas, apagado, recusado, mensagem) = AspNet.Executa(() =>
            {
                var logic = new tbArtigos_Caracteristicas_Logic();
                int id = logic.NovoRegisto(new tbArtigos_Caracteristicas_Model { inArtigo = 9501, teDescricao = "Diâmetro", teValor = "80 mm" }, out _);
                logic.NovoRegisto(new tbArtigos_Caracteristicas_Model { inArtigo = 9501, teDescricao = "Altura", teValor = "40 mm" }, out _);
                var lista = string.Join(",", logic.DevolveRegistos(0, 9501, "metro").Select(c => c.teValor));
                var apg = logic.ApagaRegisto(id, out _);
                var rec = logic.ApagaRegisto(id, out string msg);
                return (id, lista, apg, rec, msg);
            });
            Assert.True(novo > 0);
            Assert.Equal("80 mm", filtradas);
            Assert.True(apagado);
            Assert.False(recusado);
            Assert.Equal("Característica inexistente: " + novo, mensagem);
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbArtigos_Caracteristicas WHERE inArtigo = 9501")));
        }

        [Fact]
        public void ClassificacoesFiltradasPaginadasEAutoComplete()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbArtigos_Classificacoes; INSERT INTO tbArtigos_Classificacoes VALUES (1,'Novo'),(2,'Usado'),(3,'Recondicionado usado')");
            var (usados, pagina2, nenhuma, auto) = AspNet.Executa(() =>
            {
                var logic = new tbArtigos_Classificacoes_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Usado", null, null).Select(c => c.inCodigo)),
                    logic.DevolveRegistos(0, "", 2, 2).Single().teDescricao, logic.DevolveRegistos(0, "Partido", 1, 10).Count,
                    string.Join(",", logic.DevolveRegistosAutoComplete().Select(c => c.id + ":" + c.value)));
            });
            Assert.Equal("2,3", usados);
            Assert.Equal("Recondicionado usado", pagina2);
            Assert.Equal(0, nenhuma);
            Assert.Equal("1:Novo,3:Recondicionado usado,2:Usado", auto);
        }

        [Fact]
        public void GruposDeArtigosFiltradosPaginados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbArtigos_Grupos WHERE inCodigo BETWEEN 9501 AND 9503; INSERT INTO tbArtigos_Grupos VALUES (9501,'Z5 Travagem'),(9502,'Z5 Motor'),(9503,'Z5 Travagem pesados')");
            var (travagem, pagina2, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbArtigos_Grupos_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Z5 Travagem", null, null).Select(g => g.inCodigo)),
                    logic.DevolveRegistos(0, "Z5 ", 2, 2).Single().teDescricao, logic.DevolveRegistos(9599, "", 1, 10).Count);
            });
            Assert.Equal("9501,9503", travagem);
            Assert.Equal("Z5 Travagem pesados", pagina2);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void StocksCriadosAlteradosEApagadosPeloArtigo()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbStocks WHERE inArtigo = 9501");
            var (criados, armazem2, alterado, recusado, apagado, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbStocks_Logic();
                bool a = logic.NovoRegisto(new tbStocks_Model { inArtigo = 9501, byArmazem = 1, nuStock = 4, teLocalizacao = "A1" }, out _);
                bool b = logic.NovoRegisto(new tbStocks_Model { inArtigo = 9501, byArmazem = 2, nuStock = 6, teLocalizacao = "B1" }, out _);
                var stock = logic.DevolveRegistos(9501, 2).Single();
                stock.nuStock += 1;
                bool alt = logic.AtualizaRegisto(stock, out _);
                bool rec = logic.AtualizaRegisto(new tbStocks_Model { inArtigo = 9501, byArmazem = 9 }, out string msg);
                int todos = logic.DevolveRegistos(9501, 0).Count;
                bool apg = logic.ApagaStocksPeloArtigo(9501, out _);
                return (a && b && todos == 2, stock.teLocalizacao, alt, rec ? "" : msg, apg, logic.DevolveRegistos(9501, 0).Count);
            });
            Assert.True(criados);
            Assert.Equal("B1", armazem2);
            Assert.True(alterado);
            Assert.Equal("Stock inexistente: artigo 9501, armazém 9", recusado);
            Assert.True(apagado);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void FamiliasPaginadasFiltradasPorGrupoEAlteradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFamilias WHERE inCodigo BETWEEN 9501 AND 9503; DELETE FROM tbArtigos WHERE inNumero BETWEEN 9521 AND 9523;" +
                "INSERT INTO tbFamilias (inCodigo, teDescricao) VALUES (9501,'Z5 Filtros'),(9502,'Z5 Óleos'),(9503,'Z5 Filtros ar');" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, inFamilia, inGrupo) VALUES (9521,'Z5-G1',9501,95),(9522,'Z5-G2',9502,95),(9523,'Z5-G3',9503,96)");
            var (filtros, paginas, inicio, grupo, alterado, recusado) = AspNet.Executa(() =>
            {
                var logic = new tbFamilias_Logic();
                var lista = string.Join(",", logic.DevolveRegistos("Z5 Filtros", 0, 1, 1, out int total).Select(f => f.inCodigo));
                var comeco = logic.DevolveRegistosFiltro("Z5 F", 0, null, null, out _).Count;
                var doGrupo = string.Join(",", logic.DevolveRegistosPorGrupoArtigo(95).Select(f => f.teDescricao));
                var alt = logic.AlteraRegisto(new tbFamilias_Model { inCodigo = 9502, teDescricao = "Z5 Lubrificantes" }, out _);
                logic.AlteraRegisto(new tbFamilias_Model { inCodigo = 9599, teDescricao = "x" }, out string msg);
                return (lista, total, comeco, doGrupo, alt, msg);
            });
            Assert.Equal("9501", filtros);
            Assert.Equal(2, paginas);
            Assert.Equal(2, inicio);
            Assert.Equal("Z5 Filtros,Z5 Óleos", grupo);
            Assert.True(alterado);
            Assert.Equal("Família inexistente: 9599", recusado);
            Assert.Equal("Z5 Lubrificantes", BaseDados.Escalar("gestoc", "SELECT teDescricao FROM tbFamilias WHERE inCodigo = 9502"));
        }

        [Fact]
        public void SubFamiliasDaFamiliaPaginadasEAlteradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbSubFamilias WHERE inCodigo BETWEEN 9501 AND 9503;" +
                "INSERT INTO tbSubFamilias (inCodigo, teDescricao, inFamilia) VALUES (9501,'Z5 Óleo',9501),(9502,'Z5 Ar',9501),(9503,'Z5 Pólen',9502)");
            var (pagina2, paginas, nenhuma, alterado, recusado) = AspNet.Executa(() =>
            {
                var logic = new tbSubFamilias_Logic();
                var lista = logic.DevolveRegistos(0, "", 9501, 2, 1, out int total).Single().teDescricao;
                var vazia = logic.DevolveRegistos(0, "Travões", 9501, 1, 10, out int totalVazio).Count + totalVazio;
                var alt = logic.AlteraRegisto(new tbSubFamilias_Model { inCodigo = 9503, teDescricao = "Z5 Habitáculo", inFamilia = 9501 }, out _);
                logic.AlteraRegisto(new tbSubFamilias_Model { inCodigo = 9599, teDescricao = "x" }, out string msg);
                return (lista, total, vazia, alt, msg);
            });
            Assert.Equal("Z5 Ar", pagina2);
            Assert.Equal(2, paginas);
            Assert.Equal(0, nenhuma);
            Assert.True(alterado);
            Assert.Equal("Subfamília inexistente: 9599", recusado);
            Assert.Equal(9501L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT inFamilia FROM tbSubFamilias WHERE inCodigo = 9503")));
        }

        [Fact]
        public void MarcasCriadasFiltradasPorTecdocEAlteradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbMarcas WHERE teDescricao LIKE 'Z5 %'");
            var (novo, tecdoc, porId, alterado, recusado, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbMarcas_Logic();
                int id = logic.AdicionaRegisto(new tbMarcas_Model { teDescricao = "Z5 Bosch", loTecdoc = true, inTecdoc = 95030 }, out _);
                logic.AdicionaRegisto(new tbMarcas_Model { teDescricao = "Z5 Genérica" }, out _);
                var comTecdoc = string.Join(",", logic.DevolveRegistos("Z5 ", 0, 1, 10, true).Select(m => m.teDescricao));
                var pelaTecdoc = logic.DevolveMarcaIdTecdoc(95030).inCodigo == id;
                var alt = logic.AlteraMarca(new tbMarcas_Model { inCodigo = id, teDescricao = "Z5 Robert Bosch", loTecdoc = true, inTecdoc = 95030 }, out _);
                logic.AlteraMarca(new tbMarcas_Model { inCodigo = -1, teDescricao = "x" }, out string msg);
                return (id, comTecdoc, pelaTecdoc, alt, msg, logic.DevolveMarcaIdTecdoc(95031) == null);
            });
            Assert.True(novo > 0);
            Assert.Equal("Z5 Bosch", tecdoc);
            Assert.True(porId);
            Assert.True(alterado);
            Assert.Equal("Marca inexistente: -1", recusado);
            Assert.True(nenhuma);
            Assert.Equal("Z5 Robert Bosch", BaseDados.Escalar("gestoc", "SELECT teDescricao FROM tbMarcas WHERE inCodigo = " + novo));
        }

        [Fact]
        public void DescontosDaMarcaPeloCodigoInteiroOuContido()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbMarcas_Descontos WHERE inMarca = 9501;" +
                "INSERT INTO tbMarcas_Descontos (inMarca, teCodigo, teDescricao, nuDesconto) VALUES (9501,'A1','Base',10),(9501,'A12','Extra',15),(9501,'B2','Outro',5)");
            var (inteiro, contido, pagina2, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbMarcas_Descontos_Logic();
                return (logic.DevolveRegistos("A1", 9501, null, null, null).Single().nuDesconto,
                    string.Join(",", logic.DevolveRegistos("A1", 9501, null, null, true).Select(d => d.teCodigo)),
                    logic.DevolveRegistos("", 9501, 2, 2, null).Single().teCodigo, logic.DevolveRegistos("C", 9501, 1, 10, true).Count);
            });
            Assert.Equal(10m, inteiro);
            Assert.Equal("A1,A12", contido);
            Assert.Equal("B2", pagina2);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void EscaloesDeDescontoPorQuantidade()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbDescontos_Quantidade WHERE inDesconto IN (9501, 9502);" +
                "INSERT INTO tbDescontos_Quantidade (inDesconto, nuMinimo, nuMaximo, nuDesconto_Primeiro) VALUES (9501,10,99,20),(9501,1,9,0),(9502,5,9,2)");
            var (escaloes, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbDescontos_Quantidade_Logic();
                return (string.Join(";", logic.DevolveRegistos(9501).Select(d => d.nuMinimo + "-" + d.nuMaximo + "=" + d.nuDesconto_Primeiro)), logic.DevolveRegistos(9503).Count);
            });
            Assert.Equal("1-9=0;10-99=20", escaloes);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void DescontoDoClienteDaFamiliaOuNenhumEPelaQuantidade()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbDescontos; DELETE FROM tbDescontos_Quantidade WHERE inDesconto = 9502;" +
                "INSERT INTO tbDescontos (inCodigo, inArtigo, inEntidade, inFamilia, tePreco_Tipo, nuDesconto, nuDesconto_Segundo) VALUES (9501,9501,9501,0,'1',10,0),(9502,0,0,9501,'2',5,0);" +
                "INSERT INTO tbDescontos_Quantidade (inDesconto, nuMinimo, nuMaximo, nuDesconto_Primeiro) VALUES (9502,10,99,20)");
            var (cliente, familia, revenda, nenhum, quantidade, regras) = AspNet.Executa(() =>
            {
                var logic = new tbDescontos_Logic();
                var artigo = new tbArtigos_Model { inNumero = 9501, inFamilia = 9501, moPreco_Venda = 100, moPreco_Revenda = 80 };
                var precoCliente = logic.ValidaDesconto(artigo, 9501, 0, "", out decimal descontoCliente, out _, out _);
                var precoFamilia = logic.ValidaDesconto(artigo, 0, 0, "", out _, out decimal baseFamilia, out _);
                var outro = new tbArtigos_Model { inNumero = 9599, inFamilia = 9599, moPreco_Venda = 50 };
                var semDesconto = logic.ValidaDesconto(outro, 0, 0, "", out decimal descontoNenhum, out _, out _);
                var porQuantidade = logic.ValidaDescontoPermiteMargemAltaPelaQuantidade(artigo, 0, 0, "", false, 10, out _, out _, out _);
                return (precoCliente + "/" + descontoCliente, precoFamilia, baseFamilia, semDesconto + "/" + descontoNenhum, porQuantidade, logic.DevolveRegistos().Count);
            });
            Assert.Equal("90/10", cliente.Replace(",", "."));
            Assert.Equal(76m, familia);
            Assert.Equal(80m, revenda);
            Assert.Equal("50/0", nenhum.Replace(",", "."));
            Assert.Equal(64m, quantidade);
            Assert.Equal(2, regras);
        }

        /// <summary>
        /// A customer's rule for a family and an item group is found before the family's general rule, and a rule
        /// with no price type prices from the sale price when the caller asks for price type 1.
        /// </summary>
        [Fact]
        public void DescontoDoClientePelaFamiliaEGrupoERegraSemTipoDePreco()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbDescontos WHERE inCodigo IN (9511, 9512);" +
                "INSERT INTO tbDescontos (inCodigo, inEntidade, inFamilia, inArtigo_Grupo, tePreco_Tipo, nuDesconto) VALUES (9511,9511,9511,7,'1',15),(9512,0,9511,0,NULL,5)");
            var (cliente, semTipo) = AspNet.Executa(() =>
            {
                var logic = new tbDescontos_Logic();
                var artigo = new tbArtigos_Model { inNumero = 9511, inFamilia = 9511, inArtigo_Grupo = 7, moPreco_Venda = 100 };
                return (logic.ValidaDesconto(artigo, 9511, 0, "", out _, out _, out _), logic.ValidaDesconto(artigo, 0, 1, "", out _, out _, out _));
            });
            Assert.Equal(85m, cliente);
            Assert.Equal(95m, semTipo);
        }

        [Fact]
        public void LocalizacaoCriadaELidaERepetidaRecusada()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbLocalizacao WHERE teDescricao LIKE 'Z5-%'");
            var (criada, id, lida, repetida, mensagem, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbLocalizacao_Logic();
                var ok = logic.AdicionaRegisto(new tbLocalizacao_Model { teDescricao = "Z5-AA-00-01" }, out int novo, out _);
                var lidos = logic.DevolveRegistos("Z5-AA-00-01").Single().inCodigo;
                var rep = logic.AdicionaRegisto(new tbLocalizacao_Model { teDescricao = "Z5-AA-00-01" }, out int semId, out string msg);
                return (ok, novo, lidos, rep || semId != 0, msg, logic.DevolveRegistos("Z5-ZZ").Count);
            });
            Assert.True(criada);
            Assert.Equal(id, lida);
            Assert.False(repetida);
            Assert.Contains("Duplicate", mensagem);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void CodigosDeNomenclaturaCriadosFiltradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCodigo_Nomenclatura WHERE inArtigo IN (9501, 9502);" +
                "INSERT INTO tbCodigo_Nomenclatura (inArtigo, teCodigo, teDescricao) VALUES (9502,'87083010','Travões')");
            var (criado, filtrados, apagado, recusado) = AspNet.Executa(() =>
            {
                var logic = new tbCodigo_Nomenclatura_Logic();
                var ok = logic.NovoRegisto(new tbCodigo_Nomenclatura_Model { inArtigo = 9501, teCodigo = "84212300", teDescricao = "Filtros de óleo" }, out _);
                var lista = string.Join(",", logic.DevolveRegistos(0, "8421", "", 1, 10).Select(c => c.inArtigo));
                var apg = logic.ApagaRegisto(9501, out _);
                logic.ApagaRegisto(9501, out string msg);
                return (ok, lista, apg, msg);
            });
            Assert.True(criado);
            Assert.Equal("9501", filtrados);
            Assert.True(apagado);
            Assert.Equal("O artigo 9501 não tem código de nomenclatura.", recusado);
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbCodigo_Nomenclatura WHERE inArtigo = 9502")));
        }

        [Fact]
        public void NumerosOnuCriadosFiltradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbNumero_ONU WHERE inArtigo IN (9501, 9502);" +
                "INSERT INTO tbNumero_ONU (inArtigo, teCodigo, teDescricao) VALUES (9502,'UN1202','Gasóleo')");
            var (criado, filtrados, nenhum, apagado, recusado) = AspNet.Executa(() =>
            {
                var logic = new tbNumero_ONU_Logic();
                var ok = logic.NovoRegisto(new tbNumero_ONU_Model { inArtigo = 9501, teCodigo = "UN2794", teDescricao = "Baterias com ácido" }, out _);
                var lista = string.Join(",", logic.DevolveRegistos(9501, "", "ácido", null, null).Select(c => c.teCodigo));
                var vazia = logic.DevolveRegistos(9501, "UN1202", "", 1, 10).Count;
                var apg = logic.ApagaRegisto(9501, out _);
                logic.ApagaRegisto(9501, out string msg);
                return (ok, lista, vazia, apg, msg);
            });
            Assert.True(criado);
            Assert.Equal("UN2794", filtrados);
            Assert.Equal(0, nenhum);
            Assert.True(apagado);
            Assert.Equal("O artigo 9501 não tem número ONU.", recusado);
        }

        [Fact]
        public void TiposDeEtiquetaEMarcasDePneusFiltradosPaginados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbEtiquetas_Tipo; INSERT INTO tbEtiquetas_Tipo VALUES (1,'Prateleira'),(2,'Artigo'),(3,'Artigo pequeno');" +
                "DELETE FROM tbPneus_Marcas; INSERT INTO tbPneus_Marcas VALUES (1,'Michelin'),(2,'Continental'),(3,'Bridgestone')");
            var (etiquetas, etiquetaPagina2, pneu, pneusPagina3, nenhum) = AspNet.Executa(() =>
            {
                var etiquetasLogic = new tbEtiquetas_Tipo_Logic();
                var pneusLogic = new tbPneus_Marcas_Logic();
                return (string.Join(",", etiquetasLogic.DevolveRegistos(0, "Artigo", null, null).Select(e => e.byCodigo)), etiquetasLogic.DevolveRegistos(0, "", 2, 2).Single().teDescricao,
                    pneusLogic.DevolveRegistos(2, "", null, null).Single().teDescricao, pneusLogic.DevolveRegistos(0, "", 3, 1).Single().teDescricao,
                    etiquetasLogic.DevolveRegistos(0, "Palete", 1, 10).Count + pneusLogic.DevolveRegistos(0, "Pirelli", 1, 10).Count);
            });
            Assert.Equal("2,3", etiquetas);
            Assert.Equal("Artigo pequeno", etiquetaPagina2);
            Assert.Equal("Continental", pneu);
            Assert.Equal("Bridgestone", pneusPagina3);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void TiposDeVidroFiltrados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbVidros_Tipos; INSERT INTO tbVidros_Tipos VALUES ('PB','Para-brisas'),('OT','Óculo traseiro'),('LT','Lateral')");
            var (codigo, descricao, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbVidros_Tipos_Logic();
                return (logic.DevolveRegistos("OT", "").Single().teDescricao, string.Join(",", logic.DevolveRegistos("", "ter").Select(v => v.inCodigo)),
                    logic.DevolveRegistos("XX", "").Count);
            });
            Assert.Equal("Óculo traseiro", codigo);
            Assert.Equal("LT", descricao);
            Assert.Equal(0, nenhum);
        }

        private const string Artigos = "DELETE FROM tbArtigos WHERE inNumero BETWEEN 9511 AND 9519 OR teReferencia LIKE 'Z5-%'; DELETE FROM tbMarcas WHERE inCodigo = 9511;" +
            "INSERT INTO tbMarcas (inCodigo, teDescricao) VALUES (9511, 'Z5A Valeo');" +
            "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, inFamilia, inMarca, moPreco_Venda, nuStock_Real, loInactivo) VALUES " +
            "(9511,'Z5-FO-1','Filtro de óleo',9511,9511,100,3,0),(9512,'Z5-FO-2','Filtro de óleo longo',9511,9511,50,0,0),(9513,'Z5-PA-1','Pastilhas',9512,0,40,1,1)";

        [Fact]
        public void ArtigosComDescontoDoClienteStockPorArmazemEEscritas()
        {
            BaseDados.Executa("gestoc", Artigos + "; DELETE FROM tbDescontos; INSERT INTO tbDescontos (inFamilia, tePreco_Tipo, nuDesconto) VALUES (9511,'1',10);" +
                "DELETE FROM tbClientes WHERE inCodigo = 9551; INSERT INTO tbClientes (inCodigo, teNome, byPreco) VALUES (9551,'Z5 Oficina',1);" +
                "DELETE FROM tbStocks WHERE inArtigo = 9511; INSERT INTO tbStocks (inArtigo, byArmazem, nuStock) VALUES (9511,1,2),(9511,2,1)");
            BaseDados.Executa("gestoc", "DELETE FROM tbArmazens; INSERT INTO tbArmazens (byCodigo, teDescricao) VALUES (1,'Sede'),(2,'Filial')");
            var (pagina, paginas, comStock, nenhum, preco, escritas, recusa) = AspNet.Executa(() =>
            {
                var logic = new tbArtigos_Logic();
                var primeira = logic.DevolveRegistos(0, "Z5-FO", false, null, null, true, true, null, null, null, "", "", "", 9551, null, 1, null, 1, "teReferencia", null, null, null,
                    "", true, null, "", "", "", "", "", "", "", "", null, out int total).Single();
                var lida = primeira.teReferencia + "|" + primeira.teMarca_Descricao + "|" + primeira.nmPreco.ToString("0") + "|" + primeira.nmPrecoDescontado.ToString("0") + "|" +
                    primeira.nmNumeroArmazens + "|" + string.Join(",", primeira.nmListaStocks.Select(s => s.byArmazem + "=" + s.nuStock.ToString("0")));
                var stock = string.Join(",", logic.DevolveRegistos(0, "Z5-", null, null, null, null, null, null, null, null, "", "", "", null, null, null, null, null, "inNumero", null,
                    null, 1, "", true, null, "", "", "", "", "", "", "", "", null, out _).Select(a => a.inNumero));
                var vazia = logic.DevolveRegistos(0, "Z5-XX", null, null, null, null, null, null, null, null, "", "", "", null, null, 1, null, 10, "", null, null, null,
                    "", true, null, "", "", "", "", "", "", "", "", null, out int totalVazio).Count + totalVazio;
                var precoQuantidade = logic.DevolvePrecoArtigoQuantidade(9511, 1, false, 9551).PrecoDescontado;
                int novo = logic.NovoRegisto(new tbArtigos_Model { teReferencia = "Z5-NV-1", teDesignacao = "Novo", inFamilia = 9511, moPreco_Venda = 10 }, out _);
                var artigo = logic.DevolveRegistoInNumero(novo);
                artigo.teDesignacao = "Novo alterado";
                bool alterado = logic.AtualizaRegisto(artigo, out _);
                var lidoAlterado = logic.DevolveRegistoInNumero(novo).teDesignacao;
                bool apagado = logic.ApagaArtigo(novo, out _);
                logic.ApagaArtigo(novo, out string msg);
                return (lida, total, stock, vazia, precoQuantidade, alterado + "|" + lidoAlterado + "|" + apagado, msg.Replace(novo.ToString(), "N"));
            });
            Assert.Equal("Z5-FO-1|Z5A Valeo|100|90|2|1=2,2=1", pagina);
            Assert.Equal(2, paginas);
            Assert.Equal("9511,9513", comStock);
            Assert.Equal(0, nenhum);
            Assert.Equal(90m, preco);
            Assert.Equal("True|Novo alterado|True", escritas);
            Assert.Equal("Artigo inexistente: N", recusa);
        }

        [Fact]
        public void EquivalenciasInternasComDetalhesDoComponente()
        {
            BaseDados.Executa("gestoc", Artigos + "; DELETE FROM tbEquivalencias_Internas WHERE inArtigo BETWEEN 9511 AND 9519;" +
                "INSERT INTO tbEquivalencias_Internas (inArtigo, inComponente) VALUES (9511,9512),(9513,9511)");
            var (detalhe, ambos, semDetalhe, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbEquivalencias_Internas_Logic();
                var equivalente = logic.DevolveRegistos(9511, true).Single();
                return (equivalente.nmReferencia + "|" + equivalente.nmDesignacao + "|" + equivalente.nmMarca + "|" + equivalente.nmPrecoPrimeiro.ToString("0"),
                    string.Join(",", logic.DevolveRegistosV2(9511, false).Select(e => e.inComponente)), logic.DevolveRegistos(9511, false).Single().nmReferencia == null,
                    logic.DevolveRegistos(9512, true).Count);
            });
            Assert.Equal("Z5-FO-2|Filtro de óleo longo|Z5A Valeo|50", detalhe);
            Assert.Equal("9512,9513", ambos);
            Assert.True(semDetalhe);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void RestricoesCriadasLidasEAtualizadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbRestricoes WHERE inEntidade = 9551");
            var (novo, lida, codigos, mensagens, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbRestricoes_Logic();
                int id = logic.NovaRestricao(new tbRestricoes_Model { byTipo = 1, teEntidade_Tipo = "Clientes", inEntidade = 9551, moLimite_Dinheiro = 500 }, out _);
                var restricao = logic.DevolveRegistos(0, 9551, 1, "Clientes").Single();
                restricao.loSuspenso = true;
                var resultado = logic.AtualizaRestricoes(new List<tbRestricoes_Model> { restricao, new tbRestricoes_Model { inCodigo = -1, teEntidade_Tipo = "Clientes" } }, out List<string> msgs);
                return (id, restricao.moLimite_Dinheiro, string.Join(",", resultado.Select(c => c == id ? "id" : c.ToString())), string.Join("|", msgs),
                    logic.DevolveRegistos(0, 9551, 2, "").Count);
            });
            Assert.True(novo > 0);
            Assert.Equal(500m, lida);
            Assert.Equal("id,0", codigos);
            Assert.Equal("|Restrição inexistente: -1", mensagens);
            Assert.Equal(0, nenhuma);
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT loSuspenso FROM tbRestricoes WHERE inEntidade = 9551")));
        }

        [Fact]
        public void ImagensDoArtigoAdicionadasRepetidaRecusadaEApagada()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_ArtigosImagens WHERE inArtigo BETWEEN 96000 AND 96999;" +
                "INSERT INTO tbWebS_ArtigosImagens (inArtigo, inOrdem, teCaminho) VALUES (96001, 2, 'b.jpg'), (96002, 1, 'x.jpg')");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_ArtigosImagens_Logic();
                var novo = logic.AdicionaRegisto(new tbWebS_ArtigosImagens_Model { inArtigo = 96001, inOrdem = 1, teCaminho = "a.jpg", dhData = new DateTime(2026, 5, 1), teUtilizador = "z6" }, out _);
                var repetida = logic.AdicionaRegisto(new tbWebS_ArtigosImagens_Model { inArtigo = 96001, inOrdem = 2, teCaminho = "c.jpg" }, out string mensagemRepetida);
                var caminhos = string.Join(",", logic.DevolveRegistos(96001).Select(i => i.teCaminho));
                var todas = logic.DevolveRegistos().Count(i => i.inArtigo >= 96000 && i.inArtigo <= 96999);
                var apagada = logic.ApagaRegisto(96001, 2, out _);
                var inexistente = logic.ApagaRegisto(96001, 2, out string mensagemInexistente);
                return (novo, repetida, mensagemRepetida, caminhos, todas, apagada, (inexistente, mensagemInexistente, logic.DevolveRegistos(96999).Count));
            });
            Assert.True(r.Item1);
            Assert.False(r.Item2);
            Assert.Contains("Duplicate", r.Item3);
            Assert.Equal("a.jpg,b.jpg", r.Item4);
            Assert.Equal(3, r.Item5);
            Assert.True(r.Item6);
            Assert.False(r.Item7.Item1);
            Assert.Equal("A imagem 2 do artigo 96001 não existe.", r.Item7.Item2);
            Assert.Equal(0, r.Item7.Item3);
            Assert.Equal("z6", BaseDados.Escalar("gestoc", "SELECT teUtilizador FROM tbWebS_ArtigosImagens WHERE inArtigo = 96001 AND inOrdem = 1"));
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWebS_ArtigosImagens WHERE inArtigo = 96001"));
        }

        [Fact]
        public void AplicacoesDoArtigoCriadasAlteradasApagadasECampos()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_CatalogosArtigos WHERE inArtigo BETWEEN 96000 AND 96999");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_CatalogosArtigos_Logic();
                logic.AdicionaRegisto(new tbWebS_CatalogosArtigos_Model { inArtigo = 96011, teCampo1 = "Z6 Renault", teCampo2 = "Clio", teCampo20 = "1.5 dCi", teMatricula = "AA-00-01", nuStock = 2 }, out _);
                logic.AdicionaRegisto(new tbWebS_CatalogosArtigos_Model { inArtigo = 96011, teCampo1 = "Z6 Renault", teCampo2 = "Megane", nuStock = 1 }, out _);
                logic.AdicionaRegisto(new tbWebS_CatalogosArtigos_Model { inArtigo = 96012, teCampo1 = "Z6 Seat", teCampo2 = "Ibiza", nuStock = 1 }, out _);
                var doArtigo = logic.DevolveRegistos(96011);
                var aplicacao = doArtigo.First();
                aplicacao.nuStock = 5;
                var alterada = logic.AtualizaRegisto(aplicacao, out _);
                var apagada = logic.ApagaRegisto(doArtigo.Last().inCodigo, out _);
                var inexistente = logic.ApagaRegisto(doArtigo.Last().inCodigo, out string mensagem);
                var dosDois = string.Join(",", logic.DevolveRegistos(new List<int> { 96011, 96012 }).Select(a => a.teCampo2));
                var campo1 = string.Join(",", logic.DevolveCampo1().Where(c => c.StartsWith("Z6")));
                return (doArtigo.Count, alterada, apagada, (inexistente, mensagem), dosDois, campo1,
                    (string.Join(",", logic.DevolveCampo2("Z6 Renault")), logic.DevolveRegistos().Count(a => a.inArtigo == 96012), logic.DevolveRegistos(new List<int>()).Count));
            });
            Assert.Equal(2, r.Item1);
            Assert.True(r.Item2);
            Assert.True(r.Item3);
            Assert.False(r.Item4.Item1);
            Assert.StartsWith("A aplicação ", r.Item4.Item2);
            Assert.Equal("Clio,Ibiza", r.Item5);
            Assert.Equal("Z6 Renault,Z6 Seat", r.Item6);
            Assert.Equal("Clio", r.Item7.Item1);
            Assert.Equal(1, r.Item7.Item2);
            Assert.Equal(0, r.Item7.Item3);
            Assert.Equal(5m, BaseDados.Escalar("gestoc", "SELECT nuStock FROM tbWebS_CatalogosArtigos WHERE inArtigo = 96011"));
            Assert.Equal("1.5 dCi", BaseDados.Escalar("gestoc", "SELECT teCampo20 FROM tbWebS_CatalogosArtigos WHERE inArtigo = 96011"));
        }

        [Fact]
        public void DefinicoesDoCatalogoEContador()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_CatalogosDefinicoes WHERE inFamilia BETWEEN 960 AND 969 OR (inFamilia = 1 AND inSubFamilia = 117);" +
                "INSERT INTO tbWebS_CatalogosDefinicoes (inFamilia, inSubFamilia, inContador, loEbay) VALUES (960, 2, 0, 1), (961, 1, 0, 0), (1, 117, 10, 0)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_CatalogosDefinicoes_Logic();
                var nova = logic.AdicionaRegisto(new tbWebS_CatalogosDefinicoes_Model { inFamilia = 960, inSubFamilia = 1, inPeso = 3, loStd = true, teDescricaoStd = "Motor" }, out _);
                var repetida = logic.AdicionaRegisto(new tbWebS_CatalogosDefinicoes_Model { inFamilia = 960, inSubFamilia = 1 }, out string mensagemRepetida);
                var definicao = logic.DevolveRegisto(960, 1);
                definicao.loCustoJusto = true;
                var alterada = logic.AtualizaRegisto(definicao, out _);
                var contador = logic.AlteraContador(960, 1, out _);
                var contador117 = logic.AlteraContador(1, 5, out _);
                var semDefinicao = logic.AlteraContador(969, 9, out string mensagemContador);
                var daFamilia = string.Join(",", logic.DevolveRegistos(960, 0).Select(d => d.inSubFamilia));
                var pares = string.Join(",", logic.DevolveRegistos(new List<Tuple<int, int>> { Tuple.Create(960, 2), Tuple.Create(961, 1), Tuple.Create(969, 9) })
                    .Select(d => d.inFamilia + "/" + d.inSubFamilia));
                var apagada = logic.ApagaRegisto(961, 1, out _);
                return (nova, (repetida, mensagemRepetida), alterada, (contador, contador117, semDefinicao, mensagemContador), daFamilia, pares,
                    (apagada, logic.DevolveRegisto(961, 1) == null, logic.DevolveRegistos(969, 0).Count));
            });
            Assert.True(r.Item1);
            Assert.False(r.Item2.Item1);
            Assert.Contains("Duplicate", r.Item2.Item2);
            Assert.True(r.Item3);
            Assert.Equal((true, true, false, "A família 969 / subfamília 9 não tem definição."), r.Item4);
            Assert.Equal("1,2", r.Item5);
            Assert.Equal("960/2,961/1", r.Item6);
            Assert.Equal((true, true, 0), r.Item7);
            Assert.Equal("1|1|Motor|1", Convert.ToString(BaseDados.Escalar("gestoc",
                "SELECT CONCAT(inContador, '|', loCustoJusto, '|', teDescricaoStd, '|', loStd) FROM tbWebS_CatalogosDefinicoes WHERE inFamilia = 960 AND inSubFamilia = 1")));
            Assert.Equal(11, BaseDados.Escalar("gestoc", "SELECT inContador FROM tbWebS_CatalogosDefinicoes WHERE inFamilia = 1 AND inSubFamilia = 117"));
        }

        [Fact]
        public void FamiliasPadraoFiltradasPaginadasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_FamiliasStd WHERE inCodigo BETWEEN 96000 AND 96999;" +
                "INSERT INTO tbWebS_FamiliasStd VALUES (96001,'Z6-MOT','Z6 Motor','ana'),(96002,'Z6-TRA','Z6 Transmissão','rui'),(96003,'Z6-MOT2','Z6 Motor auxiliar','ana')");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_FamiliasStd_Logic();
                var motor = string.Join(",", logic.DevolveRegistos(0, "Z6 Motor", "", "", null, null, out int paginasMotor).Select(f => f.inCodigo));
                var codigo = logic.DevolveRegistos(0, "", "Z6-TRA", "", null, null, out _).Single().teDescricao;
                var pagina2 = string.Join(",", logic.DevolveRegistos(0, "Z6 ", "", "ana", 2, 1, out int paginasAna).Select(f => f.teCodigo));
                var porCodigo = logic.DevolveRegistos(96002, "", "", "", 1, 1, out _).Single().teCodigo;
                return (motor, paginasMotor, codigo, pagina2, paginasAna, porCodigo, logic.DevolveRegistos(0, "Z6 Travões", "", "", 1, 10, out int paginasNenhuma).Count + paginasNenhuma);
            });
            Assert.Equal(("96001,96003", 1, "Z6 Transmissão", "Z6-MOT2", 2, "Z6-TRA", 0), r);
        }

        [Fact]
        public void SubFamiliasPadraoDaFamiliaPaginadasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_SubFamiliasStd WHERE inCodigo BETWEEN 96000 AND 96999;" +
                "INSERT INTO tbWebS_SubFamiliasStd VALUES (96101,96001,'Z6-BLO','Z6 Bloco','ana'),(96102,96001,'Z6-CAB','Z6 Cabeça','ana'),(96103,96002,'Z6-CAI','Z6 Caixa','rui')");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_SubFamiliasStd_Logic();
                var daFamilia = string.Join(",", logic.DevolveRegistos(0, 96001, "", "", "", 1, 1, out int paginas).Select(s => s.teCodigo));
                var porCodigo = logic.DevolveRegistos(96103, 0, "", "", "", 1, 1, out _).Single().inFamiliaStd;
                var porDescricao = string.Join(",", logic.DevolveRegistos(0, 0, "Z6 Ca", "", "rui", null, null, out _).Select(s => s.inCodigo));
                return (daFamilia, paginas, porCodigo, porDescricao, logic.DevolveRegistos(0, 96009, "", "", "", null, null, out int nenhuma).Count + nenhuma);
            });
            Assert.Equal(("Z6-BLO", 2, 96002, "96103", 0), r);
        }

        [Fact]
        public void AssociacoesASubFamiliasPadrao()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_StdAssociacaoSubFamilias WHERE inFamilia BETWEEN 960 AND 969;" +
                "INSERT INTO tbWebS_StdAssociacaoSubFamilias VALUES (960, 1, 96101), (960, 2, 96101)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_StdAssociacaoSubFamilias_Logic();
                var nova = logic.AdicionaRegisto(new tbWebS_StdAssociacaoSubFamilias_Model { inFamilia = 961, inSubFamilia = 1, inSubFamiliaStd = 96102 }, out _);
                var repetida = logic.AdicionaRegisto(new tbWebS_StdAssociacaoSubFamilias_Model { inFamilia = 961, inSubFamilia = 1, inSubFamiliaStd = 96101 }, out string mensagem);
                var associada = logic.DevolveRegisto(961, 1).inSubFamiliaStd;
                var daPadrao = string.Join(",", logic.DevolveRegistos(96101, 0, 0).Select(a => a.inFamilia + "/" + a.inSubFamilia));
                var apagadas = logic.ApagaRegisto(96101, 960, 0, out _);
                var nenhuma = logic.ApagaRegisto(96101, 960, 0, out string mensagemNenhuma);
                return (nova, repetida, mensagem.Contains("Duplicate"), associada, daPadrao, apagadas, (nenhuma, mensagemNenhuma, logic.DevolveRegisto(960, 1) == null));
            });
            Assert.Equal((true, false, true, 96102, "960/1,960/2", true), (r.Item1, r.Item2, r.Item3, r.Item4, r.Item5, r.Item6));
            Assert.Equal((false, "A subfamília padrão 96101 não tem essa associação.", true), r.Item7);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWebS_StdAssociacaoSubFamilias WHERE inFamilia BETWEEN 960 AND 969"));
        }

        [Fact]
        public void PublicacoesLidasEAlteradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_Publicacoes WHERE inCodigo BETWEEN 96000 AND 96999;" +
                "INSERT INTO tbWebS_Publicacoes VALUES (96001, 'Z6 StandVirtual', 1, 0), (96002, 'Z6 eBay', 3, 10)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_Publicacoes_Logic();
                var publicacao = logic.DevolveRegisto(96002);
                publicacao.moPercentagem = 12.5m;
                var alterada = logic.AtualizaRegisto(publicacao, out _);
                var inexistente = logic.AtualizaRegisto(new tbWebS_Publicacoes_Model { inCodigo = 96999, teDescricao = "x", inProtocolo = 1 }, out string mensagem);
                return (publicacao.teDescricao + "/" + publicacao.inProtocolo, alterada, inexistente, mensagem, logic.DevolveRegistos(0).Count(p => p.inCodigo >= 96000 && p.inCodigo <= 96999),
                    logic.DevolveRegistos(96001).Single().teDescricao, logic.DevolveRegisto(96999) == null);
            });
            Assert.Equal(("Z6 eBay/3", true, false, "A publicação 96999 não existe.", 2, "Z6 StandVirtual", true), r);
            Assert.Equal(12.5m, BaseDados.Escalar("gestoc", "SELECT moPercentagem FROM tbWebS_Publicacoes WHERE inCodigo = 96002"));
        }

        [Fact]
        public void ChavesDaPublicacaoLidasEAlteradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_PublicacoesChaves WHERE inPublicacao BETWEEN 96000 AND 96999;" +
                "INSERT INTO tbWebS_PublicacoesChaves VALUES (96001, 'link', 'http://a'), (96001, 'token', 't1'), (96002, 'link', 'http://b')");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_PublicacoesChaves_Logic();
                var chaves = string.Join(",", logic.DevolveRegistos(96001, "").Select(c => c.teChave + "=" + c.teValor));
                var alterada = logic.AtualizaRegisto(new tbWebS_PublicacoesChaves_Model { inPublicacao = 96001, teChave = "token", teValor = "t2" }, out _);
                var inexistente = logic.AtualizaRegisto(new tbWebS_PublicacoesChaves_Model { inPublicacao = 96002, teChave = "token", teValor = "x" }, out string mensagem);
                return (chaves, logic.DevolveRegistos(96001, "token").Single().teValor, alterada, inexistente, mensagem, logic.DevolveRegistos(96009, "").Count);
            });
            Assert.Equal(("link=http://a,token=t1", "t2", true, false, "A publicação 96002 não tem a chave token.", 0), r);
        }

        [Fact]
        public void ArtigosAPublicarEARemoverPorCanal()
        {
            BaseDados.Executa("gestoc",
                "DELETE FROM tbArtigos WHERE inNumero BETWEEN 96000 AND 96999;" +
                "DELETE FROM tbWebS_CatalogosDefinicoes WHERE inFamilia BETWEEN 960 AND 969;" +
                "DELETE FROM tbWebS_ArtigosImagens WHERE inArtigo BETWEEN 96000 AND 96999;" +
                "DELETE FROM tbWebS_CatalogosArtigos WHERE inArtigo BETWEEN 96000 AND 96999;" +
                "DELETE FROM tbWebS_Publicacoes WHERE inCodigo BETWEEN 96000 AND 96999;" +
                "DELETE FROM tbWebS_PublicacoesArtigos WHERE inArtigo BETWEEN 96000 AND 96999;" +
                // 96201 engine (Std and eBay), 96202 gearbox (CustoJusto only), 96203 no images, 96204 no stock
                "INSERT INTO tbArtigos (inNumero, teReferencia, inFamilia, inSubFamilia) VALUES (96201,'Z6A',960,1),(96202,'Z6B',960,2),(96203,'Z6C',960,1),(96204,'Z6D',960,1);" +
                "INSERT INTO tbWebS_CatalogosDefinicoes (inFamilia, inSubFamilia, loStd, loCustoJusto, loEbay) VALUES (960,1,1,0,1),(960,2,0,1,0);" +
                "INSERT INTO tbWebS_ArtigosImagens (inArtigo, inOrdem, teCaminho) VALUES (96201,1,'a'),(96202,1,'b'),(96204,1,'d');" +
                "INSERT INTO tbWebS_CatalogosArtigos (inArtigo, nuStock) VALUES (96201,1),(96202,2),(96203,1),(96204,0);" +
                "INSERT INTO tbWebS_Publicacoes VALUES (96001,'Z6 Std',1,0),(96002,'Z6 CJ',2,0),(96003,'Z6 eBay',3,0);" +
                // 96201 already on eBay; 96202 on eBay, which its subfamily does not allow; 96204 on Std with no stock
                "INSERT INTO tbWebS_PublicacoesArtigos (inArtigo, inPublicacao, teCodigo) VALUES (96201,96003,'E1'),(96202,96003,'E2'),(96204,96001,'S4')");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_PublicacoesArtigos_Logic();
                Func<List<int>, string> meus = l => string.Join(",", l.Where(a => a >= 96000 && a <= 96999));
                return (meus(logic.DevolveArtigoPublicarStd()) + "|" + meus(logic.DevolveArtigoPublicarCustoJusto()) + "|" + meus(logic.DevolveArtigoPublicarEbay()),
                    meus(logic.DevolveArtigosRemoverStd()) + "|" + meus(logic.DevolveArtigosRemoverCustoJusto()) + "|" + meus(logic.DevolveArtigosRemoverEbay()),
                    string.Join(",", logic.DevolveArtigoRemoverStock().Where(p => p.Item1 >= 96000 && p.Item1 <= 96999).Select(p => p.Item1 + "/" + p.Item2)),
                    string.Join(",", logic.DevolveRestigos(new List<int> { 96201, 96202, 96203 }).Select(p => p.teCodigo)),
                    logic.DevolveRestigos(96201).Single().inPublicacao, logic.DevolveRestigos(96203).Count);
            });
            Assert.Equal("96201|96202|", r.Item1);
            Assert.Equal("||96202", r.Item2);
            Assert.Equal("96204/96001", r.Item3);
            Assert.Equal("E1,E2", r.Item4);
            Assert.Equal(96003, r.Item5);
            Assert.Equal(0, r.Item6);
        }

        [Fact]
        public void CatalogosPorReferencias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCatalogos WHERE inCodigo BETWEEN 96000 AND 96999;" +
                "INSERT INTO tbCatalogos VALUES (96001,'Z6 Renault','Clio','1.5','','', 'Clio 1.5'),(96002,'Z6 Renault','Clio','1.2','','','Clio 1.2'),(96003,'Z6 Renault','Megane','1.5','','','Megane')");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCatalogos_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Z6 Renault", "Clio", "", "", "").Select(c => c.inCodigo)),
                    string.Join(",", logic.DevolveRegistos(0, "Z6 Renault", "", "1.5", "", "").Select(c => c.teDescricao)),
                    logic.DevolveRegistos(96002, "", "", "", "", "").Single().teReferencia3,
                    logic.DevolveRegistos(0, "Z6 Renault", "Twingo", "", "", "").Count);
            });
            Assert.Equal(("96002,96001", "Clio 1.5,Megane", "1.2", 0), r);
        }

        [Fact]
        public void CatalogacaoPorCatalogoEArtigo()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCatalogacao WHERE inCatalogo BETWEEN 96000 AND 96999;" +
                "INSERT INTO tbCatalogacao VALUES (96001, 96201), (96001, 96202), (96002, 96201)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCatalogacao_Logic();
                return (string.Join(",", logic.DevolveRegistos(96001, 0).Select(c => c.inArtigo)),
                    string.Join(",", logic.DevolveRegistos(0, 96201).Where(c => c.inCatalogo >= 96000).Select(c => c.inCatalogo)),
                    logic.DevolveRegistos(96002, 96201).Count, logic.DevolveRegistos(96002, 96202).Count);
            });
            Assert.Equal(("96201,96202", "96001,96002", 1, 0), r);
        }

        [Fact]
        public void CategoriasFiltradasPaginadasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCategorias WHERE teCodigo LIKE 'Z6%';" +
                "INSERT INTO tbCategorias VALUES ('Z6A','Z6 Oficinas'),('Z6B','Z6 Revenda'),('Z6C','Z6 Oficinas Norte')");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCategorias_Logic();
                return (string.Join(",", logic.DevolveRegistos("", "Z6 Oficinas", null, null).Select(c => c.teCodigo)),
                    logic.DevolveRegistos("Z6B", "", null, null).Single().teDescricao,
                    string.Join(",", logic.DevolveRegistos("", "Z6 ", 2, 2).Select(c => c.teCodigo)),
                    logic.DevolveRegistos("", "Z6 Particulares", 1, 10).Count);
            });
            Assert.Equal(("Z6A,Z6C", "Z6 Revenda", "Z6B", 0), r);
        }

        [Fact]
        public void ObjetivosDaFilialCriadosRecusadosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFiliais_Objetivos WHERE inAno = 2096");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbFiliais_Objetivos_Logic();
                var geral = logic.AdicionaRegisto(new tbFiliais_Objetivos_Model { byFilial = 1, inAno = 2096, inMes = 1, moValor = 10000 }, out _);
                var daFamilia = logic.AdicionaRegisto(new tbFiliais_Objetivos_Model { byFilial = 1, inAno = 2096, inMes = 1, inFamilia = 960, nuQuantidade = 50 }, out _);
                var semDados = logic.AdicionaRegisto(new tbFiliais_Objetivos_Model { inMes = 2 }, out string mensagem);
                var semValor = logic.AdicionaRegisto(new tbFiliais_Objetivos_Model { byFilial = 1, inAno = 2096, inMes = 2, inMarca = 3 }, out string mensagemValor);
                var objetivo = logic.DevolveTodos(0).Single(o => o.inAno == 2096 && o.inFamilia == 960);
                objetivo.nuQuantidade = 60;
                var alterado = logic.AlteraRegisto(objetivo, out _);
                var lido = logic.DevolveTodos(objetivo.inCodigo).Single().nuQuantidade;
                var apagado = logic.ApagaRegisto(objetivo, out _);
                var inexistente = logic.ApagaRegisto(objetivo, out string mensagemApaga);
                return (geral && daFamilia, (semDados, mensagem), (semValor, mensagemValor), alterado, lido, apagado, (inexistente, mensagemApaga.StartsWith("O objetivo ")));
            });
            Assert.True(r.Item1);
            Assert.Equal((false, "Preencha Filial.Preencha Ano.Preencha Valor."), r.Item2);
            Assert.Equal((false, "Preencha Valor ou Quantidade"), r.Item3);
            Assert.True(r.Item4);
            Assert.Equal(60m, r.Item5);
            Assert.True(r.Item6);
            Assert.Equal((false, true), r.Item7);
            Assert.Equal("1|1|10000.00", Convert.ToString(BaseDados.Escalar("gestoc",
                "SELECT CONCAT(COUNT(*), '|', MIN(byFilial), '|', MIN(moValor)) FROM tbFiliais_Objetivos WHERE inAno = 2096")));
        }

        [Fact]
        public void ViaturasCriadasProcuradasAlteradasInativadasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas WHERE teMatricula LIKE 'Z7-%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Logic();
                logic.NovaViatura(new tbViaturas_Model { teMatricula = "Z7-00-01", teMarca = "Renault", teModelo = "Clio", inProprietario = 9701, teNome = "Rui",
                    teContacto = "910000001", dhData_Livrete = new DateTime(2020, 5, 4) }, out _);
                logic.NovaViatura(new tbViaturas_Model { teMatricula = "Z7-00-02", teMarca = "Renault", teModelo = "Megane", inProprietario = 9701, teNome = "Rui" }, out _);
                logic.NovaViatura(new tbViaturas_Model { teMatricula = "Z7-00-03", teMarca = "Opel", teModelo = "Corsa", teNome = "Ana" }, out _);
                var repetida = logic.NovaViatura(new tbViaturas_Model { teMatricula = "Z7-00-03" }, out string mensagemRepetida);
                var renault = logic.DevolveRegistos("", "Renault", "", "Z7-", 2, 1, null, out int totalRenault).Single();
                var doDono = logic.DevolveRegistosByProprietario(9701).Count;
                var viatura = logic.DevolveRegistos("Z7-00-01", 1, 10, out _).Single();
                viatura.teCor = "Azul";
                viatura.teNome = "Rui Silva";
                logic.UpdateViatura(viatura, out _);
                viatura.teCor = "Verde";
                viatura.teNome = "Outro";
                logic.UpdateViatura_Zensazo(viatura, out _);
                var inativa = logic.Inativa_Viatura("Z7-00-02", out _);
                var ativas = string.Join(",", logic.DevolveRegistos("", "", "", "Z7-", null, null, false, out _).Select(v => v.teMatricula));
                var listas = string.Join("|", logic.DevolveViaturasAutocomplete("Z7-00")) + ";" + string.Join("|", logic.Viaturas_AutoCompleteMatricula("7-00-03"))
                    + ";" + logic.DevolveViaturaMatricula("Z7-00-03").teModelo + ";" + logic.DevolveDadosProprietarioByMatricula("Z7-00-01").teContacto
                    + ";" + string.Join("|", logic.DevolveViaturasSimplificado("Z7-", 1, 2, out int totalSimplificado).Select(v => v.teMatricula)) + ";" + totalSimplificado;
                var existe = logic.ExisteViatura("Z7-00-03", out string mensagemExiste) && logic.VerificaExisteRegisto("Z7-00-03") && !logic.VerificaExisteRegisto("Z7-99-99");
                var apagada = logic.ApagaViatura("Z7-00-03", out _) && !logic.ApagaViatura("Z7-00-03", out string mensagemApaga) && mensagemApaga.Contains("inexistente");
                return (repetida + ";" + (mensagemRepetida != ""), renault.teMatricula + ";" + totalRenault + ";" + doDono, inativa + ";" + ativas, listas,
                    existe + ";" + mensagemExiste, apagada, logic.DevolveRegistos("Z7-00-99", null, null, out _).Count);
            });
            Assert.Equal("False;True", r.Item1);
            Assert.Equal("Z7-00-02;2;2", r.Item2);
            Assert.Equal("True;Z7-00-01,Z7-00-03", r.Item3);
            Assert.Equal("Z7-00-01|Z7-00-03;Z7-00-03 - Opel Corsa;Corsa;910000001;Z7-00-01|Z7-00-02;3", r.Item4);
            Assert.Equal("True;A viatura Z7-00-03 já existe.", r.Item5);
            Assert.True(r.Item6);
            Assert.Equal(0, r.Item7);
            Assert.Equal("Verde|Rui Silva|2020-05-04", BaseDados.Escalar("gestoc", "SELECT CONCAT_WS('|', teCor, teNome, DATE(dhData_Livrete)) FROM tbViaturas WHERE teMatricula = 'Z7-00-01'"));
        }

        [Fact]
        public void AlertasAdicionadosProcuradosETratados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Alertas WHERE teMatricula LIKE 'Z7-%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Alertas_Logic();
                var primeiro = logic.AdicionaLinha(new tbViaturas_Alertas_Model { teMatricula = "Z7-00-01", teNatureza = "C", inCliente = 9701, loActivo = true, dhData = new DateTime(2026, 1, 1),
                    teResumo = "Travões" }, out _);
                logic.AdicionaLinhaV2(new tbViaturas_Alertas_Model { teMatricula = "Z7-00-01", teNatureza = "O", loActivo = true, dhData = new DateTime(2026, 1, 2), teResumo = "Encomenda",
                    teDocTipo = "OR", inDocNumero = 9702 }, out int idEncomenda, out _);
                logic.AdicionaLinhaV2(new tbViaturas_Alertas_Model { teMatricula = "Z7-00-02", teNatureza = "C", loActivo = true, dhData = new DateTime(2026, 1, 3), teResumo = "Pneus" },
                    out int idPneus, out _);
                var daViatura = string.Join(",", logic.DevolveRegistos("Z7-00-01", "", null, null).Select(a => a.teResumo));
                var doCliente = logic.DevolveRegistos("Z7-00-01", "C", 9701, true).Single().teResumo;
                var doDocumento = logic.DevolveRegistosTipoNrDoc("OR", 9702, true).Single().inCodigo == idEncomenda;
                var porIds = string.Join(",", logic.DevolveRegistosListaIds(new List<int> { idEncomenda, idPneus }).Select(a => a.teResumo));
                var tratado = logic.ColocaComoTratado(idPneus, out _);
                var inexistente = logic.ColocaComoTratado(-1, out string mensagem);
                return (primeiro, daViatura, doCliente, doDocumento, porIds, tratado + ";" + inexistente + ";" + mensagem,
                    logic.DevolveRegistos("Z7-00-02", "", null, true).Count + logic.DevolveRegistosListaIds(new List<int>()).Count);
            });
            Assert.True(r.Item1);
            Assert.Equal("Encomenda,Travões", r.Item2);
            Assert.Equal("Travões", r.Item3);
            Assert.True(r.Item4);
            Assert.Equal("Pneus,Encomenda", r.Item5);
            Assert.Equal("True;False;Alerta inexistente: -1", r.Item6);
            Assert.Equal(0, r.Item7);
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbViaturas_Alertas WHERE teMatricula = 'Z7-00-02' AND loTratado = 1 AND loActivo = 0")));
        }

        [Fact]
        public void CilindradasCriadasFiltradasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Cilindradas WHERE teDescricao LIKE 'Z7%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Cilindradas_Logic();
                int id = logic.AdicionaRegisto(new tbViaturas_Cilindradas_Model { teDescricao = "Z7 1200", inArtigo = 9701 }, out _);
                logic.AdicionaRegisto(new tbViaturas_Cilindradas_Model { teDescricao = "Z7 1600", inArtigo = 9702 }, out _);
                var doArtigo = logic.DevolveRegistos(0, "Z7", 9702).Single().teDescricao;
                var cilindrada = logic.DevolveRegistos(id, "", 0).Single();
                cilindrada.teDescricao = "Z7 1250";
                var alterada = logic.AlteraRegisto(cilindrada, out _);
                var apagada = logic.ApagaRegisto(id, out _);
                var inexistente = logic.ApagaRegisto(id, out string mensagem);
                return (id > 0, doArtigo, alterada && apagada, inexistente + ";" + mensagem.StartsWith("Cilindrada inexistente"), logic.DevolveRegistos(0, "Z7 9", 0).Count);
            });
            Assert.True(r.Item1);
            Assert.Equal("Z7 1600", r.Item2);
            Assert.True(r.Item3);
            Assert.Equal("False;True", r.Item4);
            Assert.Equal(0, r.Item5);
            Assert.Equal("Z7 1600", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teDescricao) FROM tbViaturas_Cilindradas WHERE teDescricao LIKE 'Z7%'"));
        }

        [Fact]
        public void EstadosESituacoesFiltradosPaginadosEVazios()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Estados WHERE inCodigo BETWEEN 9701 AND 9709; DELETE FROM tbViaturas_Situacao WHERE inCodigo BETWEEN 9701 AND 9709;" +
                "INSERT INTO tbViaturas_Estados VALUES (9701,'Z7 Em reparação'),(9702,'Z7 Pronta'),(9703,'Z7 Em espera de peças');" +
                "INSERT INTO tbViaturas_Situacao VALUES (9701,'Z7 Nova'),(9702,'Z7 Usada'),(9703,'Z7 Abatida')");
            var r = AspNet.Executa(() =>
            {
                var estados = new tbViaturas_Estados_Logic();
                var situacoes = new tbViaturas_Situacao_Logic();
                return (string.Join(",", estados.DevolveRegistos(0, "Z7 Em").Select(e => e.inCodigo)), estados.DevolveRegistos(9702, "").Single().teDescricao,
                    estados.DevolveRegistos(0, "Z7 Vendida").Count, string.Join(",", situacoes.DevolveRegistos(0, "Z7", 2, 2).Select(s => s.teDescricao)),
                    situacoes.DevolveRegistos(9701, "", null, null).Single().teDescricao, situacoes.DevolveRegistos(0, "Z7 Roubada", 1, 10).Count);
            });
            Assert.Equal("9701,9703", r.Item1);
            Assert.Equal("Z7 Pronta", r.Item2);
            Assert.Equal(0, r.Item3);
            Assert.Equal("Z7 Abatida", r.Item4);
            Assert.Equal("Z7 Nova", r.Item5);
            Assert.Equal(0, r.Item6);
        }

        [Fact]
        public void GarantiasInseridasFiltradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Garantias WHERE teMatricula LIKE 'Z7-%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Garantias_Logic();
                var inserida = logic.InsereRegisto(new tbViaturas_Garantias_Model { teMatricula = "Z7-00-01", teEntidadeGarantiaDesignacao = "Z7 Seguradora Norte", teApolice = "A1",
                    dhData_Inicio = new DateTime(2026, 1, 1), dhData_Fim = new DateTime(2027, 1, 1) }, out _);
                logic.InsereRegisto(new tbViaturas_Garantias_Model { teMatricula = "Z7-00-02", teEntidadeGarantiaDesignacao = "Z7 Garantia Marca" }, out _);
                var recusada = logic.InsereRegisto(new tbViaturas_Garantias_Model { teMatricula = "Z7-00-03" }, out string mensagemRecusada);
                var norte = logic.DevolveRegistos("Seguradora Norte").Single(g => g.teMatricula.StartsWith("Z7-"));
                var apagada = logic.ApagaRegisto(norte, out _);
                var inexistente = logic.ApagaRegisto(norte, out string mensagem);
                return (inserida, norte.teApolice + ";" + norte.dhData_Fim.Year, recusada + ";" + (mensagemRecusada != ""), apagada + ";" + inexistente + ";" + mensagem.StartsWith("Garantia inexistente"),
                    logic.DevolveRegistos("Z7 Nenhuma").Count);
            });
            Assert.True(r.Item1);
            Assert.Equal("A1;2027", r.Item2);
            Assert.Equal("False;True", r.Item3);
            Assert.Equal("True;False;True", r.Item4);
            Assert.Equal(0, r.Item5);
            Assert.Equal("Z7-00-02", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teMatricula) FROM tbViaturas_Garantias WHERE teMatricula LIKE 'Z7-%'"));
        }

        [Fact]
        public void ImagensInseridasPorMarcaModeloSerieEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Imagens WHERE inMarca = 9701");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Imagens_Logic();
                int id = logic.InsereRegisto(new tbViaturas_Imagens_Model { inMarca = 9701, inModelo = 1, inSerie = 1, teDescricao = "Frente", teCaminho = "/img/z7a.jpg" }, out _);
                logic.InsereRegisto(new tbViaturas_Imagens_Model { inMarca = 9701, inModelo = 2, inSerie = 0, teDescricao = "Lado", teCaminho = "/img/z7b.jpg" }, out _);
                var recusada = logic.InsereRegisto(new tbViaturas_Imagens_Model { inMarca = 9701 }, out string mensagemRecusada);
                var daMarca = logic.DevolveRegistos(9701, 0, 0).Count;
                var daSerie = logic.DevolveRegistos(9701, 1, 1).Single().teCaminho;
                var apagada = logic.ApagaRegisto(new tbViaturas_Imagens_Model { inCodigo = id }, out _);
                return (id > 0, recusada + ";" + (mensagemRecusada != ""), daMarca, daSerie, apagada, logic.DevolveRegistos(9701, 3, 0).Count);
            });
            Assert.True(r.Item1);
            Assert.Equal("0;True", r.Item2);
            Assert.Equal(2, r.Item3);
            Assert.Equal("/img/z7a.jpg", r.Item4);
            Assert.True(r.Item5);
            Assert.Equal(0, r.Item6);
            Assert.Equal("Lado", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teDescricao) FROM tbViaturas_Imagens WHERE inMarca = 9701"));
        }

        [Fact]
        public void MarcasCriadasPaginadasEAlteradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Marcas WHERE teDescricao LIKE 'Z7%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Marcas_Logic();
                int id = logic.NovaViatura_Marca(new tbViaturas_Marcas_Model { teDescricao = "Z7 Alfa" }, out _);
                logic.NovaViatura_Marca(new tbViaturas_Marcas_Model { teDescricao = "Z7 Beta" }, out _);
                logic.NovaViatura_Marca(new tbViaturas_Marcas_Model { teDescricao = "Z7 Gama" }, out _);
                int repetida = logic.NovaViatura_Marca(new tbViaturas_Marcas_Model { teDescricao = "Z7 Beta" }, out string mensagemRepetida);
                var pagina2 = string.Join(",", logic.DevolveRegistos(0, "Z7", 2, 2).Select(m => m.teDescricao));
                var alterada = logic.AtualizaViatura_Marca(new tbViaturas_Marcas_Model { inCodigo = id, teDescricao = "Z7 Alfa Romeo" }, out _);
                var inexistente = logic.AtualizaViatura_Marca(new tbViaturas_Marcas_Model { inCodigo = -1, teDescricao = "Z7 X" }, out string mensagem);
                return (id > 0, repetida + ";" + (mensagemRepetida != ""), pagina2, alterada + ";" + inexistente + ";" + mensagem, logic.DevolveRegistos(id, "", 0, 0).Single().teDescricao,
                    logic.DevolveRegistos(0, "Z7 Delta", 1, 10).Count);
            });
            Assert.True(r.Item1);
            Assert.Equal("0;True", r.Item2);
            Assert.Equal("Z7 Gama", r.Item3);
            Assert.Equal("True;False;Marca inexistente: -1", r.Item4);
            Assert.Equal("Z7 Alfa Romeo", r.Item5);
            Assert.Equal(0, r.Item6);
        }

        [Fact]
        public void ModelosDaMarcaCriadosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Modelos WHERE inMarca IN (9701, 9702)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Modelos_Logic();
                int id = logic.NovoViatura_Modelo(new tbViaturas_Modelos_Model { inMarca = 9701, teDescricao = "Z7 Clio" }, out _);
                logic.NovoViatura_Modelo(new tbViaturas_Modelos_Model { inMarca = 9701, teDescricao = "Z7 Megane" }, out _);
                logic.NovoViatura_Modelo(new tbViaturas_Modelos_Model { inMarca = 9702, teDescricao = "Z7 Corsa" }, out _);
                var daMarca = string.Join(",", logic.DevolveRegistos(0, "Z7", 9701, 0, 0).Select(m => m.teDescricao));
                var pagina = string.Join(",", logic.DevolveRegistos(0, "Z7", 0, 1, 2).Select(m => m.teDescricao));
                var alterado = logic.AtualizaViatura_Modelo(new tbViaturas_Modelos_Model { inCodigo = id, inMarca = 9701, teDescricao = "Z7 Clio IV" }, out _);
                var apagado = logic.ApagaViatura_Modelo(id, out _);
                var inexistente = logic.ApagaViatura_Modelo(id, out string mensagem);
                return (daMarca, pagina, alterado && apagado, inexistente + ";" + mensagem.StartsWith("Modelo inexistente"), logic.DevolveRegistos(id, "", 0, 0, 0).Count);
            });
            Assert.Equal("Z7 Clio,Z7 Megane", r.Item1);
            Assert.Equal("Z7 Clio,Z7 Corsa", r.Item2);
            Assert.True(r.Item3);
            Assert.Equal("False;True", r.Item4);
            Assert.Equal(0, r.Item5);
            Assert.Equal("Z7 Corsa,Z7 Megane", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teDescricao ORDER BY teDescricao) FROM tbViaturas_Modelos WHERE inMarca IN (9701, 9702)"));
        }

        [Fact]
        public void SeriesDoModeloCriadasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Modelos_Series WHERE inMarca = 9701");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Modelos_Series_Logic();
                int id = logic.NovoViatura_Modelo_Serie(new tbViaturas_Modelos_Series_Model { inMarca = 9701, inModelo = 1, teDescricao = "Z7 Fase 1" }, out _);
                logic.NovoViatura_Modelo_Serie(new tbViaturas_Modelos_Series_Model { inMarca = 9701, inModelo = 1, teDescricao = "Z7 Fase 2" }, out _);
                logic.NovoViatura_Modelo_Serie(new tbViaturas_Modelos_Series_Model { inMarca = 9701, inModelo = 2, teDescricao = "Z7 Fase 1" }, out _);
                var doModelo = string.Join(",", logic.DevolveRegistos(0, 9701, 1, "", 0, 0).Select(s => s.teDescricao));
                var fase1 = logic.DevolveRegistos(0, 9701, 0, "Fase 1", 1, 10).Count;
                var alterada = logic.AtualizaViatura_Modelo_Serie(new tbViaturas_Modelos_Series_Model { inCodigo = id, inMarca = 9701, inModelo = 1, teDescricao = "Z7 Fase 1b" }, out _);
                var apagada = logic.ApagaViatura_Modelo_Serie(id, out _);
                var inexistente = logic.ApagaViatura_Modelo_Serie(id, out string mensagem);
                return (doModelo, fase1, alterada && apagada, inexistente + ";" + mensagem.StartsWith("Série inexistente"), logic.DevolveRegistos(0, 9701, 3, "", 0, 0).Count);
            });
            Assert.Equal("Z7 Fase 1,Z7 Fase 2", r.Item1);
            Assert.Equal(2, r.Item2);
            Assert.True(r.Item3);
            Assert.Equal("False;True", r.Item4);
            Assert.Equal(0, r.Item5);
            Assert.Equal(2L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbViaturas_Modelos_Series WHERE inMarca = 9701")));
        }

        [Fact]
        public void PecasDaViaturaAdicionadasEncontradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Pecas WHERE teMatricula LIKE 'Z7-%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Pecas_Logic();
                logic.AdicionaRegisto(new tbViaturas_Pecas_Model { teMatricula = "Z7-00-01", inArtigo = 9701, teDescricao = "Farol", teReferencia = "F1" }, out _, out int id);
                logic.AdicionaRegisto(new tbViaturas_Pecas_Model { teMatricula = "Z7-00-01", inArtigo = 9702, teDescricao = "Porta", teReferencia = "P1" }, out _, out _);
                var recusada = logic.AdicionaRegisto(new tbViaturas_Pecas_Model { inArtigo = 9703 }, out string mensagemRecusada, out int idRecusada);
                var daViatura = string.Join(",", logic.DevolveRegistos("Z7-00-01", 0).Select(p => p.teReferencia));
                var farol = logic.DevolveRegisto("Z7-00-01", 9701).inCodigo == id;
                var nenhuma = logic.DevolveRegisto("Z7-00-02", 9701) == null;
                var apagada = logic.ApagaRegisto(id, out _);
                var inexistente = logic.ApagaRegisto(id, out string mensagem);
                return (recusada + ";" + idRecusada + ";" + (mensagemRecusada != ""), daViatura, farol && nenhuma, apagada + ";" + inexistente + ";" + mensagem.StartsWith("Peça inexistente"));
            });
            Assert.Equal("False;0;True", r.Item1);
            Assert.Equal("F1,P1", r.Item2);
            Assert.True(r.Item3);
            Assert.Equal("True;False;True", r.Item4);
            Assert.Equal("P1", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teReferencia) FROM tbViaturas_Pecas WHERE teMatricula LIKE 'Z7-%'"));
        }

        [Fact]
        public void MarcasModelosESeriesDaFrotaWeb()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebViaturas_Marcas WHERE teDescricao LIKE 'Z7%'; DELETE FROM tbWebViaturas_Modelos WHERE teDescricao LIKE 'Z7%';" +
                "DELETE FROM tbWebViaturas_Modelos_Series WHERE teDescricao LIKE 'Z7%'");
            var r = AspNet.Executa(() =>
            {
                var marcas = new tbWebViaturas_Marcas_Logic();
                int marca = marcas.NovaViatura_Marca(new tbWebViaturas_Marcas_Model { teDescricao = "Z7 Iveco" }, out _);
                marcas.NovaViatura_Marca(new tbWebViaturas_Marcas_Model { teDescricao = "Z7 Man" }, out _);
                int repetida = marcas.NovaViatura_Marca(new tbWebViaturas_Marcas_Model { teDescricao = "Z7 Man" }, out _);
                var marcaAlterada = marcas.AtualizaViatura_Marca(new tbWebViaturas_Marcas_Model { inCodigo = marca, teDescricao = "Z7 Iveco Daily" }, out _);
                var listaMarcas = string.Join(",", marcas.DevolveRegistos(0, "Z7", 1, 10).Select(m => m.teDescricao));

                var modelos = new tbWebViaturas_Modelos_Logic();
                int modelo = modelos.NovoViatura_Modelo(new tbWebViaturas_Modelos_Model { inMarca = marca, teDescricao = "Z7 35S" }, out _);
                int outroModelo = modelos.NovoViatura_Modelo(new tbWebViaturas_Modelos_Model { inMarca = marca, teDescricao = "Z7 50C" }, out _);
                modelos.AtualizaViatura_Modelo(new tbWebViaturas_Modelos_Model { inCodigo = modelo, inMarca = marca, teDescricao = "Z7 35S14" }, out _);
                var modeloApagado = modelos.ApagaViatura_Modelo(outroModelo, out _) && !modelos.ApagaViatura_Modelo(outroModelo, out _);
                var listaModelos = string.Join(",", modelos.DevolveRegistos(0, "", marca, 0, 0).Select(m => m.teDescricao));

                var series = new tbWebViaturas_Modelos_Series_Logic();
                int serie = series.NovoViatura_Modelo_Serie(new tbWebViaturas_Modelos_Series_Model { inMarca = marca, inModelo = modelo, teDescricao = "Z7 2014" }, out _);
                int outraSerie = series.NovoViatura_Modelo_Serie(new tbWebViaturas_Modelos_Series_Model { inMarca = marca, inModelo = modelo, teDescricao = "Z7 2019" }, out _);
                series.AtualizaViatura_Modelo_Serie(new tbWebViaturas_Modelos_Series_Model { inCodigo = serie, inMarca = marca, inModelo = modelo, teDescricao = "Z7 2014 E6" }, out _);
                var serieApagada = series.ApagaViatura_Modelo_Serie(outraSerie, out _) && !series.ApagaViatura_Modelo_Serie(outraSerie, out string mensagemSerie) && mensagemSerie.Contains("inexistente");
                var listaSeries = string.Join(",", series.DevolveRegistos(0, marca, modelo, "", 1, 10).Select(s => s.teDescricao));
                return (repetida + ";" + marcaAlterada + ";" + listaMarcas, modeloApagado + ";" + listaModelos, serieApagada + ";" + listaSeries,
                    marcas.DevolveRegistos(0, "Z7 Volvo", 1, 10).Count + series.DevolveRegistos(0, marca, outroModelo, "", 0, 0).Count);
            });
            Assert.Equal("0;True;Z7 Iveco Daily,Z7 Man", r.Item1);
            Assert.Equal("True;Z7 35S14", r.Item2);
            Assert.Equal("True;Z7 2014 E6", r.Item3);
            Assert.Equal(0, r.Item4);
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWebViaturas_Modelos_Series WHERE teDescricao LIKE 'Z7%'")));
        }

        [Fact]
        public void ActividadesFiltradasPaginadasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbActividades WHERE inCodigo BETWEEN 9800 AND 9899;" +
                "INSERT INTO tbActividades VALUES (9801,'Z8 Lavagem'),(9802,'Z8 Pintura'),(9803,'Z8 Lavagem motor')");
            var (lavagens, codigo, pagina2, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbActividades_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Z8 Lavagem", null, null).Select(a => a.inCodigo)),
                    logic.DevolveRegistos(9802, "", null, null).Single().teDescricao,
                    string.Join(",", logic.DevolveRegistos(0, "Z8 ", 2, 2).Select(a => a.teDescricao)),
                    logic.DevolveRegistos(0, "Z8 Nada", 1, 10).Count);
            });
            Assert.Equal("9801,9803", lavagens);
            Assert.Equal("Z8 Pintura", codigo);
            Assert.Equal("Z8 Lavagem motor", pagina2);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void AvaliacoesFiltradasPaginadasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbAvaliacoes WHERE inCodigo BETWEEN 9800 AND 9899;" +
                "INSERT INTO tbAvaliacoes VALUES (9801,'Z8 Bom'),(9802,'Z8 Mau'),(9803,'Z8 Muito bom')");
            var (bons, codigo, pagina2, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbAvaliacoes_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "bom", null, null).Where(a => a.inCodigo >= 9800).Select(a => a.inCodigo)),
                    logic.DevolveRegistos(9802, "", null, null).Single().teDescricao,
                    string.Join(",", logic.DevolveRegistos(0, "Z8 ", 2, 2).Select(a => a.teDescricao)),
                    logic.DevolveRegistos(9899, "", 1, 10).Count);
            });
            Assert.Equal("9801,9803", bons);
            Assert.Equal("Z8 Mau", codigo);
            Assert.Equal("Z8 Muito bom", pagina2);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void SeguradorasFiltradasPaginadasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbSeguradoras WHERE inCodigo BETWEEN 9800 AND 9899;" +
                "INSERT INTO tbSeguradoras VALUES (9801,'Z8 Seguros Norte'),(9802,'Z8 Mutua'),(9803,'Z8 Seguros Sul')");
            var (seguros, codigo, pagina1, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbSeguradoras_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Z8 Seguros", null, null).Select(s => s.inCodigo)),
                    logic.DevolveRegistos(9802, null, null, null).Single().teDescricao,
                    string.Join(",", logic.DevolveRegistos(0, "Z8 ", 1, 2).Select(s => s.inCodigo)),
                    logic.DevolveRegistos(0, "Z8 Nenhuma", null, null).Count);
            });
            Assert.Equal("9801,9803", seguros);
            Assert.Equal("Z8 Mutua", codigo);
            Assert.Equal("9801,9802", pagina1);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void TiposDeServicoPorDesignacaoEId()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTipo_Servico WHERE inCodigo BETWEEN 9800 AND 9899;" +
                "INSERT INTO tbTipo_Servico VALUES (9801,'Z8 Mecanica'),(9802,'Z8 Chaparia'),(9803,'Z8 Mecanica rapida')");
            var (mecanica, codigo, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbTipo_Servico_Logic();
                return (string.Join(",", logic.DevolveRegistos("Z8 Mecanica", 0).Select(t => t.inCodigo)),
                    logic.DevolveRegistos("", 9802).Single().teDesignacao,
                    logic.DevolveRegistos("Z8 Pneus", 0).Count);
            });
            Assert.Equal("9801,9803", mecanica);
            Assert.Equal("Z8 Chaparia", codigo);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void ServicosDoCabecalhoComDesignacao()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbServicos_Efectuar WHERE inCodigo BETWEEN 9800 AND 9899; DELETE FROM tbCabecalhos_Servicos WHERE teDocumento_Tipo = 'Z8';" +
                "INSERT INTO tbServicos_Efectuar VALUES (9801,0,'Z8 Revisao'),(9802,0,'Z8 Travoes');" +
                "INSERT INTO tbCabecalhos_Servicos VALUES ('Z8',1,9801),('Z8',1,9802),('Z8',2,9802)");
            var (servicos, um, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbCabecalhos_Servicos_Logic();
                return (string.Join(",", logic.DevolveRegistos("Z8", 1, 0).Select(s => s.teDesignacao)),
                    logic.DevolveRegistos("Z8", 2, 0).Single().inServico,
                    logic.DevolveRegistos("Z8", 1, 9803).Count);
            });
            Assert.Equal("Z8 Revisao,Z8 Travoes", servicos);
            Assert.Equal(9802, um);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void ChecklistPartesCriadasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCabecalhos_checklist WHERE teDocumento_tipo = 'Z8'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCabecalhos_checklist_Logic();
                logic.AdicionaRegisto(new tbCabecalhos_checklist_Model { teDocumento_tipo = "Z8", inDocumento_Numero = 5, inParteViatura = 1, teObservacoes = "Risco" }, out _);
                logic.AdicionaRegisto(new tbCabecalhos_checklist_Model { teDocumento_tipo = "Z8", inDocumento_Numero = 5, inParteViatura = 2, teObservacoes = "Amolgadela" }, out _);
                var repetida = logic.AdicionaRegisto(new tbCabecalhos_checklist_Model { teDocumento_tipo = "Z8", inDocumento_Numero = 5, inParteViatura = 1 }, out string msgRepetida);
                var alterada = logic.AtualizaParteViaturaInfo(new tbCabecalhos_checklist_Model { teDocumento_tipo = "Z8", inDocumento_Numero = 5, inParteViatura = 2, teObservacoes = "Porta" }, out _);
                var apagada = logic.ApagaParteViatura(new tbCabecalhos_checklist_Model { teDocumento_tipo = "Z8", inDocumento_Numero = 5, inParteViatura = 1 }, out _);
                var inexistente = logic.AtualizaParteViaturaInfo(new tbCabecalhos_checklist_Model { teDocumento_tipo = "Z8", inDocumento_Numero = 5, inParteViatura = 9 }, out string msg);
                return (repetida, msgRepetida, alterada, apagada, inexistente, msg,
                    string.Join(",", logic.DevolveRegistos("Z8", 5, 0).Select(p => p.inParteViatura + ":" + p.teObservacoes)));
            });
            Assert.False(r.Item1);
            Assert.Contains("Duplicate", r.Item2);
            Assert.True(r.Item3);
            Assert.True(r.Item4);
            Assert.False(r.Item5);
            Assert.Contains("inexistente", r.Item6);
            Assert.Equal("2:Porta", r.Item7);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbCabecalhos_checklist WHERE teDocumento_tipo = 'Z8'"));
        }

        [Fact]
        public void DossierCriadoEProcurado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbDossier WHERE teMatricula LIKE 'Z8-%'");
            var (novo, porDocumento, porMatricula, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbDossier_Logic();
                var id = logic.NovoDossier(new tbDossier_Model { teMatricula = "Z8-00-AA", teDocumento_Tipo = "OR", inDocumento_Numero = 9801, dhData = new DateTime(2026, 3, 2) }, out _);
                logic.NovoDossier(new tbDossier_Model { teMatricula = "Z8-00-BB", teDocumento_Tipo = "", inDocumento_Numero = 0, dhData = DateTime.Now }, out _);
                return (id, logic.DevolveRegistos(0, "OR", 9801, "").Single().inCodigo, logic.DevolveRegistos(0, "", 0, "Z8-00-BB").Single().teMatricula,
                    logic.DevolveRegistos(0, "OR", 9899, "").Count);
            });
            Assert.True(novo > 0);
            Assert.Equal(novo, porDocumento);
            Assert.Equal("Z8-00-BB", porMatricula);
            Assert.Equal(0, nenhum);
            Assert.Equal("2026-03-02", ((DateTime)BaseDados.Escalar("gestoc", "SELECT dhData FROM tbDossier WHERE inCodigo = " + novo)).ToString("yyyy-MM-dd"));
        }

        [Fact]
        public void ConteudoDeDossierCriadoProcuradoEApagado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbDossier_Conteudo WHERE inDossier BETWEEN 980000 AND 980099");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbDossier_Conteudo_Logic();
                var foto = logic.NovoDossier_Conteudo(new tbDossier_Conteudo_Model { inDossier = 980001, inParte = 2, teChave = "/tmp/z8/a.jpg", teTipo = "D", teGrupo = "D", teOrigem = "RA", inProgenitor = 1 }, out _);
                logic.NovoDossier_Conteudo(new tbDossier_Conteudo_Model { inDossier = 980001, inParte = 3, teChave = "/tmp/z8/b.jpg", teTipo = "V", teGrupo = "V", teOrigem = "OF", inProgenitor = 1 }, out _);
                var daParte = logic.DevolveRegistos(0, 980001, 2, "RA").Single().teChave;
                var todos = logic.DevolveRegistos(0, 980001, 0, "").Count;
                var apagado = logic.ApagaDossier_Conteudo(foto, out string msgApagado);
                var outraVez = logic.ApagaDossier_Conteudo(foto, out string msg);
                return (foto > 0, daParte, todos, apagado, outraVez, msg, logic.DevolveRegistos(0, 980001, 0, "RA").Count);
            });
            Assert.True(r.Item1);
            Assert.Equal("/tmp/z8/a.jpg", r.Item2);
            Assert.Equal(2, r.Item3);
            Assert.True(r.Item4);
            Assert.False(r.Item5);
            Assert.Equal("Não existem registos com este código.", r.Item6);
            Assert.Equal(0, r.Item7);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbDossier_Conteudo WHERE inDossier = 980001"));
        }

        [Fact]
        public void EntidadesDeGarantiaCriadasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbEntidades_Garantias WHERE teDescricao LIKE 'Z8%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbEntidades_Garantias_Logic();
                var id = logic.AdicionaRegisto(new tbEntidades_Garantias_Model { teDescricao = "Z8 Marca" }, out _);
                var outra = logic.AdicionaRegisto(new tbEntidades_Garantias_Model { teDescricao = "Z8 Seguradora" }, out _);
                var alterada = logic.AtualizaRegisto(new tbEntidades_Garantias_Model { inCodigo = id, teDescricao = "Z8 Fabricante" }, out _);
                var lida = logic.DevolveRegistos(id).Single().teDescricao;
                var apagada = logic.ApagaRegisto(outra, out _);
                var inexistente = logic.AtualizaRegisto(new tbEntidades_Garantias_Model { inCodigo = outra, teDescricao = "x" }, out string msg);
                return (id > 0, alterada, lida, apagada, inexistente, msg, logic.DevolveRegistos(outra).Count);
            });
            Assert.True(r.Item1);
            Assert.True(r.Item2);
            Assert.Equal("Z8 Fabricante", r.Item3);
            Assert.True(r.Item4);
            Assert.False(r.Item5);
            Assert.Contains("inexistente", r.Item6);
            Assert.Equal(0, r.Item7);
            Assert.Equal("Z8 Fabricante", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teDescricao) FROM tbEntidades_Garantias WHERE teDescricao LIKE 'Z8%'"));
        }

        [Fact]
        public void ServicosAEfectuarCriadosFiltradosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbServicos_Efectuar WHERE teDesignacao LIKE 'Z8b%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbServicos_Efectuar_Logic();
                var oleo = logic.AdicionaRegisto(new tbServicos_Efectuar_Model { inGrupo = 98, teDesignacao = "Z8b Mudar oleo" }, out _);
                var filtro = logic.AdicionaRegisto(new tbServicos_Efectuar_Model { inGrupo = 98, teDesignacao = "Z8b Mudar filtro" }, out _);
                logic.AdicionaRegisto(new tbServicos_Efectuar_Model { inGrupo = 99, teDesignacao = "Z8b Alinhar direcao" }, out _);
                var doGrupo = string.Join(",", logic.DevolveRegistos(0, 98, "Z8b").Select(s => s.teDesignacao));
                var alterado = logic.AlteraRegisto(new tbServicos_Efectuar_Model { inCodigo = oleo, inGrupo = 99, teDesignacao = "Z8b Mudar oleo e filtro" }, out _);
                var apagado = logic.ApagaRegisto(filtro, out _);
                var inexistente = logic.ApagaRegisto(filtro, out string msg);
                return (doGrupo, alterado, apagado, inexistente, msg, string.Join(",", logic.DevolveRegistos(0, 99, "Z8b").Select(s => s.teDesignacao)),
                    logic.DevolveRegistos(0, 98, "Z8b").Count);
            });
            Assert.Equal("Z8b Mudar filtro,Z8b Mudar oleo", r.Item1);
            Assert.True(r.Item2);
            Assert.True(r.Item3);
            Assert.False(r.Item4);
            Assert.Contains("inexistente", r.Item5);
            Assert.Equal("Z8b Alinhar direcao,Z8b Mudar oleo e filtro", r.Item6);
            Assert.Equal(0, r.Item7);
        }

        [Fact]
        public void GruposDeServicosCriadosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbServicos_Grupos WHERE teCodigo LIKE 'Z8%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbServicos_Grupos_Logic();
                var motor = logic.AdicionaRegisto(new tbServicos_Grupos_Model { teCodigo = "Z8MOT", teDesignacao = "Motor" }, out _);
                var travoes = logic.AdicionaRegisto(new tbServicos_Grupos_Model { teCodigo = "Z8TRV", teDesignacao = "Travoes" }, out _);
                var repetido = logic.AdicionaRegisto(new tbServicos_Grupos_Model { teCodigo = "Z8MOT", teDesignacao = "Outro" }, out string msgRepetido);
                var alterado = logic.AlteraRegisto(new tbServicos_Grupos_Model { inGrupo = travoes, teCodigo = "Z8TRV", teDesignacao = "Travoes e discos" }, out _);
                var lido = logic.DevolveRegistos(0, "Z8TRV", "").Single().teDesignacao;
                var apagado = logic.ApagaRegisto(motor, out _);
                return (motor > 0, repetido, msgRepetido, alterado, lido, apagado, logic.DevolveRegistos(motor, "", "").Count);
            });
            Assert.True(r.Item1);
            Assert.Equal(0, r.Item2);
            Assert.Contains("Duplicate", r.Item3);
            Assert.True(r.Item4);
            Assert.Equal("Travoes e discos", r.Item5);
            Assert.True(r.Item6);
            Assert.Equal(0, r.Item7);
            Assert.Equal("Z8TRV", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teCodigo) FROM tbServicos_Grupos WHERE teCodigo LIKE 'Z8%'"));
        }

        [Fact]
        public void TarefasPredefinidasComTempoEmHorasMinutosESegundos()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTarefas_Predefinidas WHERE teDescricao LIKE 'Z8%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbTarefas_Predefinidas_Logic();
                logic.AdicionaRegisto(new tbTarefas_Predefinidas_Model { teDescricao = "Z8 Revisao", nuTempo = 7384 }, out int revisao, out _);
                logic.AdicionaRegisto(new tbTarefas_Predefinidas_Model { teDescricao = "Z8 Lavagem", nuTempo = 900 }, out int lavagem, out _);
                logic.AdicionaRegisto(new tbTarefas_Predefinidas_Model { teDescricao = "Z8 Pneus", nuTempo = 1800 }, out _, out _);
                var t = logic.DevolveRegistos(revisao, "", null, null, out _).Single();
                var pagina2 = logic.DevolveRegistos(null, "Z8 ", 2, 2, out int total);
                var editada = logic.EditaRegisto(new tbTarefas_Predefinidas_Model { inCodigo = lavagem, teDescricao = "Z8 Lavagem completa", nuTempo = 1200 }, out _);
                var apagada = logic.ApagaRegisto(lavagem, out _);
                var inexistente = logic.EditaRegisto(new tbTarefas_Predefinidas_Model { inCodigo = lavagem, teDescricao = "x" }, out string msg);
                return ($"{t.Horas}:{t.Minutos}:{t.Segundos}", string.Join(",", pagina2.Select(x => x.teDescricao)), total, editada, apagada, inexistente, msg);
            });
            Assert.Equal("2:3:4", r.Item1);
            Assert.Equal("Z8 Revisao", r.Item2);
            Assert.Equal(3, r.Item3);
            Assert.True(r.Item4);
            Assert.True(r.Item5);
            Assert.False(r.Item6);
            Assert.Contains("inexistente", r.Item7);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbTarefas_Predefinidas WHERE teDescricao LIKE 'Z8 %'"));
        }

        [Fact]
        public void TarefasPredefinidasDosGruposAssociadasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTarefas_Predefinidas_Grupos WHERE inTarefa BETWEEN 9800 AND 9899; DELETE FROM tbTarefas_Predefinidas WHERE inCodigo BETWEEN 9800 AND 9899;" +
                "INSERT INTO tbTarefas_Predefinidas VALUES (9801,'Z8g Diagnostico',3725),(9802,'Z8g Limpeza',600)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbTarefas_Predefinidas_Grupos_Logic();
                logic.AdicionaRegisto(new tbTarefas_Predefinidas_Grupos_Model { inTarefa = 9801, inGrupo = 1 }, out _);
                logic.AdicionaRegisto(new tbTarefas_Predefinidas_Grupos_Model { inTarefa = 9801, inGrupo = 2 }, out _);
                logic.AdicionaRegisto(new tbTarefas_Predefinidas_Grupos_Model { inTarefa = 9802, inGrupo = 2 }, out _);
                var repetida = logic.AdicionaRegisto(new tbTarefas_Predefinidas_Grupos_Model { inTarefa = 9801, inGrupo = 1 }, out string msgRepetida);
                var t = logic.DevolveRegistos(9801, 1).Single();
                var doGrupo2 = string.Join(",", logic.DevolveRegistos(null, 2).Where(x => x.inTarefa >= 9800 && x.inTarefa < 9900).Select(x => x.teDescricao));
                var apagada = logic.ApagaRegisto(9802, 2, out _);
                var outraVez = logic.ApagaRegisto(9802, 2, out string msg);
                var daTarefa = logic.ApagaRegistoInTarefa(9801, out _);
                return ($"{t.Horas}:{t.Minutos}:{t.Segundos}", doGrupo2, repetida, msgRepetida, apagada, outraVez, (msg, daTarefa));
            });
            Assert.Equal("1:2:5", r.Item1);
            Assert.Equal("Z8g Diagnostico,Z8g Limpeza", r.Item2);
            Assert.False(r.Item3);
            Assert.Contains("Duplicate", r.Item4);
            Assert.True(r.Item5);
            Assert.False(r.Item6);
            Assert.Contains("inexistente", r.Item7.msg);
            Assert.True(r.Item7.daTarefa);
            Assert.Equal(0L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbTarefas_Predefinidas_Grupos WHERE inTarefa BETWEEN 9800 AND 9899"));
        }

        [Fact]
        public void PropostasCriadasFiltradasEAlteradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViatura_Propostas WHERE teDocumento_Tipo = 'Z8P'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViatura_Propostas_Logic();
                logic.NovaViatura_Propostas(new tbViatura_Propostas_Model { teDocumento_Tipo = "Z8P", inDocumento_Numero = 1, inEstado = 1, dhData = new DateTime(2026, 2, 10),
                    teCliente_Nome = "Rui Costa", teCliente_Contribuinte = "500100200", teCliente_Contacto = "912000001", inMarca = 7, inModelo = 70, byFilial = 1, byVendedor = 3 }, out _);
                logic.NovaViatura_Propostas(new tbViatura_Propostas_Model { teDocumento_Tipo = "Z8P", inDocumento_Numero = 2, inEstado = 1, dhData = new DateTime(2026, 3, 15),
                    teCliente_Nome = "Ana Costa", teCliente_Contribuinte = "500100300", inMarca = 8, byFilial = 2 }, out _);
                var repetida = logic.NovaViatura_Propostas(new tbViatura_Propostas_Model { teDocumento_Tipo = "Z8P", inDocumento_Numero = 1 }, out string msgRepetida);
                var costas = logic.DevolveRegistos(0, "Z8P", 0, 0, 0, DateTime.MinValue, DateTime.MinValue, "Costa", "", "", 0, 0, 0, 0, 0);
                var marco = logic.DevolveRegistos(0, "Z8P", 0, 1, 10, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), "", "", "", 0, 0, 0, 0, 0);
                var proposta = logic.DevolveRegistos(1, "Z8P", 0, 0, 0, DateTime.MinValue, DateTime.MinValue, "", "", "", 7, 70, 0, 1, 3).Single();
                proposta.inEstado = 2;
                var alterada = logic.AtualizaViatura_Propostas(proposta, out _);
                var inexistente = logic.AtualizaViatura_Propostas(new tbViatura_Propostas_Model { teDocumento_Tipo = "Z8P", inDocumento_Numero = 9 }, out string msg);
                return (repetida, msgRepetida, string.Join(",", costas.Select(p => p.inDocumento_Numero)), string.Join(",", marco.Select(p => p.teCliente_Nome)),
                    alterada, inexistente, (msg, logic.DevolveRegistos(0, "Z8P", 2, 0, 0, DateTime.MinValue, DateTime.MinValue, "", "", "", 0, 0, 0, 0, 0).Single().teCliente_Nome,
                    logic.DevolveRegistos(0, "Z8P", 0, 0, 0, DateTime.MinValue, DateTime.MinValue, "", "500100999", "", 0, 0, 0, 0, 0).Count));
            });
            Assert.False(r.Item1);
            Assert.Contains("Duplicate", r.Item2);
            Assert.Equal("2,1", r.Item3);
            Assert.Equal("Ana Costa", r.Item4);
            Assert.True(r.Item5);
            Assert.False(r.Item6);
            Assert.Contains("inexistente", r.Item7.Item1);
            Assert.Equal("Rui Costa", r.Item7.Item2);
            Assert.Equal(0, r.Item7.Item3);
        }

        [Fact]
        public void FotosDePropostaGravadasNaPastaDosDossiersELidas()
        {
            var anterior = BaseDados.Escalar("gestoc", "SELECT teValor FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'") as string;
            if (Directory.Exists("/tmp/z8_dossiers")) Directory.Delete("/tmp/z8_dossiers", true);
            BaseDados.Executa("gestoc", "DELETE FROM tbViatura_Propostas WHERE teDocumento_Tipo = 'Z8F'; DELETE FROM tbViatura_Propostas_Conteudo WHERE teDocumento_Tipo = 'Z8F';" +
                "INSERT INTO tbViatura_Propostas (teDocumento_Tipo, inDocumento_Numero, dhData) VALUES ('Z8F', 41, NOW());" +
                "REPLACE INTO tbGlobais VALUES ('Viaturas;Dossiers;Pasta', '/tmp/z8_dossiers')");
            try
            {
                var r = AspNet.Executa(() =>
                {
                    var logic = new tbViatura_Propostas_Conteudo_Logic();
                    var primeira = logic.AdicionaFotosPropostas(new Foto_Model { TipoFicheiro = ".jpg", Bytes = new byte[] { 1, 2, 3 } }, 41, "Z8F", out string mensagem);
                    var segunda = logic.AdicionaFotosPropostas(new Foto_Model { TipoFicheiro = ".jpg", Bytes = new byte[] { 4, 5 } }, 41, "Z8F", out _);
                    var caminhos = logic.DevolveRegistos(0, 41, "Z8F").Select(c => c.teCaminho).ToList();
                    byte[] lidos;
                    using (var s = logic.DevolveFotoProposta(primeira, 0, ""))
                    {
                        lidos = new byte[10];
                        Array.Resize(ref lidos, s.Read(lidos, 0, 10));
                    }
                    string recusa;
                    try { logic.AdicionaFotosPropostas(new Foto_Model { TipoFicheiro = ".jpg", Bytes = new byte[1] }, 42, "Z8F", out _); recusa = ""; }
                    catch (ArgumentException e) { recusa = e.Message; }
                    var apagada = logic.ApagaRegisto(segunda, out _);
                    return (primeira > 0 && segunda > primeira, caminhos.Count, caminhos.All(c => c.Replace('\\', '/').StartsWith("/tmp/z8_dossiers/Propostas/41/41_")),
                        string.Join(",", lidos), recusa, apagada, logic.DevolveRegistos(0, 41, "Z8F").Count);
                });
                Assert.True(r.Item1);
                Assert.Equal(2, r.Item2);
                Assert.True(r.Item3);
                Assert.Equal("1,2,3", r.Item4);
                Assert.Contains("não existe", r.Item5);
                Assert.True(r.Item6);
                Assert.Equal(1, r.Item7);
                Assert.Equal("41_01.jpg;41_02.jpg", string.Join(";", Directory.GetFiles("/tmp/z8_dossiers/Propostas/41").Select(Path.GetFileName).OrderBy(n => n)));
            }
            finally
            {
                BaseDados.Executa("gestoc", anterior == null ? "DELETE FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'"
                    : "UPDATE tbGlobais SET teValor = '" + anterior.Replace("'", "''") + "' WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'");
                if (Directory.Exists("/tmp/z8_dossiers")) Directory.Delete("/tmp/z8_dossiers", true);
            }
        }

        [Fact]
        public void EstadosDePropostaCriadosFiltradosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViatura_Propostas_Estados WHERE teDescricao LIKE 'Z8%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViatura_Propostas_Estados_Logic();
                var aberta = logic.AdicionaRegisto(new tbViatura_Propostas_Estados_Model { teDescricao = "Z8 Aberta", loInterno = false }, out _);
                var interna = logic.AdicionaRegisto(new tbViatura_Propostas_Estados_Model { teDescricao = "Z8 Em analise", loInterno = true }, out _);
                var internos = logic.DevolveRegistos(0, true).Where(e => e.teDescricao.StartsWith("Z8")).Select(e => e.inCodigo).ToList();
                var todos = logic.DevolveRegistos(0, null).Count(e => e.teDescricao.StartsWith("Z8"));
                var alterado = logic.AlteraRegisto(new tbViatura_Propostas_Estados_Model { inCodigo = aberta, teDescricao = "Z8 Aceite", loInterno = true }, out _);
                var apagado = logic.ApagaRegisto(interna, out _);
                var inexistente = logic.AlteraRegisto(new tbViatura_Propostas_Estados_Model { inCodigo = interna, teDescricao = "x" }, out string msg);
                return (internos.Single() == interna, todos, alterado, apagado, inexistente, msg, logic.DevolveRegistos(aberta, true).Single().teDescricao);
            });
            Assert.True(r.Item1);
            Assert.Equal(2, r.Item2);
            Assert.True(r.Item3);
            Assert.True(r.Item4);
            Assert.False(r.Item5);
            Assert.Contains("inexistente", r.Item6);
            Assert.Equal("Z8 Aceite", r.Item7);
        }

        [Fact]
        public void HistoricoDeEstadosDaProposta()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViatura_Propostas_Estados_Historico WHERE teDocumento_Tipo = 'Z8P'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViatura_Propostas_Estados_Historico_Logic();
                var nova = logic.NovaViatura_Propostas_Estados_Historico(new tbViatura_Propostas_Estados_Historico_Model { teDocumento_Tipo = "Z8P", inDocumento_Numero = 7, inEstado = 1, dhData = new DateTime(2026, 1, 5) }, out _);
                logic.NovaViatura_Propostas_Estados_Historico(new tbViatura_Propostas_Estados_Historico_Model { teDocumento_Tipo = "Z8P", inDocumento_Numero = 7, inEstado = 2, dhData = new DateTime(2026, 1, 9) }, out _);
                logic.NovaViatura_Propostas_Estados_Historico(new tbViatura_Propostas_Estados_Historico_Model { teDocumento_Tipo = "Z8P", inDocumento_Numero = 8, inEstado = 2, dhData = new DateTime(2026, 1, 9) }, out _);
                return (nova, string.Join(",", logic.DevolveRegistos(7, "Z8P", 0, 1, 10).Select(h => h.inEstado)),
                    string.Join(",", logic.DevolveRegistos(0, "Z8P", 2, 0, 0).Select(h => h.inDocumento_Numero)), logic.DevolveRegistos(9, "Z8P", 0, 0, 0).Count);
            });
            Assert.True(r.Item1);
            Assert.Equal("1,2", r.Item2);
            Assert.Equal("7,8", r.Item3);
            Assert.Equal(0, r.Item4);
        }

        [Fact]
        public void SmsDePropostasCriadasFiltradasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Propostas_SMS WHERE inMotivo BETWEEN 9800 AND 9899");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Propostas_SMS_Logic();
                var a = logic.AdicionaRegisto(new tbViaturas_Propostas_SMS_Model { inMotivo = 9801, teMensagem = "Z8 Proposta pronta" }, out _);
                var b = logic.AdicionaRegisto(new tbViaturas_Propostas_SMS_Model { inMotivo = 9801, teMensagem = "Z8 Proposta aceite" }, out _);
                logic.AdicionaRegisto(new tbViaturas_Propostas_SMS_Model { inMotivo = 9802, teMensagem = "Z8 Viatura pronta" }, out _);
                var doMotivo = logic.DevolveRegistos(0, 9801, null, null).Count;
                var pagina2 = logic.DevolveRegistos(0, 9801, 2, 1).Single().inCodigo;
                var alterada = logic.AlteraRegisto(new tbViaturas_Propostas_SMS_Model { inCodigo = a, inMotivo = 9802, teMensagem = "Z8 Proposta enviada" }, out _);
                var apagada = logic.ApagaRegisto(b, out _);
                var inexistente = logic.ApagaRegisto(b, out string msg);
                return (doMotivo, pagina2 == b, alterada, apagada, inexistente, msg, logic.DevolveRegistos(0, 9801, 1, 10).Count);
            });
            Assert.Equal(2, r.Item1);
            Assert.True(r.Item2);
            Assert.True(r.Item3);
            Assert.True(r.Item4);
            Assert.False(r.Item5);
            Assert.Contains("inexistente", r.Item6);
            Assert.Equal(0, r.Item7);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbViaturas_Propostas_SMS WHERE inMotivo = 9802"));
        }

        [Fact]
        public void MotivosDeSmsCriadosPaginadosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Propostas_SMS_Motivos WHERE teDescricao LIKE 'Z8%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Propostas_SMS_Motivos_Logic();
                var pronta = logic.AdicionaRegisto(new tbViaturas_Propostas_SMS_Motivos_Model { teDescricao = "Z8 Proposta pronta" }, out _);
                var aceite = logic.AdicionaRegisto(new tbViaturas_Propostas_SMS_Motivos_Model { teDescricao = "Z8 Proposta aceite" }, out _);
                var lido = logic.DevolveRegistos(aceite, null, null).Single().teDescricao;
                var alterado = logic.AlteraRegisto(new tbViaturas_Propostas_SMS_Motivos_Model { inCodigo = pronta, teDescricao = "Z8 Pronta" }, out _);
                var apagado = logic.ApagaRegisto(aceite, out _);
                var inexistente = logic.AlteraRegisto(new tbViaturas_Propostas_SMS_Motivos_Model { inCodigo = aceite, teDescricao = "x" }, out string msg);
                return (lido, alterado, apagado, inexistente, msg, logic.DevolveRegistos(pronta, 1, 1).Single().teDescricao, logic.DevolveRegistos(aceite, 1, 10).Count);
            });
            Assert.Equal("Z8 Proposta aceite", r.Item1);
            Assert.True(r.Item2);
            Assert.True(r.Item3);
            Assert.False(r.Item4);
            Assert.Contains("inexistente", r.Item5);
            Assert.Equal("Z8 Pronta", r.Item6);
            Assert.Equal(0, r.Item7);
        }

        [Fact]
        public void FuncionariosFiltradosPaginadosCriadosEAlterados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Funcionario_Grupo WHERE inFuncionario BETWEEN 901 AND 999; DELETE FROM tbFuncionarios WHERE byCodigo BETWEEN 901 AND 999 OR teNome LIKE 'Z9%';" +
                "INSERT INTO tbFuncionarios (byCodigo, teNome, teMail, byFilial, loInactivo, loVendedor) VALUES (901,'Z9 Ana','ana@z9.pt',1,0,1),(902,'Z9 Bruno',NULL,1,0,0),(903,'Z9 Carla',NULL,2,1,0);" +
                "INSERT INTO tbFuncionarios_Funcionario_Grupo VALUES (902, 9901)");
            var (vendedores, grupo, pagina2, nenhum, novo, alterado, inexistente) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Logic();
                var id = logic.AdicionaRegisto(new tbFuncionarios_Model { teNome = "Z9 Duarte", byFilial = 2 }, out _);
                var ok = logic.AlteraRegisto(new tbFuncionarios_Model { byCodigo = 901, teNome = "Z9 Ana Silva", teMail = "ana@z9.pt", byFilial = 1, loVendedor = true }, out _);
                logic.AlteraRegisto(new tbFuncionarios_Model { byCodigo = 999, teNome = "Z9 Ninguém" }, out string erro);
                return (string.Join(",", logic.DevolveRegistos(0, 0, "Z9", 1, false, null, null, true).Select(f => f.teNome)),
                    logic.DevolveRegistos(0, 9901, "", 0, null, null, null, null).Single().teNome,
                    string.Join(",", logic.DevolveRegistos(0, 0, "Z9", 0, null, 2, 2, null).Select(f => f.teNome)),
                    logic.DevolveRegistos(0, 0, "Z9 Xavier", 0, null, 1, 10, null).Count, id, ok, erro);
            });
            Assert.Equal("Z9 Ana Silva", vendedores);
            Assert.Equal("Z9 Bruno", grupo);
            Assert.Equal("Z9 Carla,Z9 Duarte", pagina2);
            Assert.Equal(0, nenhum);
            Assert.True(novo > 0);
            Assert.Equal("Z9 Duarte", BaseDados.Escalar("gestoc", "SELECT teNome FROM tbFuncionarios WHERE byCodigo = " + novo));
            Assert.True(alterado);
            Assert.Equal("O funcionário 999 não existe.", inexistente);
        }

        [Fact]
        public void GruposDeFuncionariosCriadosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Grupos WHERE teDescricao LIKE 'Z9%'");
            var (id, lido, filtrados, alterado, apagado, inexistente, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Grupos_Logic();
                var codigo = logic.InsereRegisto(new tbFuncionarios_Grupos_Model { teDescricao = "Z9 Mecânica" }, out _);
                logic.InsereRegisto(new tbFuncionarios_Grupos_Model { teDescricao = "Z9 Pintura" }, out _);
                var ok = logic.AlteraRegisto(new tbFuncionarios_Grupos_Model { inCodigo = codigo, teDescricao = "Z9 Mecânica Geral" }, out _);
                var nome = logic.DevolveRegistos(codigo, "").Single().teDescricao;
                var lista = string.Join(",", logic.DevolveRegistos(0, "Z9").Select(g => g.teDescricao));
                var apaga = logic.ApagaRegisto(codigo, out _);
                logic.ApagaRegisto(codigo, out string erro);
                return (codigo, nome, lista, ok, apaga, erro, logic.DevolveRegistos(0, "Z9 Chapa").Count);
            });
            Assert.Equal("Z9 Mecânica Geral", lido);
            Assert.Equal("Z9 Mecânica Geral,Z9 Pintura", filtrados);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.Equal("O grupo " + id + " não existe.", inexistente);
            Assert.Equal(0, vazio);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbFuncionarios_Grupos WHERE teDescricao LIKE 'Z9%'"));
        }

        [Fact]
        public void FuncionariosDoGrupoPorFilialEInactivos()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Funcionario_Grupo WHERE inFuncionario BETWEEN 911 AND 919; DELETE FROM tbFuncionarios WHERE byCodigo BETWEEN 911 AND 919;" +
                "DELETE FROM tbFuncionarios_Grupos WHERE inCodigo IN (9911, 9912);" +
                "INSERT INTO tbFuncionarios (byCodigo, teNome, byFilial, loInactivo) VALUES (911,'Z9 Rui',1,0),(912,'Z9 Sara',2,0),(913,'Z9 Tiago',1,1);" +
                "INSERT INTO tbFuncionarios_Grupos VALUES (9911,'Z9 Oficina'),(9912,'Z9 Balcão');" +
                "INSERT INTO tbFuncionarios_Funcionario_Grupo VALUES (911,9911),(912,9911),(913,9911),(911,9912)");
            var (oficinaFilial1, gruposRui, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Funcionario_Grupo_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, 9911, 1, false).Select(r => r.teNome)),
                    string.Join(",", logic.DevolveRegistos(911, 0, 0, null).Select(r => r.teGrupo)),
                    logic.DevolveRegistos(912, 9912, 0, null).Count);
            });
            Assert.Equal("Z9 Rui", oficinaFilial1);
            Assert.Equal("Z9 Balcão,Z9 Oficina", gruposRui);
            Assert.Equal(0, vazio);
        }

        [Fact]
        public void ServicosDosGruposDoFuncionario()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Grupo_Servico WHERE inGrupo IN (9921, 9922); DELETE FROM tbFuncionarios_Grupos WHERE inCodigo IN (9921, 9922);" +
                "DELETE FROM tbFuncionarios_Funcionario_Grupo WHERE inFuncionario = 921;" +
                "INSERT INTO tbFuncionarios_Grupos VALUES (9921,'Z9 Eletricidade'),(9922,'Z9 Pneus');" +
                "INSERT INTO tbFuncionarios_Grupo_Servico VALUES (9921,71),(9921,72),(9922,73);" +
                "INSERT INTO tbFuncionarios_Funcionario_Grupo VALUES (921,9922)");
            var (doGrupo, doFuncionario, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Grupo_Servico_Logic();
                return (string.Join(",", logic.DevolveRegistos(9921, 0, 0).Select(s => s.inServico)),
                    string.Join(",", logic.DevolveRegistos(0, 0, 921).Select(s => s.teGrupo + ":" + s.inServico)),
                    logic.DevolveRegistos(9922, 71, 0).Count);
            });
            Assert.Equal("71,72", doGrupo);
            Assert.Equal("Z9 Pneus:73", doFuncionario);
            Assert.Equal(0, vazio);
        }

        [Fact]
        public void HorarioDoFuncionarioCriadoEAlterado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Horario WHERE inFuncionario IN (931, 932)");
            var (dias, fim, outro, inexistente) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Horario_Logic();
                var id = logic.InsereRegisto(new tbFuncionarios_Horario_Model { inFuncionario = 931, byDia_Semana = 2, dhInicio = new TimeSpan(9, 0, 0), dhFim = new TimeSpan(13, 0, 0) }, out _);
                logic.InsereRegisto(new tbFuncionarios_Horario_Model { inFuncionario = 931, byDia_Semana = 1, dhInicio = new TimeSpan(9, 0, 0), dhFim = new TimeSpan(18, 0, 0) }, out _);
                logic.AlteraRegisto(new tbFuncionarios_Horario_Model { inCodigo = id, inFuncionario = 931, byDia_Semana = 2, dhInicio = new TimeSpan(9, 0, 0), dhFim = new TimeSpan(12, 30, 0) }, out _);
                logic.AlteraRegisto(new tbFuncionarios_Horario_Model { inCodigo = -1, inFuncionario = 931 }, out string erro);
                var lista = logic.DevolveRegistos(931);
                return (string.Join(",", lista.Select(h => h.byDia_Semana)), lista.Single(h => h.byDia_Semana == 2).dhFim.ToString(), logic.DevolveRegistos(932).Count, erro);
            });
            Assert.Equal("1,2", dias);
            Assert.Equal("12:30:00", fim);
            Assert.Equal(0, outro);
            Assert.Equal("O horário -1 não existe.", inexistente);
        }

        [Fact]
        public void TarefasFiltradasCriadasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Tarefas WHERE inFuncionario IN (941, 942)");
            var (doDia, doDocumento, descricao, apagada, inexistente, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Tarefas_Logic();
                var id = logic.InsereRegisto(new tbFuncionarios_Tarefas_Model { inFuncionario = 941, teDocumento_Tipo = "OR", inDocumento_Numero = 15, dhData_Inicio = new DateTime(2026, 5, 4, 9, 0, 0),
                    dhData_Fim = new DateTime(2026, 5, 4, 11, 0, 0), teDescricao = "Revisão", inGrupo = 3 }, out _);
                var outra = logic.InsereRegisto(new tbFuncionarios_Tarefas_Model { inFuncionario = 941, teDocumento_Tipo = "OR", inDocumento_Numero = 16, dhData_Inicio = new DateTime(2026, 5, 5, 9, 0, 0),
                    dhData_Fim = new DateTime(2026, 5, 5, 10, 0, 0), teDescricao = "Pneus", inGrupo = 3 }, out _);
                logic.AlteraRegisto(new tbFuncionarios_Tarefas_Model { inCodigo = id, inFuncionario = 941, teDocumento_Tipo = "OR", inDocumento_Numero = 15, dhData_Inicio = new DateTime(2026, 5, 4, 9, 0, 0),
                    dhData_Fim = new DateTime(2026, 5, 4, 12, 0, 0), teDescricao = "Revisão geral", inGrupo = 3 }, out _);
                var dia = logic.DevolveRegistos(0, 941, "", 0, new DateTime(2026, 5, 4), new DateTime(2026, 5, 5), "", 0).Single().teDescricao;
                var documento = logic.DevolveRegistos(0, 0, "OR", 16, DateTime.MinValue, DateTime.MinValue, "", 3).Single().inCodigo == outra;
                var texto = logic.DevolveRegistos(0, 941, "", 0, DateTime.MinValue, DateTime.MinValue, "geral", 0).Single().dhData_Fim.Hour;
                var apaga = logic.ApagaRegisto(outra, out _);
                logic.ApagaRegisto(outra, out string erro);
                return (dia, documento, texto, apaga, erro == "A tarefa " + outra + " não existe.", logic.DevolveRegistos(0, 942, "", 0, DateTime.MinValue, DateTime.MinValue, "", 0).Count);
            });
            Assert.Equal("Revisão geral", doDia);
            Assert.True(doDocumento);
            Assert.Equal(12, descricao);
            Assert.True(apagada);
            Assert.True(inexistente);
            Assert.Equal(0, vazio);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbFuncionarios_Tarefas WHERE inFuncionario = 941"));
        }

        [Fact]
        public void FeriasListadasVerificadasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Ferias WHERE inFuncionario IN (951, 952)");
            var (agosto, total, pagina2, sobrepostas, aprovadas, alheia, apagada) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Ferias_Logic();
                var agostoId = logic.InsereRegisto(new tbFuncionarios_Ferias_Model { inFuncionario = 951, dhInicio = new DateTime(2026, 8, 3), dhFim = new DateTime(2026, 8, 15) }, out _);
                logic.InsereRegisto(new tbFuncionarios_Ferias_Model { inFuncionario = 951, dhInicio = new DateTime(2026, 12, 21), dhFim = new DateTime(2026, 12, 24), loAprovado = true }, out _);
                logic.InsereRegisto(new tbFuncionarios_Ferias_Model { inFuncionario = 951, dhInicio = new DateTime(2026, 4, 6), dhFim = new DateTime(2026, 4, 8), loRejeitado = true }, out _);
                logic.AlteraRegisto(new tbFuncionarios_Ferias_Model { inCodigo = agostoId, inFuncionario = 951, dhInicio = new DateTime(2026, 8, 3), dhFim = new DateTime(2026, 8, 15), loAprovado = true }, out _);
                var lista = logic.DevolveRegistos(0, 951, new DateTime(2026, 8, 1), new DateTime(2026, 8, 31), null, null, null, null, out int t1);
                var pagina = logic.DevolveRegistos(0, 951, DateTime.MinValue, DateTime.MinValue, 2, 2, null, null, out int todas);
                var existe = logic.DevolveRegistosExisteFerias(agostoId, 951, new DateTime(2026, 8, 10), new DateTime(2026, 12, 22), null, null, null, false, out _);
                var aprov = logic.DevolveRegistos(0, null, DateTime.MinValue, DateTime.MinValue, 0, 0, true, null, out _).Count(f => f.inFuncionario == 951);
                logic.ApagaRegistoFuncionario(agostoId, 952, out string erro);
                var apaga = logic.ApagaRegisto(agostoId, out _);
                return (lista.Single().loAprovado, todas, pagina.Single().dhInicio.Month, string.Join(",", existe.Select(f => f.dhInicio.Month)), aprov,
                    erro == "As férias " + agostoId + " não são do funcionário 952.", apaga);
            });
            Assert.True(agosto);
            Assert.Equal(3, total);
            Assert.Equal(12, pagina2);
            Assert.Equal("12", sobrepostas);
            Assert.Equal(2, aprovadas);
            Assert.True(alheia);
            Assert.True(apagada);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbFuncionarios_Ferias WHERE inFuncionario = 951"));
        }

        [Fact]
        public void DiasDeFeriasPorAnoComTotalERepetidoRecusado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Dias_Ferias WHERE inFuncionario IN (961, 962)");
            var (inserido, repetido, dias, total, pagina2, apagado, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Dias_Ferias_Logic();
                var ok = logic.InsereRegisto(new tbFuncionarios_Dias_Ferias_Model { inFuncionario = 961, inAno = 2025, inDias = 22 }, out _);
                logic.InsereRegisto(new tbFuncionarios_Dias_Ferias_Model { inFuncionario = 961, inAno = 2026, inDias = 22 }, out _);
                logic.InsereRegisto(new tbFuncionarios_Dias_Ferias_Model { inFuncionario = 961, inAno = 2024, inDias = 20 }, out _);
                var duplicado = logic.InsereRegisto(new tbFuncionarios_Dias_Ferias_Model { inFuncionario = 961, inAno = 2026, inDias = 25 }, out _);
                logic.AlteraRegisto(new tbFuncionarios_Dias_Ferias_Model { inFuncionario = 961, inAno = 2026, inDias = 25 }, out _);
                var ano = logic.DevolveRegistos(961, 2026, null, null, out _).Single().inDias;
                var pagina = logic.DevolveRegistos(961, 0, 2, 2, out int todos);
                var apaga = logic.ApagaRegisto(961, 2024, out _);
                return (ok, duplicado, ano, todos, pagina.Single().inAno, apaga, logic.DevolveRegistos(962, 0, 1, 10, out _).Count);
            });
            Assert.True(inserido);
            Assert.False(repetido);
            Assert.Equal(25, dias);
            Assert.Equal(3, total);
            Assert.Equal(2024, pagina2);
            Assert.True(apagado);
            Assert.Equal(0, vazio);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbFuncionarios_Dias_Ferias WHERE inFuncionario = 961"));
        }

        [Fact]
        public void AusenciasComMotivoListadasVerificadasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Ausencias WHERE inFuncionario IN (971, 972); DELETE FROM tbFuncionarios_Ausencias_Motivos WHERE inCodigo = 9971;" +
                "INSERT INTO tbFuncionarios_Ausencias_Motivos VALUES (9971, 'Z9 Consulta médica')");
            var (motivo, pagina2, sobreposta, rejeitadas, alterada, apagada, inexistente) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Ausencias_Logic();
                var manha = logic.AdicionaRegisto(new tbFuncionarios_Ausencias_Model { inFuncionario = 971, inMotivo = 9971, dhData_Inicio = new DateTime(2026, 3, 2, 9, 0, 0), dhData_Fim = new DateTime(2026, 3, 2, 12, 0, 0) }, out _);
                var tarde = logic.AdicionaRegisto(new tbFuncionarios_Ausencias_Model { inFuncionario = 971, inMotivo = 9971, dhData_Inicio = new DateTime(2026, 3, 2, 14, 0, 0), dhData_Fim = new DateTime(2026, 3, 2, 18, 0, 0) }, out _);
                logic.AdicionaRegisto(new tbFuncionarios_Ausencias_Model { inFuncionario = 971, inMotivo = 9971, dhData_Inicio = new DateTime(2026, 3, 9, 9, 0, 0), dhData_Fim = new DateTime(2026, 3, 9, 18, 0, 0), loRejeitado = true }, out _);
                var ok = logic.AlteraRegisto(new tbFuncionarios_Ausencias_Model { inCodigo = manha, inFuncionario = 971, inMotivo = 9971, dhData_Inicio = new DateTime(2026, 3, 2, 9, 0, 0), dhData_Fim = new DateTime(2026, 3, 2, 12, 0, 0), loAprovado = true }, out _);
                var lista = logic.DevolveRegistos(0, 971, 9971, 2, 2, DateTime.MinValue, DateTime.MinValue, null, null);
                var existe = logic.DevolveRegistosExisteAusencia(tarde, 971, 0, 0, 0, new DateTime(2026, 3, 2, 11, 0, 0), new DateTime(2026, 3, 2, 15, 0, 0), null, false);
                var rej = logic.DevolveRegistos(0, 971, 0, 0, 0, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), null, true).Count;
                var apaga = logic.ApagaRegisto(tarde, out _);
                logic.ApagaRegisto(tarde, out string erro);
                return (logic.DevolveRegistos(manha, 0, 0, 0, 0, DateTime.MinValue, DateTime.MinValue, true, null).Single().teMotivo, lista.Single().dhData_Inicio.Day,
                    existe.Single().inCodigo == manha, rej, ok, apaga, erro == "A ausência " + tarde + " não existe.");
            });
            Assert.Equal("Z9 Consulta médica", motivo);
            Assert.Equal(9, pagina2);
            Assert.True(sobreposta);
            Assert.Equal(1, rejeitadas);
            Assert.True(alterada);
            Assert.True(apagada);
            Assert.True(inexistente);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbFuncionarios_Ausencias WHERE inFuncionario = 971"));
        }

        [Fact]
        public void MotivosDeAusenciaCriadosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Ausencias_Motivos WHERE teDescricao LIKE 'Z9m%'");
            var (lido, alterado, apagado, inexistente, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Ausencias_Motivos_Logic();
                var id = logic.AdicionaRegisto(new tbFuncionarios_Ausencias_Motivos_Model { teDescricao = "Z9m Formação" }, out _);
                var ok = logic.AlteraRegisto(new tbFuncionarios_Ausencias_Motivos_Model { inCodigo = id, teDescricao = "Z9m Formação externa" }, out _);
                var nome = logic.DevolveRegistos(id).Single().teDescricao;
                var apaga = logic.ApagaRegisto(id, out _);
                logic.AlteraRegisto(new tbFuncionarios_Ausencias_Motivos_Model { inCodigo = id, teDescricao = "Z9m" }, out string erro);
                return (nome, ok, apaga, erro == "O motivo de ausência " + id + " não existe.", logic.DevolveRegistos(id).Count);
            });
            Assert.Equal("Z9m Formação externa", lido);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.True(inexistente);
            Assert.Equal(0, vazio);
        }

        [Fact]
        public void FeriadosPorDataIntervaloEDiaRepetidoRecusado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFeriados WHERE YEAR(dhData_Feriado) = 2031");
            var (natal, intervalo, unico, nenhum, repetido, alterado, apagado) = AspNet.Executa(() =>
            {
                var logic = new tbFeriados_Logic();
                var id = logic.AdicionaRegisto(new tbFeriados_Model { dhData_Feriado = new DateTime(2031, 12, 25), teDescricao = "Natal" }, out _);
                logic.AdicionaRegisto(new tbFeriados_Model { dhData_Feriado = new DateTime(2031, 12, 8), teDescricao = "Imaculada Conceição" }, out _);
                logic.AdicionaRegisto(new tbFeriados_Model { dhData_Feriado = new DateTime(2031, 10, 5), teDescricao = "Implantação da República" }, out _);
                var dup = logic.AdicionaRegisto(new tbFeriados_Model { dhData_Feriado = new DateTime(2031, 12, 25), teDescricao = "Outro" }, out string erro);
                var ok = logic.AlteraRegisto(new tbFeriados_Model { inCodigo = id, dhData_Feriado = new DateTime(2031, 12, 25), teDescricao = "Dia de Natal" }, out _);
                var porData = logic.DevolveRegistos(0, new DateTime(2031, 12, 25), "").Single().teDescricao;
                var dezembro = string.Join(",", logic.DevolveRegistosIntervaloDatas(new DateTime(2031, 12, 1), new DateTime(2031, 12, 31)).Select(f => f.dhData_Feriado.Day));
                var dia = logic.DevolveRegistoUnico(new DateTime(2031, 10, 5)).teDescricao;
                var semFeriado = logic.DevolveRegistoUnico(new DateTime(2031, 10, 6)) == null;
                var apaga = logic.ApagaRegisto(id, out _) && !logic.ApagaRegisto(id, out _);
                return (porData, dezembro, dia, semFeriado, dup == 0 && erro.Contains("Duplicate"), ok, apaga);
            });
            Assert.Equal("Dia de Natal", natal);
            Assert.Equal("8,25", intervalo);
            Assert.Equal("Implantação da República", unico);
            Assert.True(nenhum);
            Assert.True(repetido);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbFeriados WHERE YEAR(dhData_Feriado) = 2031"));
        }

        [Fact]
        public void PeriodosCriadosAtualizadosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbPeriodos WHERE teDescricao LIKE 'Z9%'");
            var (lido, atualizado, apagado, inexistente, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbPeriodos_Logic();
                var id = logic.AdicionaRegisto(new tbPeriodos_Model { teDescricao = "Z9 Manhã", dhData_Inicio = new DateTime(2026, 1, 1, 9, 0, 0), dhData_Fim = new DateTime(2026, 1, 1, 13, 0, 0) }, out _);
                var ok = logic.AtualizaRegisto(new tbPeriodos_Model { inCodigo = id, teDescricao = "Z9 Manhã", dhData_Inicio = new DateTime(2026, 1, 1, 8, 30, 0), dhData_Fim = new DateTime(2026, 1, 1, 13, 0, 0) }, out _);
                var inicio = logic.DevolveRegistos(id).Single().dhData_Inicio.ToString("HH:mm");
                var apaga = logic.ApagaRegisto(id, out _);
                logic.ApagaRegisto(id, out string erro);
                return (inicio, ok, apaga, erro == "O período " + id + " não existe.", logic.DevolveRegistos(id).Count);
            });
            Assert.Equal("08:30", lido);
            Assert.True(atualizado);
            Assert.True(apagado);
            Assert.True(inexistente);
            Assert.Equal(0, vazio);
        }

        [Fact]
        public void TempoNovoFechaOAbertoEDoisAbertosRecusados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTempos WHERE inFuncionario IN (981, 982, 983);" +
                "INSERT INTO tbTempos (inFuncionario, dhInicio, dhFim) VALUES (982, '2026-06-01 08:00', NULL), (982, '2026-06-01 09:00', NULL)");
            BaseDados.Executa("gestocponto", "DELETE FROM tbTempos WHERE inFuncionario = 981");
            var (primeiro, segundo, abertos, doDia, porInicio, recusado, mensagem, ponto) = AspNet.Executa(() =>
            {
                var logic = new tbTempos_Logic();
                var a = logic.AdicionaRegistos(new tbTempos_Model { inFuncionario = 981, dhInicio = new DateTime(2026, 6, 1, 8, 0, 0), teDocumento_Tipo = "OR", inDocumento_Numero = 31 }, out _);
                var b = logic.AdicionaRegistos(new tbTempos_Model { inFuncionario = 981, dhInicio = new DateTime(2026, 6, 2, 10, 30, 0), teDocumento_Tipo = "OR", inDocumento_Numero = 32 }, out _);
                var aberto = logic.DevolveRegistos(981, DateTime.MinValue, DateTime.MinValue, "", 0, true).Single();
                var dia = logic.DevolveRegistos(981, new DateTime(2026, 6, 2), new DateTime(2026, 6, 2), "", 0, false).Count;
                var inicio = logic.DevolveRegistosByDataInicio(981, new DateTime(2026, 6, 2), new DateTime(2026, 6, 2), "OR", 0, false).Single().inDocumento_Numero;
                aberto.inOcupacao = 4;
                logic.AlteraRegisto(aberto, out _);
                var r = logic.AdicionaRegistos(new tbTempos_Model { inFuncionario = 982, dhInicio = new DateTime(2026, 6, 1, 10, 0, 0) }, out string erro);
                var p = new tbTempos_Logic().OfiAdicionaRegistos(new tbTempos_Model { inFuncionario = 981, dhInicio = new DateTime(2026, 6, 3, 8, 0, 0) }, true, out _);
                return (a, b, aberto.inDocumento_Numero + ":" + aberto.dhFim.HasValue, dia, inicio, r, erro, p);
            });
            Assert.True(primeiro);
            Assert.True(segundo);
            Assert.Equal("32:False", abertos);
            Assert.Equal(2, doDia);
            Assert.Equal(32, porInicio);
            Assert.False(recusado);
            Assert.Equal("Erro Grave: Existe mais que um tempo para um funcionario!", mensagem);
            Assert.True(ponto);
            Assert.Equal("2026-06-02 10:30:00", Convert.ToDateTime(BaseDados.Escalar("gestoc", "SELECT dhFim FROM tbTempos WHERE inFuncionario = 981 AND inDocumento_Numero = 31")).ToString("yyyy-MM-dd HH:mm:ss"));
            Assert.Equal(4, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inOcupacao FROM tbTempos WHERE inFuncionario = 981 AND inDocumento_Numero = 32")));
            Assert.Equal(1L, BaseDados.Escalar("gestocponto", "SELECT COUNT(*) FROM tbTempos WHERE inFuncionario = 981"));
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbTempos WHERE inFuncionario = 982"));
        }

        [Fact]
        public void HorasTrabalhadasPorDocumento()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTempos WHERE inFuncionario IN (991, 992);" +
                "INSERT INTO tbTempos (inFuncionario, dhInicio, dhFim, teDocumento_Tipo, inDocumento_Numero) VALUES " +
                "(991, '2026-06-01 08:00', '2026-06-01 09:30', 'OR', 99101), (991, '2026-06-01 10:00', '2026-06-01 11:00', 'OR', 99101)," +
                "(992, '2026-06-01 08:00', '2026-06-01 08:45', 'OR', 99101), (991, '2026-06-01 11:00', '2026-06-01 12:00', 'OR', 99102)," +
                "(991, '2026-06-01 12:00', NULL, 'OR', 99103)");
            var (horas, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbTemposHorasTrabalhadas_Logic();
                return (string.Join(",", logic.DevolveRegistos(new List<int> { 99101, 99102, 99103 }).Select(h => h.inDocumento_Numero + "/" + h.inFuncionario + "=" + h.nuHoras.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture))),
                    logic.DevolveRegistos(new List<int> { 99199 }).Count);
            });
            Assert.Equal("99101/991=2.50,99101/992=0.75,99102/991=1.00", horas);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void OcupacoesLidasEAlteradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTempos_Ocupacoes WHERE inCodigo IN (9981, 9982); INSERT INTO tbTempos_Ocupacoes VALUES (9981, 'Z9 Reparação', 1), (9982, 'Z9 Limpeza', 1)");
            var (alterada, inexistente, lida, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbTempos_Ocupacoes_Logic();
                var ok = logic.AlteraRegistos(new tbTempos_Ocupacoes_Model { inCodigo = 9982, teDescricao = "Z9 Limpeza da oficina", loProdutiva = false }, out _);
                logic.AlteraRegistos(new tbTempos_Ocupacoes_Model { inCodigo = 9989, teDescricao = "Z9" }, out string erro);
                var o = logic.DevolveRegistos(9982).Single();
                return (ok, erro, o.teDescricao + ":" + o.loProdutiva, logic.DevolveRegistos(9989).Count);
            });
            Assert.True(alterada);
            Assert.Equal("A ocupação 9989 não existe.", inexistente);
            Assert.Equal("Z9 Limpeza da oficina:False", lida);
            Assert.Equal(0, vazio);
        }

        [Fact]
        public void MotivosDaOcupacaoCriadosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTempos_Ocupacoes_Motivos WHERE inOcupacao IN (9991, 9992)");
            var (motivos, alterado, apagado, inexistente, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbTempos_Ocupacoes_Motivos_Logic();
                var id = logic.AdicionaRegisto(new tbTempos_Ocupacoes_Motivos_Model { inOcupacao = 9991, teDescricao = "Espera de peças" }, out _);
                logic.AdicionaRegisto(new tbTempos_Ocupacoes_Motivos_Model { inOcupacao = 9991, teDescricao = "Avaria de equipamento" }, out _);
                var ok = logic.AlteraRegisto(new tbTempos_Ocupacoes_Motivos_Model { inCodigo = id, inOcupacao = 9991, teDescricao = "Espera de peças do fornecedor" }, out _);
                var lista = string.Join(",", logic.DevolveRegistos(9991).Select(m => m.teDescricao));
                var apaga = logic.ApagaRegisto(id, out _);
                logic.ApagaRegisto(id, out string erro);
                return (lista, ok, apaga, erro == "O motivo " + id + " não existe.", logic.DevolveRegistos(9992).Count);
            });
            Assert.Equal("Avaria de equipamento,Espera de peças do fornecedor", motivos);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.True(inexistente);
            Assert.Equal(0, vazio);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbTempos_Ocupacoes_Motivos WHERE inOcupacao = 9991"));
        }

        [Fact]
        public void AcessosInseridosListadosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Acessos WHERE byOperador BETWEEN 1000 AND 1099; INSERT INTO tbWeb_Acessos VALUES (1,1001),(2,1001),(1,1002)");
            var (doOperador, daAplicacao, repetido, mensagem, apagado, inexistente, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Acessos_Logic();
                var novo = logic.InsereRegisto(3, 1001, out string m1);
                var repetir = logic.InsereRegisto(3, 1001, out string m2);
                var apagar = logic.ApagaRegisto(2, 1001, out string m3);
                return (string.Join(",", logic.DevolveRegistos(1001, 0).Select(a => a.inAplicacao)),
                    string.Join(",", logic.DevolveRegistos(0, 1).Where(a => a.byOperador >= 1000 && a.byOperador < 1100).Select(a => a.byOperador)),
                    novo && !repetir, m2, apagar, logic.ApagaRegisto(2, 1001, out string m4), logic.DevolveRegistos(1099, 0).Count);
            });
            Assert.Equal("1,3", doOperador);
            Assert.Equal("1001,1002", daAplicacao);
            Assert.True(repetido);
            Assert.Contains("Duplicate", mensagem);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void AgendamentosFiltradosPaginadosEAlterados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Agendamento WHERE IdCliente BETWEEN 1000 AND 1099");
            var (ids, paginas, pagina2, porMatricula, alterado, apagado, inexistente) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Agendamento_Logic();
                var a = logic.AdicionaRegisto(new tbWeb_Agendamento_Model { IdCliente = 1001, Matricula = "AA-00-01", Estado = 1, Data = new DateTime(2026, 3, 1, 9, 0, 0) }, out string m1);
                var b = logic.AdicionaRegisto(new tbWeb_Agendamento_Model { IdCliente = 1001, Matricula = "AA-00-02", Estado = 1, Data = new DateTime(2026, 3, 2, 9, 0, 0) }, out string m2);
                var c = logic.AdicionaRegisto(new tbWeb_Agendamento_Model { IdCliente = 1001, Matricula = "AA-00-01", Estado = 2, Data = new DateTime(2026, 3, 3, 9, 0, 0) }, out string m3);
                logic.DevolveRegistos(0, 1001, "", 0, 2, 2, out int total);
                var segunda = logic.DevolveRegistos(0, 1001, "", 0, 2, 2, out total).Single().Id == c;
                var ok = logic.AtualizaRegisto(new tbWeb_Agendamento_Model { Id = a, IdCliente = 1001, Matricula = "AA-00-01", Estado = 2, Data = new DateTime(2026, 3, 1, 10, 0, 0), Observacoes = "Revisão" }, out string m4);
                return (a > 0 && b > a && c > b, total, segunda,
                    logic.DevolveRegistos(0, 1001, "AA-00-01", 2, null, null, out int t2).Count,
                    ok, logic.ApagaRegisto(b, out string m5), logic.ApagaRegisto(b, out string m6));
            });
            Assert.True(ids);
            Assert.Equal(2, paginas);
            Assert.True(pagina2);
            Assert.Equal(2, porMatricula);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal("Revisão", BaseDados.Escalar("gestoc", "SELECT Observacoes FROM tbWeb_Agendamento WHERE IdCliente = 1001 AND Data = '2026-03-01 10:00:00'"));
        }

        [Fact]
        public void CampanhasPorMarcaEDatas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Campanhas_Linhas; DELETE FROM tbWeb_Campanhas");
            var (naData, noPeriodo, paginas, alterado, inexistente, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Campanhas_Logic();
                var a = logic.AdicionaRegisto(new tbWeb_Campanhas_Model { teDescricao = "Z10 Travões", inMarca = 7, dhDataInicio = new DateTime(2026, 1, 1), dhDataFim = new DateTime(2026, 1, 31) }, out string m1);
                var b = logic.AdicionaRegisto(new tbWeb_Campanhas_Model { teDescricao = "Z10 Filtros", inMarca = 7, dhDataInicio = new DateTime(2026, 1, 15), dhDataFim = new DateTime(2026, 3, 15) }, out string m2);
                logic.AdicionaRegisto(new tbWeb_Campanhas_Model { teDescricao = "Z10 Pneus", inMarca = 8, dhDataInicio = new DateTime(2026, 1, 10), dhDataFim = new DateTime(2026, 1, 20) }, out string m3);
                var m = DateTime.MinValue;
                var data = string.Join(",", logic.DevolveRegistos(0, 7, m, m, new DateTime(2026, 1, 20), null, null, out int t1).Select(c => c.teDescricao));
                var periodo = string.Join(",", logic.DevolveRegistos(0, 0, new DateTime(2026, 1, 1), new DateTime(2026, 1, 31), m, null, null, out int t2).Select(c => c.teDescricao));
                logic.DevolveRegistos(0, 0, m, m, m, 1, 2, out int total);
                var ok = logic.AtualizaRegisto(new tbWeb_Campanhas_Model { inCodigo = b, teDescricao = "Z10 Filtros de óleo", inMarca = 7, dhDataInicio = new DateTime(2026, 2, 1), dhDataFim = new DateTime(2026, 3, 15) }, out string m4);
                return (data, periodo, total, ok, logic.AtualizaRegisto(new tbWeb_Campanhas_Model { inCodigo = -1, teDescricao = "x" }, out string m5),
                    logic.DevolveRegistos(0, 9, m, m, m, 1, 10, out int t3).Count);
            });
            Assert.Equal("Z10 Travões,Z10 Filtros", naData);
            Assert.Equal("Z10 Travões,Z10 Pneus", noPeriodo);
            Assert.Equal(2, paginas);
            Assert.True(alterado);
            Assert.False(inexistente);
            Assert.Equal(0, nenhuma);
            Assert.Equal("Z10 Filtros de óleo", BaseDados.Escalar("gestoc", "SELECT teDescricao FROM tbWeb_Campanhas WHERE dhDataInicio = '2026-02-01'"));
        }

        [Fact]
        public void LinhasDaCampanha()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Campanhas_Linhas; DELETE FROM tbWeb_Campanhas; INSERT INTO tbWeb_Campanhas VALUES (9001,'Z10 A',7,'2026-01-01','2026-01-31'),(9002,'Z10 B',7,'2026-01-01','2026-01-31')");
            var (artigos, paginas, semCampanha, mensagem, apagado, inexistente, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Campanhas_Linhas_Logic();
                var a = logic.AdicionaRegisto(new tbWeb_Campanhas_Linhas_Model { inCampanha = 9001, inArtigo = 11, nuDesconto = 10m }, out string m1);
                logic.AdicionaRegisto(new tbWeb_Campanhas_Linhas_Model { inCampanha = 9001, inArtigo = 12, nuDesconto = 15.5m }, out string m2);
                logic.AdicionaRegisto(new tbWeb_Campanhas_Linhas_Model { inCampanha = 9002, inArtigo = 13, nuDesconto = 5m }, out string m3);
                var falhada = logic.AdicionaRegisto(new tbWeb_Campanhas_Linhas_Model { inCampanha = 9999, inArtigo = 14, nuDesconto = 5m }, out string m4);
                var lista = string.Join(",", logic.DevolveRegistos(0, 9001, null, null, out int t1).Select(l => l.inArtigo + ":" + l.nuDesconto.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                logic.DevolveRegistos(0, 0, 1, 2, out int total);
                return (lista, total, falhada, m4, logic.ApagaRegisto(a, out string m5), logic.ApagaRegisto(a, out string m6), logic.DevolveRegistos(0, 9003, 1, 10, out int t2).Count);
            });
            Assert.Equal("11:10.00,12:15.50", artigos);
            Assert.Equal(2, paginas);
            Assert.Equal(0, semCampanha);
            Assert.Contains("foreign key", mensagem);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(0, nenhuma);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_Campanhas_Linhas"));
        }

        [Fact]
        public void FormatosDeDocumentoValidadosEGravados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_FormatoDocumento");
            var (id, porFormato, semPonto, semObservacao, alterado, apagado, inexistente) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_FormatoDocumento_Logic();
                var pdf = logic.AdicionaRegisto(new tbWeb_FormatoDocumento_Model { teDesignacao = "Z10 PDF", teFormato = ".pdf", teObservacao = "Documentos" }, out string m1);
                var jpg = logic.AdicionaRegisto(new tbWeb_FormatoDocumento_Model { teDesignacao = "Z10 Imagem", teFormato = ".jpg", teObservacao = "Fotos" }, out string m2);
                logic.AdicionaRegisto(new tbWeb_FormatoDocumento_Model { teDesignacao = "Z10 Sem ponto", teFormato = "png", teObservacao = "x" }, out string m3);
                logic.AdicionaRegisto(new tbWeb_FormatoDocumento_Model { teDesignacao = "Z10 Sem obs", teFormato = ".png" }, out string m4);
                var ok = logic.AtualizaRegisto(new tbWeb_FormatoDocumento_Model { inId = jpg, teDesignacao = "Z10 Imagem JPEG", teFormato = ".jpg", teObservacao = "Fotos" }, out string m5);
                return (pdf > 0 && jpg > pdf && logic.DevolveRegistos(pdf, "", "").Single().teFormato == ".pdf",
                    string.Join(",", logic.DevolveRegistos(0, "Z10", ".jpg").Select(f => f.teDesignacao)), m3, m4, ok,
                    logic.ApagaRegisto(pdf, out string m6), logic.ApagaRegisto(pdf, out string m7));
            });
            Assert.True(id);
            Assert.Equal("Z10 Imagem JPEG", porFormato);
            Assert.Equal("O formato deve começar com o caracter '.'", semPonto);
            Assert.Equal("Observação Incorreta", semObservacao);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_FormatoDocumento"));
        }

        [Fact]
        public void TiposDeDocumentoValidadosEGravados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_TipoDocumento");
            var (porNome, semDesignacao, mensagem, alterado, apagado, inexistente, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_TipoDocumento_Logic();
                var a = logic.AdicionaRegisto(new tbWeb_TipoDocumento_Model { teDesignacao = "Z10 Manual", teObservacao = "Manuais" }, out string m1);
                logic.AdicionaRegisto(new tbWeb_TipoDocumento_Model { teDesignacao = "Z10 Catálogo", teObservacao = "Catálogos" }, out string m2);
                var falhado = logic.AdicionaRegisto(new tbWeb_TipoDocumento_Model { teObservacao = "x" }, out string m3);
                var ok = logic.AtualizaRegisto(new tbWeb_TipoDocumento_Model { inId = a, teDesignacao = "Z10 Manual técnico", teObservacao = "Manuais" }, out string m4);
                return (string.Join(",", logic.DevolveRegistos(0, "Manual").Select(t => t.teDesignacao)), falhado, m3, ok,
                    logic.ApagaRegisto(a, out string m5), logic.ApagaRegisto(a, out string m6), logic.DevolveRegistos(0, "Z10 Nada").Count);
            });
            Assert.Equal("Z10 Manual técnico", porNome);
            Assert.Equal(0, semDesignacao);
            Assert.Equal("Designação Incorreta", mensagem);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(0, nenhum);
            Assert.Equal("Z10 Catálogo", BaseDados.Escalar("gestoc", "SELECT teDesignacao FROM tbWeb_TipoDocumento"));
        }

        [Fact]
        public void DocumentosComFormatoETipo()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Documento; DELETE FROM tbWeb_FormatoDocumento; DELETE FROM tbWeb_TipoDocumento;" +
                "INSERT INTO tbWeb_FormatoDocumento VALUES (9001,'Z10 PDF','.pdf','x'); INSERT INTO tbWeb_TipoDocumento VALUES (9001,'Z10 Manual','x')");
            var (id, lido, formatoInvalido, tipoInvalido, semFicheiro, alterado, apagado) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Documento_Logic();
                var novo = logic.AdicionaRegisto(new tbWeb_Documento_Model { inFormatoDocumneto = 9001, inTipoDocumento = 9001, teDesignacao = "Z10 Manual do portal", teObservacao = "v1", teCaminho = "/docs/manual.pdf" }, out string m1);
                logic.AdicionaRegisto(new tbWeb_Documento_Model { inFormatoDocumneto = 9002, inTipoDocumento = 9001, teDesignacao = "x", teObservacao = "x", teCaminho = "x" }, out string m2);
                logic.AdicionaRegisto(new tbWeb_Documento_Model { inFormatoDocumneto = 9001, inTipoDocumento = 9002, teDesignacao = "x", teObservacao = "x", teCaminho = "x" }, out string m3);
                logic.AdicionaRegisto(new tbWeb_Documento_Model { inFormatoDocumneto = 9001, inTipoDocumento = 9001, teDesignacao = "x", teObservacao = "x" }, out string m4);
                var doc = logic.DevolveRegistos(0, "portal").Single();
                doc.teObservacao = "v2";
                var ok = logic.AtualizaRegisto(doc, out string m5);
                return (novo, doc.inFormatoDocumneto + ":" + doc.teCaminho, m2, m3, m4, ok, logic.ApagaRegisto(novo + 1, out string m6));
            });
            Assert.True(id > 0);
            Assert.Equal("9001:/docs/manual.pdf", lido);
            Assert.Equal("Formato inválido", formatoInvalido);
            Assert.Equal("Tipo documento inválido", tipoInvalido);
            Assert.Equal("Escolha um Ficheiro", semFicheiro);
            Assert.True(alterado);
            Assert.False(apagado);
            Assert.Equal("v2", BaseDados.Escalar("gestoc", "SELECT teObservacao FROM tbWeb_Documento"));
        }

        [Fact]
        public void DocumentosDasFiliais()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_DocumentosFiliais; INSERT INTO tbWeb_DocumentosFiliais VALUES (1,1,'FT'),(1,2,'GT')");
            var (daFilial, repetido, mensagem, apagado, inexistente, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_DocumentosFiliais_Logic();
                var novo = logic.AdicionaRegisto(new tbWeb_DocumentosFiliais_Model { inFilial = 1, inArmazem = 1, teDocumento_Tipo = "OR" }, out string m1);
                var repetir = logic.AdicionaRegisto(new tbWeb_DocumentosFiliais_Model { inFilial = 1, inArmazem = 1, teDocumento_Tipo = "OR" }, out string m2);
                var lista = string.Join(",", logic.DevolveRegistos(1, 1, "").Select(d => d.teDocumento_Tipo));
                return (lista, novo && !repetir, m2, logic.ApagaRegisto(1, 2, "GT", out string m3), logic.ApagaRegisto(1, 2, "GT", out string m4), logic.DevolveRegistos(2, 0, "").Count);
            });
            Assert.Equal("FT,OR", daFilial);
            Assert.True(repetido);
            Assert.Contains("Duplicate", mensagem);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void MensagensEntreOperadores()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Mensagens");
            var (enviadas, naoLidas, pagina2, total, lida, apagado, inexistente) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Mensagens_Logic();
                var a = logic.AdicionaRegisto(new tbWeb_Mensagens_Model { byOperador_Envio = 1, byOperador_Destino = 2, teMensagem = "Z10 um", dhData = new DateTime(2026, 1, 1) }, out string m1);
                var b = logic.AdicionaRegisto(new tbWeb_Mensagens_Model { byOperador_Envio = 1, byOperador_Destino = 2, teMensagem = "Z10 dois", dhData = new DateTime(2026, 1, 2) }, out string m2);
                logic.AdicionaRegisto(new tbWeb_Mensagens_Model { byOperador_Envio = 3, byOperador_Destino = 2, teMensagem = "Z10 três", dhData = new DateTime(2026, 1, 3) }, out string m3);
                var mensagem = logic.DevolveRegistos(a, 0, 0, null).Single();
                mensagem.loLida = true;
                var ok = logic.AtualizaRegisto(mensagem, out string m4);
                var segunda = string.Join(",", logic.DevolveRegistosFuncionario(0, 2, 2, 2, null, out int totalRegistos).Select(m => m.teMensagem));
                return (string.Join(",", logic.DevolveRegistos(0, 1, 2, null).Select(m => m.teMensagem)),
                    logic.DevolveRegistosFuncionario(0, 2, 1, 10, false, out int t2).Count, segunda, totalRegistos, ok,
                    logic.ApagaRegisto(b, out string m5), logic.ApagaRegisto(b, out string m6));
            });
            Assert.Equal("Z10 dois,Z10 um", enviadas);
            Assert.Equal(2, naoLidas);
            Assert.Equal("Z10 um", pagina2);
            Assert.Equal(3, total);
            Assert.True(lida);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(1, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT loLida FROM tbWeb_Mensagens WHERE teMensagem = 'Z10 um'")));
        }

        [Fact]
        public void MensagensDaOficina()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Mensagens_Oficina");
            var (doDocumento, paginas, naoLidas, alterado, apagado, inexistente, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Mensagens_Oficina_Logic();
                var a = logic.AdicionaRegisto(new tbWeb_Mensagens_Oficina_Model { inCliente = 1001, teDocumento_Tipo = "OR", inDocumento_Numero = 15, teMensagem = "Z10 viatura pronta", dhData = new DateTime(2026, 1, 1) }, out string m1);
                var b = logic.AdicionaRegisto(new tbWeb_Mensagens_Oficina_Model { inCliente = 1001, teDocumento_Tipo = "OR", inDocumento_Numero = 16, teMensagem = "Z10 orçamento", dhData = new DateTime(2026, 1, 2) }, out string m2);
                logic.AdicionaRegisto(new tbWeb_Mensagens_Oficina_Model { inCliente = 1002, teDocumento_Tipo = "OR", inDocumento_Numero = 15, teMensagem = "Z10 outra", dhData = new DateTime(2026, 1, 3) }, out string m3);
                var mensagem = logic.DevolveRegistos(0, 1001, 15, "OR", null, null, null, out int t1).Single();
                mensagem.loLida = true;
                var ok = logic.AtualizaRegisto(mensagem, out string m4);
                logic.DevolveRegistos(0, 0, 0, "", null, 1, 2, out int total);
                return (mensagem.teMensagem, total, logic.DevolveRegistos(0, 1001, 0, "", false, null, null, out int t2).Single().inCodigo == b, ok,
                    logic.ApagaRegisto(b, out string m5), logic.ApagaRegisto(b, out string m6), logic.DevolveRegistos(0, 1099, 0, "", null, 1, 10, out int t3).Count);
            });
            Assert.Equal("Z10 viatura pronta", doDocumento);
            Assert.Equal(2, paginas);
            Assert.True(naoLidas);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(0, nenhuma);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_Mensagens_Oficina"));
        }

        [Fact]
        public void PromocoesNoPeriodo()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Promocoes_Conteudo; DELETE FROM tbWeb_Promocoes");
            var (noPeriodo, paginas, alterado, comConteudo, apagado, inexistente, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Promocoes_Logic();
                var a = logic.AdicionaRegisto(new tbWeb_Promocoes_Model { teDescricao = "Z10 Inverno", dhDataInicio = new DateTime(2026, 1, 1), dhDataFim = new DateTime(2026, 2, 28) }, out string m1);
                var b = logic.AdicionaRegisto(new tbWeb_Promocoes_Model { teDescricao = "Z10 Verão", dhDataInicio = new DateTime(2026, 6, 1), dhDataFim = new DateTime(2026, 8, 31) }, out string m2);
                var c = logic.AdicionaRegisto(new tbWeb_Promocoes_Model { teDescricao = "Z10 Páscoa", dhDataInicio = new DateTime(2026, 3, 20), dhDataFim = new DateTime(2026, 4, 10) }, out string m3);
                new tbWeb_Promocoes_Conteudo_Logic().AdicionaRegisto(new tbWeb_Promocoes_Conteudo_Model { inPromocao = c, teCaminho = "/tmp/x.jpg" }, out string m4);
                var periodo = string.Join(",", logic.DevolveRegistos(0, new DateTime(2026, 2, 1), new DateTime(2026, 3, 31), null, null, out int t1).Select(p => p.teDescricao));
                logic.DevolveRegistos(0, DateTime.MinValue, DateTime.MinValue, 1, 2, out int total);
                var ok = logic.AtualizaRegisto(new tbWeb_Promocoes_Model { inCodigo = b, teDescricao = "Z10 Verão quente", dhDataInicio = new DateTime(2026, 6, 1), dhDataFim = new DateTime(2026, 9, 30) }, out string m5);
                return (periodo, total, ok, logic.ApagaRegisto(c, out string m6), logic.ApagaRegisto(a, out string m7), logic.ApagaRegisto(a, out string m8),
                    logic.DevolveRegistos(0, new DateTime(2027, 1, 1), new DateTime(2027, 12, 31), 1, 10, out int t2).Count);
            });
            Assert.Equal("Z10 Inverno,Z10 Páscoa", noPeriodo);
            Assert.Equal(2, paginas);
            Assert.True(alterado);
            Assert.False(comConteudo);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(0, nenhuma);
            Assert.Equal("Z10 Verão quente", BaseDados.Escalar("gestoc", "SELECT teDescricao FROM tbWeb_Promocoes WHERE dhDataFim = '2026-09-30'"));
        }

        [Fact]
        public void ConteudosEFotosDasPromocoes()
        {
            var pasta = Path.Combine(Path.GetTempPath(), "z10dossiers");
            if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
            var anterior = BaseDados.Escalar("gestoc", "SELECT teValor FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'");
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Promocoes_Conteudo; DELETE FROM tbWeb_Promocoes; INSERT INTO tbWeb_Promocoes VALUES (9001,'Z10 Inverno','2026-01-01 08:00','2026-02-28');" +
                "REPLACE INTO tbGlobais VALUES ('Viaturas;Dossiers;Pasta','" + pasta + "')");
            try
            {
                var (caminho, segundo, lista, alterado, apagado, inexistente, semPromocao) = AspNet.Executa(() =>
                {
                    var logic = new tbWeb_Promocoes_Conteudo_Logic();
                    var foto = new Foto_Model { TipoFicheiro = ".jpg", Bytes = new byte[] { 1, 2, 3 } };
                    var id = logic.AdicionaFotosPromocoes(foto, 9001, 0, out string m1);
                    var id2 = logic.AdicionaFotosPromocoes(foto, 9001, 0, out string m2);
                    var conteudo = logic.DevolveRegistos(id, 9001).Single();
                    var outro = logic.DevolveRegistos(id2, 0).Single();
                    conteudo.teCaminho = "/tmp/z10.jpg";
                    var ok = logic.AtualizaRegisto(conteudo, out string m3);
                    bool recusada;
                    try { logic.AdicionaFotosPromocoes(foto, 9999, 0, out string m4); recusada = false; }
                    catch (ArgumentException) { recusada = true; }
                    return (logic.DevolveRegistos(id, 0).Single().teCaminho == "/tmp/z10.jpg" ? outro.teCaminho : "", id2 > id,
                        logic.DevolveRegistos(0, 9001).Count, ok, logic.ApagaRegisto(id, 9001, out string m5), logic.ApagaRegisto(id, 9001, out string m6), recusada);
                });
                Assert.StartsWith(Path.Combine(pasta, "Campanhas", "9001"), caminho.Replace('\\', '/'));
                Assert.EndsWith(".jpg", caminho);
                Assert.True(segundo);
                Assert.Equal(2, lista);
                Assert.True(alterado);
                Assert.True(apagado);
                Assert.False(inexistente);
                Assert.True(semPromocao);
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(pasta, "Campanhas", "9001", "9001_01.jpg")));
                Assert.Equal("9001_01.jpg;9001_02.jpg", string.Join(";", Directory.GetFiles(Path.Combine(pasta, "Campanhas", "9001")).Select(Path.GetFileName).OrderBy(n => n)));
            }
            finally
            {
                BaseDados.Executa("gestoc", anterior == null ? "DELETE FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'"
                    : "UPDATE tbGlobais SET teValor = '" + anterior + "' WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'");
                if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
            }
        }

        [Fact]
        public void UtilizadoresComSenhaEncriptada()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Utilizadores WHERE Utilizador LIKE 'z10%'");
            var (novo, repetido, existe, porNome, senha, alterado, apagado) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Utilizadores_Logic();
                var ok = logic.AdicionaRegisto(new tbWeb_Utilizadores_Model { Utilizador = "z10ana", IdCliente = 1001, Nome = "Z10 Ana Sousa", Email = "ana@z10.pt", NifRegisto = "500000001",
                    SenhaAcesso = "segredo", ChaveDesbloqueio = "desbloqueio01", Chave = "aplicacao" }, out string m1);
                logic.AdicionaRegisto(new tbWeb_Utilizadores_Model { Utilizador = "z10rui", IdCliente = 1001, Nome = "Z10 Rui", SenhaAcesso = "outra", ChaveDesbloqueio = "desbloqueio02", Chave = "aplicacao" }, out string m2);
                var repetir = logic.AdicionaRegisto(new tbWeb_Utilizadores_Model { Utilizador = "z10ana", IdCliente = 1, SenhaAcesso = "x", ChaveDesbloqueio = "desbloqueio03", Chave = "aplicacao" }, out string m3);
                var ana = logic.DevolveRegistos("", 0, "", "", "Ana Sousa", 1, 10, out int t1).Single();
                ana.SenhaAcesso = "nova senha";
                ana.Chave = "aplicacao";
                var mudou = logic.AtualizaRegisto(ana, out string m4);
                var lida = logic.DevolveRegistos("z10ana", 0, "", "", "", null, null, out int t2).Single();
                logic.DevolveRegistos("", 1001, "", "", "", 1, 1, out int paginas);
                return (ok && paginas == 2, !repetir && m3.Contains("Duplicate"), logic.ExisteUtilizador("z10ana", out string m5) && !logic.ExisteUtilizador("z10nada", out string m6),
                    ana.Email, lida.SenhaAcesso != "nova senha" && logic.DesencriptaSenha(lida.SenhaAcesso, "desbloqueio01", "aplicacao") == "nova senha", mudou,
                    logic.ApagaRegisto("z10rui", out string m7) && !logic.ApagaRegisto("z10rui", out string m8));
            });
            Assert.True(novo);
            Assert.True(repetido);
            Assert.True(existe);
            Assert.Equal("ana@z10.pt", porNome);
            Assert.True(senha);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_Utilizadores WHERE Utilizador LIKE 'z10%'"));
        }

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
            BaseDados.Executa("gestoc", Preparacao + ";UPDATE tbCCCliDocumentos SET loFinanceiro = 1 WHERE teCodigo = 'Z1FT'");
            BaseDados.Executa("gestochistorico", "DELETE FROM tbRemocoes WHERE teDocumento_tipo LIKE 'Z1%'; DELETE FROM tbVendas_LinhasHistorico WHERE teDocumento_Tipo = 'Z1FT'");
            var (primeiro, segundo, semSerie, pagina, totalPaginas, porCliente, nenhum, estado, anulado, idLinha) = AspNet.Executa(() =>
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
                var linha = new tbVendas_Linhas_Logic().DevolveRegistos(0, n1, "Z1FT", "", "", 0, "").Single().inCodigo;
                var anula = logic.AnularVenda(new tbVendas_Cabecalhos_Model { teDocumento_Tipo = "Z1FT", inDocumento_Numero = n1 }, 5, "Erro", out _);
                return (n1, n2, n0, lista.Single().inDocumento_Numero, paginas, cliente, vazio, mudou, anula, linha);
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
            Assert.Equal(idLinha + ":Z1-FLT", BaseDados.Escalar("gestochistorico", "SELECT GROUP_CONCAT(inCodigo, ':', teReferencia) FROM tbVendas_LinhasHistorico WHERE teDocumento_Tipo = 'Z1FT' AND inDocumento_Numero = 11"));
        }

        /// <summary>
        /// Numbering by the branch counters: the counter update releases the type's lock, so the next sale
        /// (also through the webshop variant) and the next purchase of the type get their numbers; the sale's fiscal QR text
        /// names the issuing branch's company (field A).
        /// </summary>
        [Fact]
        public void NumeradoresDaFilialLibertamOTipoDeDocumento()
        {
            var ficheiro = Path.Combine(AspNet.RaizWeb, "Configuracoes", "Online", "Configuracoes.xml");
            var original = File.ReadAllText(ficheiro);
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'Z1FN'; DELETE FROM tbCompras_Cabecalhos WHERE teDocumento_Tipo IN ('Z2FN', 'Z2GN');" +
                "DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'Z1FN'; INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo, teDocumento_Fiscal, teFiliais_Numeradores) VALUES ('Z1FN','Fatura Z1',0,'FT','63;4;4');" +
                "DELETE FROM tbEmpresas WHERE byCodigo IN (63, 64); INSERT INTO tbEmpresas (byCodigo, teDesignacao_Primeira, teContribuinte) VALUES (63, 'Peças Z1', '506300003'), (64, 'Armazém Z2', '');" +
                "DELETE FROM tbCCForDocumentos WHERE teCodigo IN ('Z2FN', 'Z2GN'); INSERT INTO tbCCForDocumentos (teCodigo, teDescricao, byTipo, teDocumento_Fiscal, teFiliais_Numeradores) VALUES ('Z2FN','Fatura Z2',0,'FT','63;7;7'), ('Z2GN','Guia Z2',1,'GR','64;0;0')");
            try
            {
                File.WriteAllText(ficheiro, original.Replace("Id=\"global_NumeradoresAtualizados\" Designacao=\"Numeradores de documentos atualizados\" Valor=\"true\"",
                    "Id=\"global_NumeradoresAtualizados\" Designacao=\"Numeradores de documentos atualizados\" Valor=\"false\""));
                var numeros = AspNet.Executa(() =>
                {
                    var vendas = new tbVendas_Cabecalhos_Logic();
                    var compras = new tbCompras_Cabecalhos_Logic();
                    var v1 = vendas.AdicionaRegisto(new tbVendas_Cabecalhos_Model { teDocumento_Tipo = "Z1FN", byFilial = 63, byArmazem = 1, inEntidade = 77, dhData_Emissao = new DateTime(2026, 3, 2), moTotal_Liquido = 10 }, out string m1, new List<Tuple<int, decimal>>());
                    var v2 = vendas.AdicionaRegistoSincWebshop(new tbVendas_Cabecalhos_Model { teDocumento_Tipo = "Z1FN", byFilial = 63, byArmazem = 1, inEntidade = 78, dhData_Emissao = new DateTime(2026, 3, 2), moTotal_Liquido = 20 }, false, out string m2, new List<Tuple<int, decimal>>());
                    var c1 = compras.AdicionaRegisto(new tbCompras_Cabecalhos_Model { teDocumento_Tipo = "Z2FN", byFilial = 63, byArmazem = 1, inFornecedor = 5, dhData_Emissao = new DateTime(2026, 3, 2) }, out string m3, new List<Tuple<int, decimal>>());
                    var c2 = compras.AdicionaRegisto(new tbCompras_Cabecalhos_Model { teDocumento_Tipo = "Z2FN", byFilial = 63, byArmazem = 1, inFornecedor = 5, dhData_Emissao = new DateTime(2026, 3, 3) }, out string m4, new List<Tuple<int, decimal>>());
                    // A transport document whose AT code can't be made (its branch's company has no tax number) is not reported as done.
                    var g1 = compras.AdicionaRegisto(new tbCompras_Cabecalhos_Model { teDocumento_Tipo = "Z2GN", byFilial = 64, byArmazem = 1, inFornecedor = 5, dhData_Emissao = new DateTime(2026, 3, 3) }, out string m5, new List<Tuple<int, decimal>>());
                    return string.Join(",", v1 + ":" + m1, v2 + ":" + m2, c1 + ":" + m3, c2 + ":" + m4, g1 + ":" + m5);
                });
                Assert.Equal("5:OK,6:OK,8:OK,9:OK,0:Erro ao gerar o Código AT. Filial nº 64 sem número de contribuinte.", numeros);
            }
            finally
            {
                File.WriteAllText(ficheiro, original);
            }
            Assert.Equal("A:506300003*B:999999990*D:Z1FN*F:20260302*G:Z1FN /5*H:0*O:10.00*Q:", BaseDados.Escalar("gestoc", "SELECT teQrCode FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'Z1FN' AND inDocumento_Numero = 5"));
            Assert.Equal("63;6;6|0", BaseDados.Escalar("gestoc", "SELECT CONCAT(teFiliais_Numeradores, '|', loBloqueado) FROM tbCCCliDocumentos WHERE teCodigo = 'Z1FN'"));
            Assert.Equal("63;9;9|0", BaseDados.Escalar("gestoc", "SELECT CONCAT(teFiliais_Numeradores, '|', loBloqueado) FROM tbCCForDocumentos WHERE teCodigo = 'Z2FN'"));
        }

        [Fact]
        public void LinhasDeGuiaTransferemStockFiltradasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Guias_Linhas WHERE teGuia_Tipo LIKE 'Z1%'; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo LIKE 'Z1%';" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, byArmazem) VALUES ('Z1GT',5,77,'2026-03-02',2);" +
                "DELETE FROM tbCCCliDocumentos WHERE teCodigo IN ('Z1GT', 'Z1GE'); INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo, byProcesso, loStock_Movimenta, loStock_Entrada) VALUES ('Z1GT','Guia Z1',1,2,1,0), ('Z1GE','Guia de entrada Z1',1,0,1,1);" +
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
                var restam = logic.DevolveRegistos(0, 5, "Z1GT", "", "", 0).Count;
                // Deleting undoes each movement: the transfer to the header's warehouse, and an entry.
                var entrada = logic.AdicionaLinha(new List<tbVendas_Guias_Linhas_Model> { new tbVendas_Guias_Linhas_Model { teGuia_Tipo = "Z1GE", inGuia_Numero = 1, inArtigo = 9101, byArmazem = 1, nuQuantidade = 3, inEntidade = 77 } }, out _);
                if (!logic.ApagaLinha(novas[0], out _) || !logic.ApagaLinha(entrada[0], out _)) mau = "não apagou";
                return (novas.Count, string.Join(",", filtradas.Select(l => l.inNumero_Linha + ":" + l.nuQuantidade + ":" + l.loGuia_Saida)), nenhuma, ok, restam, mau);
            });
            Assert.Equal(2, ids);
            Assert.Equal("1:2:True", filtro);
            Assert.Equal(0, vazio);
            Assert.True(alterou);
            Assert.Equal(1, restantes);
            Assert.Equal("0:Documento nao identificado!", recusa);
            Assert.Equal("1:10.000,2:0.000|10", BaseDados.Escalar("gestoc", "SELECT CONCAT(GROUP_CONCAT(byArmazem, ':', nuStock ORDER BY byArmazem), '|', (SELECT nuStock_Real FROM tbArtigos WHERE inNumero = 9101)) FROM tbStocks WHERE inArtigo = 9101"));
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
            BaseDados.Executa("gestoc", Preparacao + ";INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, teMatricula) VALUES ('Z1FT',30,77,'2026-03-02','AA-11-22')" +
                ";DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'Z1NC'; INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo, loStock_Movimenta, loStock_Entrada) VALUES ('Z1NC','Nota de crédito Z1',0,1,1)");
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
                var devolvida = logic.AdicionaLinha(new List<tbVendas_Linhas_Model> {
                    new tbVendas_Linhas_Model { teDocumento_Tipo = "Z1NC", inDocumento_Numero = 30, inArtigo = 9101, byArmazem = 1, teReferencia = "Z1-FLT", nuQuantidade = 3, inEntidade = 77 } }, out _);
                ok &= logic.ApagaLinha(devolvida[0], out _);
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

        /// <summary>
        /// Supplier document types: lookups (all, one, internal integration), level, lock and unlock, counter update.
        /// </summary>
        [Fact]
        public void TiposDeDocumentoDeFornecedor()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCCForDocumentos WHERE teCodigo LIKE 'Z2%';" +
                "INSERT INTO tbCCForDocumentos (teCodigo, teDescricao, byTipo, teDocumento_Fiscal, inNumerador, teFiliais_Numeradores, loIntegracao_Interna) VALUES " +
                "('Z2F','Z2 Fatura fornecedor',0,'FT',40,'1;10;2;25',1),('Z2G','Z2 Guia fornecedor',1,'GR',7,'',0)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCCForDocumentos_Logic();
                var todos = logic.DevolveRegistos("").Where(d => d.teCodigo.StartsWith("Z2")).Select(d => d.teCodigo);
                var fatura = logic.DevolveRegistosNumeradores("Z2F").Single();
                var lida = fatura.teDocumento_Fiscal + "|" + fatura.teFiliais_Numeradores;
                var internos = logic.DevolveRegistosIntegracaoInterna("").Where(d => d.teCodigo.StartsWith("Z2")).Select(d => d.teCodigo);
                var primeiro = logic.ValidaDocumentoBloqueado("Z2G");
                var segundo = logic.ValidaDocumentoBloqueado("Z2G");
                var desbloqueia = logic.DesbloqueiaDocumento("Z2G");
                fatura.inNumerador = 41;
                fatura.teFiliais_Numeradores = "1;41;2;25";
                var altera = logic.AlteraRegisto(fatura, out string mensagem);
                var inexistente = logic.AlteraRegisto(new tbCCForDocumentos_Model { teCodigo = "Z2X", teDescricao = "Nada" }, out string mensagemErro);
                return (string.Join(",", todos), lida, string.Join(",", internos),
                    primeiro + "|" + segundo + "|" + desbloqueia, logic.DevolveNivelDocumento_PorCodigo("Z2G") + "|" + logic.DevolveNivelDocumento_PorCodigo("Z2X"),
                    altera + "|" + mensagem, inexistente + "|" + mensagemErro);
            });
            Assert.Equal("Z2F,Z2G", r.Item1);
            Assert.Equal("FT|1;10;2;25", r.Item2);
            Assert.Equal("Z2F", r.Item3);
            Assert.Equal("False|True|True", r.Item4);
            Assert.Equal("1|-1", r.Item5);
            Assert.Equal("True|", r.Item6);
            Assert.Equal("False|Tipo de documento inexistente: Z2X", r.Item7);
            Assert.Equal("41|1;41;2;25|0", BaseDados.Escalar("gestoc",
                "SELECT CONCAT(inNumerador, '|', teFiliais_Numeradores, '|', loBloqueado) FROM tbCCForDocumentos WHERE teCodigo = 'Z2F'"));
            Assert.Equal(0, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT loBloqueado FROM tbCCForDocumentos WHERE teCodigo = 'Z2G'")));
        }

        /// <summary>
        /// Supplier history: two documents of one supplier and one of another, read back by supplier and type, paged,
        /// with an empty result; the codes follow the highest one.
        /// </summary>
        [Fact]
        public void HistoricoDeFornecedor()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCCForHistorico WHERE teDocTipo LIKE 'Z2%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCCForHistorico_Logic();
                var antes = logic.GetMaxInCodigo();
                var escritas = new List<string>();
                foreach (var (tipo, numero, fornecedor, valor) in new[] { ("Z2F", 1, 9201, 100m), ("Z2F", 2, 9201, 50m), ("Z2N", 1, 9202, 30m) })
                {
                    var ok = logic.AdicionaRegisto(new tbCCForHistorico_Model { teDocTipo = tipo, inDocNumero = numero, inFornecedor = fornecedor, dhDatEmissao = DateTime.Today,
                        dhDatVencimento = DateTime.Today.AddDays(30), teDescricao = "FATURA Nº " + numero, moCredito = valor, moTotal = valor, byFilial = 1, nuCambio = 1,
                        dhData_Liquidacao = DateTime.Now, dhData_Execucao = DateTime.Now, dhData_Transferencia = DateTime.Now }, out string mensagem);
                    escritas.Add(ok + mensagem);
                }
                var doFornecedor = logic.DevolveRegistos(9201, new List<string> { "Z2F", "Z2N" }, DateTime.Today, DateTime.Today, 1, null, null, "", out string query);
                var pagina2 = logic.DevolveRegistos(9201, new List<string> { "Z2F" }, null, null, 0, 2, 1, "", out _);
                var soNotas = logic.DevolveRegistos(0, new List<string> { "Z2F", "Z2N" }, null, null, 0, null, null, "Z2N", out _);
                var vazio = logic.DevolveRegistos(9201, new List<string> { "Z2F" }, DateTime.Today.AddDays(1), null, 0, null, null, "", out _);
                return (string.Join(",", escritas), string.Join(",", doFornecedor.Select(h => h.inDocNumero + ":" + h.moCredito.ToString("0"))),
                    pagina2.Single().inDocNumero, soNotas.Single().inFornecedor, vazio.Count, query.Contains("tbCCForHistorico"), logic.GetMaxInCodigo() - antes);
            });
            Assert.Equal("True,True,True", r.Item1);
            Assert.Equal("1:100,2:50", r.Item2);
            Assert.Equal(2, r.Item3);
            Assert.Equal(9202, r.Item4);
            Assert.Equal(0, r.Item5);
            Assert.True(r.Item6);
            Assert.Equal(3, r.Item7);
            Assert.Equal(150m, Convert.ToDecimal(BaseDados.Escalar("gestoc", "SELECT SUM(moCredito) FROM tbCCForHistorico WHERE inFornecedor = 9201 AND teDocTipo LIKE 'Z2%'")));
        }

        /// <summary>
        /// Supplier open items: written with the next code, read by kind and type, paged; the same document twice is refused.
        /// </summary>
        [Fact]
        public void PendentesDeFornecedor()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCCForPendentes WHERE teDocTipo LIKE 'Z2%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCCForPendentes_Logic();
                var escritas = new List<string>();
                foreach (var (tipo, numero, byTipo, valor) in new[] { ("Z2F", 1, 3, 100m), ("Z2F", 2, 3, 60m), ("Z2G", 1, 4, 10m), ("Z2F", 1, 3, 100m) })
                {
                    var ok = logic.AdicionaRegisto(new tbCCForPendentes_Model { teDocTipo = tipo, inDocNumero = numero, inFornecedor = 9201, byTipo = byTipo, dhDatEmissao = DateTime.Today,
                        dhDatVencimento = DateTime.Today.AddDays(numero), moValor = valor, moPendente = valor, byFilial = 1, nuCambio = 1, dhData_Execucao = DateTime.Now }, out string mensagem);
                    escritas.Add(ok + (ok ? "" : mensagem.Contains("Duplicate") ? "Duplicado" : mensagem));
                }
                var faturas = logic.DevolveRegistos(3, new List<string> { "Z2F", "Z2G" }, DateTime.Today, DateTime.Today, 1, null, null);
                var pagina2 = logic.DevolveRegistos(0, new List<string> { "Z2F", "Z2G" }, null, null, 0, 2, 2);
                var vazio = logic.DevolveRegistos(3, new List<string> { "Z2G" }, null, null, 0, null, null);
                return (string.Join(",", escritas), string.Join(",", faturas.Select(p => p.inDocNumero + ":" + p.moPendente.ToString("0"))),
                    string.Join(",", pagina2.Select(p => p.teDocTipo + p.inDocNumero)), vazio.Count, logic.GetMaxInCodigo());
            });
            Assert.Equal("True,True,True,FalseDuplicado", r.Item1);
            Assert.Equal("1:100,2:60", r.Item2);
            Assert.Equal("Z2F2", r.Item3);
            Assert.Equal(0, r.Item4);
            Assert.Equal(r.Item5, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT MAX(inCodigo) FROM tbCCForPendentes")));
            Assert.Equal(3L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbCCForPendentes WHERE teDocTipo LIKE 'Z2%'"));
        }

        /// <summary>
        /// Suppliers: a new one, found by code (with its locality and postcode), by name, tax id or contact, paged and
        /// ordered by code; changed; an unknown one is refused.
        /// </summary>
        [Fact]
        public void Fornecedores()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFornecedores WHERE teNome LIKE 'Z2 %'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbFornecedores_Logic();
                var id = logic.NovoFornecedor(new tbFornecedores_Model { teNome = "Z2 Pecas Norte", teContribuinte = "509000001", teMorada = "Rua A", teCodigo_Postal = "4700-001",
                    teLocalidade = "Braga", tePais = "PT", teTelefone = "253000001" }, out string mensagem);
                var id2 = logic.NovoFornecedor(new tbFornecedores_Model { teNome = "Z2 Pecas Espanha", teContribuinte = "B1234", tePais = "ES", byMercado_Tipo = 1, loInactivo = true }, out _);
                var porCodigo = logic.DevolveRegistos("", id, "", null, null, null, "", "").Single();
                var porNome = logic.DevolveRegistos("Z2 Pecas", 0, "", 1, null, 10, "", "inCodigo").Select(f => f.inCodigo);
                var pagina2 = logic.DevolveRegistos("Z2 Pecas", 0, "", 2, null, 1, "", "inCodigo").Single().inCodigo;
                var ativos = logic.DevolveRegistos("Z2 ", 0, "", null, false, null, "", "").Select(f => f.teNome);
                var porNifContacto = logic.DevolveRegistos("", 0, "509000001", null, null, null, "253000", "").Count;
                var vazio = logic.DevolveRegistos("Z2 Ninguem", 0, "", null, null, null, "", "").Count;
                porCodigo.teNome = "Z2 Pecas Norte Lda";
                var altera = logic.AtualizaFornecedor(porCodigo, out string mensagemAltera);
                var inexistente = logic.AtualizaFornecedor(new tbFornecedores_Model { inCodigo = -1, teNome = "Z2 X" }, out string mensagemErro);
                return (id > 0 && id2 > id, mensagem, porCodigo.nmLocalidadeDescricao + "|" + porCodigo.nmCodigoPostalDescricao,
                    string.Join(",", porNome) == id + "," + id2, pagina2 == id2, string.Join(",", ativos), porNifContacto + "|" + vazio,
                    altera + mensagemAltera, inexistente + "|" + mensagemErro, id);
            });
            Assert.True(r.Item1);
            Assert.Equal("", r.Item2);
            Assert.Equal("Braga|4700-001", r.Item3);
            Assert.True(r.Item4);
            Assert.True(r.Item5);
            Assert.Equal("Z2 Pecas Norte", r.Item6);
            Assert.Equal("1|0", r.Item7);
            Assert.Equal("True", r.Item8);
            Assert.Equal("False|O fornecedor -1 não existe.", r.Item9);
            Assert.Equal("Z2 Pecas Norte Lda", BaseDados.Escalar("gestoc", "SELECT teNome FROM tbFornecedores WHERE inCodigo = " + r.Item10));
        }

        /// <summary>
        /// Internal suppliers of the warehouses, by warehouse, by supplier, both and neither.
        /// </summary>
        [Fact]
        public void FornecedoresInternosDosArmazens()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbArmazens_Fornecedores_Internos WHERE inFornecedor BETWEEN 9200 AND 9299;" +
                "DELETE FROM tbFornecedores WHERE inCodigo BETWEEN 9200 AND 9299;" +
                "INSERT INTO tbFornecedores (inCodigo, teNome) VALUES (9201,'Z2 Armazem Central'),(9202,'Z2 Armazem Porto');" +
                "INSERT INTO tbArmazens_Fornecedores_Internos VALUES (921,9201),(921,9202),(922,9201)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbArmazens_Fornecedores_Internos_Logic();
                return (string.Join(",", logic.DevolveRegistos(921, null).Select(a => a.inFornecedor + ":" + a.teFornecedor_Nome)),
                    string.Join(",", logic.DevolveRegistos(null, 9201).Select(a => a.byArmazem)),
                    logic.DevolveRegistos(922, 9202).Count,
                    logic.DevolveRegistos(null, null).Count(a => a.inFornecedor >= 9200 && a.inFornecedor < 9300));
            });
            Assert.Equal("9201:Z2 Armazem Central,9202:Z2 Armazem Porto", r.Item1);
            Assert.Equal("921,922", r.Item2);
            Assert.Equal(0, r.Item3);
            Assert.Equal(3, r.Item4);
        }

        /// <summary>
        /// Supplier charts: top purchases this year and in the last six months (with the colours), the comparison with a
        /// year before, the family analyses of one supplier (settings: by quantity and by value, descending), the monthly
        /// totals; an unknown analysis type gives nothing.
        /// </summary>
        [Fact]
        public void GraficosDosFornecedores()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFornecedores WHERE inCodigo BETWEEN 9200 AND 9299;" +
                "DELETE FROM tbCompras_Linhas WHERE inDocumento_Numero BETWEEN 920000 AND 929999;" +
                "DELETE FROM tbCompras_Cabecalhos WHERE inDocumento_Numero BETWEEN 920000 AND 929999;" +
                "DELETE FROM tbArtigos WHERE inNumero BETWEEN 9200 AND 9299; DELETE FROM tbFamilias WHERE inCodigo BETWEEN 9200 AND 9299;" +
                "INSERT INTO tbFornecedores (inCodigo, teNome) VALUES (9201,'Z2 Pecas Norte'),(9202,'Z2 Pecas Sul'),(9203,'Z2 Pecas Centro');" +
                "INSERT INTO tbFamilias VALUES (9201,'Z2 Travoes'),(9202,'Z2 Filtros');" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, inFamilia) VALUES (9201,'Z2-PAST',9201),(9202,'Z2-FILT',9202);" +
                "INSERT INTO tbCompras_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inFornecedor, dhData_Emissao, moTotal_Liquido) VALUES " +
                "('VFA',920001,9201,NOW(),900000000),('VFA',920002,9202,NOW(),800000000),('VFA',920003,9203,NOW(),700000000),('VFA',920004,9201,NOW(),100000000)," +
                "('VFA',920005,9202,CURDATE() - INTERVAL 13 MONTH,5);" +
                "INSERT INTO tbCompras_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade, moPreco_Total_Liquido) VALUES " +
                "('VFA',920001,9201,2,300),('VFA',920001,9202,10,50),('VFA',920002,9201,1,900)");
            var r = AspNet.Executa(() =>
            {
                var logic = new Fornecedores_Logic();
                var ano = logic.TopComprasAnoAtual(3);
                var seis = logic.TopComprasUltimos6Meses(2);
                var comp = logic.TopComprasUltimos6MesesComparativo(10).Where(f => f.inFornecedor >= 9200 && f.inFornecedor < 9300);
                var quant = logic.AnaliseQuantitativa(9201, out string tipo);
                var qual = logic.AnaliseQualitativa(9201, out string tipoQual);
                var todos = logic.AnaliseQualitativaTipo(1, 0).Where(a => a.Descricao.StartsWith("Z2"));
                var mes = logic.DevolveAnaliseQualitativaAgrupada().Single(t => t.inAno == DateTime.Now.Year && t.inMes == DateTime.Now.Month);
                return (string.Join(",", ano.Select(f => f.teNome + ":" + f.moTotal.ToString("0"))), string.Join(";", ano.Select(f => f.GafricoBackgroung + "|" + f.GafricoBorder)),
                    string.Join(",", seis.Select(f => f.inFornecedor)),
                    string.Join(",", comp.Select(f => f.inFornecedor + ":" + f.moTotalAnterior.ToString("0"))),
                    string.Join(",", quant.Select(a => a.Descricao + ":" + a.Quantidade.ToString("0"))) + "|" + string.Join(",", qual.Select(a => a.Descricao + ":" + a.Valor.ToString("0"))),
                    string.Join(",", todos.Select(a => a.Descricao + ":" + a.Valor.ToString("0"))), tipo + "|" + tipoQual,
                    mes.moTotal >= 2500000000m, logic.AnaliseQuantitativaTipo(7, 0).Count);
            });
            Assert.Equal("Z2 Pecas Norte:1000000000,Z2 Pecas Sul:800000000,Z2 Pecas Centro:700000000", r.Item1);
            Assert.Equal("rgba(54, 162, 235, 0.2)|rgba(54, 162, 235, 1);rgba(255, 99, 132, 0.2)|rgba(255, 99, 132, 1);rgba(255, 206, 86, 0.2)|rgba(255, 206, 86, 1)", r.Item2);
            Assert.Equal("9201,9202", r.Item3);
            Assert.Equal("9201:0,9202:5,9203:0", r.Item4);
            Assert.Equal("Z2 Filtros:10,Z2 Travoes:2|Z2 Travoes:300,Z2 Filtros:50", r.Item5);
            Assert.Equal("Z2 Travoes:1200,Z2 Filtros:50", r.Item6);
            Assert.Equal("Descrição Familia|Descrição Familia", r.Item7);
            Assert.True(r.Item8);
            Assert.Equal(0, r.Item9);
        }

        /// <summary>
        /// Purchase order lines: written under a type that moves stock in (stock and article go up, the line is
        /// marked) and under one that moves requisitions; no lines and an unknown type are refused; read by order,
        /// reference and code; changed, linked to a document, a delivery note and a sale; deleted at quantity 0.
        /// </summary>
        [Fact]
        public void LinhasDeEncomendasDeCompra()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCompras_Encomendas_Linhas WHERE inEncomenda_Numero BETWEEN 920000 AND 929999;" +
                "DELETE FROM tbCCForDocumentos WHERE teCodigo LIKE 'Z2%'; DELETE FROM tbStocks WHERE inArtigo BETWEEN 9200 AND 9299;" +
                "DELETE FROM tbArtigos WHERE inNumero BETWEEN 9200 AND 9299;" +
                "INSERT INTO tbCCForDocumentos (teCodigo, teDescricao, loStock_Movimenta, loStock_Entrada, loPedidos_Movimenta, loPedidos_Entrada) VALUES " +
                "('Z2E','Z2 Encomenda com entrada',1,1,0,0),('Z2P','Z2 Pedido',0,0,1,1);" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, nuStock_Real, loGenerico) VALUES (9211,'Z2-DISCO','Disco',5,1);" +
                "INSERT INTO tbStocks (inArtigo, byArmazem, nuStock) VALUES (9211,1,5)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCompras_Encomendas_Linhas_Logic();
                var codigos = logic.AdicionaLinha(new List<tbCompras_Encomendas_Linhas_Model> {
                    new tbCompras_Encomendas_Linhas_Model { teEncomenda_Tipo = "Z2E", inEncomenda_Numero = 920100, byArmazem = 1, inArtigo = 9211, teReferencia = "Z2-DISCO", teDescricao = "Disco", nuQuantidade = 3, inEntidade = 9201, dhData = DateTime.Today },
                    new tbCompras_Encomendas_Linhas_Model { teEncomenda_Tipo = "Z2E", inEncomenda_Numero = 920100, teDescricao = "Nota", dhData = DateTime.Today } }, out string mensagem);
                var pedido = logic.AdicionaLinha(new List<tbCompras_Encomendas_Linhas_Model> {
                    new tbCompras_Encomendas_Linhas_Model { teEncomenda_Tipo = "Z2P", inEncomenda_Numero = 920101, byArmazem = 1, inArtigo = 9211, nuQuantidade = 2 } }, out _);
                var semLinhas = logic.AdicionaLinha(new List<tbCompras_Encomendas_Linhas_Model>(), out string mensagemSemLinhas);
                var tipoDesconhecido = logic.AdicionaLinha(new List<tbCompras_Encomendas_Linhas_Model> {
                    new tbCompras_Encomendas_Linhas_Model { teEncomenda_Tipo = "Z2X", inEncomenda_Numero = 920102 } }, out string mensagemTipo);
                var daEncomenda = logic.DevolveRegistos(0, 920100, "Z2E", "", "", 0);
                var porReferencia = logic.DevolveRegistos(0, 0, "", "DISCO", "", 9201).Single();
                var vazio = logic.DevolveRegistos(0, 920100, "Z2P", "", "", 0).Count;
                var simplificado = logic.DevolveRegistos_Simplificado(920100, "Z2E").First();
                porReferencia.nuQuantidade = 4;
                var altera = logic.AlteraLinha(porReferencia, true, out string mensagemAltera);
                var linha = logic.AlteraCamposLinha(920500, "Z2F", 77, codigos[0], out _);
                var guia = logic.AlteraCamposGuia(920600, "Z2G", 88, codigos[0], out _);
                var venda = logic.AlteraCamposVenda("Z2E", 920100, "FT", 920700, 2, out _);
                var nota = logic.DevolveRegistos(codigos[1], 0, "", "", "", 0).Single();
                nota.nuQuantidade = 0;
                var apaga = logic.AlteraLinhaZensazo(nota, true, out _);
                var inexistente = logic.AlteraLinha(new tbCompras_Encomendas_Linhas_Model { inCodigo = -1 }, false, out string mensagemErro);
                return (codigos.Count + "|" + mensagem + "|" + pedido.Count, mensagemSemLinhas + "|" + semLinhas.Count, tipoDesconhecido.Count + "|" + mensagemTipo,
                    string.Join(",", daEncomenda.Select(l => l.teDescricao + ":" + l.nuQuantidade + ":" + l.loEncomenda_Entrada)) + "|" + vazio,
                    simplificado.teEncomenda_Tipo + simplificado.inEncomenda_Numero + ":" + simplificado.loEncomenda_Entrada,
                    altera + mensagemAltera + linha + guia + venda + apaga, inexistente + "|" + mensagemErro, codigos[0]);
            });
            Assert.Equal("2||1", r.Item1);
            Assert.Equal("Sem linhas a registar|0", r.Item2);
            Assert.Equal("0|Documento nao identificado!", r.Item3);
            Assert.Equal("Disco:3:True,Nota:0:False|0", r.Item4);
            Assert.Equal("Z2E920100:True", r.Item5);
            Assert.Equal("TrueTrueTrueTrueTrue", r.Item6);
            Assert.Equal("False|A linha -1 não existe.", r.Item7);
            Assert.Equal("8.000|2.000|2|8", BaseDados.Escalar("gestoc", "SELECT CONCAT(s.nuStock, '|', s.nuRequisicoes, '|', a.nuRequisicoes, '|', a.nuStock_Real) " +
                "FROM tbStocks s JOIN tbArtigos a ON a.inNumero = s.inArtigo WHERE s.inArtigo = 9211 AND s.byArmazem = 1"));
            Assert.Equal("4|Z2F920500/77|Z2G920600/88|FT920700/2|1", BaseDados.Escalar("gestoc", "SELECT CONCAT(FORMAT(nuQuantidade, 0), '|', teDocumento_Tipo, inDocumento_Numero, '/', inDocumento_Codigo, '|', " +
                "teGuia_Tipo, inGuia_Numero, '/', inGuia_Codigo, '|', teVenda_Tipo, inVenda_Numero, '/', byVenda_Tipo, '|', loEncomenda_Entrada) FROM tbCompras_Encomendas_Linhas WHERE inCodigo = " + r.Item8));
            Assert.Equal(3L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbCompras_Encomendas_Linhas WHERE inEncomenda_Numero BETWEEN 920100 AND 920102"));
        }

        [Fact]
        public void CombustivelEFotosDosTaloes()
        {
            const string pasta = "/tmp/z7b_dossiers";
            var anterior = BaseDados.Escalar("gestoc", "SELECT teValor FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'") as string;
            if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
            BaseDados.Executa("gestoc", "DELETE c FROM tbWebViaturas_Combustivel_Conteudo c JOIN tbWebViaturas_Combustivel r ON r.inCodigo = c.inRegistoCombustivel WHERE r.teMatricula LIKE 'Z7B-%';" +
                "DELETE FROM tbWebViaturas_Combustivel WHERE teMatricula LIKE 'Z7B-%'; REPLACE INTO tbGlobais VALUES ('Viaturas;Dossiers;Pasta', '" + pasta + "')");
            try
            {
                var r = AspNet.Executa(() =>
                {
                    var logic = new tbWebViaturas_Combustivel_Logic();
                    var a = logic.AdicionaRegisto(new tbWebViaturas_Combustivel_Model { teMatricula = "Z7B-01", byOperador = 3, dhData = new DateTime(2026, 3, 1, 9, 0, 0), nuLitros = 40.5m, moValor = 70m, inQuilometros = 1200 }, out string m1);
                    logic.AdicionaRegisto(new tbWebViaturas_Combustivel_Model { teMatricula = "Z7B-01", byOperador = 3, dhData = new DateTime(2026, 3, 9, 9, 0, 0), nuLitros = 30m }, out string m2);
                    logic.AdicionaRegisto(new tbWebViaturas_Combustivel_Model { teMatricula = "Z7B-02", byOperador = 4, dhData = new DateTime(2026, 3, 5, 9, 0, 0), nuLitros = 20m }, out string m3);
                    var pagina = logic.DevolveRegistos(0, "Z7B-01", 3, 2, 1, DateTime.MinValue, DateTime.MinValue, out int total).Single().inCodigo == a;
                    var periodo = string.Join(",", logic.DevolveRegistos(0, "", 0, null, null, new DateTime(2026, 3, 2), new DateTime(2026, 3, 9), out int t1).Where(c => c.teMatricula.StartsWith("Z7B")).Select(c => c.teMatricula));
                    var foto1 = logic.AdicionaAnexosCombustivel(new Anexos_Model { TipoFicheiro = ".jpg", Bytes = new byte[] { 5, 6 } }, "Z7B-01", a, "Talão", out string m4);
                    var foto2 = logic.AdicionaAnexosCombustivel(new Anexos_Model { TipoFicheiro = ".jpg", Bytes = new byte[] { 7 } }, "Z7B-01", a, "Fatura", out string m5);
                    byte[] lidos;
                    using (var s = logic.DevolveFotoCombustivel(foto1))
                    {
                        lidos = new byte[10];
                        Array.Resize(ref lidos, s.Read(lidos, 0, 10));
                    }
                    string recusa;
                    try { logic.AdicionaAnexosCombustivel(new Anexos_Model { TipoFicheiro = ".jpg", Bytes = new byte[1] }, "Z7B-01", 0, "", out string m6); recusa = ""; }
                    catch (ArgumentException e) { recusa = e.Message; }
                    return (pagina && total == 2, periodo, foto2 > foto1, string.Join(",", lidos), recusa,
                        logic.DevolveRegistos(0, "Z7B-09", 0, 1, 10, DateTime.MinValue, DateTime.MinValue, out int t2).Count + t2, a);
                });
                Assert.True(r.Item1);
                Assert.Equal("Z7B-01,Z7B-02", r.Item2);
                Assert.True(r.Item3);
                Assert.Equal("5,6", r.Item4);
                Assert.Contains("combustivel", r.Item5);
                Assert.Equal(0, r.Item6);
                Assert.Equal(r.Item7 + "_01.jpg;" + r.Item7 + "_02.jpg", string.Join(";", Directory.GetFiles(pasta + "/Combustivel/" + r.Item7).Select(Path.GetFileName).OrderBy(n => n)));
                Assert.Equal(new byte[] { 5, 6 }, File.ReadAllBytes(pasta + "/Combustivel/" + r.Item7 + "/" + r.Item7 + "_01.jpg"));
                Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWebViaturas_Combustivel_Conteudo WHERE inRegistoCombustivel = " + r.Item7 + " AND teDesignacao IN ('Talão', 'Fatura')"));
            }
            finally
            {
                BaseDados.Executa("gestoc", anterior == null ? "DELETE FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'"
                    : "UPDATE tbGlobais SET teValor = '" + anterior.Replace("'", "''") + "' WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'");
                if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
            }
        }
    }
}
