/*
 * Integration tests for the GestocOnline logic classes. Each test seeds rows in the gestoc or
 * gestoconline database through BaseDados.Executa, or edits an XML settings file under
 * AspNet.RaizWeb, then runs logic calls inside AspNet.Executa and checks what comes back. Test
 * data uses reserved ranges (W3 names, codes 97xx and 9841, lg_ users) or tables that are cleared
 * first, so existing records do not change the expected numbers. Tests that change a settings file
 * or a global put the original back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Logic.GestocOnline.Data.Artigos.Classes;
using Logic.GestocOnline.Data.Contactos.Classes;
using Logic.GestocOnline.Data.Documentacao.Classes;
using Logic.GestocOnline.Data.Notificacoes;
using Logic.GestocOnline.Data.Pendentes.Classes;
using Logic.GestocOnline.Data.Protocolos.Classes;
using Logic.GestocOnline.Data.Rapel.Classes;
using Logic.GestocOnline.Data.Slides.Classes;
using Logic.GestocOnline.Data.Utilizadores.Classes;
using Logic.GestocOnline.Data.VendasLinhas;
using Logic.GestocOnline.ValdaZo.Utilizadores.Classes;
using Logic.GestocOnline.Model.Utilizadores;
using Logic.GestocOnline.Data.TipoAnexos.Classes;
using Logic.GestocOnline.Model.Artigos;
using Logic.GestocOnline.Model.Documentacao;
using Logic.GestocOnline.Model.Encomendas;
using Logic.GestocOnline.ValdaZo.Encomendas.Classes;
using Logic.GestocOnline.Model.Slides;
using Logic.GestocOnline.Model.TipoAnexos;
using Logic.GestocOnline.Data.Configuracoes.Classes;
using Logic.GestocOnline.Model.Configuracoes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// The class holds no state; every test seeds and reads its own rows.
    /// </summary>
    public class GestocOnlineTests
    {
        [Fact]
        public void LeEAlteraUmaConfiguracao()
        {
            // The settings file is read as text before any change, so the finally block can write
            // the exact original back.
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
                    // A new Configuracoes_Logic reads the value again, which shows the change was
                    // written out and not only kept in the first instance.
                    return (antesValor, new Configuracoes_Logic().DevolveRegistoUnico("Pos_ConfirmaLinhas").Valor,
                        logic.DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
                });
                // Expects Pos_ConfirmaLinhas to be false in the file as it stands; a file already
                // set to true fails this check.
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
            // An unknown key returns a record whose Valor is an empty string rather than failing.
            Assert.Equal("", valor);
            // The file must hold exactly eight keys matched by Global_Connection, and an empty
            // filter in DevolveRegistos returns more keys than that.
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
                    // DevolveRegistos with "7" returns the new printer alone, and with null it
                    // returns every printer.
                    return (logic.DevolveRegistoUnico("1").NomeImpressora, logic.DevolveRegistos("7")[0].NomeImpressora, logic.DevolveRegistos(null).Count);
                });
                Assert.Equal("Balcao", alterada);
                Assert.Equal("Oficina", nova);
                // Id 1 is changed in place and Id 7 is added. A final count of 2 means the file
                // may hold no printer other than these two.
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
            // Rows for 9701 cover a part-paid document due in March, one due in February but paid
            // in March, one due in April but part-paid in March, and a W3X document due in March.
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
            // Client totals add moPendente: Norte 100 + 0 + 20 = 120, with the W3X 999 left out;
            // Sul 60; Centro 40.
            Assert.Equal(new List<string> { "W3 Auto Norte:120", "W3 Auto Sul:60", "W3 Auto Centro:40" }, todos);
            // Only the two listed clients come back.
            Assert.Equal(new List<string> { "9702:60", "9703:40" }, grupo);
            // Seller 71 covers 9701 and 9702 for March 2026. Expected 300 + 999 + 60 = 1359
            // (values due in March); received 200 + 80 + 30 = 310 (payments executed in March);
            // late 80 (due February); early 30 (due April); in-month 200 (document 1); pending 100
            // + 0 + 20 + 999 + 60 = 1179; pending due in March 100 + 999 + 60 = 1159. Unlike the
            // client list, these figures include the W3X row.
            Assert.Equal("1359/310/80/30/200/1179/1159", recebimentos);
            // Seller 72 has only client 9703, with one unpaid 40 due in March, so the expected and
            // pending amounts are both 40.
            Assert.Equal("40/40", pagamentos);
        }
            /// <summary>
        /// An attachment type with a document of it; a document of an unknown type and deleting a type in use are refused.
        /// </summary>
        [Fact]
        public void TiposDeAnexoEDocumentacao()
        {
            // Emptying both tables means the counts below see only this test's rows.
            BaseDados.Executa("gestoconline", "DELETE FROM tbDocumentacao; DELETE FROM tbTipoAnexos;");
            var r = AspNet.Executa(() =>
            {
                var tipos = new TipoAnexosLogic();
                tipos.NovoRegisto(new TipoAnexosModel { Designacao = "Manuais", Ativo = true, UtilizadorCriacao = "ana" }, out _, out int idTipo);
                tipos.NovoRegisto(new TipoAnexosModel { Designacao = "Catalogos", Ativo = true, UtilizadorCriacao = "ana" }, out _, out _);
                var tipo = tipos.DevolveRegistoPorId(idTipo);
                tipo.Designacao = "Manuais tecnicos";
                tipo.UtilizadorAlteracao = "rui";
                bool alterado = tipos.AlterarRegisto(tipo, out _);
                var docs = new DocumentacaoLogic();
                bool novo = docs.NovoRegisto(new DocumentacaoModel { IdTipoAnexo = idTipo, Designacao = "Manual do travao", Ordem = 2, Caminho = "/docs/travao.pdf", Ativo = true, UtilizadorCriacao = "ana" }, out _, out int idDoc);
                // A type id 100 above the real one names no type, so the document is refused with
                // a message and id 0.
                bool semTipo = docs.NovoRegisto(new DocumentacaoModel { IdTipoAnexo = idTipo + 100, Designacao = "Orfao" }, out string msgSemTipo, out int idSemTipo);
                // The delete is tried while the manual still points at the type, so it is refused;
                // the document itself is removed only afterwards.
                bool tipoApagado = tipos.ApagaRegisto(idTipo, out string msgEmUso);
                var doc = docs.DevolveRegistoPorId(idDoc);
                // Tuple items are evaluated left to right, so the document is read before the two
                // deletes. The first delete succeeds and the second finds nothing.
                return (alterado, novo, semTipo, idSemTipo, msgSemTipo != "", tipoApagado, msgEmUso != "",
                    string.Join(",", tipos.DevolveRegistos(0, "manuais").Select(t => t.Designacao + ":" + t.UtilizadorAlteracao)),
                    tipos.DevolveRegistos(0, "").Count, doc.Designacao + "|" + doc.DesignacaoTipoAnexo + "|" + doc.Caminho,
                    docs.DevolveRegistos(0, "inexistente").Count, docs.ApagaRegisto(idDoc, out _), docs.ApagaRegisto(idDoc, out string msgApagado), msgApagado);
            });
            Assert.True(r.Item1 && r.Item2);
            Assert.False(r.Item3);
            Assert.Equal(0, r.Item4);
            Assert.True(r.Item5);
            Assert.False(r.Item6);
            Assert.True(r.Item7);
            // The lowercase term still finds Manuais tecnicos, and the record shows rui as the
            // last editor.
            Assert.Equal("Manuais tecnicos:rui", r.Item8);
            Assert.Equal(2, r.Item9);
            Assert.Equal("Manual do travao|Manuais tecnicos|/docs/travao.pdf", r.Item10);
            Assert.Equal(0, r.Item11);
            Assert.True(r.Item12);
            Assert.False(r.Item13);
            Assert.Contains("não existe", r.Item14);
            // Changing the type kept UtilizadorCriacao at ana; only UtilizadorAlteracao took rui.
            Assert.Equal(1L, BaseDados.Escalar("gestoconline", "SELECT COUNT(*) FROM tbTipoAnexos WHERE Designacao = 'Manuais tecnicos' AND UtilizadorCriacao = 'ana'"));
        }

        /// <summary>
        /// Slides come back in their order; a change to a slide that does not exist is refused.
        /// </summary>
        [Fact]
        public void SlidesOrdenadosAlteradosEApagados()
        {
            BaseDados.Executa("gestoconline", "DELETE FROM tbSlides;");
            var (ordem, alterado, inexistente, msg, porId, restantes) = AspNet.Executa(() =>
            {
                var logic = new SlidesLogic();
                logic.NovoRegisto(new SlidesModel { Designacao = "Promocao pneus", Ordem = 2, Caminho = "/img/pneus.jpg", Ativo = true }, out _, out int idPneus);
                logic.NovoRegisto(new SlidesModel { Designacao = "Promocao oleo", Ordem = 1, Caminho = "/img/oleo.jpg", Ativo = true }, out _, out int idOleo);
                // Oleo (Ordem 1) comes back before pneus (Ordem 2) even though it was added
                // second, so the list follows Ordem.
                var lista = string.Join(",", logic.DevolveRegistos(0, "Promocao").Select(x => x.Designacao));
                var slide = logic.DevolveRegistoPorId(idPneus);
                slide.Ativo = false;
                bool ok = logic.AlterarRegisto(slide, out _);
                // As long as both ids are above zero, their sum names neither slide, so the change
                // is refused with a not-found message.
                bool falhou = logic.AlterarRegisto(new SlidesModel { Id = idPneus + idOleo, Designacao = "Nada" }, out string m);
                logic.ApagaRegisto(idOleo, out _);
                // These reads run after the delete: pneus is kept with Ativo false, and a count of
                // 1 shows oleo is gone.
                return (lista, ok, falhou, m, logic.DevolveRegistoPorId(idPneus).Ativo, logic.DevolveRegistos(0, "").Count);
            });
            Assert.Equal("Promocao oleo,Promocao pneus", ordem);
            Assert.True(alterado);
            Assert.False(inexistente);
            Assert.Contains("não existe", msg);
            Assert.False(porId);
            Assert.Equal(1, restantes);
        }
            /// <summary>
        /// Article 9751 sold this month this year and last year, with a credit note (W3NC) this year; two articles with stock
        /// add their quantity and value to the stock totals, the first of them leads the detail.
        /// </summary>
        [Fact]
        public void AcumuladosEExistenciasDosArtigos()
        {
            // tbCCCliDocumentos marks W3NC as a credit type (loCredito 1) and W3FT as a sale.
            // Document 975001 also holds a line for article 1, and its 999 must not reach article
            // 9751's figures.
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Linhas WHERE inDocumento_Numero BETWEEN 975000 AND 975999;" +
                "DELETE FROM tbVendas_Cabecalhos WHERE inDocumento_Numero BETWEEN 975000 AND 975999;" +
                "DELETE FROM tbArtigos WHERE inNumero BETWEEN 9750 AND 9799; DELETE FROM tbCCCliDocumentos WHERE teCodigo IN ('W3FT','W3NC');" +
                "INSERT INTO tbCCCliDocumentos (teCodigo, loCredito) VALUES ('W3FT',0),('W3NC',1);" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao) VALUES (9751,'W3-PAST','Pastilhas W3');" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao) VALUES " +
                "('W3FT',975001,1,CURDATE()),('W3NC',975002,1,CURDATE()),('W3FT',975003,1,CURDATE() - INTERVAL 1 YEAR);" +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade, moTotal_Liquido) VALUES " +
                "('W3FT',975001,9751,2,300),('W3FT',975001,1,1,999),('W3NC',975002,9751,1,50),('W3FT',975003,9751,1,120)");
            var (meses, mesAtual, quantidade, valor, primeiro, pagina) = AspNet.Executa(() =>
            {
                var logic = new Artigos_Logic();
                // Twelve month rows come back, and the current month's row is picked by MesNumero.
                var acumulados = logic.DevolveRegistos(9751);
                var atual = acumulados.Single(a => a.MesNumero == System.DateTime.Today.Month);
                // Stock is measured before and after inserting 9752 and 9753, so the database's
                // existing stock cancels out: quantity 1000000 + 4 = 1000004, value 1000000 × 2.5
                // + 4 × 10 = 2500040.
                var antes = logic.DevoExistencias();
                BaseDados.Executa("gestoc", "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, nuStock_Real, moPreco_Custo_Medio) VALUES " +
                    "(9752,'W3-STK1','Stock W3 1',1000000,2.5),(9753,'W3-STK2','Stock W3 2',4,10)");
                var depois = logic.DevoExistencias();
                // Page 1 with size 1 yields a single row. 9752's 2500000 is expected to lead, and
                // NumeroRegistos counts at least the two seeded articles.
                var detalhe = logic.DevoExistenciasDetalhe(1, 1).Single();
                return (acumulados.Count, atual.Mes + ":" + string.Join("/", new[] { atual.VendasAno, atual.CreditosAno, atual.TotalAno, atual.VendasAnoAnterior, atual.CreditosAnoAnterior, atual.TotalAnoAnterior }.Select(v => v.ToString("0"))),
                    (depois.Quantidade - antes.Quantidade).ToString("0"), (depois.Total - antes.Total).ToString("0"),
                    detalhe.IdArtigo + ":" + detalhe.Referencia + ":" + detalhe.Total.ToString("0"), detalhe.NumeroRegistos >= 2);
            });
            Assert.Equal(12, meses);
            // This month: sales 300, credit note 50, total 300 − 50 = 250. The same month last
            // year has FT 975003 only, 120. The month name is today's month in Portuguese.
            Assert.Equal("Dezembro:300/50/250/120/0/120".Replace("Dezembro", new[] { "Janeiro", "Fevereiro", "Março", "Abril", "Maio", "Junho", "Julho", "Agosto", "Setembro", "Outubro", "Novembro", "Dezembro" }[DateTime.Today.Month - 1]), mesAtual);
            Assert.Equal("1000004", quantidade);
            Assert.Equal("2500040", valor);
            Assert.Equal("9752:W3-STK1:2500000", primeiro);
            Assert.True(pagina);
            // The stock articles are removed, so later stock totals do not carry their million
            // units.
            BaseDados.Executa("gestoc", "DELETE FROM tbArtigos WHERE inNumero BETWEEN 9750 AND 9799;");
        }

        /// <summary>
        /// Searches made for client 9761 (its name taken from the clients) and for nobody; filters by user, term and date.
        /// </summary>
        [Fact]
        public void PesquisasDosClientesRegistadasEFiltradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbClientes WHERE inCodigo = 9761; INSERT INTO tbClientes (inCodigo, teNome) VALUES (9761,'W3 Oficina Lima');");
            BaseDados.Executa("gestoconline", "DELETE FROM tbPesquisasClientes;");
            var (gravado, doUtilizador, doTermo, hoje, nome, total) = AspNet.Executa(() =>
            {
                var logic = new PesquisaClientes_Logic();
                // No NomeCliente is given here; the name expected below comes from tbClientes
                // through IdCliente 9761.
                bool ok = logic.AdicionaRegisto(new PesquisasClientes_Model { IdCliente = 9761, UtilizadorPesquisa = "ana", TermoPesquisa = "filtro oleo", Existe = true, NumeroRegistos = 3 }, out _);
                logic.AdicionaRegisto(new PesquisasClientes_Model { IdCliente = 0, UtilizadorPesquisa = "rui", TermoPesquisa = "pastilhas", NomeCliente = "Balcao" }, out _);
                // With DateTime.MinValue in both date slots there is no date limit, since both
                // searches come back.
                var porUtilizador = logic.DevolveRegistos(1, 10, "ana", "", "", DateTime.MinValue, DateTime.MinValue);
                // The term pastilha finds pastilhas, a partial match. The size-1 page for today
                // still reports TotalRegistos 2, the count across all pages. A start date of
                // tomorrow finds nothing.
                return (ok, porUtilizador.Count, logic.DevolveRegistos(1, 10, "", "", "pastilha", DateTime.MinValue, DateTime.MinValue).Single().UtilizadorPesquisa,
                    logic.DevolveRegistos(1, 1, "", "", "", DateTime.Today, DateTime.Today).Single().TotalRegistos,
                    porUtilizador.Single().NomeCliente, logic.DevolveRegistos(1, 10, "", "", "", DateTime.Today.AddDays(1), DateTime.MinValue).Count);
            });
            Assert.True(gravado);
            Assert.Equal(1, doUtilizador);
            Assert.Equal("rui", doTermo);
            Assert.Equal(2, hoje);
            Assert.Equal("W3 Oficina Lima", nome);
            Assert.Equal(0, total);
        }
            /// <summary>
        /// Sellers are the active employees marked as such, found by part of the name.
        /// </summary>
        [Fact]
        public void VendedoresPorNome()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios WHERE byCodigo BETWEEN 9771 AND 9779;" +
                "INSERT INTO tbFuncionarios (byCodigo, teNome, loVendedor, loInactivo) VALUES (9771,'W3 Vendedor Rita',1,0),(9772,'W3 Vendedor Joao',1,0)," +
                "(9773,'W3 Mecanico Luis',0,0),(9774,'W3 Vendedor Antigo',1,1)");
            var (w3, rita, nenhum) = AspNet.Executa(() =>
            {
                var logic = new Vendedores_Logic();
                // W3 Mecanico Luis is not a seller and W3 Vendedor Antigo is inactive, so only
                // Joao and Rita come back. Joao comes first although his code 9772 is higher,
                // because the list is ordered by name.
                return (string.Join(",", logic.DevolveRegistos("W3 ").Select(v => v.IdVendedor + ":" + v.Nome)),
                    logic.DevolveRegistos("Rita").Single().IdVendedor, logic.DevolveRegistos("W3 Mecanico").Count);
            });
            Assert.Equal("9772:W3 Vendedor Joao,9771:W3 Vendedor Rita", w3);
            Assert.Equal(9771, rita);
            Assert.Equal(0, nenhum);
        }

        /// <summary>
        /// A group is given a page, which then shows as selected for it only; a page without a controller is refused,
        /// and removing a page the group does not have says the record does not exist.
        /// </summary>
        [Fact]
        public void PaginasDosGruposDeUtilizadores()
        {
            // Three pages are seeded, in menus Vendas and Admin, each with its OrdemMenu.
            BaseDados.Executa("gestoconline", "DELETE FROM tbGruposUtilizadoresPaginas; DELETE FROM tbPaginas;" +
                "INSERT INTO tbPaginas (Controller, Pagina, DesignacaoPagina, Menu, TextoMenu, OrdemMenu) VALUES " +
                "('Clientes','Index','Clientes','Vendas','Clientes',1),('Pendentes','Index','Pendentes','Vendas','Pendentes',2),('Utilizadores','Index','Utilizadores','Admin','Utilizadores',1)");
            var r = AspNet.Executa(() =>
            {
                var grupos = new tbGruposUtilizadoresPaginas_Logic();
                bool novo = grupos.NovoGrupoUtilizadorPagina(new GruposUtilizadoresPaginas_Model { IdGrupoUtilizador = 3, PaginaController = "Pendentes", PaginaPagina = "Index", Ativo = true, UtilizadorCriacao = "ana" }, out _);
                // Without PaginaController the link is refused, and the message names that field.
                bool invalido = grupos.NovoGrupoUtilizadorPagina(new GruposUtilizadoresPaginas_Model { IdGrupoUtilizador = 3, PaginaPagina = "Index" }, out string msgInvalido);
                var paginas = new tbPaginas_Logic();
                // The expected order Utilizadores, Clientes, Pendentes puts the Admin menu before
                // Vendas and, inside Vendas, OrdemMenu 1 before 2. Only Pendentes carries the
                // selected mark for group 3.
                var doGrupo = string.Join(",", paginas.DevolveRegistos(3).Select(p => p.Controller + (p.Seleccionado ? "*" : "")));
                var deOutro = paginas.DevolveRegistos(4).Count(p => p.Seleccionado);
                bool existe = grupos.ExisteGrupoUtilizadorPagina(3, "Pendentes", "Index", out _);
                // Clientes was never given to group 3, so removing it fails with Registo
                // inexistente.
                bool apagaInexistente = grupos.ApagaGrupoUtilizadorPagina(3, "Clientes", "Index", out string msgInexistente);
                bool apagado = grupos.ApagaGrupoUtilizadorPagina(3, "Pendentes", "Index", out _);
                return (novo, invalido, msgInvalido, doGrupo, deOutro, existe, apagaInexistente, msgInexistente, apagado);
            });
            Assert.True(r.Item1);
            Assert.False(r.Item2);
            Assert.Contains("PaginaController", r.Item3);
            Assert.Equal("Utilizadores,Clientes,Pendentes*", r.Item4);
            Assert.Equal(0, r.Item5);
            Assert.True(r.Item6);
            Assert.False(r.Item7);
            Assert.Equal("Registo inexistente", r.Item8);
            Assert.True(r.Item9);
            // The table ends empty, which shows the refused link left no row.
            Assert.Equal(0L, BaseDados.Escalar("gestoconline", "SELECT COUNT(*) FROM tbGruposUtilizadoresPaginas"));
        }
            /// <summary>
        /// Contact 9781 with its locality, zone, activity and seller by name, found by code and by part of the name,
        /// with its prospecting checklist in order; an unknown name finds nothing.
        /// </summary>
        [Fact]
        public void ContactosEProspecao()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbContactos WHERE inCodigo BETWEEN 9780 AND 9789; DELETE FROM tbContactos_Prospecao WHERE inContacto BETWEEN 9780 AND 9789;" +
                "DELETE FROM tbLocalidades WHERE inCodigo = 9781; DELETE FROM tbZonas WHERE byCodigo = 97; DELETE FROM tbActividades WHERE inCodigo = 9781; DELETE FROM tbFuncionarios WHERE byCodigo = 9781;" +
                "INSERT INTO tbLocalidades VALUES (9781,'W3 Braga'); INSERT INTO tbZonas VALUES (97,'W3 Norte'); INSERT INTO tbActividades VALUES (9781,'W3 Oficina');" +
                "INSERT INTO tbFuncionarios (byCodigo, teNome, loVendedor) VALUES (9781,'W3 Comercial Vasco',0);" +
                "INSERT INTO tbContactos (inCodigo, teNome, teSegundo_Nome, teTelefone, inLocalidade, byZona, inActividade, byVendedor, meObservacoes) VALUES " +
                "(9781,'W3 Auto Reparadora','Reparadora Lda','253000000',9781,97,9781,9781,'Visitar em maio'),(9782,'W3 Pneus Minho',NULL,NULL,0,0,0,0,NULL);" +
                "INSERT INTO tbContactos_Prospecao (inContacto, inOrdem, teCondicao, loEstado, teObservacoes) VALUES (9781,2,'Enviar tabela',0,NULL),(9781,1,'Primeira visita',1,'Feita')");
            var (contacto, porNome, prospecao, nenhum) = AspNet.Executa(() =>
            {
                var logic = new Contactos_Logic();
                // Code 9781 with an empty name returns the single contact, with its lookup codes
                // turned into text.
                var c = logic.DevolveRegistos(9781, "").Single();
                return (string.Join("|", c.Nome, c.Segundo_Nome, c.Telefone, c.Localidade, c.Zona, c.Actividade, c.Vendedor, c.Observacoes),
                    string.Join(",", logic.DevolveRegistos(0, "W3 ").Select(x => x.Id)),
                    string.Join(",", logic.DevolveProspecao(9781).Select(p => p.Condicao + ":" + p.Estado)),
                    logic.DevolveRegistos(0, "W3 Inexistente").Count + logic.DevolveProspecao(9782).Count);
            });
            // The seller name comes from tbFuncionarios even though 9781 has loVendedor 0, so this
            // lookup does not depend on the seller flag.
            Assert.Equal("W3 Auto Reparadora|Reparadora Lda|253000000|W3 Braga|W3 Norte|W3 Oficina|W3 Comercial Vasco|Visitar em maio", contacto);
            // 9782 has zero codes and null fields, yet it is still found by name.
            Assert.Equal("9781,9782", porNome);
            // Checklist items were inserted as order 2 then 1, and they come back sorted by
            // inOrdem.
            Assert.Equal("Primeira visita:True,Enviar tabela:False", prospecao);
            Assert.Equal(0, nenhum);
        }
            /// <summary>
        /// Client 9791's 2026 rappel on family 9791 (article 9792 excluded): what it bought of the family in the period,
        /// less a credit note, and the detail a page at a time; a purchase out of the period or of another family does not count.
        /// </summary>
        [Fact]
        public void RapelAcumuladoEDetalhado()
        {
            // INSERT IGNORE keeps the W3FT/W3NC types if another test has already added them.
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Linhas WHERE inDocumento_Numero BETWEEN 976000 AND 976999;" +
                "DELETE FROM tbVendas_Cabecalhos WHERE inDocumento_Numero BETWEEN 976000 AND 976999; DELETE FROM tbClientes WHERE inCodigo = 9791;" +
                "DELETE FROM tbArtigos WHERE inNumero BETWEEN 9790 AND 9799; DELETE FROM tbFamilias WHERE inCodigo BETWEEN 9790 AND 9799;" +
                "DELETE FROM tbRapel_Excecao WHERE inRapel IN (SELECT inCodigo FROM tbRapel WHERE teNome LIKE 'W3 %'); DELETE FROM tbRapel WHERE teNome LIKE 'W3 %';" +
                "INSERT IGNORE INTO tbCCCliDocumentos (teCodigo, loCredito) VALUES ('W3FT',0),('W3NC',1);" +
                "INSERT INTO tbClientes (inCodigo, teNome, teCategoria) VALUES (9791,'W3 Auto Rapel','W3CAT');" +
                "INSERT INTO tbFamilias (inCodigo, teDescricao) VALUES (9791,'W3 Travoes'),(9792,'W3 Filtros');" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, inFamilia) VALUES (9791,'W3-DISC','Disco W3',9791),(9792,'W3-PAST','Pastilha W3',9791),(9793,'W3-FILT','Filtro W3',9792);" +
                "INSERT INTO tbRapel (teNome, teEntidade_Tipo, inEntidade, teCategoria, dhData_Inicio, dhData_Fim, inFamilia, moTotal_Compras, moPercentagem_Devolucao) VALUES " +
                "('W3 Travoes 2026','Cliente',9791,'W3CAT','2026-01-01','2026-12-31',9791,1000,2.5);" +
                "INSERT INTO tbRapel_Excecao (inRapel, inArtigo) SELECT inCodigo, 9792 FROM tbRapel WHERE teNome = 'W3 Travoes 2026';" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao) VALUES " +
                "('W3FT',976001,9791,'2026-03-01'),('W3NC',976002,9791,'2026-04-01'),('W3FT',976003,9791,'2025-06-01');" +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade, moTotal_Liquido) VALUES " +
                "('W3FT',976001,9791,10,200),('W3FT',976001,9792,5,100),('W3FT',976001,9793,1,50),('W3NC',976002,9791,2,40),('W3FT',976003,9791,1,30)");
            var (rapel, detalhe, segunda) = AspNet.Executa(() =>
            {
                var logic = new RapelLogic();
                var r = logic.DevolveRegistos(9791, "Cliente", new DateTime(2026, 1, 1), new DateTime(2026, 12, 31)).Single();
                var d = logic.DevolveRegistosDetalhados(r.IdRapel, 9791, 1, 10);
                var p = logic.DevolveRegistosDetalhados(r.IdRapel, 9791, 2, 1).Single();
                return (string.Join("|", r.NomeRapel, r.Valor.ToString("0"), r.Quantidade.ToString("0"), r.ObjetivoCompras.ToString("0"), r.NomeFamilia, r.PercentagemDevolucao.ToString("0.0")),
                    string.Join(",", d.Select(x => x.TipoDocumento + x.Documento + ":" + x.Referencia + ":" + x.Quantidade.ToString("0") + "x" + x.PrecoUnitario.ToString("0") + "=" + x.Total.ToString("0") + "/" + x.NRegistos)),
                    p.TipoDocumento);
            });
            // Valor 200 − 40 = 160 and Quantidade 10 − 2 = 8: the disc invoice less the credit
            // note. The excluded pastilha (100), the filter of family 9792 (50) and the 2025
            // invoice (30) stay out. The 2,5 in the expected text holds only where the current
            // culture writes a decimal comma.
            Assert.Equal("W3 Travoes 2026|160|8|1000|W3 Travoes|2,5", rapel);
            // The credit note shows a negative quantity and total. Unit price is 20 (200 / 10, 40
            // / 2). NRegistos 2 counts all detail lines, not only the lines on the page.
            Assert.Equal("W3FT976001:W3-DISC:10x20=200/2,W3NC976002:W3-DISC:-2x20=-40/2", detalhe);
            // Page 2 with size 1 holds the second line, the credit note.
            Assert.Equal("W3NC", segunda);
        }
            /// <summary>
        /// With Multibanco references switched on, order 1234 of 12,50 gets its reference under entity 11604;
        /// an amount under 1 is refused with the reason, and with the setting off no reference is made.
        /// </summary>
        [Fact]
        public void ReferenciaMultibanco()
        {
            var ficheiro = Path.Combine(AspNet.RaizWeb, "Configuracoes", "Online", "Configuracoes.xml");
            var original = File.ReadAllText(ficheiro);
            try
            {
                // These replacements switch references on and set entity 11604 and subentity 999.
                // The first replacement only works if the file has the feature set to false, and
                // every Valor="11111" in the file is changed.
                File.WriteAllText(ficheiro, original
                    .Replace("Id=\"PortalVendedores_EntidadeReferencia\" Designacao=\"Pagamentos por referência multibanco\" Valor=\"false\"", "Id=\"PortalVendedores_EntidadeReferencia\" Designacao=\"Pagamentos por referência multibanco\" Valor=\"true\"")
                    .Replace("Valor=\"11111\"", "Valor=\"11604\"").Replace("Id=\"PortalVendedores_EntidadeReferencia_SubEntidade\" Designacao=\"Subentidade multibanco\" Valor=\"111\"", "Id=\"PortalVendedores_EntidadeReferencia_SubEntidade\" Designacao=\"Subentidade multibanco\" Valor=\"999\""));
                var (ok, referencia, entidade, pequeno, motivo) = AspNet.Executa(() =>
                {
                    var logic = new EntidadeReferenciaLogic();
                    bool feito = logic.DevolveReferencia(1234, 12.5m, out string r, out string e);
                    bool recusado = logic.DevolveReferencia(1235, 0.5m, out string m, out _);
                    return (feito, r, e, recusado, m);
                });
                Assert.True(ok);
                // The reference comes back in groups of three digits, starting with the subentity
                // 999 set above.
                Assert.Equal("999 123 424", referencia);
                Assert.Equal("11604", entidade);
                Assert.False(pequeno);
                // An amount of 0.5 is refused with a reason that mentions valor.
                Assert.Contains("valor", motivo);
                // The original file is written back before the second call, so the feature is off
                // again; the finally block writes it once more in case an assert fails first.
                File.WriteAllText(ficheiro, original);
                var (desligado, vazia) = AspNet.Executa(() =>
                {
                    bool feito = new EntidadeReferenciaLogic().DevolveReferencia(1234, 12.5m, out string r, out _);
                    return (feito, r);
                });
                Assert.False(desligado);
                // With the feature off, the call returns false and an empty reference.
                Assert.Equal("", vazia);
            }
            finally
            {
                File.WriteAllText(ficheiro, original);
            }
        }
            /// <summary>
        /// Notifications listed a page at a time with their total, found by a column, changed; one is given to two users
        /// and two images, written under the dossiers folder, numbered _01 and _02, and read back; removing one that does not exist is refused.
        /// </summary>
        [Fact]
        public void NotificacoesUtilizadoresEImagens()
        {
            BaseDados.Executa("gestoconline", "DELETE FROM tbNotificacoesImagens; DELETE FROM tbNotificacoesUtilizadores; DELETE FROM tbNotificacoes;");
            // The dossiers-folder global is saved so the finally block can restore it, or delete
            // it if it did not exist.
            var anterior = BaseDados.Escalar("gestoc", "SELECT teValor FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'") as string;
            // The folder is deleted so image numbering starts again at _01.
            if (Directory.Exists("/tmp/w3_dossiers")) Directory.Delete("/tmp/w3_dossiers", true);
            BaseDados.Executa("gestoc", "REPLACE INTO tbGlobais VALUES ('Viaturas;Dossiers;Pasta', '/tmp/w3_dossiers')");
            try
            {
                var r = AspNet.Executa(() =>
                {
                    var logic = new tbNotificacoes_Logic();
                    int id1 = logic.AdicionaRegisto(new Dal.GestocOnline.Model.Notificacoes.tbNotificacoes_Model { Titulo = "Inventario", Mensagem = "Dia 3", Data = new DateTime(2026, 3, 1) }, out _);
                    int id2 = logic.AdicionaRegisto(new Dal.GestocOnline.Model.Notificacoes.tbNotificacoes_Model { Titulo = "Feriado", Mensagem = "Loja fechada", Data = new DateTime(2026, 4, 25) }, out _);
                    // Page 1 with size 1 and no date limits returns Feriado first and reports a
                    // total of 2.
                    var pagina = logic.DevolveRegistos(0, 1, 1, DateTime.MinValue, DateTime.MinValue, out int total);
                    // The March range keeps only Inventario, dated 2026-03-01.
                    int deMarco = logic.DevolveRegistos(0, 1, 10, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), out _).Single().Id;
                    var feriado = logic.DevolveRegistosParametro("Titulo", "Feriado").Single();
                    feriado.Mensagem = "Loja e oficina fechadas";
                    logic.AlteraRegisto(feriado, out _);
                    var utilizadores = new tbNotificacoesUtilizadores_Logic();
                    utilizadores.AdicionaRegisto(new Dal.GestocOnline.Model.Notificacoes.tbNotificacoesUtilizadores_Model { IdNotificacao = id2, IdUtilizador = 7 }, out _);
                    utilizadores.AdicionaRegisto(new Dal.GestocOnline.Model.Notificacoes.tbNotificacoesUtilizadores_Model { IdNotificacao = id2, IdUtilizador = 8 }, out _);
                    // Removing user 7 leaves only user 8 on the notification.
                    utilizadores.RemoveRegisto(id2, 7, out _);
                    bool imagem = logic.AdicionaImagensNotificacoes(new Model.RececaoAtiva.Foto_Model { TipoFicheiro = ".jpg", Bytes = new byte[] { 1, 2, 3 } }, id1, out _);
                    // The second extension has no dot, yet both files end in .jpg and are numbered
                    // _01 and _02.
                    imagem &= logic.AdicionaImagensNotificacoes(new Model.RececaoAtiva.Foto_Model { TipoFicheiro = "jpg", Bytes = new byte[] { 4 } }, id1, out _);
                    var imagens = new tbNotificacoesImagens_Logic().DevolveRegistos(0, id1);
                    byte[] lido;
                    // DevolveAnexos returns a stream; its first 3 bytes match the first image.
                    using (var stream = logic.DevolveAnexos(0, id1)) { lido = new byte[3]; stream.Read(lido, 0, 3); }
                    bool inexistente = logic.RemoveRegisto(id2 + 100, out string msg);
                    // The first argument of DevolveRegistos narrows the list to id2, whose changed
                    // message is read back here.
                    return (pagina.Single().Titulo, total, deMarco == id1, logic.DevolveRegistos(id2, 1, 1, DateTime.MinValue, DateTime.MinValue, out _).Single().Mensagem,
                        string.Join(",", utilizadores.DevolveRegistosParametro("IdNotificacao", id2.ToString()).Select(u => u.IdUtilizador)),
                        imagem, string.Join(",", imagens.Select(i => i.Imagem.Replace('\\', '/').Replace("/" + id1 + "/" + id1 + "_", "/n/"))), string.Join(",", lido), inexistente, msg, logic.GetMaxInId() == id2);
                });
                Assert.Equal("Feriado", r.Item1);
                Assert.Equal(2, r.Item2);
                Assert.True(r.Item3);
                Assert.Equal("Loja e oficina fechadas", r.Item4);
                Assert.Equal("8", r.Item5);
                Assert.True(r.Item6);
                // Slashes are normalised and the id folder plus the id_ prefix are replaced by n,
                // so the check does not depend on the generated id.
                Assert.Equal("/tmp/w3_dossiers/Notificacoes/n/01.jpg,/tmp/w3_dossiers/Notificacoes/n/02.jpg", r.Item7);
                Assert.Equal("1,2,3", r.Item8);
                Assert.False(r.Item9);
                Assert.Contains("não existe", r.Item10);
                Assert.True(r.Item11);
            }
            finally
            {
                // Doubling single quotes stops a saved path that contains one from breaking the
                // UPDATE.
                BaseDados.Executa("gestoc", anterior == null ? "DELETE FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'"
                    : "UPDATE tbGlobais SET teValor = '" + anterior.Replace("'", "''") + "' WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'");
            }
        }
            /// <summary>
        /// Documents of types W3T1/W3T2 issued in the first quarter (one in March): totals with and without VAT and received,
        /// for the period and for March; another type and a date out of the period do not count.
        /// </summary>
        [Fact]
        public void TotaisDeVendas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCCCliPendentes WHERE teDocTipo IN ('W3T1','W3T2','W3T3');" +
                "INSERT INTO tbCCCliPendentes (teDocTipo, inDocNumero, inCliente, dhDatEmissao, dhDatVencimento, moValor, moLiquido, moPago) VALUES " +
                "('W3T1',1,9701,'2026-01-10','2026-02-10',123,100,50),('W3T2',2,9701,'2026-03-05','2026-04-05',246,200,246)," +
                "('W3T3',3,9701,'2026-03-06','2026-04-06',999,999,999),('W3T1',4,9701,'2025-12-31','2026-01-31',777,777,777)");
            var totais = AspNet.Executa(() =>
            {
                var t = new TotaisVendedores_Logic().DevolveRegistos(new DateTime(2026, 1, 1), new DateTime(2026, 3, 31), new List<string> { "W3T1", "W3T2" });
                return string.Join("/", new[] { t.VendasComIva, t.VendasSemIva, t.ValorRecebido, t.VendasComIvaMes, t.VendasSemIvaMes, t.ValorRecebidoMes }.Select(v => v.ToString("0")));
            });
            // Types W3T1 and W3T2 in the first quarter: with VAT 123 + 246 = 369, without VAT 100
            // + 200 = 300, received 50 + 246 = 296. The March figures come from the W3T2 document
            // alone: 246/200/246. W3T3 and the 2025-12-31 W3T1 add nothing.
            Assert.Equal("369/300/296/246/200/246", totais);
        }
            /// <summary>
        /// Basket 9701 gets two lines (numbered 1 and 2); the first is set to 3 units at 10 less 10% with 23% VAT, its weight
        /// from the article; a quantity of 0 removes the second; removing a line that is not there is refused.
        /// </summary>
        [Fact]
        public void LinhasDoCarrinhoDeEncomenda()
        {
            BaseDados.Executa("gestoconline", "DELETE FROM tbEncomendasTemp_Lin WHERE IdEncomendasTemp_Cab = 9701;");
            BaseDados.Executa("gestoc", "DELETE FROM tbArtigos WHERE inNumero = 9795; INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, nuPeso) VALUES (9795,'W3-AMORT','Amortecedor W3',1.5);");
            var r = AspNet.Executa(() =>
            {
                var logic = new EncomendasTemp_Lin_Logic();
                logic.NovoRegisto(new EncomendasTemp_Lin_Model { IdEncomendasTemp_Cab = 9701, IdProduto = 9795, Referencia = "W3-AMORT", Designacao = "Amortecedor W3", Quantidade = 1, PrecoUni = 10, PrecoUniDescontado = 10, TaxaIva = 23 }, out _);
                logic.NovoRegisto(new EncomendasTemp_Lin_Model { IdEncomendasTemp_Cab = 9701, IdProduto = 9795, Referencia = "W3-AMORT", Quantidade = 2, PrecoUni = 10, PrecoUniDescontado = 10, TaxaIva = 23 }, out _);
                // Lines are numbered per basket in the order they are added: 1, 2.
                var numeros = string.Join(",", logic.DevolveRegistos(9701, null).Select(l => l.IdLinha));
                bool alterado = logic.AlteraQuantidadeRegisto(9701, 1, 3, 10, 10, 0);
                // An array of line numbers selects those lines; the empty array at the end returns
                // every remaining line, as null does.
                var linha = logic.DevolveRegistos(9701, new int?[] { 1 }).Single();
                bool removido = logic.AlteraQuantidadeRegisto(9701, 2, 0, null, null, null);
                bool inexistente = logic.RemoveLinha(9701, 5);
                return (numeros, alterado, string.Join("/", new[] { linha.Quantidade, linha.PrecoUniDescontado, linha.TotalLiquido, linha.TotalIva, linha.Total, linha.Peso }.Select(v => v.ToString("0.00"))),
                    removido, inexistente, logic.DevolveRegistos(9701, new int?[0]).Count);
            });
            Assert.Equal("1,2", r.Item1);
            Assert.True(r.Item2);
            // 3 units at 10 less 10% give 9 each; 3 × 9 = 27 net, 27 × 23% = 6.21 VAT, 27 + 6.21 =
            // 33.21. Weight is 3 × 1.5 = 4.50, taken from the article. Replacing commas keeps the
            // check independent of the culture's decimal separator.
            Assert.Equal("3.00/9.00/27.00/6.21/33.21/4.50", r.Item3.Replace(',', '.'));
            Assert.True(r.Item4);
            Assert.False(r.Item5);
            Assert.Equal(1, r.Item6);
            BaseDados.Executa("gestoc", "DELETE FROM tbArtigos WHERE inNumero = 9795;");
        }

        [Fact]
        public void UtilizadorCriadoComSenhaEncriptadaEValidadoNoLogin()
        {
            // Earlier lg_ users and their access history are removed, and group 901 is created
            // again so the new user has a valid group.
            BaseDados.Executa("gestoconline", "DELETE FROM tbUtilizadores WHERE Utilizador LIKE 'lg_%'; DELETE FROM tbUtilizadoresHistoricoAcessos WHERE Utilizador LIKE 'lg_%';" +
                "DELETE FROM tbGruposUtilizadores WHERE Id = 901; INSERT INTO tbGruposUtilizadores (Id, Designacao) VALUES (901, 'Balcao')");
            var (criado, (recusado, mensagem), certo, errado, inexistente, grupo) = AspNet.Executa(() =>
            {
                var logic = new tbUtilizadores_Logic();
                var novo = new Utilizadores_Model { IdGrupoUtilizador = 901, Utilizador = "lg_ana", SenhaAcesso = "segredo1", ChaveDesbloqueio = "desbloqueio-ana", ChaveAplicacao = "aplicacao-portal", Ativo = true };
                var ok = logic.NovoUtilizador(novo, out _);
                // Group 0 is refused with a message naming Id Grupo Utilizador.
                var falha = logic.NovoUtilizador(new Utilizadores_Model { IdGrupoUtilizador = 0, Utilizador = "lg_rui", SenhaAcesso = "x", ChaveDesbloqueio = "c", ChaveAplicacao = "a" }, out string msg);
                var bom = logic.ValidaLogin("lg_ana", "segredo1", "127.0.0.1", out Utilizadores_Model modelo);
                // Tuple items are evaluated left to right, so the wrong-password attempt is logged
                // after the successful one.
                return (ok, (falha, msg), bom, logic.ValidaLogin("lg_ana", "outra", "127.0.0.1", out _), logic.ValidaLogin("lg_ninguem", "x", "127.0.0.1", out _), modelo.GrupoUtilizadorDesignacao);
            });
            Assert.True(criado);
            Assert.False(recusado);
            Assert.Contains("Id Grupo Utilizador com valor inválido", mensagem);
            Assert.True(certo);
            Assert.False(errado);
            Assert.False(inexistente);
            Assert.Equal("Balcao", grupo);
            // The stored password differs from the plain text.
            Assert.NotEqual("segredo1", BaseDados.Escalar("gestoconline", "SELECT SenhaAcesso FROM tbUtilizadores WHERE Utilizador = 'lg_ana'"));
            // The newest history row for lg_ana is the failed attempt; Resultado decides the order
            // between rows with the same DataAcesso.
            Assert.Equal("ERRO - PASSWORD ERRADA", BaseDados.Escalar("gestoconline", "SELECT Resultado FROM tbUtilizadoresHistoricoAcessos WHERE Utilizador = 'lg_ana' ORDER BY DataAcesso DESC, Resultado LIMIT 1"));
        }
    
        [Fact]
        public void LinhasDoDocumentoPeloTipoDoCabecalho()
        {
            // byTipo on the header decides where lines are read from: VLF (0) from
            // tbVendas_Linhas, VLG (1) from tbVendas_Guias_Linhas.
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo IN ('VLF','VLG'); DELETE FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'VLF';" +
                "DELETE FROM tbVendas_Guias_Linhas WHERE teGuia_Tipo = 'VLG'; DELETE FROM tbArtigos WHERE inNumero = 9841; DELETE FROM tbMarcas WHERE inCodigo = 9841;" +
                "DELETE FROM tbStocks WHERE inArtigo = 9841;" +
                "INSERT INTO tbMarcas (inCodigo, teDescricao) VALUES (9841, 'Bosch'); INSERT INTO tbArtigos (inNumero, teReferencia, inMarca, teReferencia_Segunda) VALUES (9841, 'VL-1', 9841, 'B-77');" +
                "INSERT INTO tbStocks (inArtigo, byArmazem, teLocalizacao) VALUES (9841, 1, 'A3');" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, byTipo) VALUES ('VLF',9841,1,'2026-03-02',0),('VLG',9841,1,'2026-03-02',1);" +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, byArmazem, inNumero_Linha, teReferencia, teDescricao, nuQuantidade, moPreco_Unitario_Bruto, nuDesconto_Linha_Percentagem, moPreco_Unitario_Descontado, moPreco_Total_Descontado, teReferencia_Fornecedor, nuDesconto_Linha_Primeiro_Percentagem) VALUES " +
                "('VLF',9841,9841,1,1,'VL-1','Filtro',2,10,10,9,18,'B-77',10),('VLF',9841,9841,1,2,'VL-1','Filtro oculto',1,10,0,10,10,'X',0.01),('VLF',9841,0,1,3,'MO','Mão de obra',1,30,0,30,30,'F-9',0);" +
                "INSERT INTO tbVendas_Guias_Linhas (teGuia_Tipo, inGuia_Numero, inArtigo, inNumero_Linha, teReferencia, teDescricao, nuQuantidade, moPreco_Unitario_Bruto, moPreco_Total_Descontado) VALUES ('VLG',9841,0,1,'G-1','Guia',3,5,15)");
            var (fatura, guia, nenhum) = AspNet.Executa(() =>
            {
                var logic = new VendasLinhas_Logic();
                return (string.Join(";", logic.DevolveLinhasDocumento(9841, "VLF").Select(l => l.NumeroLinha + ":" + l.Referencia + "/" + l.Quantidade.ToString("0") + "/" + l.Desc.ToString("0") + "/" +
                            l.PrecoLiquido.ToString("0") + "/" + l.Total.ToString("0") + "/" + l.DescricaoMarca + "/" + l.LocalizacaoArtigo + "/" + l.ReferenciaSegunda)),
                        string.Join(";", logic.DevolveLinhasDocumento(9841, "VLG").Select(l => l.Referencia + "/" + l.Total.ToString("0"))),
                        logic.DevolveLinhasDocumento(9842, "VLF").Count);
            });
            Assert.Equal("1:VL-1/2/10/9/18/Bosch/A3/;3:MO/1/0/30/30///F-9", fatura);
            // The guide line comes from the guides table, with a total of 15.
            Assert.Equal("G-1/15", guia);
            // An unknown document number returns no lines.
            Assert.Equal(0, nenhum);
        }
    }
}
