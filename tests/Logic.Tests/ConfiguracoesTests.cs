using System.IO;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Xunit;

namespace Logic.Tests
{
    public class ConfiguracoesTests
    {
        [Fact]
        public void LeEAlteraUmaConfiguracao()
        {
            var ficheiro = Path.Combine(AspNet.RaizWeb, "Configuracoes", "Online", "Configuracoes.xml");
            var original = File.ReadAllText(ficheiro);
            try
            {
                var (antes, depois, ligacao) = AspNet.Executa(() =>
                {
                    var logic = new Configuracoes_Logic();
                    var modelo = logic.DevolveRegistoUnico("Pos_ConfirmaLinhas");
                    var antesValor = modelo.Valor;
                    modelo.Valor = "true";
                    logic.AlteraRegisto(modelo);
                    return (antesValor, new Configuracoes_Logic().DevolveRegistoUnico("Pos_ConfirmaLinhas").Valor,
                        logic.DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
                });
                Assert.Equal("false", antes);
                Assert.Equal("true", depois);
                Assert.Contains("Database=gestoc", ligacao);
            }
            finally
            {
                File.WriteAllText(ficheiro, original);
            }
        }

        [Fact]
        public void ChaveInexistenteDaValorVazioEContidoFiltra()
        {
            var (valor, contidas, todas) = AspNet.Executa(() =>
            {
                var logic = new Configuracoes_Logic();
                return (logic.DevolveRegistoUnico("Chave_Que_Nao_Existe").Valor,
                    logic.DevolveRegistosContido("Global_Connection").Count,
                    logic.DevolveRegistos("").Count);
            });
            Assert.Equal("", valor);
            Assert.Equal(8, contidas);
            Assert.True(todas > contidas);
        }
    }
}
