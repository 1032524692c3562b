using System.Linq;
using Logic.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Logic.Tests
{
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
    }
}
