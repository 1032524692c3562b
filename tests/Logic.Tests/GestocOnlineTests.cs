using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Logic.GestocOnline.Data.Pendentes.Classes;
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
            /// <summary>
        /// Clients 9701-9703 (sellers 71 and 72) with open documents; the globals leave out the type W3X.
        /// </summary>
        [Fact]
        public void PendentesDosClientesEValoresRecebidos()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbClientes WHERE inCodigo BETWEEN 9700 AND 9799;" +
                "DELETE FROM tbCCCliPendentes WHERE inCliente BETWEEN 9700 AND 9799;" +
                "DELETE FROM tbGlobais WHERE teDesignacao IN ('Pendentes;Clientes;Gerais;A','Pendentes;Clientes;Recibos;A');" +
                "INSERT INTO tbGlobais VALUES ('Pendentes;Clientes;Gerais;A','W3X;'),('Pendentes;Clientes;Recibos;A','W3R');" +
                "INSERT INTO tbClientes (inCodigo, teNome, byVendedor) VALUES (9701,'W3 Auto Norte',71),(9702,'W3 Auto Sul',71),(9703,'W3 Auto Centro',72);" +
                "INSERT INTO tbCCCliPendentes (teDocTipo, inDocNumero, inCliente, dhDatEmissao, dhDatVencimento, dhData_Execucao, moValor, moPago, moPendente) VALUES " +
                "('W3F',1,9701,'2026-02-01','2026-03-10','2026-03-05',300,200,100),('W3F',2,9701,'2026-01-01','2026-02-10','2026-03-12',80,80,0)," +
                "('W3F',3,9701,'2026-03-01','2026-04-20','2026-03-15',50,30,20),('W3X',4,9701,'2026-03-01','2026-03-20',NULL,999,0,999)," +
                "('W3F',5,9702,'2026-03-01','2026-03-25',NULL,60,0,60),('W3F',6,9703,'2026-03-01','2026-03-25',NULL,40,0,40)");
            var (todos, grupo, recebimentos, pagamentos) = AspNet.Executa(() =>
            {
                var todosClientes = new PendentesClientes_Logic().DevolveRegistos().Where(x => x.Id >= 9700 && x.Id < 9800).Select(x => x.Nome + ":" + x.Total.ToString("0")).ToList();
                var doGrupo = new PendentesClientes_Logic().GrupoClientes_DevolveRegistos(new List<int> { 9702, 9703 }).Select(x => x.Id + ":" + x.Total.ToString("0")).ToList();
                var r = new Recebimentos_Logic().DevolveRegistos(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), 71);
                var p = new Pagamentos_Logic().DevolveRegistos(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), 72);
                return (todosClientes, doGrupo,
                    string.Join("/", new[] { r.ValorPrevisto, r.ValorTotalRecebido, r.ValorRecebidoAtraso, r.ValorRecebidoAntecipado, r.ValorRecebidoMes, r.TotalPendente, r.TotalPendenteMes }.Select(v => v.ToString("0"))),
                    p.ValorPrevisto.ToString("0") + "/" + p.TotalPendente.ToString("0"));
            });
            Assert.Equal(new List<string> { "W3 Auto Norte:120", "W3 Auto Sul:60", "W3 Auto Centro:40" }, todos);
            Assert.Equal(new List<string> { "9702:60", "9703:40" }, grupo);
            Assert.Equal("1359/310/80/30/200/1179/1159", recebimentos);
            Assert.Equal("40/40", pagamentos);
        }
    }
}
