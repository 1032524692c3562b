/*
 * Exercises the seller-portal report logic end to end. Report_Logic builds invoice and receipt
 * PDFs whose first-page text is read back with PosTests.TextoPdf. It also publishes one PDF under
 * the web root's ReportsTemp and returns its URL, and it turns a missing template into an
 * exception message. A second test seeds a document type, a customer and a user whose Email field
 * holds two addresses separated by a semicolon, then runs a one-connection SMTP listener on a
 * background task. It checks that the receipt mail goes from the first address to the customer and
 * the second address, with the PDF attached.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Model.Zensazo;
using Logic.PortalVendedores;
using Xunit;

namespace Logic.Tests
{
    public class PortalVendedoresTests
    {
        [Fact]
        public void DocumentoEReciboExportadosParaPdfEEnderecoNoPortal()
        {
            // All values are gathered inside one AspNet.Executa call and handed back as a tuple,
            // so the assertions run outside it. File.Exists is taken there as well, so
            // documentoMantido shows whether the first PDF was still on disk after the later
            // reports were built.
            var (documento, textoDocumento, recibo, textoRecibo, endereco, erro, documentoMantido) = AspNet.Executa(() =>
            {
                var logic = new Report_Logic();
                var caminho = logic.ConstroiRelatorio("FT_A4.rpt", "FT", 5821, 1);
                var texto = PosTests.TextoPdf(caminho);
                var caminhoRecibo = logic.ConstroiRelatorioRecibosDGA("RE_A4.rpt", "RE", 77, 2);
                var textoRecibo = PosTests.TextoPdf(caminhoRecibo);
                var url = logic.ConstroiRelatorioDga("FT_A4.rpt", "FT", 5822, 1);
                string mensagem = "";
                // No template file with this name is provided, so the call is expected to throw,
                // and its message is kept for the assertions instead of failing the test.
                try { logic.ConstroiRelatorioRecibos("PVT_Falta.rpt", "RE", 1, 1); }
                catch (Exception e) { mensagem = e.Message; }
                return (caminho, texto, caminhoRecibo, textoRecibo, url, mensagem, File.Exists(caminho));
            });
            Assert.EndsWith("FT_5821.pdf", documento);
            Assert.True(documentoMantido);
            Assert.Contains("Documento_Numero: 5821", textoDocumento);
            Assert.Contains("Motivo_Anulacao: 1", textoDocumento);
            Assert.EndsWith("RE_77.pdf", recibo);
            Assert.Contains("Documento_Tipo: RE", textoRecibo);
            Assert.Contains("Texto: 0", textoRecibo);
            // ConstroiRelatorioDga returns a URL rather than a file path, and the expected string
            // is compared exactly as the logic builds it. The next line checks that the file
            // itself landed in the web root's ReportsTemp folder.
            Assert.Equal("http://localhost:8080//ReportsTemp/FT_5822.pdf", endereco);
            Assert.True(File.Exists(System.IO.Path.Combine(AspNet.RaizWeb, "ReportsTemp", "FT_5822.pdf")));
            // Only the message prefix is fixed text; the template name is checked separately
            // because it appears inside the file reference that follows the colon.
            Assert.StartsWith("Excepção no GenerateReport @step (erro: 1): Load report file:", erro);
            Assert.Contains("PVT_Falta.rpt", erro);
        }

        [Fact]
        public void ReciboEnviadoPorEmailComAnexoEmNomeDoVendedor()
        {
            // A short file starting with a PDF header is written where the MapPath call inside the
            // lambda is expected to resolve, so the mail code has a file to attach.
            var anexo = System.IO.Path.Combine(AspNet.RaizWeb, "ReportsTemp", "PVRE_31.pdf");
            File.WriteAllText(anexo, "%PDF-1.4 recibo");
            // Each insert is preceded by a delete, so rows left by an earlier failed run cannot
            // collide with the seed; type PVRE and customer 9891 are the keys the history model
            // below uses.
            BaseDados.Executa("gestoc", "DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'PVRE'; INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao) VALUES ('PVRE', 'Recibo');" +
                "DELETE FROM tbClientes WHERE inCodigo = 9891; INSERT INTO tbClientes (inCodigo, teNome) VALUES (9891, 'Cliente PV')");
            // The Email column holds two addresses separated by a semicolon. The assertions show
            // that the first becomes MAIL FROM, while the customer and the second address each get
            // a RCPT TO.
            BaseDados.Executa("gestoconline", "DELETE FROM tbUtilizadores WHERE Utilizador = 'pv_rui';" +
                "INSERT INTO tbUtilizadores (Utilizador, IdGrupoUtilizador, SenhaAcesso, ChaveDesbloqueio, ChaveAplicacao, Email) VALUES ('pv_rui', 0, 'x', '', '', 'rui@localhost;chefe@localhost')");
            // The listener is started before the logic runs, so the mail client has something to
            // connect to; the background task accepts exactly one connection.
            var escuta = new TcpListener(IPAddress.Loopback, 2525);
            escuta.Start();
            var mensagem = Task.Run(() =>
            {
                var texto = new StringBuilder();
                using (var cliente = escuta.AcceptTcpClient())
                using (var leitor = new StreamReader(cliente.GetStream(), Encoding.ASCII))
                using (var escritor = new StreamWriter(cliente.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                {
                    // The server greets first, as SMTP requires, and then answers every command
                    // with 250 until QUIT.
                    escritor.WriteLine("220 localhost");
                    string linha;
                    // Every client line is recorded, and the loop ends on QUIT or when the client
                    // closes the stream.
                    while ((linha = leitor.ReadLine()) != null && !linha.StartsWith("QUIT"))
                    {
                        texto.Append(linha).Append("\n");
                        // After DATA, the message headers and body are read up to the line holding
                        // a lone dot and recorded too, so the subject and attachment name can be
                        // searched in the result.
                        if (linha.StartsWith("DATA"))
                        {
                            escritor.WriteLine("354 Fim com .");
                            while ((linha = leitor.ReadLine()) != null && linha != ".")
                                texto.Append(linha).Append("\n");
                        }
                        // After a DATA block, this 250 also acknowledges the end of the message
                        // body.
                        escritor.WriteLine("250 OK");
                    }
                    escritor.WriteLine("221 Adeus");
                }
                return texto.ToString();
            });
            try
            {
                var (enviado, saiMensagem) = AspNet.Executa(() =>
                {
                    var historico = new tbCCCliHistorico_Model { teDocTipo = "PVRE", inDocNumero = 31, inCliente = 9891, byFilial = 1, dhDatEmissao = new DateTime(2026, 3, 5) };
                    var caminho = System.Web.Hosting.HostingEnvironment.MapPath("~/ReportsTemp/PVRE_31.pdf");
                    // The last argument names the user whose Email row supplies the sender and
                    // copy addresses; on success the out text is expected to be "OK".
                    var ok = new Report_Logic().EnviarEmailRecibos(historico, "cliente@localhost", caminho, "pv_rui", out string texto);
                    return (ok, texto);
                });
                Assert.True(enviado);
                Assert.Equal("OK", saiMensagem);
                // Waits up to ten seconds for the listener task, which finishes only once the
                // client sends QUIT or disconnects.
                Assert.True(mensagem.Wait(TimeSpan.FromSeconds(10)));
                var smtp = mensagem.Result;
                Assert.Contains("MAIL FROM:<rui@localhost>", smtp);
                Assert.Contains("RCPT TO:<cliente@localhost>", smtp);
                Assert.Contains("RCPT TO:<chefe@localhost>", smtp);
                Assert.Contains("Subject: =?utf-8?Q?Recibo=20N=C2=BA=2031", smtp);
                Assert.Contains("PVRE_31.pdf", smtp);
            }
            finally
            {
                // Runs whether or not the assertions pass. Stopping the listener frees the port,
                // which the reception mail test also binds, and the seeded file and rows are
                // removed.
                escuta.Stop();
                File.Delete(anexo);
                BaseDados.Executa("gestoc", "DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'PVRE'; DELETE FROM tbClientes WHERE inCodigo = 9891");
                BaseDados.Executa("gestoconline", "DELETE FROM tbUtilizadores WHERE Utilizador = 'pv_rui'");
            }
        }
    }
}
