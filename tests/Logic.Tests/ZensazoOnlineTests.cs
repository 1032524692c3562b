using System.Linq;
using Logic.GestocOnline.Model.Utilizadores;
using Logic.ZensazoOnline.DateTme.Utilizadores.Classes;
using Xunit;

namespace Logic.Tests
{
    public class ZensazoOnlineTests
    {
        /// <summary>
        /// User groups created, filtered by entity type, changed and deleted; a group without a name and a change to
        /// a group that does not exist are refused.
        /// </summary>
        [Fact]
        public void GruposDeUtilizadores()
        {
            BaseDados.Executa("gestoconline", "DELETE FROM tbGruposUtilizadores WHERE Designacao LIKE 'W3 %' OR Designacao = ''");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbGruposUtilizadores_Logic();
                logic.NovoGrupoUtilizador(new GruposUtilizadores_Model { Designacao = "W3 Vendedores", TipoEntidade = 2, Ativo = true, UtilizadorCriacao = "ana" }, out _);
                bool novo = logic.NovoGrupoUtilizador(new GruposUtilizadores_Model { Designacao = "W3 Clientes", TipoEntidade = 3, Ativo = true, UtilizadorCriacao = "ana" }, out _);
                bool semNome = logic.NovoGrupoUtilizador(new GruposUtilizadores_Model { TipoEntidade = 3 }, out string msgSemNome);
                var clientes = logic.DevolveRegistos(0, 3).Where(g => g.Designacao.StartsWith("W3 ")).ToList();
                var grupo = logic.DevolveRegistos(clientes.Single().Id, 0).Single();
                grupo.Designacao = "W3 Clientes Oficina";
                grupo.UtilizadorAlteracao = "rui";
                bool alterado = logic.AlteraGrupoUtilizador(grupo, out _);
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
            Assert.Equal(0L, BaseDados.Escalar("gestoconline", "SELECT COUNT(*) FROM tbGruposUtilizadores WHERE Designacao LIKE 'W3 Clientes%'"));
        }

        /// <summary>
        /// Login attempts are logged with a new id and listed newest first, a page at a time; one without the external IP is refused.
        /// </summary>
        [Fact]
        public void HistoricoDeAcessos()
        {
            BaseDados.Executa("gestoconline", "DELETE FROM tbUtilizadoresHistoricoAcessos WHERE Utilizador LIKE 'w3%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbUtilizadoresHistoricoAcessos_Logic();
                logic.NovoLogLogin(new UtilizadoresHistoricoAcesso_Model { Utilizador = "w3ana", IpExterno = "10.0.0.1", DataAcesso = new System.DateTime(2026, 3, 1, 9, 0, 0), Resultado = "OK" }, out _);
                logic.NovoLogLogin(new UtilizadoresHistoricoAcesso_Model { Utilizador = "w3ana", IpExterno = "10.0.0.1", DataAcesso = new System.DateTime(2026, 3, 2, 9, 0, 0), Resultado = "ERRO - PASSWORD ERRADA" }, out _);
                logic.NovoLogLogin(new UtilizadoresHistoricoAcesso_Model { Utilizador = "w3rui", IpExterno = "10.0.0.2", DataAcesso = new System.DateTime(2026, 3, 3, 9, 0, 0), Resultado = "OK" }, out _);
                bool semIp = logic.NovoLogLogin(new UtilizadoresHistoricoAcesso_Model { Utilizador = "w3rui" }, out string msgSemIp);
                var pagina = logic.DevolveRegistos(1, 1, "w3ana");
                var segunda = logic.DevolveRegistos(2, 1, "w3ana").Single();
                return (pagina.Single().Resultado, pagina.Single().TotalLinhas, segunda.Resultado, segunda.Id.Length, semIp, msgSemIp);
            });
            Assert.Equal("ERRO - PASSWORD ERRADA", r.Item1);
            Assert.Equal(2, r.Item2);
            Assert.Equal("OK", r.Item3);
            Assert.Equal(36, r.Item4);
            Assert.False(r.Item5);
            Assert.Contains("IpExterno", r.Item6);
            Assert.Equal(3L, BaseDados.Escalar("gestoconline", "SELECT COUNT(*) FROM tbUtilizadoresHistoricoAcessos WHERE Utilizador LIKE 'w3%'"));
        }
    }
}
