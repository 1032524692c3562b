/*
 * Exercises the workshop portal's logic classes against the portaloficinas and gestoc databases.
 * Each test first clears or seeds rows with raw SQL through BaseDados, runs its logic calls inside
 * AspNet.Executa and returns the observed values as a tuple, which it then asserts on. The
 * user-group, member, user and external-login tests create a record, then read, alter and delete
 * it, so every later step depends on the id or name that the first insert produced. The slot test
 * seeds staff, a task, an approved leave, a holiday and a working-hours setting, then checks the
 * free slots computed from them.
 */
using System;
using System.Linq;
using Logic.PortalDasOficinas;
using PortalDasOficinas.Logic.Model.PortalDasOficinas.GruposUtilizadores;
using PortalDasOficinas.Logic.Model.PortalDasOficinas.Membros;
using PortalDasOficinas.Logic.Model.PortalDasOficinas.Utilizadores;
using PortalDasOficinas.Logic.Repository.PortalDasOficinas.GruposUtilizadores;
using PortalDasOficinas.Logic.Repository.PortalDasOficinas.Membros;
using PortalDasOficinas.Logic.Repository.PortalDasOficinas.Utilizadores;
using Xunit;

namespace Logic.Tests
{
    public class PortalDasOficinasTests
    {
        /// <summary>
        /// Database name for the BaseDados calls on the portal's own tables; the slot test uses
        /// gestoc instead.
        /// </summary>
        private const string Bd = "portaloficinas";

        [Fact]
        public void GruposEPaginasCriadosAlteradosEApagados()
        {
            // Clears every group-page link, not only this test's, plus any group whose designation
            // starts with 'Teste ', so rows left by an earlier run do not meet the new ones.
            BaseDados.Executa(Bd, "DELETE FROM tbGruposUtilizadoresPaginas; DELETE FROM tbGruposUtilizadores WHERE Designacao LIKE 'Teste %'");
            var (criado, id, existe, livre, alterado, designacao, paginas, apagaPagina, apagado, msgDesconhecido) = AspNet.Executa(() =>
            {
                var logic = new GruposUtilizadoresLogic();
                // The out id of the first insert drives every later call in this lambda, including
                // the page links and both deletes.
                bool ok = logic.AdicionaRegisto(new GruposUtilizadoresModel { Designacao = "Teste Oficinas", CodigoSoftware = "PO" }, out string m, out int novo);
                var modelo = logic.DevolveRegistoPeloId(novo);
                modelo.Designacao = "Teste Oficinas Norte";
                bool alt = logic.AlteraRegisto(modelo, out m, out int _);
                var paginasLogic = new GruposUtilizadoresPaginasLogic();
                paginasLogic.AdicionaRegisto(new GruposUtilizadoresPaginasModel { IdGrupoUtilizador = novo, ControllerPagina = "Agenda" }, out m, out int _);
                paginasLogic.AdicionaRegisto(new GruposUtilizadoresPaginasModel { IdGrupoUtilizador = novo, ControllerPagina = "Viaturas" }, out m, out int _);
                // Page removal is keyed by group id plus controller name. Of the two pages added,
                // only "Viaturas" should remain, which is why one page is expected.
                bool apagaPag = paginasLogic.ApagaRegisto(novo, "Agenda", out m, out int _);
                int nPaginas = paginasLogic.DevolveTodos().Count(x => x.IdGrupoUtilizador == novo);
                // With id 0 the renamed group is found. Passing the group's own id on the next
                // line is expected to give false, so the check does not count a record against
                // itself.
                bool existe1 = logic.VerificaSeExiste(0, "Teste Oficinas Norte");
                bool livre1 = logic.VerificaSeExiste(novo, "Teste Oficinas Norte");
                string nome = logic.DevolveTodos().Single(x => x.Id == novo).Designacao;
                bool apag = logic.ApagaRegisto(novo, out m, out int _);
                // Deletes the already removed id a second time; only its message is kept, and it
                // is expected to report that the record was not found.
                logic.ApagaRegisto(novo, out string msg, out int _);
                return (ok, novo, existe1, livre1, alt, nome, nPaginas, apagaPag, apag, msg);
            });
            Assert.True(criado);
            Assert.True(id > 0);
            Assert.True(existe);
            Assert.False(livre);
            Assert.True(alterado);
            Assert.Equal("Teste Oficinas Norte", designacao);
            Assert.Equal(1, paginas);
            Assert.True(apagaPagina);
            Assert.True(apagado);
            Assert.Equal("Registo não encontrado.", msgDesconhecido);
            // Confirms with plain SQL, outside the logic layer, that the group row is gone;
            // COUNT(*) comes back as a long, hence 0L.
            Assert.Equal(0L, BaseDados.Escalar(Bd, $"SELECT COUNT(*) FROM tbGruposUtilizadores WHERE Id = {id}"));
        }

