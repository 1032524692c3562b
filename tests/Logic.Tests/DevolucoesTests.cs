/*
 * Tests the returns-portal logic against the shared "gestoc" database. Most tests clear their
 * table and insert rows with explicit ids. Every call runs inside AspNet.Executa, so the logic
 * sees an HttpContext and the web culture. Each job returns a tuple that is asserted outside the
 * web domain, and a final BaseDados.Escalar reads back what the calls left in the table. Tests
 * that also touch shared tables (clients, articles, brands, sales documents, the attachment-folder
 * global) undo those rows in a finally block, so a failing assert does not leave them behind. The
 * 98xx numbers and the DV prefix keep the seeded rows apart from other data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Logic.Devolucoes;
using Model.Devolucoes;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Devolucoes: the returns portal (incident types, reasons, states and their flows and groups, incidents, their
    /// history and contents, the client's documents and lines, portal users and groups).
    /// </summary>
    public class DevolucoesTests
    {
        [Fact]
        public void TiposIncidencia()
        {
            // The seed holds types 1 and 2. The new type gets a later id, so the final list
            // ordered by id is the renamed type 1 followed by the new type; type 2 has been
            // deleted.
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_DTiposIncidencia; INSERT INTO tbWeb_DTiposIncidencia VALUES (1,'Devolução'),(2,'Garantia')");
            var (todos, garantia, novo, alterado, recusado, apagado, inexistente, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_DTiposIncidencia_Logic();
                // An id of 0 lists every type. Any other id selects one type, and an unknown id
                // such as 99 gives an empty list.
                var lista = string.Join(",", logic.DevolveRegistos(0).Select(t => t.Descricao));
                var desc = logic.DevolveRegistos(2).Single().Descricao;
                var ok = logic.NovoTipoIncidencia(new tbWeb_DTiposIncidencia_Model { Descricao = "Troca" }, out string m1);
                var alt = logic.AlteraTipoIncidencia(new tbWeb_DTiposIncidencia_Model { Id = 1, Descricao = "Devolução cliente" }, out string m2);
                // A model with no description is refused, and the message names the Descricao
                // field.
                logic.NovoTipoIncidencia(new tbWeb_DTiposIncidencia_Model(), out string m3);
                var apg = logic.ApagaTipoIncidencia(2, out string m4);
                // Deleting id 2 a second time gives "Registo inexistente".
                logic.ApagaTipoIncidencia(2, out string m5);
                return (lista, desc, ok, alt, m3, apg, m5, logic.DevolveRegistos(99).Count);
            });
            Assert.Equal("Devolução,Garantia", todos);
            Assert.Equal("Garantia", garantia);
            Assert.True(novo);
            Assert.True(alterado);
            Assert.Contains("Descricao", recusado);
            Assert.True(apagado);
            Assert.Equal("Registo inexistente", inexistente);
            Assert.Equal(0, vazio);
            Assert.Equal("Devolução cliente,Troca", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(Descricao ORDER BY Id) FROM tbWeb_DTiposIncidencia"));
        }

        [Fact]
        public void MotivosIncidencia()
        {
            // Reasons 1 and 2 belong to type 1, and reason 3 belongs to type 2.
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_DMotivosIncidencia; INSERT INTO tbWeb_DMotivosIncidencia VALUES (1,1,'Peça errada'),(2,1,'Danificada'),(3,2,'Avaria')");
            var (doTipo, porId, novo, alterado, apagado, inexistente, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_DMotivosIncidencia_Logic();
                // The first argument picks a reason by id and the second picks a type. A value of
                // 0 means no filter on that field.
                var lista = string.Join(",", logic.DevolveRegistos(0, 1).Select(m => m.Descricao));
                var desc = logic.DevolveRegistos(3, 0).Single().Descricao;
                var ok = logic.NovoMotivoIncidencia(new tbWeb_DMotivosIncidencia_Model { TipoIncidencia = 2, Descricao = "Ruído" }, out string m1);
                // Moving reason 2 to type 2 and renaming it puts it first among type 2's reasons
                // by id, ahead of reason 3 and the new reason.
                var alt = logic.AlteraMotivoIncidencia(new tbWeb_DMotivosIncidencia_Model { Id = 2, TipoIncidencia = 2, Descricao = "Partida" }, out string m2);
                var apg = logic.ApagaMotivoIncidencia(1, out string m3);
                // Altering an id that does not exist returns false.
                var nada = logic.AlteraMotivoIncidencia(new tbWeb_DMotivosIncidencia_Model { Id = 99, TipoIncidencia = 1, Descricao = "x" }, out string m4);
                return (lista, desc, ok, alt, apg, nada, logic.DevolveRegistos(0, 7).Count);
            });
            Assert.Equal("Peça errada,Danificada", doTipo);
            Assert.Equal("Avaria", porId);
            Assert.True(novo);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(0, vazio);
            Assert.Equal("Partida,Avaria,Ruído", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(Descricao ORDER BY Id) FROM tbWeb_DMotivosIncidencia WHERE TipoIncidencia = 2"));
        }

        [Fact]
        public void Estados()
        {
            // The third value is the operational flag: states 1 and 3 are operational and state 2
            // is not.
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_DEstados; INSERT INTO tbWeb_DEstados VALUES (1,'Aberta',1),(2,'Fechada',0),(3,'Em análise',1)");
            var (operacionais, outros, todos, novo, alterado, apagado, inexistente) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_DEstados_Logic();
                // true and false select by the flag, and null lists all three states.
                var op = string.Join(",", logic.DevolveRegistos(0, true).Select(e => e.Id));
                var nop = logic.DevolveRegistos(0, false).Single().Descricao;
                var n = logic.DevolveRegistos(0, null).Count;
                var ok = logic.NovoEstado(new tbWeb_DEstados_Model { Descricao = "Creditada", Operacional = false }, out string m1);
                // State 2 becomes operational. The final operational list is therefore states 1
                // and 2, because state 3 is deleted and the new state is not operational.
                var alt = logic.AlteraEstado(new tbWeb_DEstados_Model { Id = 2, Descricao = "Encerrada", Operacional = true }, out string m2);
                var apg = logic.ApagaEstado(3, out string m3);
                logic.ApagaEstado(3, out string m4);
                return (op, nop, n, ok, alt, apg, m4);
            });
            Assert.Equal("1,3", operacionais);
            Assert.Equal("Fechada", outros);
            Assert.Equal(3, todos);
            Assert.True(novo);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.Equal("Registo inexistente", inexistente);
            Assert.Equal("Aberta,Encerrada", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(Descricao ORDER BY Id) FROM tbWeb_DEstados WHERE Operacional = 1"));
        }

        [Fact]
        public void EstadosDosTiposDeIncidencia()
        {
            // Link rows read as id, state and type, as the asserts bear out. Rows 1–3 join states
            // 1–3 to type 1, and row 4 joins state 1 to type 2. In the group table, group 5 holds
            // states 1 and 3 and group 6 holds state 2.
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_DEstados; INSERT INTO tbWeb_DEstados VALUES (1,'Aberta',1),(2,'Fechada',0),(3,'Em análise',1);" +
                "DELETE FROM tbWeb_DEstadosIncidencia; INSERT INTO tbWeb_DEstadosIncidencia VALUES (1,1,1),(2,2,1),(3,3,1),(4,1,2);" +
                "DELETE FROM tbWeb_DEstadosGruposUtilizadores; INSERT INTO tbWeb_DEstadosGruposUtilizadores VALUES (1,1,5),(2,3,5),(3,2,6)");
            var (pagina2, total, doGrupo, novo, alterado, apagado, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_DEstadosIncidencia_Logic();
                // Type 1 has three links. Page 2 of size 2 holds only the third link, state 3,
                // while the total still counts all three.
                var p2 = logic.DevolveRegistos(0, 0, 1, 2, 2, out int t).Single().DescricaoEstado;
                // These are the states of type 1 that group 5 holds, namely states 1 and 3, with
                // descriptions taken from tbWeb_DEstados.
                var grupo = string.Join(",", logic.DevolveRegistos_GrupoUtilizador(1, 5).Select(e => e.DescricaoEstado));
                var ok = logic.NovoRegisto(new tbWeb_DEstadosIncidencia_Model { Estado = 3, TipoIncidencia = 2 }, out string m1);
                // Link 4 moves to state 2 and the new link adds state 3, so type 2 ends with
                // states 2 and 3.
                var alt = logic.AlteraRegisto(new tbWeb_DEstadosIncidencia_Model { Id = 4, Estado = 2, TipoIncidencia = 2 }, out string m2);
                var apg = logic.ApagaRegisto(1, out string m3);
                // Type 9 has no links, so both the count and the total are 0 and their sum is 0.
                return (p2, t, grupo, ok, alt, apg, logic.DevolveRegistos(0, 0, 9, null, null, out int t2).Count + t2);
            });
            Assert.Equal("Em análise", pagina2);
            Assert.Equal(3, total);
            Assert.Equal("Aberta,Em análise", doGrupo);
            Assert.True(novo);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.Equal(0, vazio);
            Assert.Equal("2,3", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(Estado ORDER BY Id) FROM tbWeb_DEstadosIncidencia WHERE TipoIncidencia = 2"));
        }

        [Fact]
        public void FluxoDosEstados()
        {
            // Flow rows read as id, state, type, next state (Flow) and user group, in the model's
            // order.
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_DEstadosIncidenciaFlow; INSERT INTO tbWeb_DEstadosIncidenciaFlow VALUES (1,1,1,3,5),(2,1,1,2,6),(3,3,1,2,5),(4,1,2,2,5)");
            var (seguintes, total, pagina, novo, apagado, inexistente, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_DEstadosIncidenciaFlow_Logic();
                // For state 1, type 1 and group 5, only row 1 qualifies, and it leads to state 3.
                // Row 2 belongs to group 6 and row 4 to type 2.
                var seg = string.Join(",", logic.DevolveRegistos(0, 1, 1, 0, 5, null, null, out int t1).Select(f => f.Flow));
                // Type 1 has three rows. Page 2 of size 2 holds only row 3, and the total is 3.
                var p = logic.DevolveRegistos(0, 0, 1, 0, 0, 2, 2, out int t).Single().Id;
                var ok = logic.NovoRegisto(new tbWeb_DEstadosIncidenciaFlow_Model { Estado = 2, TipoIncidencia = 1, Flow = 1, GrupoUtilizador = 6 }, out string m1);
                var apg = logic.ApagaRegisto(4, out string m2);
                // A second delete of row 4 returns false.
                var nada = logic.ApagaRegisto(4, out string m3);
                // Group 9 has no rows, so the last value is 0.
                return (seg, t, p, ok, apg, nada, logic.DevolveRegistos(0, 0, 0, 0, 9, 1, 10, out int t3).Count);
            });
            Assert.Equal("3", seguintes);
            Assert.Equal(3, total);
            Assert.Equal(3, pagina);
            Assert.True(novo);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(0, vazio);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_DEstadosIncidenciaFlow WHERE Estado = 2 AND Flow = 1 AND GrupoUtilizador = 6"));
        }

        [Fact]
        public void EstadosDosGruposDeUtilizadores()
        {
            // Rows read as id, state and user group: group 5 holds states 1 and 3, and group 6
            // holds state 2.
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_DEstadosGruposUtilizadores; INSERT INTO tbWeb_DEstadosGruposUtilizadores VALUES (1,1,5),(2,3,5),(3,2,6)");
            var (doGrupo, total, novo, repetido, apagado, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_DEstadosGruposUtilizador_Logic();
                // Page 1 of 10 for group 5 gives states 1 and 3, with a total of 2.
                var g = string.Join(",", logic.DevolveRegistos(0, 0, 5, 1, 10, out int t).Select(e => e.Estado));
                var ok = logic.NovoRegisto(new tbWeb_DEstadosGruposUtilizadores_Model { Estado = 2, GrupoUtilizador = 5 }, out string m1);
                // The same state and group again is refused, with a message containing
                // "Duplicate". The table therefore does not accept a repeated pair.
                logic.NovoRegisto(new tbWeb_DEstadosGruposUtilizadores_Model { Estado = 2, GrupoUtilizador = 5 }, out string m2);
                var apg = logic.ApagaRegisto(3, out string m3);
                // Deleting row 3 empties group 6. Group 5 ends with three states: the two seeded
                // and the new one.
                return (g, t, ok, m2, apg, logic.DevolveRegistos(0, 0, 6, null, null, out int t2).Count);
            });
            Assert.Equal("1,3", doGrupo);
            Assert.Equal(2, total);
            Assert.True(novo);
            Assert.Contains("Duplicate", repetido);
            Assert.True(apagado);
            Assert.Equal(0, vazio);
            Assert.Equal(3L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_DEstadosGruposUtilizadores WHERE GrupoUtilizador = 5"));
        }

        [Fact]
        public void GruposDeUtilizadores()
        {
            // The seed holds groups 5 and 6. The list comes back as "Armazém,Balcão", so it is
            // ordered by description, not by id.
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_DGruposUtilizadores; INSERT INTO tbWeb_DGruposUtilizadores VALUES (5,'Balcão'),(6,'Armazém')");
            var (todos, novo, alterado, inexistente, nulo, apagado, apagaInexistente, existe) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_DGruposUtilizadores_Logic();
                var lista = string.Join(",", logic.DevolveRegistos(0).Select(g => g.Descricao));
                var ok = logic.NovoGrupoUtilizador(new tbWeb_DGruposUtilizadores_Model { Descricao = "Comercial" }, out string m1);
                var alt = logic.AlteraGrupoUtilizador(new tbWeb_DGruposUtilizadores_Model { Id = 6, Descricao = "Logística" }, out string m2);
                logic.AlteraGrupoUtilizador(new tbWeb_DGruposUtilizadores_Model { Id = 99, Descricao = "x" }, out string m3);
                // A null model is refused with the message asserted below, which begins with a
                // space.
                logic.NovoGrupoUtilizador(null, out string m4);
                var apg = logic.ApagaGrupoUtilizador(5, out string m5);
                logic.ApagaGrupoUtilizador(5, out string m6);
                // Group 6 still exists because it was only renamed.
                return (lista, ok, alt, m3, m4, apg, m6, logic.ExisteGrupoUtilizador(6, out string m7));
            });
            Assert.Equal("Armazém,Balcão", todos);
            Assert.True(novo);
            Assert.True(alterado);
            Assert.Equal("Registo inexistente", inexistente);
            Assert.Equal(" grupoUtilizador - A entidade não pode ser nula", nulo);
            Assert.True(apagado);
            Assert.Equal("Registo inexistente", apagaInexistente);
            Assert.True(existe);
            Assert.Equal("Comercial,Logística", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(Descricao ORDER BY Descricao) FROM tbWeb_DGruposUtilizadores"));
        }

        [Fact]
        public void UtilizadoresComSenhaELogin()
        {
            // Users and groups are cleared. Group 5 and client 9851 are the only rows the new user
            // points to, and the client row is removed again in finally.
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_DUtilizadores; DELETE FROM tbWeb_DGruposUtilizadores; INSERT INTO tbWeb_DGruposUtilizadores VALUES (5,'Balcão');" +
                "DELETE FROM tbClientes WHERE inCodigo = 9851; INSERT INTO tbClientes (inCodigo, teNome) VALUES (9851, 'Oficina Devolve')");
            try
            {
                var (cliente, grupo, total, login, errada, inactivo, repetido, existe, filial, alterado, apagado) = AspNet.Executa(() =>
                {
                    var logic = new tbWeb_DUtilizadores_Logic();
                    // The first user has a client, a group and a password, and is active. The same
                    // two key values passed here are passed to every login check below.
                    var ok = logic.NovoUtilizador(new tbWeb_DUtilizadores_Model { IdCliente = 9851, IdGrupoUtilizador = 5, Utilizador = "rui", SenhaAcesso = "segredo1",
                        Ativo = true, ChaveDesbloqueio = "chave-dev-01", ConfiguracaoChave = "aplicacao" }, out string m1);
                    // A second user is inactive and has no client or group, so the login check for
                    // this user fails.
                    logic.NovoUtilizador(new tbWeb_DUtilizadores_Model { Utilizador = "ana", SenhaAcesso = "x", Ativo = false, ChaveDesbloqueio = "chave-dev-01", ConfiguracaoChave = "aplicacao" }, out string m2);
                    // Creating the first user's name again is refused with a message containing
                    // "Duplicate".
                    logic.NovoUtilizador(new tbWeb_DUtilizadores_Model { Utilizador = "rui", SenhaAcesso = "y", ChaveDesbloqueio = "chave-dev-01", ConfiguracaoChave = "aplicacao" }, out string m3);
                    // The row read back carries the client's name and the group's description, not
                    // only their ids.
                    var rui = logic.DevolveRegistos(0, "rui", null, null, out int t1).Single();
                    // A page size of 1 still reports a total of 2, the count of all users.
                    logic.DevolveRegistos(0, "", 1, 1, out int t);
                    var entra = logic.ValidaLogin("rui", "segredo1", "chave-dev-01", "aplicacao", out tbWeb_DUtilizadores_Model u1);
                    // A wrong password returns false.
                    var errada2 = logic.ValidaLogin("rui", "outra", "chave-dev-01", "aplicacao", out tbWeb_DUtilizadores_Model u2);
                    var inact = logic.ValidaLogin("ana", "x", "chave-dev-01", "aplicacao", out tbWeb_DUtilizadores_Model u3);
                    // Only the branch is changed here, and the table shows 3 afterwards.
                    rui.Filial = 3;
                    var fil = logic.AlteraFilialUtilizador(rui, out string m4);
                    // The password is changed on the read-back model, and the key values are set
                    // again before the update. The login with the new password must then succeed,
                    // yet the stored column does not hold the password as typed.
                    rui.SenhaAcesso = "nova";
                    rui.ChaveDesbloqueio = "chave-dev-01";
                    rui.ConfiguracaoChave = "aplicacao";
                    var alt = logic.AlteraUtilizador(rui, out string m5) && logic.ValidaLogin("rui", "nova", "chave-dev-01", "aplicacao", out tbWeb_DUtilizadores_Model u4);
                    var ana = logic.DevolveRegistos(0, "ana", null, null, out int t2).Single().Id;
                    // ExisteUtilizador is true for the stored name and false for an unknown one.
                    return (rui.Cliente, rui.GrupoUtilizador, t, entra && ok, errada2, inact, m3, logic.ExisteUtilizador("rui", out string m6) && !logic.ExisteUtilizador("zé", out m6),
                        fil, alt, logic.ApagaUtilizador(ana, out string m7));
                });
                Assert.Equal("Oficina Devolve", cliente);
                Assert.Equal("Balcão", grupo);
                Assert.Equal(2, total);
                Assert.True(login);
                Assert.False(errada);
                Assert.False(inactivo);
                Assert.Contains("Duplicate", repetido);
                Assert.True(existe);
                Assert.True(filial);
                Assert.True(alterado);
                Assert.True(apagado);
                Assert.Equal(3, BaseDados.Escalar("gestoc", "SELECT Filial FROM tbWeb_DUtilizadores WHERE Utilizador = 'rui'"));
                Assert.NotEqual("nova", BaseDados.Escalar("gestoc", "SELECT SenhaAcesso FROM tbWeb_DUtilizadores WHERE Utilizador = 'rui'"));
                // Only the first user remains, because the inactive one was deleted.
                Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_DUtilizadores"));
            }
            finally
            {
                BaseDados.Executa("gestoc", "DELETE FROM tbClientes WHERE inCodigo = 9851");
            }
        }

        [Fact]
        public void HistoricoDasIncidencias()
        {
            // Incident 70 has history states 1 and 3, and incident 71 has state 1.
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_DHistoricoIncidencias; INSERT INTO tbWeb_DHistoricoIncidencias (Id, IdIncidencia, Estado) VALUES (1,70,1),(2,70,3),(3,71,1)");
            var (daIncidencia, novo, apagado, inexistente, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_DHistoricoIncidencias_Logic();
                // The second argument filters by incident, and the states come back in id order.
                var lista = string.Join(",", logic.DevolveRegistos(0, 70).Select(h => h.Estado));
                var ok = logic.NovoRegisto(new tbWeb_DHistoricoIncidencias_Model { IdIncidencia = 71, Estado = 2, DataCriacao = new DateTime(2026, 5, 4), UtilizadorCriacao = "rui",
                    DataAlteracao = new DateTime(2026, 5, 4), UtilizadorAlteracao = "rui" }, out string m1);
                var apg = logic.ApagaRegisto(1, out string m2);
                // A second delete of row 1 returns false, and incident 79 has no history.
                return (lista, ok, apg, logic.ApagaRegisto(1, out string m3), logic.DevolveRegistos(0, 79).Count);
            });
            Assert.Equal("1,3", daIncidencia);
            Assert.True(novo);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(0, vazio);
            Assert.Equal("rui", BaseDados.Escalar("gestoc", "SELECT UtilizadorCriacao FROM tbWeb_DHistoricoIncidencias WHERE IdIncidencia = 71 AND Estado = 2"));
        }

        [Fact]
        public void IncidenciasComHistoricoTopsEPreDevolucoes()
        {
            // Articles 9851 and 9852 are brand 9851, and article 9853 is brand 9852. Incidents 1
            // and 2 are for article 9851, incident 3 for 9853 and incident 4 for 9852. Incidents
            // 1, 2 and 4 have supplier 20 and incident 3 has supplier 21. Incidents 3 and 4 are of
            // document type GT.
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_DIncidencias; DELETE FROM tbWeb_DHistoricoIncidencias;" +
                "DELETE FROM tbArtigos WHERE inNumero BETWEEN 9851 AND 9859; DELETE FROM tbMarcas WHERE inCodigo BETWEEN 9851 AND 9859;" +
                "INSERT INTO tbMarcas (inCodigo, teDescricao) VALUES (9851,'Bosch Dev'),(9852,'Valeo Dev');" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, inMarca) VALUES (9851,'DV-F1','Filtro óleo',9851),(9852,'DV-P2','Pastilhas',9851),(9853,'DV-E3','Escova',9852);" +
                "INSERT INTO tbWeb_DIncidencias (Id, TipoIncidencia, Motivo, Estado, Cliente, Fornecedor, TipoDocumento, NumeroDocumento, IdArtigo, Referencia, DataCriacao) VALUES " +
                "(1,1,1,1,10,20,'FT',100,9851,'DV-F1','2026-03-01 10:00'),(2,1,2,1,10,20,'FT',101,9851,'DV-F1','2026-03-05 10:00')," +
                "(3,2,1,2,11,21,'GT',102,9853,'DV-E3','2026-03-10 10:00'),(4,1,1,1,11,20,'GT',103,9852,'DV-P2','2026-04-01 10:00')");
            try
            {
                var (marco, total, pagina, novaId, historicoNova, mudouEstado, mesmoEstado, artigos, marcas, preDevolucoes, apagado, inexistente) = AspNet.Executa(() =>
                {
                    var logic = new tbWeb_DIncidencias_Logic();
                    // The filters are type 1, a reference starting DV-F and a creation-date range,
                    // which leave incidents 1 and 2, with the later one first.
                    var m = string.Join(",", logic.DevolveRegistos(0, 1, 0, "", "DV-F", 0, 0, 10, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), null, null, out int t1).Select(i => i.Id));
                    // With no filters, page 2 of size 3 fits a newest-first order: the pages are
                    // 4, 3, 2 and then 1, which is the single row expected. The total is 4.
                    var p = logic.DevolveRegistos(0, 0, 0, "", "", 0, 0, 0, DateTime.MinValue, DateTime.MinValue, 2, 3, out int t).Single().Id;
                    // The new incident is for article 9853 and has no supplier. Its id comes back
                    // through the last out parameter and must be above the seeded 4.
                    logic.NovaIncidencia(new tbWeb_DIncidencias_Model { TipoIncidencia = 1, Estado = 1, Cliente = 12, IdArtigo = 9853, Referencia = "DV-E3", UtilizadorCriacao = "rui",
                        UtilizadorAlteracao = "rui" }, out string m1, out int id);
                    // Creating an incident writes one history row holding the incident's state 1.
                    var hist = new tbWeb_DHistoricoIncidencias_Logic().DevolveRegistos(0, id).Single().Estado;
                    var inc = logic.DevolveRegistos(id, 0, 0, "", "", 0, 0, 0, DateTime.MinValue, DateTime.MinValue, null, null, out int t2).Single();
                    inc.Observacoes = "Sem caixa";
                    // Changing only the observations leaves the history at one row.
                    logic.AlteraIncidencia(inc, out string m2);
                    var mesmo = new tbWeb_DHistoricoIncidencias_Logic().DevolveRegistos(0, id).Count;
                    inc.Estado = 3;
                    inc.UtilizadorAlteracao = "ana";
                    // Changing the state adds a second history row with state 3, whose creator is
                    // taken from UtilizadorAlteracao. Each entry in the list below reads as state
                    // followed by user.
                    var mudou = logic.AlteraIncidencia(inc, out string m3);
                    var historico = string.Join(",", new tbWeb_DHistoricoIncidencias_Logic().DevolveRegistos(0, id).Select(h => h.Estado + h.UtilizadorCriacao));
                    // The article counts include the new incident: 9851 has incidents 1 and 2,
                    // 9853 has incident 3 and the new one, and 9852 has incident 4.
                    var art = string.Join(",", logic.DevolveTop10ArtigosIncidentes().Select(a => a.DescricaoArtigo + ":" + a.Incidencias));
                    // Each brand's count adds up its articles' counts: brand 9851 has 2 + 1 = 3,
                    // and brand 9852 has 2.
                    var mar = string.Join(",", logic.DevolveTop10MarcasIncidentes().Select(a => a.DescricaoMarca + ":" + a.Incidencias));
                    // Supplier 20 with type GT is only incident 4. With an empty type, supplier 20
                    // has incidents 1, 2 and 4.
                    var pre = string.Join(",", logic.DevolvePreDevolucoesFornecedor(20, "GT").Select(i => i.Id)) + "/" + logic.DevolvePreDevolucoesFornecedor(20, "").Count;
                    // Incident 3 is deleted once, so the second call returns false. The table
                    // keeps 4 seeded plus 1 new minus 1, which is 4.
                    return (m, t, p, id, hist, mudou ? historico : "", mesmo, art, mar, pre, logic.ApagaIncidencia(3, out string m4), logic.ApagaIncidencia(3, out string m5));
                });
                Assert.Equal("2,1", marco);
                Assert.Equal(4, total);
                Assert.Equal(1, pagina);
                Assert.True(novaId > 4);
                Assert.Equal(1, historicoNova);
                Assert.Equal(1, mesmoEstado);
                Assert.Equal("1rui,3ana", mudouEstado);
                Assert.Equal("Filtro óleo:2,Escova:2,Pastilhas:1", artigos);
                Assert.Equal("Bosch Dev:3,Valeo Dev:2", marcas);
                Assert.Equal("4/3", preDevolucoes);
                Assert.True(apagado);
                Assert.False(inexistente);
                Assert.Equal("Sem caixa", BaseDados.Escalar("gestoc", "SELECT Observacoes FROM tbWeb_DIncidencias WHERE Id = " + novaId));
                Assert.Equal(4L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_DIncidencias"));
            }
            finally
            {
                BaseDados.Executa("gestoc", "DELETE FROM tbArtigos WHERE inNumero BETWEEN 9851 AND 9859; DELETE FROM tbMarcas WHERE inCodigo BETWEEN 9851 AND 9859");
            }
        }

        [Fact]
        public void ConteudosEAnexosDasIncidencias()
        {
            // Attachments are written under a temporary folder, and the "Viaturas;Dossiers;Pasta"
            // global is pointed at it. The global's previous value is kept so that finally can
            // restore it, or delete the row if there was none. The folder is removed both before
            // and after the test.
            var pasta = Path.Combine(Path.GetTempPath(), "w5devolucoes");
            if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
            var anterior = BaseDados.Escalar("gestoc", "SELECT teValor FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'") as string;
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_DConteudoIncidencias; REPLACE INTO tbGlobais VALUES ('Viaturas;Dossiers;Pasta','" + pasta + "')");
            try
            {
                var (primeiro, lidos, temporario, movido, caminhoMovido, alterado, apagado, inexistente, recusada) = AspNet.Executa(() =>
                {
                    var logic = new tbWeb_DConteudoIncidencias_Logic();
                    var anexo = new tbWeb_DAnexos_Model { TipoFicheiro = ".jpg", Bytes = new byte[] { 1, 2, 3 } };
                    // Each direct attachment of incident 57 is saved as the incident number, an
                    // underscore, a two-digit sequence and the file type. The two calls therefore
                    // give 57_01.jpg and 57_02.jpg.
                    logic.AdicionaAnexos(anexo, 57, "rui", 1, "Caixa partida", out string m1);
                    logic.AdicionaAnexos(anexo, 57, "rui", 1, "Peça", out string m2);
                    var conteudos = logic.DevolveRegistos(0, 57, "");
                    string bytes;
                    // The returned stream of the stored file is copied into memory so its bytes
                    // can be compared with the three written, and both streams are disposed.
                    using (var stream = logic.DevolveAnexos(conteudos[0].Id))
                    using (var leitor = new MemoryStream())
                    {
                        stream.CopyTo(leitor);
                        bytes = string.Join(",", leitor.ToArray());
                    }
                    var tmp = logic.AdicionaAnexosTemporarios(anexo, 1, "ana", "g-123", "Temporária", 2, out string m3);
                    logic.AdicionaAnexosTemporarios(anexo, 1, "ana", "g-123", "Segunda", 2, out _);
                    logic.AdicionaAnexosTemporarios(anexo, 2, "ana", "g-123", "Outra linha", 2, out _);
                    var mov = logic.MoveTemporarios(1, 1, "g-123", 58, out string m4);
                    var c58 = logic.DevolveRegistos(0, 58, "g-123").First();
                    c58.Observacoes = "Revista";
                    var alt = logic.AlteraConteudo(c58, out string m5);
                    // ApagaEstado deletes a content row by id, and a second call with the same id
                    // returns false. Both files of incident 57 are still on disk afterwards.
                    var apg = logic.ApagaEstado(conteudos[1].Id, out string m6);
                    bool recusa;
                    // Incident 0 is refused with an ArgumentException, not with a false result.
                    try { logic.AdicionaAnexos(anexo, 0, "rui", 1, "", out string m7); recusa = false; }
                    catch (ArgumentException) { recusa = true; }
                    return (conteudos[0].Caminho, conteudos.Count + ":" + bytes, tmp, mov, c58.Caminho, alt, apg, logic.ApagaEstado(conteudos[1].Id, out string m8), recusa);
                });
                Assert.Equal(Path.Combine(pasta, "Devolucoes", "Incidencia", "57", "57_01.jpg"), primeiro.Replace('\\', '/'));
                Assert.Equal("2:1,2,3", lidos);
                Assert.True(temporario);
                Assert.True(movido);
                // The moved path may contain a doubled separator, which is collapsed before
                // comparing.
                Assert.Equal(Path.Combine(pasta, "Devolucoes", "Incidencia", "58", "1_01.jpg"), caminhoMovido.Replace('\\', '/').Replace("//", "/"));
                Assert.True(alterado);
                Assert.True(apagado);
                Assert.False(inexistente);
                Assert.True(recusada);
                Assert.Equal("57_01.jpg;57_02.jpg", string.Join(";", Directory.GetFiles(Path.Combine(pasta, "Devolucoes", "Incidencia", "57")).Select(Path.GetFileName).OrderBy(n => n)));
                Assert.Equal("1_01.jpg;1_02.jpg", string.Join(";", Directory.GetFiles(Path.Combine(pasta, "Devolucoes", "Incidencia", "58")).Select(Path.GetFileName).OrderBy(n => n)));
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(pasta, "Devolucoes", "Incidencia", "58", "1_01.jpg")));
                Assert.Equal("Revista,Segunda", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(Observacoes ORDER BY Id) FROM tbWeb_DConteudoIncidencias WHERE Incidencia = 58"));
                Assert.Equal("2", BaseDados.Escalar("gestoc", "SELECT Incidencia FROM tbWeb_DConteudoIncidencias WHERE Observacoes = 'Outra linha'").ToString());
                Assert.Equal(4L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_DConteudoIncidencias"));
            }
            finally
            {
                BaseDados.Executa("gestoc", anterior == null ? "DELETE FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'"
                    : "UPDATE tbGlobais SET teValor = '" + anterior.Replace("'", "''") + "' WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'");
                if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
            }
        }

        /// <summary>
        /// Seed shared by the two document tests. All DV headers and lines are removed first.
        /// Client 9851 then owns invoice DVF 9101 (requisition REQ-77, lines for both articles),
        /// invoice DVF 9102, guide DVG 9201 and order DVE 9301, dated days 1, 20, 10 and 15 of one
        /// month. DVF 9103 belongs to client 9852, and every client filter must leave it out.
        /// </summary>
        private const string Documentos =
            "DELETE FROM tbVendas_Linhas WHERE teDocumento_Tipo LIKE 'DV%'; DELETE FROM tbVendas_Guias_Linhas WHERE teDocumento_Tipo LIKE 'DV%';" +
            "DELETE FROM tbVendas_Encomendas_Linhas WHERE teDocumento_Tipo LIKE 'DV%'; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo LIKE 'DV%';" +
            "DELETE FROM tbArtigos WHERE inNumero BETWEEN 9851 AND 9859;" +
            "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao) VALUES (9851,'DV-F1','Filtro óleo'),(9852,'DV-P2','Pastilhas');" +
            "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, teRequisicao) VALUES " +
            "('DVF',9101,9851,'2026-03-01','REQ-77'),('DVF',9102,9851,'2026-03-20',NULL),('DVG',9201,9851,'2026-03-10',NULL),('DVE',9301,9851,'2026-03-15',NULL),('DVF',9103,9852,'2026-03-02',NULL);" +
            "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade) VALUES ('DVF',9101,9851,2),('DVF',9101,9852,1),('DVF',9102,9852,4),('DVF',9103,9851,1);" +
            "INSERT INTO tbVendas_Guias_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade) VALUES ('DVG',9201,9851,3);" +
            "INSERT INTO tbVendas_Encomendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade) VALUES ('DVE',9301,9852,5)";

        /// <summary>
        /// Removes everything Documentos added; both document tests run it in finally.
        /// </summary>
        private const string ApagaDocumentos =
            "DELETE FROM tbVendas_Linhas WHERE teDocumento_Tipo LIKE 'DV%'; DELETE FROM tbVendas_Guias_Linhas WHERE teDocumento_Tipo LIKE 'DV%';" +
            "DELETE FROM tbVendas_Encomendas_Linhas WHERE teDocumento_Tipo LIKE 'DV%'; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo LIKE 'DV%';" +
            "DELETE FROM tbArtigos WHERE inNumero BETWEEN 9851 AND 9859";

        [Fact]
        public void DocumentosDoCliente()
        {
            BaseDados.Executa("gestoc", Documentos);
            try
            {
                var (pesquisa, requisicao, porNumero, filtrados, porReferencia, vazio) = AspNet.Executa(() =>
                {
                    var logic = new tbWeb_DDocumentos_Logic();
                    var tipos = new List<string> { "DVF", "DVG", "DVE" };
                    // The text "DVF 91" matches type DVF and the numbers with 91 of client 9851,
                    // newest first. DVF 9103 belongs to the other client and is left out.
                    var p = string.Join(",", logic.DevolveRegistos(tipos, "DVF 91", "", DateTime.MinValue, 9851, "").Select(d => d.TipoDocumento + d.NumeroDocumento));
                    // Only 9101 has a requisition that matches REQ.
                    var r = logic.DevolveRegistos(tipos, "", "", DateTime.MinValue, 9851, "REQ").Single().NumeroDocumento;
                    // Number text 92, from the first day of the month, finds only guide 9201.
                    var n = string.Join(",", logic.DevolveRegistos_ByNumeroDocumento(tipos, "92", "", new DateTime(2026, 3, 1), 9851).Select(d => d.TipoDocumento + d.NumeroDocumento));
                    // Text 9 matches all four documents of client 9851. They come back newest
                    // first, on days 20, 15, 10 and 1.
                    var f = string.Join(",", logic.DevolveDocumentosFiltrados(tipos, "9", "", DateTime.MinValue, 9851).Select(d => d.Item1 + d.Item2 + "@" + d.Item3.Day));
                    // Reference DV-F picks the documents that have a line for article DV-F1:
                    // invoice 9101 and guide 9201.
                    var refs = string.Join(",", logic.DevolveDocumentosFiltradosByReferencia(tipos, "DV-F", "", DateTime.MinValue, 9851).Select(d => d.Item1 + d.Item2));
                    // A start date after every seeded document gives no rows.
                    return (p, r, n, f, refs, logic.DevolveRegistos(tipos, "", "", new DateTime(2026, 4, 1), 9851, "").Count);
                });
                Assert.Equal("DVF9102,DVF9101", pesquisa);
                Assert.Equal(9101, requisicao);
                Assert.Equal("DVG9201", porNumero);
                Assert.Equal("DVF9102@20,DVE9301@15,DVG9201@10,DVF9101@1", filtrados);
                Assert.Equal("DVF9101,DVG9201", porReferencia);
                Assert.Equal(0, vazio);
            }
            finally
            {
                BaseDados.Executa("gestoc", ApagaDocumentos);
            }
        }

        [Fact]
        public void LinhasDosDocumentos()
        {
            BaseDados.Executa("gestoc", Documentos);
            try
            {
                var (faturas, total, guias, encomendas, todas, pagina, vazio) = AspNet.Executa(() =>
                {
                    var logic = new tbWeb_DDocumentosLinhas_Logic();
                    var tipos = new List<string> { "DVF", "DVG", "DVE" };
                    // Invoice 9101 has two lines, with references from tbArtigos and quantities 2
                    // and 1, so the total is 2.
                    var f = string.Join(",", logic.DevolveRegistos(tipos, 9101, "DVF", "", 9851, DateTime.MinValue, null, null, out int t).Select(l => l.Referencia + "x" + l.Quantidade.ToString("0")));
                    // The client's guide lines are the single line of 9201, described by its
                    // article's designation.
                    var g = logic.DevolveRegistos_Guias(tipos, 0, "", "", 9851, DateTime.MinValue, null, null, out int tg).Single().Descricao;
                    // Order 9301 has a single line, for article DV-P2.
                    var e = logic.DevolveRegistos_Encomendas(tipos, 9301, "DVE", "", 9851, DateTime.MinValue, null, null, out int te).Single().Referencia;
                    // Reference DV-P across all types gives invoices 9102 and 9101 and order 9301,
                    // the three documents that have article 9852.
                    var a = string.Join(",", logic.LinhasFiltradas_DevolveRegistos(tipos, 0, "", "DV-P", 9851, DateTime.MinValue, null, null, out int ta).Select(l => l.TipoDocumento + l.NumeroDocumento));
                    // With no number or type, the total of 3 counts only the client's invoice
                    // lines, not the guide and order lines. Page 2 of size 2 holds the last of
                    // them, on 9101.
                    var p = logic.DevolveRegistos(tipos, 0, "", "", 9851, DateTime.MinValue, 2, 2, out int tp).Single().NumeroDocumento + "/" + tp;
                    // A start date after every seeded document gives no lines.
                    return (f, t, g, e, a + "/" + ta, p, logic.DevolveRegistos(tipos, 0, "", "", 9851, new DateTime(2026, 4, 1), null, null, out int tv).Count);
                });
                Assert.Equal("DV-F1x2,DV-P2x1", faturas);
                Assert.Equal(2, total);
                Assert.Equal("Filtro óleo", guias);
                Assert.Equal("DV-P2", encomendas);
                Assert.Equal("DVF9102,DVF9101,DVE9301/0", todas);
                Assert.Equal("9101/3", pagina);
                Assert.Equal(0, vazio);
            }
            finally
            {
                BaseDados.Executa("gestoc", ApagaDocumentos);
            }
        }
    }
}
