using System;
using System.Collections.Generic;
using System.Linq;
using Logic.Zensazo;
using Model.Gestoc;
using Model.Zensazo;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// Group Z3, first half: clients' contacts, groups, addresses, third parties, contacts and visits, client charts.
    /// Rows of these tests use codes from 9300 and document numbers from 930000.
    /// </summary>
    public class ZensazoZ3aTests
    {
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
    }
}