        [Fact]
        public void MembroCriadoAlteradoEApagado()
        {
            // Removes members left by earlier runs, matched by the test's software code, so the
            // count of "TST" members is exactly one.
            BaseDados.Executa(Bd, "DELETE FROM tbMembros WHERE CodigoSoftware = 'TST'");
            var (id, nome, cor, total, apagado) = AspNet.Executa(() =>
            {
                var logic = new MembrosLogic();
                logic.AdicionaRegisto(new MembrosModel { CodigoSoftware = "TST", Nome = "Oficina Teste", BackgroundColor = "#fff", Logotipo = "logo.png" }, out string m, out int novo);
                var modelo = logic.DevolveRegistoPeloId(novo);
                // Only the foreground colour changes. The next read-back checks that it was stored
                // and that the name kept the value it was created with.
                modelo.ForegoundColor = "#000";
                logic.AlteraRegisto(modelo, out m, out int _);
                var lido = logic.DevolveRegistoPeloId(novo);
                int n = logic.DevolveTodos().Count(x => x.CodigoSoftware == "TST");
                bool ok = logic.ApagaRegisto(novo, out m, out int _);
                return (novo, lido.Nome, lido.ForegoundColor, n, ok);
            });
            Assert.Equal("Oficina Teste", nome);
            Assert.Equal("#000", cor);
            Assert.Equal(1, total);
            Assert.True(apagado);
            Assert.Equal(0L, BaseDados.Escalar(Bd, $"SELECT COUNT(*) FROM tbMembros WHERE Id = {id}"));
        }

