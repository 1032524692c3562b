/*
 * Tests user groups, login history, the temporary cart and order completion against the
 * gestoconline and gestoc databases. Each test first deletes and seeds its own rows with
 * BaseDados.Executa and runs the logic inside AspNet.Executa. It then asserts on the returned
 * tuple and on counts read back with SQL. The order test also starts ServidorSmtp on port 2525 so
 * the confirmation e-mail can be captured and its body checked.
 */
using System.Linq;
using Logic.GestocOnline.Model.Utilizadores;
using Logic.ZensazoOnline.DateTme.Utilizadores.Classes;
using Logic.ZensazoOnline.DateTme.Encomendas.Classes;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// The test rows are marked by prefixes (W3, w3, v4_, w9_) and test keys so that cleanup
    /// touches nothing else. Cleanup runs at the start of each test.
    /// </summary>
    public class ZensazoOnlineTests
    {
        /// <summary>
        /// User groups created, filtered by entity type, changed and deleted; a group without a name and a change to
        /// a group that does not exist are refused.
        /// </summary>
        [Fact]
        public void GruposDeUtilizadores()
        {
            // Groups with an empty designation are deleted too, so the prefix-based counts start
            // from zero.
            BaseDados.Executa("gestoconline", "DELETE FROM tbGruposUtilizadores WHERE Designacao LIKE 'W3 %' OR Designacao = ''");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbGruposUtilizadores_Logic();
                // This type-2 group is only used by the last count, to show that a change and
                // delete of a type-3 group leave it alone.
                logic.NovoGrupoUtilizador(new GruposUtilizadores_Model { Designacao = "W3 Vendedores", TipoEntidade = 2, Ativo = true, UtilizadorCriacao = "ana" }, out _);
                bool novo = logic.NovoGrupoUtilizador(new GruposUtilizadores_Model { Designacao = "W3 Clientes", TipoEntidade = 3, Ativo = true, UtilizadorCriacao = "ana" }, out _);
                // A group with no designation is refused with a message naming the Designacao
                // field.
                bool semNome = logic.NovoGrupoUtilizador(new GruposUtilizadores_Model { TipoEntidade = 3 }, out string msgSemNome);
                // With an id of 0 and type 3, the result lists groups of that type; the prefix
                // filter keeps out groups already in the database.
                var clientes = logic.DevolveRegistos(0, 3).Where(g => g.Designacao.StartsWith("W3 ")).ToList();
                var grupo = logic.DevolveRegistos(clientes.Single().Id, 0).Single();
                grupo.Designacao = "W3 Clientes Oficina";
                grupo.UtilizadorAlteracao = "rui";
                bool alterado = logic.AlteraGrupoUtilizador(grupo, out _);
                // An id 1000 above the new one is assumed free, so the change fails with "Registo
                // inexistente".
                bool inexistente = logic.AlteraGrupoUtilizador(new GruposUtilizadores_Model { Id = grupo.Id + 1000, Designacao = "W3 Nada" }, out string msgInexistente);
                bool apagado = logic.ApagaGrupoUtilizador(grupo.Id, out _);
                return (novo, semNome, msgSemNome, clientes.Count, alterado, inexistente, msgInexistente, apagado,
                    logic.ExisteGrupoUtilizador(grupo.Id, out _), logic.DevolveRegistos(0, 2).Count(g => g.Designacao == "W3 Vendedores"));
            });
            Assert.True(r.Item1);
            Assert.False(r.Item2);
            Assert.Contains("Designacao", r.Item3);
            Assert.Equal(1, r.Item4);
            Assert.True(r.Item5);
            Assert.False(r.Item6);
            Assert.Equal("Registo inexistente", r.Item7);
            Assert.True(r.Item8);
            Assert.False(r.Item9);
            Assert.Equal(1, r.Item10);
            // A count of zero after ApagaGrupoUtilizador shows that the renamed row is removed
            // from the table, not only marked.
            Assert.Equal(0L, BaseDados.Escalar("gestoconline", "SELECT COUNT(*) FROM tbGruposUtilizadores WHERE Designacao LIKE 'W3 Clientes%'"));
        }

        /// <summary>
        /// Login attempts are logged with a new id and listed newest first, a page at a time; one without the external IP is refused.
        /// </summary>
        [Fact]
        public void HistoricoDeAcessos()
        {
            // Only rows of the w3 users are deleted, so the final count of 3 covers just this
            // run's inserts.
            BaseDados.Executa("gestoconline", "DELETE FROM tbUtilizadoresHistoricoAcessos WHERE Utilizador LIKE 'w3%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbUtilizadoresHistoricoAcessos_Logic();
                logic.NovoLogLogin(new UtilizadoresHistoricoAcesso_Model { Utilizador = "w3ana", IpExterno = "10.0.0.1", DataAcesso = new System.DateTime(2026, 3, 1, 9, 0, 0), Resultado = "OK" }, out _);
                logic.NovoLogLogin(new UtilizadoresHistoricoAcesso_Model { Utilizador = "w3ana", IpExterno = "10.0.0.1", DataAcesso = new System.DateTime(2026, 3, 2, 9, 0, 0), Resultado = "ERRO - PASSWORD ERRADA" }, out _);
                logic.NovoLogLogin(new UtilizadoresHistoricoAcesso_Model { Utilizador = "w3rui", IpExterno = "10.0.0.2", DataAcesso = new System.DateTime(2026, 3, 3, 9, 0, 0), Resultado = "OK" }, out _);
                // A login without IpExterno is refused, and the message names that field.
                bool semIp = logic.NovoLogLogin(new UtilizadoresHistoricoAcesso_Model { Utilizador = "w3rui" }, out string msgSemIp);
                // Page 1 with size 1 for w3ana holds the newest attempt, the password error.
                // TotalLinhas is 2, the user's total across all pages.
                var pagina = logic.DevolveRegistos(1, 1, "w3ana");
                var segunda = logic.DevolveRegistos(2, 1, "w3ana").Single();
                // The second page holds the older OK attempt, and its Id is a 36-character string.
                return (pagina.Single().Resultado, pagina.Single().TotalLinhas, segunda.Resultado, segunda.Id.Length, semIp, msgSemIp);
            });
            Assert.Equal("ERRO - PASSWORD ERRADA", r.Item1);
            Assert.Equal(2, r.Item2);
            Assert.Equal("OK", r.Item3);
            Assert.Equal(36, r.Item4);
            Assert.False(r.Item5);
            Assert.Contains("IpExterno", r.Item6);
            // Three rows remain, because the refused attempt was not written.
            Assert.Equal(3L, BaseDados.Escalar("gestoconline", "SELECT COUNT(*) FROM tbUtilizadoresHistoricoAcessos WHERE Utilizador LIKE 'w3%'"));
        }
    
        [Fact]
        public void CarrinhoCriadoComOClienteArtigoAdicionadoValorEApagado()
        {
            // Type V4EN has byTipo 2, which later appears as the cart's IdTipo. Article 9853 is
            // the only article seeded, so 9859 stays unknown.
            BaseDados.Executa("gestoc", "DELETE FROM tbClientes WHERE inCodigo = 9852; INSERT INTO tbClientes (inCodigo, teNome, teMorada, teContribuinte) VALUES (9852, 'Cliente Carrinho', 'Rua A', '985200001');" +
                "DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'V4EN'; INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo) VALUES ('V4EN', 'Encomenda V4', 2);" +
                "DELETE FROM tbArtigos WHERE inNumero = 9853; INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, byIva, moPreco_Custo, nuPeso) VALUES (9853, 'CR-1', 'Escovas', 0, 5, 0.5)");
            // Cart lines are deleted before their headers. INSERT IGNORE keeps group 984 if it
            // already exists.
            BaseDados.Executa("gestoconline", "DELETE FROM tbEncomendasTemp_Lin WHERE IdEncomendasTemp_Cab IN (SELECT Id FROM tbEncomendasTemp_Cab WHERE Utilizador = 'v4_ana');" +
                "DELETE FROM tbEncomendasTemp_Cab WHERE Utilizador = 'v4_ana'; DELETE FROM tbUtilizadores WHERE Utilizador = 'v4_ana';" +
                "INSERT IGNORE INTO tbGruposUtilizadores (Id, Designacao) VALUES (984, 'Carrinho V4')");
            var (criado, id, cabecalho, vazio) = AspNet.Executa(() =>
            {
                new Logic.GestocOnline.ValdaZo.Utilizadores.Classes.tbUtilizadores_Logic().NovoUtilizador(new Utilizadores_Model { IdGrupoUtilizador = 984, Utilizador = "v4_ana",
                    SenhaAcesso = "segredo1", ChaveDesbloqueio = "desbloqueio-v4", ChaveAplicacao = "aplicacao-portal", Ativo = true }, out _);
                var logic = new EncomendasTemp_Cab_Logic();
                // Vendor 7 and key 98 are stored on the header. Querying with 97 instead of 98
                // returns nothing.
                var ok = logic.NovoRegisto("v4_ana", 9852, "V4EN", 7, 98, out int saiId);
                var c = logic.DevolveRegistos(0, 9852, 98, "V4EN", "v4_ana").Single();
                // Name, address and tax number are copied from the customer row, and IdTipo is the
                // byTipo of the document type.
                return (ok, saiId, c.Id + ";" + c.Nome + ";" + c.Morada + ";" + c.Nif + ";" + c.IdTipo + ";" + c.IdVendedor, logic.DevolveRegistos(0, 9852, 97, "V4EN", "v4_ana").Count);
            });
            Assert.True(criado);
            Assert.Equal(id + ";Cliente Carrinho;Rua A;985200001;2;7", cabecalho);
            Assert.Equal(0, vazio);
            // Outside the logic, the user's last warehouse is set to 98 and two lines worth 12.5
            // and 7.5 are written on the new header.
            BaseDados.Executa("gestoconline", "UPDATE tbUtilizadores SET IdUltimoArmazem = 98 WHERE Utilizador = 'v4_ana';" +
                "INSERT INTO tbEncomendasTemp_Lin (IdEncomendasTemp_Cab, IdLinha, Referencia, Quantidade, Total) VALUES (" + id + ", 1, 'A', 1, 12.5), (" + id + ", 2, 'B', 2, 7.5)");
            var (adicionado, inexistente, valor, idValor, apagado, mensagem, recusado, mensagemRecusa) = AspNet.Executa(() =>
            {
                var logic = new EncomendasTemp_Cab_Logic();
                // Quantity 2 at the discounted price 9 gives the total 18.00 and the message OK.
                var a1 = logic.AdicionaCarrinho("v4_ana", 9852, "V4EN", 7, 10m, 9m, 0m, 0m, 10m, 98, 9853, 2, out decimal total, out string m1, false, "", "", "");
                var a2 = logic.AdicionaCarrinho("v4_ana", 9852, "V4EN", 7, 10m, 9m, 0m, 0m, 10m, 98, 9859, 1, out _, out string m2, false, "", "", "");
                // The order value is 12.5 + 7.5 + 18 = 38, and the header id is returned through
                // the out parameter.
                var v = logic.DevolveValorEncomenda("v4_ana", 9852, "V4EN", out int idCabecalho);
                var a = logic.ApagaRegisto(idCabecalho, out string m);
                // Deleting the same header again fails, and the message names the id.
                var r = logic.ApagaRegisto(idCabecalho, out string mr);
                return (a1 + ";" + m1 + ";" + total.ToString("0.00"), a2 + ";" + m2, v, idCabecalho, a, m, r, mr);
            });
            // Swapping ',' for '.' keeps the expected string independent of the decimal separator.
            Assert.Equal("True;OK;18.00", adicionado.Replace(',', '.'));
            Assert.Equal("False;Artigo Inexistente!", inexistente);
            Assert.Equal(38m, valor);
            Assert.Equal(id, idValor);
            Assert.True(apagado);
            Assert.Equal("OK", mensagem);
            Assert.False(recusado);
            Assert.Equal("O cabeçalho " + id + " não existe.", mensagemRecusa);
            // No lines are left on the header, so deleting the header takes its lines with it.
            Assert.Equal(0L, System.Convert.ToInt64(BaseDados.Escalar("gestoconline", "SELECT COUNT(*) FROM tbEncomendasTemp_Lin WHERE IdEncomendasTemp_Cab = " + id)));
        }
        /// <summary>
        /// A cart of two products finished as an order (ENC): the order is written with its lines and the e-mail of
        /// template 1 carries a row for each product.
        /// </summary>
        [Fact]
        public void EncomendaFinalizadaComAsLinhasNoEmail()
        {
            // The customer's default carrier is 96, and the order later chooses 95. Type ENC is
            // recreated with byTipo 2, and its series on branch 96 starts at 960. INSERT IGNORE
            // leaves an existing global value as it is.
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Encomendas_Linhas WHERE inEntidade = 9862; DELETE FROM tbVendas_Cabecalhos WHERE inEntidade = 9862;" +
                "DELETE FROM tbClientes WHERE inCodigo = 9862; INSERT INTO tbClientes (inCodigo, teNome, teMorada, teContribuinte, teContacto, byExpedicao) VALUES (9862, 'Oficina W9', 'Rua W9', '986200001', 'Rui', 96);" +
                "DELETE FROM tbRestricoes WHERE inEntidade = 9862; INSERT INTO tbRestricoes (teEntidade_Tipo, inEntidade, byTipo, byCondicao_Pagamento) VALUES ('Clientes', 9862, 1, 96);" +
                "DELETE FROM tbCondicoes_Pagamento WHERE byCodigo = 96; INSERT INTO tbCondicoes_Pagamento (byCodigo, teDescricao, byValor) VALUES (96, '30 dias W9', 30);" +
                "DELETE FROM tbExpedicoes WHERE byCodigo IN (95, 96); INSERT INTO tbExpedicoes (byCodigo, teDescricao) VALUES (95, 'Transportadora W9'), (96, 'Carrinha W9');" +
                "DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'ENC'; INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo) VALUES ('ENC', 'Encomenda', 2);" +
                "DELETE FROM tbDocumentos_Serie WHERE teDocumento_Tipo = 'ENC' AND byFilial = 96; INSERT INTO tbDocumentos_Serie (teTipo_Entidade, teDocumento_Tipo, byFilial, teSerie, teCodigo_Unico_Validacao, inNumerador) VALUES ('Clientes', 'ENC', 96, 'W9', 'ATW9', 960);" +
                "DELETE FROM tbArmazens WHERE byCodigo = 96; INSERT INTO tbArmazens (byCodigo, teDescricao, byFilial) VALUES (96, 'Armazém W9', 96);" +
                "INSERT IGNORE INTO tbGlobais (teDesignacao, teValor) VALUES ('Zensazo_1004_Predefinida', '23');" +
                "DELETE FROM tbArtigos WHERE inNumero IN (9863, 9864); INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, moPreco_Venda) VALUES (9863, 'W9-FLT', 'Filtro W9', 10), (9864, 'W9-PAS', 'Pastilhas W9', 30)");
            // The user row is written directly, with an e-mail address that the confirmation is
            // sent to.
            BaseDados.Executa("gestoconline", "DELETE FROM tbEncomendasTemp_Lin WHERE IdEncomendasTemp_Cab IN (SELECT Id FROM tbEncomendasTemp_Cab WHERE Utilizador = 'w9_rui');" +
                "DELETE FROM tbEncomendasTemp_Cab WHERE Utilizador = 'w9_rui'; DELETE FROM tbUtilizadores WHERE Utilizador = 'w9_rui';" +
                "INSERT INTO tbUtilizadores (Utilizador, IdGrupoUtilizador, SenhaAcesso, ChaveDesbloqueio, ChaveAplicacao, IdOperador, Email) VALUES ('w9_rui', 1, 'x', 'x', 'x', 1, 'rui.w9@localhost')");
            // The capture server must be listening before FinalizaEncomenda sends the e-mail.
            var servidor = new ServidorSmtp(2525);
            try
            {
                var (finalizada, mensagem) = AspNet.Executa(() =>
                {
                    var logic = new EncomendasTemp_Cab_Logic();
                    // Two products go into the same cart for the same customer, type and key 96:
                    // quantity 2 at 10 and quantity 1 at 30.
                    logic.AdicionaCarrinho("w9_rui", 9862, "ENC", 7, 10m, 10m, 0m, 0m, 0m, 96, 9863, 2, out _, out _, false, "", "", "");
                    logic.AdicionaCarrinho("w9_rui", 9862, "ENC", 7, 30m, 30m, 0m, 0m, 0m, 96, 9864, 1, out _, out _, false, "", "", "");
                    var id = logic.DevolveRegistos(0, 9862, 96, "ENC", "w9_rui").Single().Id;
                    // Carrier 95 is passed on finishing, and the header is expected with 95 and
                    // its description rather than the customer's 96.
                    return (logic.FinalizaEncomenda(id, "w9_rui", "", "", "", "false", "", "", "", 0, 95, 23, out string m), m);
                });
                // The message returned by FinalizaEncomenda is shown if finishing fails.
                Assert.True(finalizada, mensagem);
                // Recebido is awaited for up to ten seconds, so a slow send does not read an empty
                // body.
                Assert.True(servidor.Recebido.Wait(System.TimeSpan.FromSeconds(10)));
                // The row holds the reference, an empty cell, the designation, quantity 2,00, the
                // two unit prices 10,00 and the total 20,00.
                Assert.Contains("<td>W9-FLT</td><td></td><td>Filtro W9</td><td>2,00</td><td>10,00</td><td>10,00</td><td>20,00</td>", servidor.Corpo);
                Assert.Contains("<td>W9-PAS</td>", servidor.Corpo);
                // The order lines keep the order in which the products were added to the cart.
                Assert.Equal("W9-FLT,W9-PAS", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teReferencia ORDER BY inNumero_Linha) FROM tbVendas_Encomendas_Linhas WHERE inEntidade = 9862"));
                Assert.Equal("95|Transportadora W9", BaseDados.Escalar("gestoc", "SELECT CONCAT_WS('|', byExpedicao, teExpedicao_Descricao) FROM tbVendas_Cabecalhos WHERE inEntidade = 9862"));
            }
            finally
            {
                // The server is stopped even when an assert fails, so the port is released for the
                // next run.
                servidor.Termina();
            }
        }
    }
}
