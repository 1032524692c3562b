using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.Notificacoes;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Notificacoes: the search for notifications to send (no HTML ones: those go to the SMTP server that the code
    /// names, outside this machine).
    /// </summary>
    public class NotificacoesTests
    {
        [Fact]
        public void SemNotificacoesEComNotificacoes()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbNotificacoes; INSERT INTO tbNotificacoes (teNome, teEmail_Geral, loHtml, loActiva) VALUES ('Inactiva','a@b.pt',0,0)");
            var vazio = AspNet.Executa(() =>
            {
                var ok = new NotificacoesLogic().ProcuraNotificacoes(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor, out var m, out var encontrou);
                return (ok, encontrou, m);
            });
            Assert.Equal((false, false, ""), vazio);

            BaseDados.Executa("gestoc", "INSERT INTO tbNotificacoes (teNome, teFuncionarios, teGrupos, teEmail_Geral, loHtml, teModelo_Html) VALUES " +
                "('Resumo','1;2','','gerencia@loja.pt',0,''),('Vendas do dia','','1','',0,'VENDASDOCUMENTOS')");
            var encontradas = AspNet.Executa(() =>
            {
                var ok = new NotificacoesLogic().ProcuraNotificacoes(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor, out var m, out var encontrou);
                return (ok, encontrou, m);
            });
            Assert.Equal((true, true, ""), encontradas);
        }
    }
}
