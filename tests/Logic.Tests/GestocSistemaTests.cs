using System.Collections.Generic;
using System.Linq;
using Logic.GestocSistema;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/GestocSistema: scopes, companies, operators (login, password, names, e-mail data) and operator profiles.
    /// </summary>
    public class GestocSistemaTests
    {
        [Fact]
        public void AmbitosFiltradosPaginadosEVazios()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbAmbitos; INSERT INTO tbAmbitos VALUES (1,'Vendas'),(2,'Compras'),(3,'Vendas Web')");
            var (filtro, pagina2, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbAmbitos_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Vendas", null, null).Select(a => a.inCodigo)),
                    string.Join(",", logic.DevolveRegistos(0, "", 2, 2).Select(a => a.teDescricao)),
                    logic.DevolveRegistos(9, "", 1, 10).Count);
            });
            Assert.Equal("1,3", filtro);
            Assert.Equal("Vendas Web", pagina2);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void EmpresasPorCodigoNomeEPagina()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbEmpresas; INSERT INTO tbEmpresas (byCodigo, teDesignacao_Primeira, teContribuinte, byArmazem, loDocumento_Controla_Credito) " +
                "VALUES (1,'Sede Lisboa','500000001',1,1),(2,'Filial Porto','500000002',2,0)");
            var (sede, porto, pagina2, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbEmpresas_Logic();
                var e = logic.DevolveRegistos(1).Single();
                return (e.teContribuinte + ";" + e.byArmazem + ";" + e.loDocumento_Controla_Credito,
                    logic.DevolveRegistos(0, "Porto").Single().byCodigo,
                    logic.DevolveRegistos(0, "", 2, 1).Single().teDesignacao_Primeira,
                    logic.DevolveRegistos(3, string.Empty).Count);
            });
            Assert.Equal("500000001;1;True", sede);
            Assert.Equal(2, porto);
            Assert.Equal("Filial Porto", pagina2);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void OperadoresLoginSenhaNomesEEmail()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbOperadores; INSERT INTO tbOperadores (byNumero, byCodigo, teNome, teSenha, teMail, inFuncionario) " +
                "VALUES (1,1,'ana','a1','ana@loja.pt',10),(2,1,'rui','r2',NULL,11),(3,2,'eva','e3','eva@loja.pt',12)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbOperadores_Logic();
                return (string.Join(",", logic.DevolveRegistos("", 0, 1).Select(o => o.teNome)),
                    logic.DevolveRegistos("", 3).Single().inFuncionario,
                    logic.DevolveRegistoValidaLogin("rui", "r2", "", false, false)?.byNumero ?? 0,
                    logic.DevolveRegistoValidaLogin("rui", "errada", "", false, false) == null,
                    logic.DevolveRegistoValidaLogin("", "e3", "", false, true)?.teNome,
                    logic.ValidaSenhaOperador(1, "a1"), logic.ValidaSenhaOperador(1, "r2"),
                    string.Join(",", logic.DevolveNomeOperador(new List<int> { 3, 1, 9 })),
                    logic.DevolveDadosEmailOperador(3).teMail);
            });
            Assert.Equal("ana,rui", r.Item1);
            Assert.Equal(12, r.Item2);
            Assert.Equal(2, r.Item3);
            Assert.True(r.Item4);
            Assert.Equal("eva", r.Item5);
            Assert.True(r.Item6);
            Assert.False(r.Item7);
            Assert.Equal("eva,ana", r.Item8);
            Assert.Equal("eva@loja.pt", r.Item9);
        }

        [Fact]
        public void PerfisDosOperadores()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbOperadores_Perfil; INSERT INTO tbOperadores_Perfil VALUES (2,'Balcão'),(1,'Administrador')");
            var perfis = AspNet.Executa(() => string.Join(",", new tbOperadores_Perfil_Logic().DevolveRegistos().Select(p => p.byCodigo + ":" + p.teDescricao)));
            Assert.Equal("1:Administrador,2:Balcão", perfis);
        }
    }
}