        [Fact]
        public void UtilizadorRegistadoConfirmadoEComLoginEHistorico()
        {
            // Resets all user groups and inserts one 'Clientes' group flagged Defeito = 1. The new
            // user is given no group, yet its read-back group designation is expected to be
            // 'Clientes', so this test relies on that being the only group.
            BaseDados.Executa(Bd, "DELETE FROM tbUtilizadores WHERE Utilizador LIKE 'teste.po%'; DELETE FROM tbUtilizadoresHistoricoAcessos WHERE Utilizador LIKE 'teste.po%';"
                + "DELETE FROM tbGruposUtilizadoresPaginas; DELETE FROM tbGruposUtilizadores;"
                + "INSERT INTO tbGruposUtilizadores (Designacao, Defeito, UtilizadorCriacao, UtilizadorAlteracao, DataCriacao, DataAlteracao) VALUES ('Clientes', 1, 'T', 'T', NOW(), NOW())");
            var r = AspNet.Executa(() =>
            {
                var logic = new UtilizadoresLogic();
                var novo = new UtilizadoresModel { Utilizador = "teste.po", Email = "teste.po@oficina.pt", NifRegisto = "500000001", Nome = "Teste", SenhaAcesso = "segredo1", ChaveDesbloqueio = "chave-desbloqueio", Chave = "chave-app" };
                bool criado = logic.AdicionaRegisto(novo, out string m, out int id);
                // A second insert with the same user name must be rejected; its message and code
                // are captured for the asserts.
                bool repetido = logic.AdicionaRegisto(new UtilizadoresModel { Utilizador = "teste.po", SenhaAcesso = "x", ChaveDesbloqueio = "chave-desbloqueio", Chave = "chave-app" }, out string msgRepetido, out int codRepetido);
                // Login before the account is confirmed is expected to fail with code 22; after
                // ConfirmarConta the same credentials are expected to succeed.
                bool loginAntes = logic.LoginCorrecto("teste.po", "segredo1", out int codLogin);
                logic.ConfirmarConta("teste.po", out m, out id);
                bool loginDepois = logic.LoginCorrecto("teste.po", "segredo1", out id);
                logic.AlteraPassword("teste.po", "segredo2", out m, out id);
                // The record read by NIF is expected to carry the password set by AlteraPassword
                // and the default group's designation.
                var lido = logic.DevolveRegistoPeloNif("500000001");
                var historico = new UtilizadoresHistoricoAcessosLogic();
                // Logs one access with the read-back group designation; the count of accesses for
                // this user is expected to be 1.
                historico.AdicionaRegisto(new UtilizadoresHistoricoAcessosModel { Utilizador = "teste.po", GrupoUtilizador = lido.GrupoUtilizadorDesignacao, IpExterno = "10.0.0.1", Resultado = "OK" }, out m, out int idAcesso);
                int acessos = historico.DevolveRegistoPeloUtilizador("teste.po").Count;
                string senhaLida = lido.SenhaAcesso;
                bool nifRegistado = logic.VerificaSeExistePeloNifRegisto("500000001");
                lido.Nome = "Teste Norte";
                logic.AlteraRegisto(lido, out m, out id);
                // Passes only if both hold: the changed password logs in, and the rename made
                // through AlteraRegisto persisted. Here DevolveRegistoPeloId takes the user name.
                bool loginAlterado = logic.LoginCorrecto("teste.po", "segredo2", out id) && logic.DevolveRegistoPeloId("teste.po").Nome == "Teste Norte";
                bool apagado = logic.ApagaRegisto("teste.po", out m, out id) && !logic.VerificaSeExiste("teste.po");
                // Thirteen values, which the asserts read back by position, so their order here
                // must match Item1 to Item13.
                return (criado, repetido, msgRepetido, codRepetido, loginAntes, codLogin, loginDepois, senhaLida, lido.GrupoUtilizadorDesignacao, nifRegistado, acessos, loginAlterado, apagado);
            });
            Assert.True(r.Item1);
            Assert.False(r.Item2);
            Assert.Equal(" Utilizador ", r.Item3);
            Assert.Equal(14, r.Item4);
            Assert.False(r.Item5);
            Assert.Equal(22, r.Item6);
            Assert.True(r.Item7);
            Assert.Equal("segredo2", r.Item8);
            Assert.Equal("Clientes", r.Item9);
            Assert.True(r.Item10);
            Assert.Equal(1, r.Item11);
            Assert.True(r.Item12);
            Assert.True(r.Item13);
            Assert.Equal(0L, BaseDados.Escalar(Bd, "SELECT COUNT(*) FROM tbUtilizadores WHERE Utilizador = 'teste.po'"));
        }

