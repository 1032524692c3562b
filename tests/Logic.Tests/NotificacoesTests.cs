/*
 * Runs the notification search against the database named by the Global_ConnectionGestoc setting
 * and checks what it reports and what it mails. The first test moves from having no active
 * notification to having two. The second seeds employees, groups and sales headers, starts an SMTP
 * listener on port 2525, and inspects the sender, recipients and HTML body of the message it
 * records. Cleanup SQL runs before and after, so repeated runs start from the same state.
 */
using System;
using System.Linq;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.Notificacoes;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Notificacoes: the search for notifications to send, and the HTML ones mailed through the SMTP server of the settings.
    /// </summary>
    public class NotificacoesTests
    {
        [Fact]
        public void SemNotificacoesEComNotificacoes()
        {
            // Leaves only an inactive row, so the search must find nothing.
            BaseDados.Executa("gestoc", "DELETE FROM tbNotificacoes; INSERT INTO tbNotificacoes (teNome, teEmail_Geral, loHtml, loActiva) VALUES ('Inactiva','a@b.pt',0,0)");
            var vazio = AspNet.Executa(() =>
            {
                var ok = new NotificacoesLogic().ProcuraNotificacoes(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor, out var m, out var encontrou);
                return (ok, encontrou, m);
            });
            // With no active notification, both flags are false and the message is still empty.
            Assert.Equal((false, false, ""), vazio);

            // These rows omit loActiva, yet the search below expects them to be found.
            BaseDados.Executa("gestoc", "INSERT INTO tbNotificacoes (teNome, teFuncionarios, teGrupos, teEmail_Geral, loHtml, teModelo_Html) VALUES " +
                "('Resumo','1;2','','gerencia@loja.pt',0,''),('Vendas do dia','','1','',0,'VENDASDOCUMENTOS')");
            var encontradas = AspNet.Executa(() =>
            {
                var ok = new NotificacoesLogic().ProcuraNotificacoes(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor, out var m, out var encontrou);
                return (ok, encontrou, m);
            });
            Assert.Equal((true, true, ""), encontradas);
        }

        [Fact]
        public void NotificacaoHtmlEnviadaAosFuncionariosGruposEEnderecosGerais()
        {
            const string limpa = "DELETE FROM tbNotificacoes; DELETE FROM tbFuncionarios_Funcionario_Grupo WHERE inFuncionario BETWEEN 9401 AND 9404;" +
                "DELETE FROM tbFuncionarios WHERE byCodigo BETWEEN 9401 AND 9404; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo LIKE 'N1%';" +
                "DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'N1FT';";
            // Employee 9404 is inactive and belongs to group 941. The HTML notification names
            // employee 9401, group 941 and two general addresses, one of which is Ana's again. Of
            // the sales, N1FT 3 is dated a day earlier than the rest.
            BaseDados.Executa("gestoc", limpa +
                "INSERT INTO tbFuncionarios (byCodigo, teNome, teMail, loInactivo) VALUES (9401,'Ana','ana@localhost',0),(9402,'Rui','rui@localhost',0),(9403,'Eva','eva@localhost',0),(9404,'Luis','luis@localhost',1);" +
                "INSERT INTO tbFuncionarios_Funcionario_Grupo (inFuncionario, inGrupo) VALUES (9401,941),(9402,941),(9403,942),(9404,941);" +
                "INSERT INTO tbNotificacoes (teNome, teFuncionarios, teGrupos, teEmail_Geral, loHtml, teModelo_Html) VALUES ('Stock','9403','','',0,''),('Vendas do dia','9401','941','gerencia@localhost;ana@localhost',1,'VENDASDOCUMENTOS');" +
                "INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao) VALUES ('N1FT','Fatura N1');" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, moTotal_Liquido) VALUES " +
                "('N1FT',1,7,NOW(),100.5),('N1FT',2,7,NOW(),20),('N1NC',1,7,NOW(),30),('N1FT',3,7,NOW() - INTERVAL 1 DAY,99)");
            var servidor = new ServidorSmtp(2525);
            try
            {
                var r = AspNet.Executa(() =>
                {
                    var ok = new NotificacoesLogic().ProcuraNotificacoes(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor, out var m, out var encontrou);
                    return (ok, encontrou);
                });
                Assert.Equal((true, true), r);
                // Waits up to ten seconds for the listener to report that it received a message.
                Assert.True(servidor.Recebido.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal("notificacoes@localhost", servidor.Remetente);
                // Ana is listed once although she is reached three ways, and Rui comes in through
                // group 941. Luis (inactive) and Eva (on the non-HTML Stock row) get nothing.
                Assert.Equal(new[] { "ana@localhost", "gerencia@localhost", "rui@localhost" }, servidor.Destinatarios.OrderBy(x => x));
                Assert.Contains("Subject: Vendas do dia", servidor.Mensagem);
                var corpo = servidor.Corpo;
                // 120,50 is today's N1FT 1 and 2, that is 100.5 + 20; yesterday's N1FT 3 is left
                // out. The description comes from tbCCCliDocumentos, and the amount uses a decimal
                // comma.
                Assert.Contains("<td>N1FT</td>            <td>Fatura N1</td>            <td>120,50</td>", corpo);
                // N1NC has no tbCCCliDocumentos row, so its own code fills the description column.
                Assert.Contains("<td>N1NC</td>            <td>N1NC</td>            <td>30,00</td>", corpo);
                // The template marker ##REFPRODUTO## must not remain in the body.
                Assert.DoesNotContain("##REFPRODUTO##", corpo);
            }
            finally
            {
                // Runs even when an assertion fails, so the port is freed and the seeded rows are
                // removed.
                servidor.Termina();
                BaseDados.Executa("gestoc", limpa);
            }
        }
    }
}
