/*
 * Exercises logic helpers: Auxiliar_Logic validation, culture-dependent decimals, day ranges,
 * chart colours and the error log; Email_Logic sending to a local SMTP listener and building
 * bodies from templates; TemplatesEmailFilial_Logic reading and writing its XML file;
 * Relatorios_Logic listing reports; and DocumentosPDF_Logic filling a PDF form from a seeded
 * document, vehicle and client. The template file and the PDF test's rows are restored or deleted
 * in finally blocks. ProcessadorTests drive LogicProcessor on a fresh main database per test, and
 * their class fixture stops the processor once the class is done.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DLib.Common;
using DLib.v2;
using DLibConnector;
using Logic.Auxiliar;
using Logic.GestocOnline.Model.Utilizadores;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using selmcrmi.ComputersSettings;
using selmcrmi.ProfilesSettings;
using selmcrmi.SQLServerAudit;
using Xunit;

namespace Logic.Tests
{
    public class RaizTests
    {
        [Fact]
        public void ValidaModeloDevolveListaDeErros()
        {
            // A model whose controller and page are empty strings yields one error per empty
            // field. The field names are sorted before joining, so the test does not depend on the
            // order ValidaErros returns. DevolveStringErros is expected to start with a space, the
            // field name PaginaController and ' - '.
            var (validos, erros, campos, texto) = AspNet.Executa(() =>
            {
                var auxiliar = new Auxiliar_Logic();
                var valido = new GruposUtilizadoresPaginas_Model { IdGrupoUtilizador = 1, PaginaController = "Clientes", PaginaPagina = "Index" };
                var invalido = new GruposUtilizadoresPaginas_Model { IdGrupoUtilizador = 1, PaginaController = "", PaginaPagina = "" };
                var lista = auxiliar.ValidaErros("grupoUtilizadorPagina", invalido);
                return (auxiliar.ValidaErros("grupoUtilizadorPagina", valido).Count, lista.Count,
                    string.Join(";", lista.Select(e => e.Campo).OrderBy(c => c)), lista.DevolveStringErros());
            });
            Assert.Equal(0, validos);
            Assert.Equal(2, erros);
            Assert.Equal("PaginaController;PaginaPagina", campos);
            Assert.StartsWith(" PaginaController - ", texto);
        }

        [Fact]
        public void SeparadorDecimalDaCulturaAtual()
        {
            var (ptDecimal, ptDigitos, ptValor, enDecimal, enDigitos, enValor) = AspNet.Executa(() =>
            {
                // CurrentCulture is saved and restored in finally because the test switches it on
                // the running thread, and code run there afterwards would otherwise inherit en-US.
                var original = CultureInfo.CurrentCulture;
                try
                {
                    var auxiliar = new Auxiliar_Logic();
                    CultureInfo.CurrentCulture = new CultureInfo("pt-PT");
                    // Under pt-PT the expected outputs are '.' then ','; under en-US they are ','
                    // then '.'. ToDecimal is expected to read '12.5' under pt-PT and '12,5' under
                    // en-US both as 12.5.
                    auxiliar.SeparadorDecimal(out var ptD, out var ptG);
                    var ptV = "12.5".ToDecimal();
                    CultureInfo.CurrentCulture = new CultureInfo("en-US");
                    auxiliar.SeparadorDecimal(out var enD, out var enG);
                    var enV = "12,5".ToDecimal();
                    return (ptD, ptG, ptV, enD, enG, enV);
                }
                finally
                {
                    CultureInfo.CurrentCulture = original;
                }
            });
            Assert.Equal((".", ","), (ptDecimal, ptDigitos));
            Assert.Equal((",", "."), (enDecimal, enDigitos));
            Assert.Equal(12.5m, ptValor);
            Assert.Equal(12.5m, enValor);
        }

        [Fact]
        public void ListaDeDiasEntreDuasDatas()
        {
            var (dias, vazia) = AspNet.Executa(() =>
            {
                var auxiliar = new Auxiliar_Logic();
                // From 28 Feb 2024 15:00 to 2 Mar 09:00, the expected list is four midnights: 28
                // and 29 Feb (2024 is a leap year), then 1 and 2 Mar. Both ends are included and
                // the times of day are dropped; a start after the end gives an empty list.
                var lista = auxiliar.EachDay(new DateTime(2024, 2, 28, 15, 0, 0), new DateTime(2024, 3, 2, 9, 0, 0));
                return (string.Join(";", lista.Select(d => d.ToString("yyyy-MM-dd HH:mm"))),
                    auxiliar.EachDay(new DateTime(2024, 3, 2), new DateTime(2024, 3, 1)).Count);
            });
            Assert.Equal("2024-02-28 00:00;2024-02-29 00:00;2024-03-01 00:00;2024-03-02 00:00", dias);
            Assert.Equal(0, vazia);
        }

        [Fact]
        public void CoresDosGraficosDoXml()
        {
            var (total, fundo, borda) = AspNet.Executa(() =>
            {
                // Six colours are expected; the first pairs a background at alpha 0.2 with a
                // border of the same RGB at alpha 1.
                var cores = new Auxiliar_Logic().ListaCoresXml();
                return (cores.Count, cores[0].Backgroung, cores[0].Border);
            });
            Assert.Equal(6, total);
            Assert.Equal("rgba(54, 162, 235, 0.2)", fundo);
            Assert.Equal("rgba(54, 162, 235, 1)", borda);
        }

        [Fact]
        public void ErroEscritoNoFicheiro()
        {
            // The log file sits in QuerysExecutadas under the web root's parent folder. Counting
            // its lines first lets the test pass whether or not earlier runs already wrote to it.
            // Exactly one line must be appended, ending in '[origin] ERRO - [Mensagem] (message):
            // [Exception] text'.
            var ficheiro = Path.Combine(Path.GetDirectoryName(AspNet.RaizWeb), "QuerysExecutadas", "info.txt");
            var antes = File.Exists(ficheiro) ? File.ReadAllLines(ficheiro, Encoding.Default).Length : 0;

            AspNet.Executa(() =>
            {
                new Auxiliar_Logic().AdicionaErro("RaizTests", "Falha ao gravar", "Ligação recusada");
                return true;
            });

            var linhas = File.ReadAllLines(ficheiro, Encoding.Default);
            Assert.Equal(antes + 1, linhas.Length);
            Assert.EndsWith("[RaizTests] ERRO - [Mensagem] (Falha ao gravar): [Exception] Ligação recusada", linhas.Last());
        }

        [Fact]
        public void EmailChegaAosDestinatariosComAssuntoECorpo()
        {
            // The port comes from the same PortalVendedores_Porta setting that SendEmail receives
            // below, so ServidorSmtp listens where the message will be sent.
            var porta = AspNet.Executa(() => int.Parse(new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_Porta").Valor));
            var servidor = new ServidorSmtp(porta);
            try
            {
                var enviado = AspNet.Executa(() =>
                {
                    var config = new Configuracoes_Logic();
                    // The To string holds a blank entry and a trailing semicolon, yet exactly
                    // three recipients are expected, so empty entries are dropped.
                    // admin@localhost, passed separately, is delivered but must not appear in the
                    // headers.
                    return Email_Logic.SendEmail(config.DevolveRegistoUnico("PortalVendedores_Nome").Valor,
                        "<p>Encomenda <b>123</b> registada</p>", "Encomenda Nr 123",
                        "cliente@localhost; ;vendedor@localhost;", "admin@localhost",
                        config.DevolveRegistoUnico("PortalVendedores_Utilizador").Valor,
                        config.DevolveRegistoUnico("PortalVendedores_ServidorEnvio").Valor,
                        config.DevolveRegistoUnico("PortalVendedores_Password").Valor,
                        int.Parse(config.DevolveRegistoUnico("PortalVendedores_Porta").Valor),
                        bool.Parse(config.DevolveRegistoUnico("PortalVendedores_UsaSSL").Valor));
                });
                Assert.True(enviado);
                // Recebido is awaited for up to ten seconds, so sender and content are read only
                // after the listener has the message.
                Assert.True(servidor.Recebido.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal("portal@localhost", servidor.Remetente);
                Assert.Equal(new[] { "admin@localhost", "cliente@localhost", "vendedor@localhost" }, servidor.Destinatarios.OrderBy(d => d));
                Assert.Contains("Subject: Encomenda Nr 123", servidor.Mensagem);
                Assert.Contains("text/html", servidor.Mensagem);
                Assert.Contains("<p>Encomenda <b>123</b> registada</p>", servidor.Corpo);
                Assert.DoesNotContain("admin@localhost", servidor.Cabecalhos);
            }
            finally
            {
                // Termina runs in finally so the listener stops even when an assertion fails.
                servidor.Termina();
            }
        }

        [Fact]
        public void CorpoDoEmailConstruidoDoTemplate()
        {
            // Each number selects a template body, and the returned HTML still holds placeholders
            // such as #TITULO# and ##NUMEROENCOMENDA##. A second argument of 1 appends a
            // signature: for template 3 it carries ##NOMEFUNCIONARIO##, and for template 10 it
            // starts 'Com os melhores cumprimentos,'. A second argument of 0 leaves the employee
            // placeholder out.
            var (simples, assinatura, pendentes, semAssinatura) = AspNet.Executa(() =>
                (Email_Logic.ConstoiCorpoEmail(4),
                 Email_Logic.ConstoiCorpoEmailComAssinatura(3, 1),
                 Email_Logic.ConstoiCorpoEmailPendentes(10, 1),
                 Email_Logic.ConstoiCorpoEmailComAssinatura(3, 0)));
            Assert.StartsWith("<!DOCTYPE html>", simples);
            Assert.Contains("<title>#TITULO#</title>", simples);
            Assert.Contains("<p>Segue em anexo o relatório do seu veículo.</p></body></html>", simples);
            Assert.Contains("Proposta Nr. ##NUMEROENCOMENDA##", assinatura);
            Assert.Contains("<br /><p>##NOMEFUNCIONARIO##<br />", assinatura);
            Assert.Contains("Segue em anexo o documento ##TIPODOCUMENTO##", pendentes);
            Assert.Contains("<br /><p>Com os melhores cumprimentos,", pendentes);
            Assert.DoesNotContain("##NOMEFUNCIONARIO##", semAssinatura);
        }

        [Fact]
        public void TemplateFilialLidoCriadoEGravado()
        {
            var ficheiro = Path.Combine(AspNet.RaizWeb, "Configuracoes", "Templates", "TemplatesEmailFilial.xml");
            // The shipped XML is read whole and written back in finally, because CriaNovoTemplate
            // and GravaConteudo change it on disk.
            var original = File.ReadAllText(ficheiro);
            try
            {
                var (existente, novoVazio, gravado, total) = AspNet.Executa(() =>
                {
                    var logic = new TemplatesEmailFilial_Logic();
                    var origem = logic.DevolveRegistoUnico("1").Origem;
                    logic.CriaNovoTemplate("99");
                    var vazio = logic.DevolveRegistoUnico("99").Conteudo;
                    logic.GravaConteudo("99", "<p>Filial 99</p>");
                    // A second instance reads the file afresh. Its content and its count of two,
                    // filial 1 plus the new 99, show the write reached the file and did not stay
                    // only in the first instance.
                    var lido = new TemplatesEmailFilial_Logic();
                    return (origem, vazio, lido.DevolveRegistoUnico("99").Conteudo, lido.DevolveTodosOsRegistos().Count);
                });
                Assert.Equal("Assinatura", existente);
                Assert.Equal("", novoVazio);
                Assert.Equal("<p>Filial 99</p>", gravado);
                Assert.Equal(2, total);
            }
            finally
            {
                File.WriteAllText(ficheiro, original);
            }
        }

        [Fact]
        public void RelatoriosDeUmTipoDeDocumento()
        {
            // The shipped web/Reports holds OR_Folha_Obra.rpt, ORC_Orcamento.rpt and the form OR_Folha_Obra.pdf.
            var (nomes, pastas) = AspNet.Executa(() =>
            {
                // Only OR_Folha_Obra.rpt is expected: ORC_Orcamento.rpt is excluded though it
                // starts with 'OR', and so is the PDF form. Item2 of every tuple is the full path
                // of web/Reports.
                var lista = new Relatorios_Logic().DevolveRelatorios("OR");
                return (string.Join(";", lista.Select(t => t.Item1).OrderBy(n => n)), lista.Select(t => t.Item2).Distinct().ToList());
            });
            Assert.Equal("OR_Folha_Obra.rpt", nomes);
            Assert.Equal(new DirectoryInfo(Path.Combine(AspNet.RaizWeb, "Reports")).FullName, Assert.Single(pastas));
        }
    }

    public class DocumentosPDFTests
    {
        [Fact]
        public void FormularioPreenchidoComDocumentoViaturaECliente()
        {
            // Seeds DPT header 8123 for client 9881, a vehicle DP-81-23 owned by that client, the
            // client and its locality. Rows are deleted before each insert so a run after a failed
            // one does not collide.
            BaseDados.Executa("gestoc",
                "DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'DPT';" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, inEstado) VALUES ('DPT', 8123, 9881, '2026-03-05', 1);" +
                "DELETE FROM tbViaturas WHERE teMatricula = 'DP-81-23'; INSERT INTO tbViaturas (teMatricula, teMarca, teModelo, teChassi, teComplementar_1, teLivrete, dhData_Livrete, teComplementar_2, teComplementar_3, teComplementar_4, teComplementar_6, teComplementar_7, teComplementar_8, teCor, teCilindrada, teCombustivel, teTipo, inProprietario) " +
                "VALUES ('DP-81-23', 'Opel', 'Corsa', 'W0L000', '', 'L1', '2020-01-02', '', 'C3', 'C4', '', '', '', 'Azul', '1200', 'Gasolina', 'Ligeiro', 9881);" +
                "DELETE FROM tbClientes WHERE inCodigo = 9881; INSERT INTO tbClientes (inCodigo, teNome, teContribuinte, teMorada, inLocalidade) VALUES (9881, 'Oficina DPT', '501234567', 'Rua A', 9881);" +
                "DELETE FROM tbLocalidades WHERE inCodigo = 9881; INSERT INTO tbLocalidades (inCodigo, teDescricao) VALUES (9881, 'Braga');");
            try
            {
                var (nome, numero, matricula, marca, cliente, localidade, temporarioApagado, erro) = AspNet.Executa(() =>
                {
                    var logic = new DocumentosPDF_Logic();
                    byte[] conteudo;
                    // The arguments are document number and type, plate, client, a temporary file
                    // name and the form file. The returned stream is copied to bytes so iTextSharp
                    // can read the fields and the first four bytes can be checked for '%PDF'.
                    using (var pdf = logic.ConstroiPDF_StringPath(8123, "DPT", "DP-81-23", 9881, "DPT_8123", "OR_Folha_Obra.pdf"))
                    using (var memoria = new MemoryStream())
                    {
                        pdf.CopyTo(memoria);
                        conteudo = memoria.ToArray();
                    }
                    var campos = new iTextSharp.text.pdf.PdfReader(conteudo).AcroFields;
                    // DPT_8123_TMP.pdf is expected to be gone from ~/ReportsTemp once the stream
                    // has been read and disposed.
                    var pasta = System.Web.Hosting.HostingEnvironment.MapPath("~/ReportsTemp");
                    string mensagem = "";
                    // A form name not ending in .pdf is expected to throw. Its message is kept and
                    // joined with the client name from the next call.
                    try { logic.ConstroiPDF_StringPath(8123, "DPT", "", 0, "DPT_8123", "OR_Folha_Obra.txt"); }
                    catch (Exception e) { mensagem = e.Message; }
                    // A plate with no vehicle still gives the PDF, with the client filled in.
                    using (var semViatura = logic.ConstroiPDF_StringPath(0, "", "ZZ-99-99", 9881, "DPT_ZZ", "OR_Folha_Obra.pdf"))
                        mensagem += "|" + new iTextSharp.text.pdf.PdfReader(semViatura).AcroFields.GetField("teNome");
                    return (Encoding.ASCII.GetString(conteudo, 0, 4), campos.GetField("inDocumento_Numero"), campos.GetField("teMatricula"),
                        string.Join("|", new[] { "teMarca", "teLivrete", "dhData_Livrete", "teComplementar_3", "teComplementar_4" }.Select(campos.GetField)),
                        campos.GetField("teNome"), campos.GetField("Localidade"), !File.Exists(Path.Combine(pasta, "DPT_8123_TMP.pdf")), mensagem);
                });
                Assert.Equal("%PDF", nome);
                Assert.Equal("8123", numero);
                Assert.Equal("DP-81-23", matricula);
                // dhData_Livrete stored as 2020-01-02 is expected in the form as 02/01/2020, day
                // first.
                Assert.Equal("Opel|L1|02/01/2020|C3|C4", marca);
                Assert.Equal("Oficina DPT", cliente);
                Assert.Equal("Braga", localidade);
                Assert.True(temporarioApagado);
                Assert.Equal("Extenção do ficheiro não é '.pdf'|Oficina DPT", erro);
            }
            finally
            {
                BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'DPT'; DELETE FROM tbViaturas WHERE teMatricula = 'DP-81-23'; DELETE FROM tbClientes WHERE inCodigo = 9881; DELETE FROM tbLocalidades WHERE inCodigo = 9881;");
            }
        }
    }

    /// <summary>LogicProcessor's threads run until StopProcessing; the test process can only end after it.</summary>
    public class ProcessadorFixture : IDisposable
    {
        /// <summary>
        /// xUnit disposes a class fixture once, after every test of the class using it, so
        /// StopProcessing runs after all ProcessadorTests and not between them.
        /// </summary>
        public void Dispose()
        {
            LogicProcessor.StopProcessing();
        }
    }

    public class ProcessadorTests : IClassFixture<ProcessadorFixture>
    {
        /// <summary>
        /// 14 Dec 2026 is a Monday. At 10:00 it lies inside the 08:00-18:00 window of the PC01
        /// group and outside the 00:00-06:00 window of the SQL group, which decides the expected
        /// normal operation time flags.
        /// </summary>
        private static readonly DateTime SegundaAs10 = new DateTime(2026, 12, 14, 10, 0, 0);

        private static DRow Evento(string maquina, string formato, int descricao)
        {
            var row = new DRow();
            row.SetValue("monitored machine", maquina);
            row.SetValue("log format", formato);
            row.SetValue("description id", descricao);
            row.SetValue("event time", SegundaAs10);
            return row;
        }

        /// <summary>A new main database (description 7 known) and the settings of PC01 (on) and PC02 (off).</summary>
        private static DTable Prepara()
        {
            // A main database under a new GUID name gives each test an empty events table, fetched
            // at the end so it belongs to this database. The computer settings and archive flag go
            // through static managers, so each call overwrites what an earlier test left.
            DLibAPI.SetMainDBase(new DBase(Guid.NewGuid().ToString()));
            var desc = new DRow();
            desc.SetValue("description id", 7);
            desc.SetValue("description", "Logon");
            desc.SetValue("os version", "Windows 10");
            DLibAPI.MainDBaseInsertNRows("descriptions", new List<DRow> { desc });
            ComputersManager.SaveSettings(
                new[] { new ComputerGroupInfo { Id = 1, Name = "Oficina", NormalOperationTime = "1-5 08:00-18:00", Enabled = true } },
                new[] { new ComputerInfo { Name = "PC01", GroupId = 1, Enabled = true }, new ComputerInfo { Name = "PC02", GroupId = 1, Enabled = false } },
                new string[0], new string[0]);
            ProfilesManager.SetArchiveUnclassified(false);
            return DLibAPI.GetMainDBaseTable("events");
        }

        private static List<DRow> Linhas(DTable tabela)
        {
            // GetRows takes a first and last index, so 0 to RowCount - 1 covers the whole table;
            // the two-row assertion below relies on that.
            return tabela.GetRows(0, tabela.RowCount - 1);
        }

        [Fact]
        public void LoteDeComputadorConhecidoGuardadoComDataEHash()
        {
            var eventos = Prepara();
            // UseInternalHash is a static setting. With it on, each stored row carries a UTC
            // internal timestamp between the moments before and after the call, and an internal
            // hash equal to the row's own ComputeHash.
            Config.UseInternalHash = true;
            var antes = DateTime.UtcNow;

            Assert.True(LogicProcessor.ProcessEventsSync(new List<DRow> { Evento("PC01", "Windows", 7), Evento("PC01", "Windows", 7) }));

            var linhas = Linhas(eventos);
            Assert.Equal(2, linhas.Count);
            foreach (var linha in linhas)
            {
                var data = (DateTime)linha.GetValue("internal timestamp");
                Assert.InRange(data, antes, DateTime.UtcNow);
                Assert.Equal(linha.ComputeHash(), linha.GetValue("internal hash"));
                Assert.Equal("Logon", linha.GetValue("description"));
                Assert.Equal(true, linha.GetValue("normal operation time"));
            }

            Config.UseInternalHash = false;
            // Lower-case 'pc01' and 'windows' are still accepted. The last row is the new one,
            // since both earlier rows have hashes, and with the setting off its hash is null.
            Assert.True(LogicProcessor.ProcessEventsSync(new List<DRow> { Evento("pc01", "windows", 7) }));
            Assert.Null(Linhas(eventos).Last().GetValue("internal hash"));
        }

        [Fact]
        public void MaquinaDesconhecidaOuDesativadaIgnorada()
        {
            var eventos = Prepara();

            // Both calls return true, though PC99 is not configured and PC02 is disabled, and no
            // row is stored, so the return value does not report dropped events.
            Assert.True(LogicProcessor.ProcessEventsSync(new List<DRow> { Evento("PC99", "windows", 7) }));
            Assert.True(LogicProcessor.ProcessEventsSync(new List<DRow> { Evento("PC02", "windows", 7) }));

            Assert.Equal(0, eventos.RowCount);
        }

        [Fact]
        public void ListasBrancaENegraDoSyslog()
        {
            // The third array acts as the white list and the fourth as the black list, matched
            // without regard to case. ROUTER1 is accepted; 'ambos', present in both lists, is
            // refused, so the black list wins; switch9 is refused, and so is a name in neither
            // list.
            ComputersManager.SaveSettings(new ComputerGroupInfo[0], new ComputerInfo[0],
                new[] { "Router1", "Ambos" }, new[] { "AMBOS", "Switch9" });

            Assert.True(LogicProcessor.TestWhiteBlackListForSyslog("ROUTER1"));
            Assert.False(LogicProcessor.TestWhiteBlackListForSyslog("ambos"));
            Assert.False(LogicProcessor.TestWhiteBlackListForSyslog("switch9"));
            Assert.False(LogicProcessor.TestWhiteBlackListForSyslog("outro"));
        }

        [Fact]
        public void FilaAssincronaAgrupaPorMaquina()
        {
            var eventos = Prepara();
            // SQL01 is an audited server in group Bases, whose 00:00-06:00 window excludes the
            // events' 10:00. Its three rows are therefore expected with false, while PC01's two
            // get true.
            SQLServerAuditSettingsMgr.SaveSettings(new SQLServerAuditSettings
            {
                Servers = { new SQLServerInfo { Name = "SQL01", GroupName = "Bases", Enabled = true } },
                Groups = { new SQLGroupInfo { Name = "Bases", NormalOperationTime = "1-7 00:00-06:00", Enabled = true } }
            });

            Assert.True(LogicProcessor.ProcessEventsAsync(new List<DRow>
            {
                Evento("PC01", "windows", 7), Evento("SQL01", "sql", 7), Evento("PC01", "windows", 7),
                Evento("SQL01", "sql", 7), Evento("SQL01", "sql", 7)
            }));

            // Rows may be stored after ProcessEventsAsync returns, so the loop polls for up to 100
            // × 100 ms = 10 s until all five are present.
            for (int i = 0; i < 100 && eventos.RowCount < 5; i++)
                Thread.Sleep(100);
            var porMaquina = Linhas(eventos).GroupBy(l => (string)l.GetValue("monitored machine"))
                .ToDictionary(g => g.Key, g => g.Select(l => (bool)l.GetValue("normal operation time")).ToList());
            Assert.Equal(new[] { true, true }, porMaquina["PC01"]);
            Assert.Equal(new[] { false, false, false }, porMaquina["SQL01"]);
        }

        [Fact]
        public void LoteVazioDevolveVerdadeiro()
        {
            // An empty batch is accepted by both entry points and gives true.
            Assert.True(LogicProcessor.ProcessEventsSync(new List<DRow>()));
            Assert.True(LogicProcessor.ProcessEventsAsync(new List<DRow>()));
        }
    }
}