        [Fact]
        public void LoginExternoLigadoProcuradoEDesligado()
        {
            BaseDados.Executa(Bd, "DELETE FROM tbUtilizadoresLoginsExternos WHERE Utilizador = 'teste.ext'");
            var (criado, porChave, existe, doUtilizador, apagado, existeDepois) = AspNet.Executa(() =>
            {
                var logic = new UtilizadoresLoginsExternosLogic();
                // Constructor arguments are user name, login provider and the provider's key.
                bool ok = logic.AdicionaRegisto(new UtilizadoresLoginsExternosModel("teste.ext", "Google", "g-123"), out string m, out int id);
                string utilizador = logic.DevolveRegistoPeloFornecedorLogin("Google", "g-123").Utilizador;
                bool existe1 = logic.VerificaSeExiste("teste.ext", "Google");
                int n = logic.DevolveRegistoPeloUtilizador("teste.ext").Count;
                bool apag = logic.ApagaRegisto("teste.ext", "Google", out m, out id);
                // After the link is deleted, lookup by provider and user name is expected to
                // return null.
                return (ok, utilizador, existe1, n, apag, logic.DevolveRegistoPeloFornecedorLoginUtilizador("Google", "teste.ext") != null);
            });
            Assert.True(criado);
            Assert.Equal("teste.ext", porChave);
            Assert.True(existe);
            Assert.Equal(1, doUtilizador);
            Assert.True(apagado);
            Assert.False(existeDepois);
        }

        [Fact]
        public void VagasDosFuncionariosForaDeTarefasFeriasEFeriados()
        {
            // In gestoc, both staff belong to branch 88; only 8801 has a group row (881), and only
            // 8802 has an approved leave from 14:00 on the first day to midnight. The second day
            // is a holiday, and the working-hours global sets 09:00–12:00 and 14:00–17:00.
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Tarefas WHERE inFuncionario IN (8801, 8802);" +
                "DELETE FROM tbFuncionarios_Ferias WHERE inFuncionario IN (8801, 8802);" +
                "DELETE FROM tbFuncionarios_Funcionario_Grupo WHERE inFuncionario IN (8801, 8802);" +
                "DELETE FROM tbFuncionarios WHERE byCodigo IN (8801, 8802); DELETE FROM tbFeriados WHERE dhData_Feriado = '2031-02-19';" +
                "INSERT INTO tbFuncionarios (byCodigo, teNome, byFilial) VALUES (8801,'Oficina Ana',88),(8802,'Oficina Bruno',88);" +
                "INSERT INTO tbFuncionarios_Funcionario_Grupo (inFuncionario, inGrupo) VALUES (8801, 881);" +
                "INSERT INTO tbFuncionarios_Tarefas (inFuncionario, dhData_Inicio, dhData_Fim, teDescricao) VALUES (8801,'2031-02-18 10:00','2031-02-18 11:00','Revisao');" +
                "INSERT INTO tbFuncionarios_Ferias (inFuncionario, dhInicio, dhFim, loAprovado) VALUES (8802,'2031-02-18 14:00','2031-02-19 00:00',1);" +
                "INSERT INTO tbFeriados (dhData_Feriado, teDescricao) VALUES ('2031-02-19','Feriado da agenda');" +
                "REPLACE INTO tbGlobais (teDesignacao, teValor) VALUES ('Tempos;Horario','09:00;12:00;14:00;17:00');");
            var vagas = AspNet.Executa(() =>
            {
                // Asks for branch 88 over the two seeded days and formats each slot as group id,
                // then start and end as day-of-month plus time.
                return new PortalDasOficinas_Logic().DevolveVagas(new DateTime(2031, 2, 18), new DateTime(2031, 2, 19), 88)
                    .Select(x => x.IdGrupoGestoc + " " + x.DataInicio.ToString("dd HH:mm") + "-" + x.DataFim.ToString("dd HH:mm")).ToList();
            });
            // Removes the seeded holiday again; the other seeded rows stay until the next run's
            // cleanup.
            BaseDados.Executa("gestoc", "DELETE FROM tbFeriados WHERE dhData_Feriado = '2031-02-19'");
            // Group 881's slots stop at 09:45, 15 minutes before the 10:00 task, and resume at
            // 11:15, 15 minutes after it ends. The employee with no group row shows as 0 and keeps
            // only the morning, because the leave takes the afternoon. The holiday leaves no slots
            // on the second day.
            Assert.Equal(new[] { "881 18 09:00-18 09:45", "881 18 11:15-18 17:00", "0 18 09:00-18 12:00" }, vagas);
        }
    }
}
