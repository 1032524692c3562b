using System.IO;
using Logic.GestocOnline.Data.Configuracoes.Classes;
using Logic.GestocOnline.Model.Configuracoes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Xunit;

namespace Logic.Tests
{
    public class GestocOnlineTests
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
    
        [Fact]
        public void ImpressoraAlteradaOuAcrescentada()
        {
            var ficheiro = Path.Combine(AspNet.RaizWeb, "Configuracoes", "Imprimir", "Imprimir.xml");
            var original = File.ReadAllText(ficheiro);
            try
            {
                var (alterada, nova, total) = AspNet.Executa(() =>
                {
                    var logic = new Impressoras_Logic();
                    logic.AlteraRegisto(new Impressoras_Model { Id = "1", NomeImpressora = "Balcao" });
                    logic.AlteraRegisto(new Impressoras_Model { Id = "7", NomeImpressora = "Oficina" });
                    return (logic.DevolveRegistoUnico("1").NomeImpressora, logic.DevolveRegistos("7")[0].NomeImpressora, logic.DevolveRegistos(null).Count);
                });
                Assert.Equal("Balcao", alterada);
                Assert.Equal("Oficina", nova);
                Assert.Equal(2, total);
            }
            finally
            {
                File.WriteAllText(ficheiro, original);
            }
        }
    }
}
