/*
 * Integration tests that drive the office portal's logic classes against the database named by Bd
 * and check both their return values and the rows they leave behind. Each test first deletes and
 * reinserts its own fixture rows through BaseDados.Executa. Those rows are scoped by a client id,
 * a user email, a plate or a description prefix, so a rerun starts from the same state. The logic
 * calls run inside AspNet.Executa, whose returned tuple the assertions then check, and some
 * assertions query the table again with BaseDados.Escalar. Within a test the steps depend on
 * order, since later calls read ids, states and passwords written by earlier ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Logic.PortalOficinasV2;
using Model.Gestoc;
using Model.PortalOficinasV2;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// Holds one test per area of the portal: accounts, messages, appointments, quotes, promotions
    /// and their files, vehicles with their documents, and points.
    /// </summary>
    public class PortalOficinasV2Tests
    {
        /// <summary>
        /// The database name passed to every BaseDados call, so all fixtures and checks hit the
        /// same schema.
        /// </summary>
        private const string Bd = "gestoc";

        /// <summary>
        /// Walks one account through its whole life: registration rules, the unconfirmed-login
        /// block, password change, profile edit, listing, recovery and deletion.
        /// </summary>
        [Fact]
        public void ContaRegistadaValidadaESenhaMudada()
        {
            BaseDados.Executa(Bd, "DELETE FROM tbWeb_Utilizadores WHERE Utilizador LIKE 'v2.conta%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new UtilizadoresLogic();
                // The first call exists only for its message: a username without email form must
                // be rejected before anything is stored.
                logic.AdicionaRegisto(new UtilizadoresModel { Utilizador = "nao-e-email", SenhaAcesso = "x" }, out string msgEmail);
                bool criada = logic.AdicionaRegisto(new UtilizadoresModel { Utilizador = "v2.conta@oficina.pt", NifRegisto = "599000001", Nome = "Oficina", SenhaAcesso = "abc123", IdCliente = 9904 }, out string m);
                // Registering the same username again must fail with the duplicate message even
                // though the other fields differ.
                logic.AdicionaRegisto(new UtilizadoresModel { Utilizador = "v2.conta@oficina.pt", SenhaAcesso = "x" }, out string msgRepetida);
                // The account has not been confirmed yet, so a correct password still yields the
                // waiting-for-validation message instead of a login.
                logic.ValidaLogin("v2.conta@oficina.pt", "abc123", out string msgPorValidar);
                return (msgEmail, criada, msgRepetida, msgPorValidar);
            });
            Assert.Equal("Formato email inválido!", r.msgEmail);
            Assert.True(r.criada);
            Assert.Equal("Conta já registada!", r.msgRepetida);
            Assert.Equal("Aguarda validação!", r.msgPorValidar);
            // The stored SenhaAcesso must differ from the plain text given at registration, so the
            // password is transformed before it is written.
            Assert.NotEqual("abc123", BaseDados.Escalar(Bd, "SELECT SenhaAcesso FROM tbWeb_Utilizadores WHERE Utilizador = 'v2.conta@oficina.pt'"));

            // The account is confirmed by a direct update, because the logic shown offers no
            // confirming call and login stays blocked until ContaConfirmada is 1.
            BaseDados.Executa(Bd, "UPDATE tbWeb_Utilizadores SET ContaConfirmada = 1 WHERE Utilizador = 'v2.conta@oficina.pt'");
            var s = AspNet.Executa(() =>
            {
                var logic = new UtilizadoresLogic();
                bool login = logic.ValidaLogin("v2.conta@oficina.pt", "abc123", out string m);
                // A change with a wrong old password must fail; only its message is kept, and the
                // password stays "abc123" for the next step.
                logic.NovaPassword("v2.conta@oficina.pt", "novo", "errada", out string msgAntiga);
                bool mudou = logic.NovaPassword("v2.conta@oficina.pt", "novo456", "abc123", out m);
                bool loginNovo = logic.ValidaLogin("v2.conta@oficina.pt", "novo456", out m);
                logic.AlteraRegisto(new UtilizadoresModel { Utilizador = "v2.conta@oficina.pt", Nome = "Oficina Norte", Localidade = "Porto", Validado = true }, out m);
                var lido = logic.DevolveUtilizador("v2.conta@oficina.pt");
                int confirmadas = logic.DevolveUtilizadores("v2.conta", false).Count;
                int porConfirmar = logic.DevolveUtilizadores("v2.conta", true).Count;
                string senha = logic.DesencriptaSenha(lido.SenhaAcesso);
                logic.RecuperarPassword("v2.conta@oficina.pt", out m);
                logic.ValidaLogin("v2.conta@oficina.pt", "novo456", out string msgRecuperada);
                bool apagada = logic.ApagaRegisto(lido, out m);
                return (login, msgAntiga, mudou, loginNovo, lido.Nome, lido.Localidade, lido.Validado, confirmadas, porConfirmar, senha, logic.DevolveIdCliente("v2.conta@oficina.pt"), apagada, msgRecuperada);
            });
            Assert.True(s.Item1);
            Assert.Equal("Senha antiga não corresponde!", s.Item2);
            Assert.True(s.Item3);
            Assert.True(s.Item4);
            Assert.Equal("Oficina Norte", s.Item5);
            Assert.Equal("Porto", s.Item6);
            Assert.True(s.Item7);
            Assert.Equal(1, s.Item8);
            Assert.Equal(0, s.Item9);
            Assert.Equal("novo456", s.Item10);
            Assert.Equal(0, s.Item11);
            Assert.True(s.Item12);
            Assert.Equal("Login Incorreto!", s.Item13);
        }

        /// <summary>
        /// Checks unread counting, read and accepted marks, broadcast tagging, filtered paging, and
        /// the reply for an unknown message id.
        /// </summary>
        [Fact]
        public void MensagensDoClienteLidasAceitesEEmDifusao()
        {
            // The user row links the email to client 9902, because the unread count and the
            // listing are looked up by username rather than by client id.
            BaseDados.Executa(Bd, "DELETE FROM tbWeb_Mensagens_Oficina WHERE inCliente = 9902; DELETE FROM tbWeb_Utilizadores WHERE Utilizador = 'v2.msg@oficina.pt';"
                + "INSERT INTO tbWeb_Utilizadores (Utilizador, IdCliente, SenhaAcesso, ChaveDesbloqueio) VALUES ('v2.msg@oficina.pt', 9902, 'x', 'x')");
            var r = AspNet.Executa(() =>
            {
                var logic = new MensagensLogic();
                // One message references a document (ORC 7) and the other does not; the returned
                // ids drive the marks that follow.
                int id1 = logic.AdicionaRegisto(new MensagensModel { IdCliente = 9902, TipoDocumento = "ORC", NumeroDocumento = 7, Mensagem = "Orçamento pronto" }, out string m);
                int id2 = logic.AdicionaRegisto(new MensagensModel { IdCliente = 9902, Mensagem = "Campanha" }, out m);
                // Both new messages are unread, so this is expected to be 2.
                int porLer = logic.DevolveRegistosPorLer("v2.msg@oficina.pt");
                logic.MarcaMensagemLida(id2, out m);
                logic.MarcaMensagemAceite(id1, out m);
                logic.MarcaMensagemBroadCast(id2, "campanha-1", out m);
                // The true flag limits the listing to messages tagged as broadcast, so only id2
                // comes back, carrying the key "campanha-1".
                var difusao = logic.DevolveRegistos("v2.msg@oficina.pt", 1, 10, true, out int totalDifusao);
                logic.DevolveRegistos("v2.msg@oficina.pt", 1, 1, null, out int total);
                var lida = logic.DevolveId(id1);
                // An id that matches no row makes the mark return false with a not-found message
                // instead of throwing.
                bool desconhecida = logic.MarcaMensagemLida(-1, out string msgDesconhecida);
                return (porLer, logic.DevolveRegistosPorLer("v2.msg@oficina.pt"), totalDifusao, difusao.Single().ChaveBroadCast, total, lida.Aceite, lida.TipoDocumento, desconhecida, msgDesconhecida);
            });
            Assert.Equal(2, r.Item1);
            Assert.Equal(0, r.Item2);
            Assert.Equal(1, r.Item3);
            Assert.Equal("campanha-1", r.Item4);
            Assert.Equal(2, r.Item5);
            Assert.True(r.Item6);
            Assert.Equal("ORC", r.Item7);
            Assert.False(r.Item8);
            Assert.Equal("Mensagem não existe!", r.Item9);
        }

        /// <summary>
        /// Checks that appointments need a known creating user, that only those in state 0 can be
        /// deleted, and that the top-five list is ordered by date.
        /// </summary>
        [Fact]
        public void AgendamentoPedidoSoSeApagaNoEstadoPedido()
        {
            BaseDados.Executa(Bd, "DELETE FROM tbWeb_Agendamento WHERE IdCliente = 9905; DELETE FROM tbWeb_Utilizadores WHERE Utilizador = 'v2.agenda@oficina.pt';"
                + "INSERT INTO tbWeb_Utilizadores (Utilizador, IdCliente, SenhaAcesso, ChaveDesbloqueio) VALUES ('v2.agenda@oficina.pt', 9905, 'x', 'x')");
            var r = AspNet.Executa(() =>
            {
                var logic = new AgendamentoLogic();
                logic.AdicionaRegisto(new AgendamentosModel { IdCliente = 9905, Matricula = "AA-00-01", Data = DateTime.Today.AddDays(2), UtilizadorCriacao = "ninguem" }, out string msgSemUtilizador);
                logic.AdicionaRegisto(new AgendamentosModel { IdCliente = 9905, Matricula = "AA-00-01", Data = DateTime.Today.AddDays(2), UtilizadorCriacao = "v2.agenda@oficina.pt" }, out string m);
                logic.AdicionaRegisto(new AgendamentosModel { IdCliente = 9905, Matricula = "BB-00-02", Data = DateTime.Today.AddDays(1), UtilizadorCriacao = "v2.agenda@oficina.pt" }, out m);
                // The filter "AA-00" matches the plate AA-00-01 but not BB-00-02, so exactly one
                // appointment comes back.
                var lista = logic.DevolveRegistos("AA-00", 1, 10, 9905, out int total);
                var agendamento = lista.Single();
                agendamento.IdEstado = 1;
                logic.AlterarRegisto(agendamento, out m);
                bool apagaConfirmado = logic.ApagaRegisto(agendamento.Id, out string msgEstado);
                // Both appointments appear even with AA-00-01 in state 1, BB-00-02 (tomorrow)
                // first and AA-00-01 (in two days) second, so the list is sorted by ascending
                // date.
                var top = logic.DevolveTop5VeiculosAgendados(DateTime.Today, 9905).Select(x => x.Matricula).ToList();
                agendamento.IdEstado = 0;
                logic.AlterarRegisto(agendamento, out m);
                bool apagado = logic.ApagaRegisto(agendamento.Id, out m);
                return (msgSemUtilizador, total, apagaConfirmado, msgEstado, top, apagado);
            });
            Assert.Equal("Utilizador não existe!", r.msgSemUtilizador);
            Assert.Equal(1, r.total);
            Assert.False(r.apagaConfirmado);
            Assert.Equal("Não é possivél apagar agendamentos que não se encontrem no estado pedido!", r.msgEstado);
            Assert.Equal(new List<string> { "BB-00-02", "AA-00-01" }, r.top);
            Assert.True(r.apagado);
            // Only BB-00-02 should remain for client 9905 after AA-00-01 is deleted.
            Assert.Equal(1L, BaseDados.Escalar(Bd, "SELECT COUNT(*) FROM tbWeb_Agendamento WHERE IdCliente = 9905"));
        }

        /// <summary>
        /// Checks a quote's creation rules, the edit of its description, and its deletion.
        /// </summary>
        [Fact]
        public void OrcamentoPedidoAlteradoEApagado()
        {
            BaseDados.Executa(Bd, "DELETE FROM tbWeb_Orcamentos WHERE IdCliente = 9906; DELETE FROM tbWeb_Utilizadores WHERE Utilizador = 'v2.orc@oficina.pt';"
                + "INSERT INTO tbWeb_Utilizadores (Utilizador, IdCliente, SenhaAcesso, ChaveDesbloqueio) VALUES ('v2.orc@oficina.pt', 9906, 'x', 'x')");
            var r = AspNet.Executa(() =>
            {
                var logic = new OrcamentosLogic();
                // An unknown creating user makes the add return false with the same message the
                // appointment logic gives.
                bool recusado = logic.AdicionaRegisto(new OrcamentosModel { IdCliente = 9906, Matricula = "CC-00-03", UtilizadorCriacao = "ninguem" }, out string msgRecusa);
                logic.AdicionaRegisto(new OrcamentosModel { IdCliente = 9906, Matricula = "CC-00-03", Descricao = "Travões", UtilizadorCriacao = "v2.orc@oficina.pt" }, out string m);
                // An empty filter returns every quote of client 9906, which is only the one just
                // added.
                var orcamento = logic.DevolveRegistos("", 1, 10, 9906, out int total).Single();
                orcamento.Descricao = "Travões e pneus";
                logic.AlterarRegisto(orcamento, out m);
                string descricao = logic.DevolveRegistoId(orcamento.Id).Descricao;
                bool apagado = logic.ApagaRegisto(orcamento.Id, out m);
                // After the delete, a search by the plate finds nothing; the out total is reused
                // because only the count matters here.
                return (recusado, msgRecusa, total, descricao, apagado, logic.DevolveRegistos("CC-00-03", 1, 10, 9906, out total).Count);
            });
            Assert.False(r.recusado);
            Assert.Equal("Utilizador não existe!", r.msgRecusa);
            Assert.Equal(1, r.total);
            Assert.Equal("Travões e pneus", r.descricao);
            Assert.True(r.apagado);
            Assert.Equal(0, r.Item6);
        }

        /// <summary>
        /// Covers a promotion with one file: activity by date range, editing, loading of file
        /// paths, file deletion, and deletion of the promotion itself.
        /// </summary>
        [Fact]
        public void PromocaoComFicheirosAtivaAlteradaEApagada()
        {
            // Deletes the content rows before their promotions, joined on inPromocao, so no file
            // row is left pointing at a deleted promotion.
            BaseDados.Executa(Bd, "DELETE c FROM tbWeb_Promocoes_Conteudo c JOIN tbWeb_Promocoes p ON p.inCodigo = c.inPromocao WHERE p.teDescricao LIKE 'V2 %'; DELETE FROM tbWeb_Promocoes WHERE teDescricao LIKE 'V2 %'");
            var r = AspNet.Executa(() =>
            {
                var logic = new PromocoesLogic();
                // Runs from yesterday to ten days ahead, so today falls inside the range and it
                // should be listed as active.
                logic.AdicionaRegisto(new PromocoesModel { Descricao = "V2 Óleo", DataInicio = DateTime.Today.AddDays(-1), DataFim = DateTime.Today.AddDays(10) }, out int id, out string m);
                // Ended in 2020, so it must never be listed as active.
                logic.AdicionaRegisto(new PromocoesModel { Descricao = "V2 Antiga", DataInicio = new DateTime(2020, 1, 1), DataFim = new DateTime(2020, 2, 1) }, out int idAntiga, out m);
                var conteudo = new PromocoesConteudoLogic();
                int idFicheiro = conteudo.AdicionaRegisto(new PromocoesConteudoModel { inPromocao = id, teCaminho = "/fotos/oleo_01.jpg" }, out m);
                conteudo.AtualizaRegisto(new PromocoesConteudoModel { inCodigo = idFicheiro, inPromocao = id, teCaminho = "/fotos/oleo_02.jpg" }, out m);
                var promocao = logic.DevolveId(id);
                // An id of 0 lists all active promotions and the new one must be among them;
                // passing idAntiga returns none because it has ended.
                bool ativa = logic.DevolveAtivas(0, 1, 100, out int nAtivas).Any(x => x.Id == id);
                bool antigaAtiva = logic.DevolveAtivas(idAntiga, 1, 100, out nAtivas).Any();
                promocao.Descricao = "V2 Óleo e filtros";
                logic.AlterarRegisto(promocao, out m);
                string descricao = logic.DevolveId(id).Descricao;
                int ficheiros = conteudo.DevolveRegistos(0, id).Count;
                // The file is removed before its promotion; both deletes are expected to succeed.
                bool apagaFicheiro = conteudo.ApagaRegisto(idFicheiro, id, out m);
                bool apagada = logic.ApagaRegisto(promocao, out m);
                logic.ApagaRegisto(new PromocoesModel { Id = idAntiga }, out m);
                // Deleting an id that is already gone returns the not-found message instead of
                // succeeding.
                logic.ApagaRegisto(new PromocoesModel { Id = idAntiga }, out string msgDesconhecida);
                return (promocao.nmFicheiros.Single(), ativa, antigaAtiva, descricao, ficheiros, apagaFicheiro, apagada, msgDesconhecida, id);
            });
            Assert.Equal("/fotos/oleo_02.jpg", r.Item1);
            Assert.True(r.ativa);
            Assert.False(r.antigaAtiva);
            Assert.Equal("V2 Óleo e filtros", r.descricao);
            Assert.Equal(1, r.ficheiros);
            Assert.True(r.apagaFicheiro);
            Assert.True(r.apagada);
            Assert.Equal("Promoção não existe!", r.msgDesconhecida);
            // Confirms in the table itself that the promotion row is gone, using the id returned
            // from inside the lambda.
            Assert.Equal(0L, BaseDados.Escalar(Bd, $"SELECT COUNT(*) FROM tbWeb_Promocoes WHERE inCodigo = {r.id}"));
        }

        /// <summary>
        /// Builds a client with two vehicles, a paid invoice and a quote, then checks vehicle
        /// search and deadline lists, the document record, file lookups and the validation of quote
        /// lines.
        /// </summary>
        [Fact]
        public void ViaturasDoClienteCadastroEOrcamentoValidado()
        {
            BaseDados.Executa(Bd, "DELETE FROM tbWeb_Orcamentos_Linhas WHERE inDocumento_Numero IN (990701, 990702); DELETE FROM tbVendas_Linhas WHERE inDocumento_Numero IN (990701, 990702);"
                + "DELETE FROM tbVendas_Cabecalhos WHERE inEntidade = 9907; DELETE c FROM tbDossier_Conteudo c JOIN tbDossier d ON d.inCodigo = c.inDossier WHERE d.teMatricula = 'V2-TS-01';"
                + "DELETE FROM tbDossier WHERE teMatricula = 'V2-TS-01'; DELETE FROM tbViaturas WHERE inProprietario = 9907; DELETE FROM tbWeb_Mensagens_Oficina WHERE inCliente = 9907;"
                + "DELETE FROM tbWeb_Utilizadores WHERE Utilizador = 'v2.viaturas@oficina.pt'; INSERT INTO tbWeb_Utilizadores (Utilizador, IdCliente, SenhaAcesso, ChaveDesbloqueio) VALUES ('v2.viaturas@oficina.pt', 9907, 'x', 'x');"
                + "INSERT INTO tbViaturas (teMatricula, teMarca, teModelo, inProprietario, dhData_Seguro) VALUES ('V2-TS-01', 'Renault', 'Clio', 9907, '2027-03-01'), ('V2-TS-02', 'Fiat', 'Punto', 9907, NULL);"
                + "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, moTotal_Liquido) VALUES ('FT', 990701, 9907, '2026-02-01', 80), ('ORC', 990702, 9907, '2026-02-03', 300);"
                + "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade, moTotal_Liquido) VALUES ('FT', 990701, 0, 1, 80), ('ORC', 990702, 0, 2, 200), ('ORC', 990702, 0, 1, 100);"
                + "INSERT INTO tbDossier (teMatricula, teDocumento_Tipo, inDocumento_Numero) VALUES ('V2-TS-01', 'FT', 990701), ('V2-TS-01', 'ORC', 990702);"
                + "INSERT INTO tbDossier_Conteudo (inDossier, teChave, teDesignacao) SELECT inCodigo, '/dossiers/ft990701.pdf', 'Fatura' FROM tbDossier WHERE teMatricula = 'V2-TS-01' AND teDocumento_Tipo = 'FT';"
                + "INSERT INTO tbWeb_Mensagens_Oficina (inCliente, teDocumento_Tipo, inDocumento_Numero, teMensagem, dhData) VALUES (9907, 'ORC', 990702, 'Orçamento', NOW())");
            var r = AspNet.Executa(() =>
            {
                var logic = new VeiculosLogic();
                // The lowercase filter "clio" is expected to match the model 'Clio', so only
                // V2-TS-01 is returned.
                var viaturas = logic.DevolveVeiculos(9907, "clio", 1, 10, out int totalViaturas);
                var viatura = logic.DevolveVeiculosMatricula("V2-TS-02");
                viatura.DataInspecao = new DateTime(2027, 1, 15);
                logic.AlteraRegisto(viatura, out string m);
                string inspecao = string.Join(",", logic.DevolveTop5VeiculosInspecao(new DateTime(2027, 1, 1), 9907).Select(x => x.Matricula));
                // Only V2-TS-01 has an insurance date, so the insurance list holds only it.
                string seguro = string.Join(",", logic.DevolveTop5VeiculosSeguro(new DateTime(2027, 1, 1), 9907).Select(x => x.Matricula));
                // The record for V2-TS-01 lists the invoice 990701 alone; the quote linked to the
                // same plate comes back from DevolveOrcamentos instead, with its 300 total.
                var cadastro = logic.DevolveCadastro("V2-TS-01", 1, 10, out int totalCadastro);
                logic.DevolveCadastroPesquisa("V2-TS-01", 1, 10, "990701", out int totalPesquisa);
                var detalhe = logic.DevolveCadastroDetalhe("FT", 990701, 1, 10, out int totalDetalhe);
                var ficheiros = logic.DevolveFicheirosCadastro("FT", 990701);
                // The file id from the document lookup must resolve to the same entry, whose
                // designation is "Fatura".
                string porId = logic.DevolveFicheirosCadastroId(ficheiros.Single().Id).Single().Designacao;
                var orcamentos = logic.DevolveOrcamentos("V2-TS-01", 1, 10, out int totalOrcamentos);
                // The quote has no entry in tbDossier_Conteudo, so its file count is 0.
                return (totalViaturas, viaturas.Single().Matricula, inspecao, seguro, totalCadastro, cadastro.Single().NumeroDocumento, totalPesquisa, totalDetalhe, ficheiros.Single().Ficheiro, porId, totalOrcamentos, orcamentos.Single().Total, logic.DevolveFicheirosOrcamento("ORC", 990702).Count);
            });
            Assert.Equal(1, r.Item1);
            Assert.Equal("V2-TS-01", r.Item2);
            Assert.Equal("V2-TS-02", r.Item3);
            Assert.Equal("V2-TS-01", r.Item4);
            Assert.Equal(1, r.Item5);
            Assert.Equal(990701, r.Item6);
            Assert.Equal(1, r.Item7);
            Assert.Equal(1, r.Item8);
            Assert.Equal("/dossiers/ft990701.pdf", r.Item9);
            Assert.Equal("Fatura", r.Item10);
            Assert.Equal(1, r.Item11);
            Assert.Equal(300m, r.Item12);
            Assert.Equal(0, r.Item13);

            var o = AspNet.Executa(() =>
            {
                var logic = new VeiculosLogic();
                // Takes a line number that belongs to the invoice, to show that validation refuses
                // lines from another document.
                int linhaFatura = logic.DevolveCadastroDetalhe("FT", 990701, 1, 10, out int _).Single().Linha;
                var linhas = logic.DevolveOrcamentoDetalhe("ORC", 990702, 1, 10, out int totalLinhas);
                // The quote is validated through the message that references it, found by the
                // client's username.
                int idMensagem = new MensagensLogic().DevolveRegistos("v2.viaturas@oficina.pt", 1, 10, null, out int _).Single().Id;
                // An empty line list is refused with its own message before any line is checked.
                logic.ValidaItemsOrcamento(idMensagem, new List<int>(), out string msgSemLinhas);
                bool alheia = logic.ValidaItemsOrcamento(idMensagem, new List<int> { linhaFatura }, out string msgAlheia);
                // Validates only the first of the two quote lines; afterwards the first reads as
                // validated and the last does not, and one row is stored for 990702.
                bool validou = logic.ValidaItemsOrcamento(idMensagem, new List<int> { linhas.First().Linha }, out string m);
                var depois = logic.DevolveOrcamentoDetalhe("ORC", 990702, 1, 10, out totalLinhas);
                return (totalLinhas, msgSemLinhas, alheia, msgAlheia, validou, depois.First().Validado, depois.Last().Validado);
            });
            Assert.Equal(2, o.totalLinhas);
            Assert.Equal("Sem linhas para validar!", o.msgSemLinhas);
            Assert.False(o.alheia);
            Assert.Equal("Linhas não pertencem ao orçamento!", o.msgAlheia);
            Assert.True(o.validou);
            Assert.True(o.Item6);
            Assert.False(o.Item7);
            Assert.Equal(1L, BaseDados.Escalar(Bd, "SELECT COUNT(*) FROM tbWeb_Orcamentos_Linhas WHERE inDocumento_Numero = 990702"));
        }

        /// <summary>
        /// Saves promotion photos into a folder taken from a global setting, reads one back, and
        /// checks that an unknown promotion is refused; the setting and the folder are restored
        /// afterwards.
        /// </summary>
        [Fact]
        public void FotoDaPromocaoGravadaNaPastaDosDossiersELida()
        {
            // Keeps the current folder setting, or null if the row is missing, so the finally
            // block can put it back.
            var anterior = BaseDados.Escalar(Bd, "SELECT teValor FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'") as string;
            if (Directory.Exists("/tmp/v2_dossiers")) Directory.Delete("/tmp/v2_dossiers", true);
            BaseDados.Executa(Bd, "DELETE c FROM tbWeb_Promocoes_Conteudo c JOIN tbWeb_Promocoes p ON p.inCodigo = c.inPromocao WHERE p.teDescricao = 'V2 Fotos'; DELETE FROM tbWeb_Promocoes WHERE teDescricao = 'V2 Fotos';"
                + "INSERT INTO tbWeb_Promocoes (teDescricao, dhDataInicio, dhDataFim) VALUES ('V2 Fotos', '2026-05-01', '2026-05-31');"
                + "REPLACE INTO tbGlobais VALUES ('Viaturas;Dossiers;Pasta', '/tmp/v2_dossiers')");
            try
            {
                var r = AspNet.Executa(() =>
                {
                    int promocao = new PromocoesLogic().DevolveTodos(0, 1, 100, out int _).Single(x => x.Descricao == "V2 Fotos").Id;
                    var logic = new PromocoesConteudoLogic();
                    int id = logic.AdicionaFotosPromocoes(new AnexosModel { TipoFicheiro = ".jpg", Bytes = new byte[] { 7, 8, 9 } }, promocao, 0, out string mensagem);
                    logic.AdicionaFotosPromocoes(new AnexosModel { TipoFicheiro = ".jpg", Bytes = new byte[] { 1 } }, promocao, 0, out _);
                    byte[] lidos = new byte[10];
                    // Reads at most 10 bytes and shrinks the buffer to the count actually read, so
                    // the three stored bytes give "7,8,9".
                    using (var s = logic.DevolveAnexos(id, promocao))
                        Array.Resize(ref lidos, s.Read(lidos, 0, 10));
                    string recusa;
                    // An id with no promotion row throws ArgumentException, and its message is
                    // captured for comparison.
                    try { logic.AdicionaFotosPromocoes(new AnexosModel { TipoFicheiro = ".jpg", Bytes = new byte[1] }, 999999, 0, out _); recusa = ""; }
                    catch (ArgumentException e) { recusa = e.Message; }
                    // Backslashes are turned into slashes so the stored path compares the same
                    // whatever separator was written.
                    return (id > 0, mensagem, string.Join(",", lidos), logic.DevolveRegistos(id, promocao).Single().teCaminho.Replace('\\', '/'), recusa, promocao);
                });
                Assert.True(r.Item1);
                Assert.Equal("", r.mensagem);
                Assert.Equal("7,8,9", r.Item3);
                Assert.Equal($"/tmp/v2_dossiers/Campanhas/{r.promocao}/{r.promocao}_01.jpg", r.Item4);
                Assert.Equal("A campanha identificada não existe na base de dados.", r.recusa);
                Assert.Equal($"{r.promocao}_01.jpg;{r.promocao}_02.jpg", string.Join(";", Directory.GetFiles($"/tmp/v2_dossiers/Campanhas/{r.promocao}").Select(Path.GetFileName).OrderBy(n => n)));
            }
            finally
            {
                // Deletes the setting row if it had none before, otherwise writes the old value
                // back with single quotes doubled for the SQL literal, then removes the test
                // promotion and its content.
                BaseDados.Executa(Bd, (anterior == null ? "DELETE FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'"
                    : "UPDATE tbGlobais SET teValor = '" + anterior.Replace("'", "''") + "' WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'")
                    + "; DELETE c FROM tbWeb_Promocoes_Conteudo c JOIN tbWeb_Promocoes p ON p.inCodigo = c.inPromocao WHERE p.teDescricao = 'V2 Fotos'; DELETE FROM tbWeb_Promocoes WHERE teDescricao = 'V2 Fotos'");
                if (Directory.Exists("/tmp/v2_dossiers")) Directory.Delete("/tmp/v2_dossiers", true);
            }
        }

        /// <summary>
        /// Checks paging and the document kinds counted for a client's points.
        /// </summary>
        [Fact]
        public void PontosDosDocumentosDoCliente()
        {
            // Of the three documents, the invoice (100) and the credit note (-20) are expected to
            // count and the GT one not, which gives a total of 2.
            BaseDados.Executa(Bd, "DELETE FROM tbVendas_Cabecalhos WHERE inEntidade = 9903;"
                + "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, moTotal_Liquido) VALUES"
                + "('FT', 990301, 9903, '2026-01-10', 100), ('NC', 990302, 9903, '2026-01-12', -20), ('GT', 990303, 9903, '2026-01-13', 50)");
            var (documentos, total, ultimo) = AspNet.Executa(() =>
            {
                // Page 1 with a page size of 1 returns one row, while the out total still reports
                // both counted documents.
                var lista = new PontosLogic().DevolveRegistos(9903, 1, 1, out int totalRegistos);
                return (lista.Count, totalRegistos, lista.Single().TipoDocumento + lista.Single().Valor.ToString("0"));
            });
            Assert.Equal(1, documentos);
            Assert.Equal(2, total);
            // The single row is the credit note, formatted "0" as "-20", the newer of the two
            // counted documents, so the newest comes first.
            Assert.Equal("NC-20", ultimo);
            // Removes this client's documents; the delete at the start of the test also clears
            // them if a run stops before reaching this line.
            BaseDados.Executa(Bd, "DELETE FROM tbVendas_Cabecalhos WHERE inEntidade = 9903");
        }
    }
}
