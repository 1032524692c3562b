using System;
using System.IO;
using Logic.PortalVendedores;
using Xunit;

namespace Logic.Tests
{
    [Collection("ReportsTemp")]
    public class PortalVendedoresTests
    {
        [Fact]
        public void DocumentoEReciboExportadosParaPdfEEnderecoNoPortal()
        {
            var modelo = System.IO.Path.Combine(AspNet.RaizWeb, "Reports", "PVT_A4.rpt");
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(modelo));
            Directory.CreateDirectory(System.IO.Path.Combine(AspNet.RaizWeb, "ReportsTemp"));
            File.WriteAllText(modelo, "");
            try
            {
                var (documento, textoDocumento, recibo, textoRecibo, endereco, erro) = AspNet.Executa(() =>
                {
                    var logic = new Report_Logic();
                    var caminho = logic.ConstroiRelatorio("PVT_A4.rpt", "FT", 5821, 1);
                    var texto = PosTests.TextoPdf(caminho);
                    var caminhoRecibo = logic.ConstroiRelatorioRecibosDGA("PVT_A4.rpt", "RE", 77, 2);
                    var textoRecibo = PosTests.TextoPdf(caminhoRecibo);
                    var url = logic.ConstroiRelatorioDga("PVT_A4.rpt", "FT", 5822, 1);
                    string mensagem = "";
                    try { logic.ConstroiRelatorioRecibos("PVT_Falta.rpt", "RE", 1, 1); }
                    catch (Exception e) { mensagem = e.Message; }
                    return (caminho, texto, caminhoRecibo, textoRecibo, url, mensagem);
                });
                Assert.EndsWith("FT_5821.pdf", documento);
                Assert.Contains("Documento_Numero: 5821", textoDocumento);
                Assert.Contains("Motivo_Anulacao: 1", textoDocumento);
                Assert.EndsWith("RE_77.pdf", recibo);
                Assert.Contains("Documento_Tipo: RE", textoRecibo);
                Assert.Contains("Texto: 0", textoRecibo);
                Assert.Equal("http://localhost:8080//ReportsTemp/FT_5822.pdf", endereco);
                Assert.True(File.Exists(System.IO.Path.Combine(AspNet.RaizWeb, "ReportsTemp", "FT_5822.pdf")));
                Assert.StartsWith("Excepção no GenerateReport @step (erro: 1): Load report file:", erro);
                Assert.Contains("PVT_Falta.rpt", erro);
            }
            finally
            {
                File.Delete(modelo);
            }
        }
    }
}
