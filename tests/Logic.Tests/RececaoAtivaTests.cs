/*
 * Integration tests for the active-reception workshop logic. Each test seeds tables through
 * BaseDados.Executa using MySQL-style SQL, calls the Logic classes inside AspNet.Executa, and then
 * checks both the returned values and the rows left behind. The areas covered are check-up items
 * and their document lines, check-up documents, service groups, and per-document services that
 * keep a sales line's quantity in step. They also include reception documents numbered from a
 * series, report export and mail through a local SMTP listener, vehicle-part checklists, contacts,
 * vehicle edits, quotation paging and photo storage in dossier folders. Seed data uses RA-prefixed
 * plates and codes or fixed test numbers, so the deletes before seeding and in finally blocks
 * touch only test rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Logic.RececaoAtiva;
using Model.RececaoAtiva;
using Xunit;

namespace Logic.Tests
{
    public class RececaoAtivaTests
    {
        [Fact]
        public void ItensDeCheckUpCriadosAlteradosEApagadosComAsLinhas()
        {
            // Clears leftovers for group 9601 and the RAI lines, then creates the group. The item
            // below is given IdGrupo 9601 directly, whereas the group row is looked up by
            // designation because its Id is generated.
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_CheckUpItem WHERE IdGrupo = 9601; DELETE FROM tbWeb_CheckUpGrupos WHERE Designacao = 'RA Travões';" +
                "DELETE FROM tbWeb_DocumentoCheckUpLin WHERE DocTipo = 'RAI';" +
                "INSERT INTO tbWeb_CheckUpGrupos (Designacao, Ativo) VALUES ('RA Travões', 1)");
            var (grupo, novo, lista, alterado, recusa, apagado, linhas) = AspNet.Executa(() =>
            {
                // Single requires exactly one group with this designation in the returned list, so
                // a duplicate left by an earlier run would fail here.
                int idGrupo = new tbWeb_CheckUpGrupos_Logic().DevolveRegistos(0).Single(g => g.Designacao == "RA Travões").Id;
                var logic = new tbWeb_CheckUpItem_Logic();
                int id = logic.AdicionaRegisto(new tbWeb_CheckUpItem_Model { IdGrupo = 9601, Designacao = "Pastilhas", Ativo = true }, out string m1);
                // A document line points at the new item, so the later ApagaRegisto can be seen
                // removing dependent lines as well: the RAI line count for document 1 must end at
                // 0.
                new tbWeb_DocumentoCheckUpLin_Logic().AdicionaRegisto(new tbWeb_DocumentoCheckUpLin_Model
                { DocNumero = 1, DocTipo = "RAI", IdCheckUpItem = id, Valor1 = 2, Valor2 = "gastas", DataCriacao = DateTime.Now, DataAlteracao = DateTime.Now }, out _);
                // DevolveRegistos(id, 0) selects by item id, and DevolveRegistos(0, 9601) further
                // down selects by group.
                var item = logic.DevolveRegistos(id, 0).Single();
                item.Designacao = "Discos";
                bool alt = logic.AlteraRegisto(item, out string m2);
                // An id of -1 matches nothing, so AlteraRegisto returns false with "Item não
                // encontrado" in the out message instead of throwing.
                bool rec = logic.AlteraRegisto(new tbWeb_CheckUpItem_Model { Id = -1, Designacao = "x" }, out string m3);
                // Read after the rename and before the delete, so the group must list only the new
                // designation.
                string nomes = string.Join(";", logic.DevolveRegistos(0, 9601).Select(i => i.Designacao));
                bool apa = logic.ApagaRegisto(id, out string m4);
                return (new tbWeb_CheckUpGrupos_Logic().DevolveRegistos(idGrupo).Single().Designacao, id > 0,
                    nomes,
                    alt, rec + ":" + m3, apa, new tbWeb_DocumentoCheckUpLin_Logic().DevolveRegistos(1, "RAI", 0).Count);
            });
            Assert.Equal("RA Travões", grupo);
            Assert.True(novo);
            Assert.Equal("Discos", lista);
            Assert.True(alterado);
            Assert.Equal("False:Item não encontrado", recusa);
            Assert.True(apagado);
            Assert.Equal(0, linhas);
            // Counts directly in the table, confirming that no item row for the group is left
            // after ApagaRegisto.
            Assert.Equal(0L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_CheckUpItem WHERE IdGrupo = 9601")));
        }

        [Fact]
        public void DocumentoCheckUpGravadoEDevolvidoComOficinaEViatura()
        {
            // Seeds a plate with brand, model, owner name, contact and mail, plus two items in
            // group 9602. Company 1 is inserted only when no row with that code exists, so an
            // existing company is left untouched.
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_DocumentoCheckUpcab WHERE DocTipo = 'RAC'; DELETE FROM tbWeb_DocumentoCheckUpLin WHERE DocTipo = 'RAC';" +
                "DELETE FROM tbWeb_CheckUpItem WHERE IdGrupo = 9602; DELETE FROM tbViaturas WHERE teMatricula = 'RA-00-01';" +
                "INSERT INTO tbEmpresas (byCodigo, teDesignacao_Primeira, teTelefone) SELECT 1, 'Oficina RA', '210000000' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tbEmpresas WHERE byCodigo = 1);" +
                "INSERT INTO tbViaturas (teMatricula, teMarca, teModelo, teNome, teContacto, teMail) VALUES ('RA-00-01', 'Seat', 'Ibiza', 'Rui Alves', '910000000', 'rui@localhost');" +
                "INSERT INTO tbWeb_CheckUpItem (IdGrupo, Designacao) VALUES (9602, 'Óleo'), (9602, 'Pneus')");
            var (gravou, regravou, cab, extra, linhas, valores) = AspNet.Executa(() =>
            {
                var itens = new tbWeb_CheckUpItem_Logic().DevolveRegistos(0, 9602).Select(i => i.Id).ToList();
                var logic = new DocumentoCheckUp_Logic();
                // Lines are sent as a pipe-terminated list of itemId:Valor1:Valor2 entries, for
                // example "12:1:baixo|13:0:|" when the item ids are 12 and 13; the second entry
                // carries an empty Valor2.
                bool g1 = logic.GravaDocumento(77, "RAC", "RA-00-01", "livre", "avisos", itens[0] + ":1:baixo|" + itens[1] + ":0:|", "ana");
                // Saving document 77 again updates it rather than creating another. The plate and
                // creating user stay from the first save, while the free text and altering user
                // change. The single line sent replaces only that item's values, so the other
                // item's line remains and the table holds two lines.
                bool g2 = logic.GravaDocumento(77, "RAC", "XX-99-99", "livre 2", "avisos 2", itens[0] + ":2:trocado|", "rui");
                var d = logic.DevolveDocumentoCheckUp(77, "RAC");
                // Extra holds the vehicle's brand and model joined by a slash, the owner's name
                // and mail, and a workshop name that must be non-empty.
                return (g1, g2, d.Cab.Matricula + ";" + d.Cab.TextoLivre + ";" + d.Cab.UtilizadorCriacao + ";" + d.Cab.UtilizadorAlteracao,
                    d.Extra.MarcaModelo + ";" + d.Extra.NomeCliente + ";" + d.Extra.EmailCliente + ";" + (d.Extra.NomeOficina.Length > 0),
                    string.Join("|", d.Linhas.Select(l => l.Valor1 + ":" + l.Valor2)),
                    new tbWeb_CheckUpItem_Logic().GetValores(77, "RAC", 9602) == itens[0] + "=2%3Atrocado&" + itens[1] + "=0%3A");
            });
            Assert.True(gravou);
            Assert.True(regravou);
            Assert.Equal("RA-00-01;livre 2;ana;rui", cab);
            Assert.Equal("Seat/Ibiza;Rui Alves;rui@localhost;True", extra);
            Assert.Equal("2:trocado|0:", linhas);
            Assert.True(valores);
            Assert.Equal(2L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_DocumentoCheckUpLin WHERE DocTipo = 'RAC' AND DocNumero = 77")));
        }

        [Fact]
        public void GruposDeServicosAtivosComOsServicos()
        {
            // Seeds two active groups and one inactive one. The first group gets two services; the
            // last gets one service whose reference starts with AWNTX and one that does not, and
            // the assertions show only the AWNTX one is returned for it.
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_ServicoItem WHERE Referencia LIKE 'RA-%' OR Referencia LIKE 'AWNTX%';" +
                "DELETE FROM tbWeb_ServicoGrupo WHERE Designacao IN ('RA Revisão', 'RA Inativo', 'BOSCH');" +
                "INSERT INTO tbWeb_ServicoGrupo (Designacao, Ativo) VALUES ('RA Revisão', 1), ('RA Inativo', 0), ('BOSCH', 1);" +
                "INSERT INTO tbWeb_ServicoItem (IdGrupo, Referencia, Designacao) SELECT Id, 'RA-OLEO', 'Mudar óleo' FROM tbWeb_ServicoGrupo WHERE Designacao = 'RA Revisão';" +
                "INSERT INTO tbWeb_ServicoItem (IdGrupo, Referencia, Designacao) SELECT Id, 'RA-FILTRO', 'Filtro' FROM tbWeb_ServicoGrupo WHERE Designacao = 'RA Revisão';" +
                "INSERT INTO tbWeb_ServicoItem (IdGrupo, Referencia, Designacao) SELECT Id, 'AWNTXDG050', 'Diagnóstico' FROM tbWeb_ServicoGrupo WHERE Designacao = 'BOSCH';" +
                "INSERT INTO tbWeb_ServicoItem (IdGrupo, Referencia, Designacao) SELECT Id, 'RA-OUTRO', 'Outro' FROM tbWeb_ServicoGrupo WHERE Designacao = 'BOSCH'");
            var (grupos, revisao, bosch, semServicos) = AspNet.Executa(() =>
            {
                var logic = new ServicoGrupos_Logic();
                // Groups already in the database are filtered out by name. The inactive group must
                // be absent, and the seeded groups come back in the order they were inserted.
                var lista = logic.DevolveGruposServicosEfectuar(true).Where(g => g.Grupo.Designacao.StartsWith("RA ") || g.Grupo.Designacao == "BOSCH").ToList();
                return (string.Join(";", lista.Select(g => g.Grupo.Designacao)),
                    string.Join(";", lista.Single(g => g.Grupo.Designacao == "RA Revisão").Servicos.Select(s => s.Referencia)),
                    string.Join(";", lista.Single(g => g.Grupo.Designacao == "BOSCH").Servicos.Select(s => s.Referencia)),
                    logic.DevolveGruposServicosEfectuar(false).All(g => g.Servicos == null));
            });
            Assert.Equal("RA Revisão;BOSCH", grupos);
            Assert.Equal("RA-OLEO;RA-FILTRO", revisao);
            Assert.Equal("AWNTXDG050", bosch);
            Assert.True(semServicos);
        }

        [Fact]
        public void ServicosDoDocumentoAcertamAQuantidadeDaLinhaDeVenda()
        {
            // Creates sales document RAV 9601 with one line for reference RA-SRV1 at quantity 0.
            // The service registrations below are expected to keep that line's quantity equal to
            // the number of registered services.
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_ServicoItemOR WHERE DocTipo = 'RAV'; DELETE FROM tbWeb_ServicoItem WHERE Referencia = 'RA-SRV1';" +
                "DELETE FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'RAV'; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'RAV';" +
                "INSERT IGNORE INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo) VALUES ('RAV', 'Reparação RA', 0);" +
                "INSERT INTO tbWeb_ServicoItem (IdGrupo, Referencia, Designacao) VALUES (0, 'RA-SRV1', 'Alinhamento');" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, teProcesso, dhData_Emissao) VALUES ('RAV', 9601, 9601, 'P1', NOW());" +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inEntidade, inArtigo, teReferencia, teDescricao, nuQuantidade) VALUES ('RAV', 9601, 9601, -2, 'RA-SRV1', 'RA-SRV1', 0)");
            var (ids, depoisDeDois, apagou, servicos, recusa) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_ServicoItemOR_Logic();
                // Two registrations for the same reference get increasing ids and raise the sales
                // line quantity to 2, which QuantidadeDaLinha reads in between.
                int a = logic.AdicionaRegisto(new tbWeb_ServicoItemOR_Model { DocTipo = "RAV", DocNum = 9601, Referencia = "RA-SRV1" }, out _);
                int b = logic.AdicionaRegisto(new tbWeb_ServicoItemOR_Model { DocTipo = "RAV", DocNum = 9601, Referencia = "RA-SRV1" }, out _);
                string quantidade = QuantidadeDaLinha();
                // Deleting one registration, identified by id plus document and reference, lowers
                // the quantity back to 1, which the final SQL assertion reads.
                bool apa = logic.ApagaServicoOR(a, "RAV", 9601, "RA-SRV1", out _);
                // Id -1 matches nothing, so AtualizaRegisto returns false with "Serviço não
                // encontrado" instead of throwing.
                bool rec = logic.AtualizaRegisto(new tbWeb_ServicoItemOR_Model { Id = -1, DocTipo = "RAV", DocNum = 9601, Referencia = "RA-SRV1" }, out string m);
                // Only b should remain, so the joined comparison must be the single value True.
                return ((a > 0 && b > a), quantidade, apa, string.Join(";", logic.GetServicosOR("RAV", 9601).Select(x => x.Id == b)), rec + ":" + m);
            });
            Assert.True(ids);
            Assert.Equal("2", depoisDeDois);
            Assert.True(apagou);
            Assert.Equal("True", servicos);
            Assert.Equal("False:Serviço não encontrado", recusa);
            Assert.Equal(1.0, Convert.ToDouble(BaseDados.Escalar("gestoc", "SELECT nuQuantidade FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'RAV' AND inDocumento_Numero = 9601")));
        }

        /// <summary>
        /// Cleanup shared by the two reception-document tests, run before seeding and again in
        /// finally. Restrictions are deleted through a subquery on customers with the test tax
        /// number, so that statement has to run before those customers are deleted, otherwise the
        /// subquery would match nothing.
        /// </summary>
        private const string LimpaRececao = "DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'RAO'; DELETE FROM tbDocumentos_Serie WHERE teDocumento_Tipo = 'RAO';" +
            "DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'RAO'; DELETE FROM tbViaturas WHERE teMatricula = 'RA-77-01'; DELETE FROM tbOperadores WHERE byNumero = 77;" +
            "DELETE FROM tbRestricoes WHERE teEntidade_Tipo = 'Clientes' AND inEntidade IN (SELECT inCodigo FROM tbClientes WHERE teContribuinte = '977010001');" +
            "DELETE FROM tbClientes WHERE teContribuinte = '977010001'; DELETE FROM tbViaturas_Modelos WHERE teDescricao = 'RA Modelo';" +
            "DELETE FROM tbViaturas_Marcas WHERE teDescricao = 'RA Marca'; DELETE FROM tbCodigos_Postais WHERE teDescricao = '4777-001';" +
            "DELETE FROM tbLocalidades WHERE teDescricao = 'RA Localidade';";

        [Fact]
        public void DocumentoDeRececaoCriadoComClienteEViaturaListadoAlteradoEFechado()
        {
            // The RAO series starts its counter at 500, so the document created gets number 501
            // and the series row is left at 501. Operator 77 has the same name as the user string
            // passed to AdicionaDocumento.
            BaseDados.Executa("gestoc", LimpaRececao +
                "INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo) VALUES ('RAO', 'Ordem de reparação RA', 2);" +
                "INSERT INTO tbDocumentos_Serie (teTipo_Entidade, teDocumento_Tipo, byFilial, teSerie, teCodigo_Unico_Validacao, inNumerador) VALUES ('Clientes', 'RAO', 1, 'A', 'ATRA', 500);" +
                "INSERT INTO tbOperadores (byNumero, byCodigo, teNome) VALUES (77, 1, 'ra.rececao');" +
                "INSERT INTO tbEmpresas (byCodigo, teDesignacao_Primeira, teTelefone) SELECT 1, 'Oficina RA', '210000000' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tbEmpresas WHERE byCodigo = 1)");
            try
            {
                var (criado, ativos, alterado, recusa, fechado, historico, contagem) = AspNet.Executa(() =>
                {
                    var logic = new Documento_Logic();
                    // The customer's postal code and locality are given by designation only, with
                    // no ids.
                    int idCliente = logic.AdicionaCliente(new Cliente_Model { Nome = "RA Cliente", NIF = "977010001", Morada = "Rua RA",
                        CodigoPostal = new CodigoPostal_Model { Designacao = "4777-001" }, Localidade = new Localidade_Model { Designacao = "RA Localidade" } }, out _);
                    // Brand and model are also passed by designation only; the join assertion at
                    // the end shows the brand row is created and linked to the vehicle by code.
                    logic.AdicionaViatura(new Viatura_Model { Matricula = "RA-77-01", Marca = new Marca_Model { Designacao = "RA Marca" }, Modelo = new Modelo_Model { Designacao = "RA Modelo" },
                        Contacto = "917700001", Proprietario = new Cliente_Model { Id = idCliente, Nome = "RA Cliente", NIF = "977010001" } }, out _);
                    // The document takes its customer by Id and its vehicle by plate. It is
                    // returned filled with the customer's name and alerts and the vehicle's brand
                    // and model.
                    var doc = logic.AdicionaDocumento(new Documento_Model { TipoDoc = "RAO", inEstado = 4, Filial = new Filial_Model { Id = 1 }, ResumoServicosEfectuar = "Revisão",
                        Cliente = new Cliente_Model { Id = idCliente }, Viatura = new Viatura_Model { Matricula = "RA-77-01" } }, "ra.rececao", false, out _);
                    // A newly created customer is expected to carry the single alert "Cliente Sem
                    // Crédito".
                    string c = doc.NumDoc + ":" + doc.Cliente.Nome + ":" + doc.Viatura.Marca.Designacao + "/" + doc.Viatura.Modelo.Designacao + ":" +
                        string.Join(",", doc.Cliente.Alertas.Select(a => a.Resumo));
                    // Active documents for a plate are listed as Type-Number strings, here
                    // RAO-501.
                    string a1 = string.Join(";", logic.DevolveDocumentosAtivos("RA-77-01"));

                    // With multi-line services text, the first line is stored as teResumo and the
                    // remaining lines as meTrabalhos_Efectuar, as the CONCAT_WS assertion shows.
                    // Reading the document back still returns all three lines.
                    doc.ResumoServicosEfectuar = "Revisão\r\nÓleo\r\nFiltros";
                    doc.Quilometros = "120000";
                    bool alt = logic.AtualizaDocumento(doc, out string m1, false);
                    var lido = logic.DevolveDocumento("RA-77-01");
                    string a2 = alt + ":" + lido.ResumoServicosEfectuar.Replace("\r\n", "|") + ":" + lido.Quilometros;

                    // An unknown number makes AtualizaDocumento return false, with a message
                    // naming the type and number, instead of throwing.
                    bool rec = logic.AtualizaDocumento(new Documento_Model { TipoDoc = "RAO", NumDoc = 99999, Cliente = new Cliente_Model() }, out string m2, false);

                    // Setting state 2 closes the document. It leaves the active list and
                    // DevolveDocumento by type and number returns null, yet the vehicle history
                    // still lists it with state 2.
                    doc.inEstado = 2;
                    bool fec = logic.AtualizaDocumento(doc, out _, false);
                    string f = fec + ":" + logic.DevolveDocumentosAtivos("RA-77-01").Count + ":" + (logic.DevolveDocumento("RAO", doc.NumDoc) == null);
                    // Both bounds are DateTime.MinValue, and the history must still return the
                    // closed document.
                    string h = string.Join(";", logic.DevolveHistoricoViatura("RA-77-01", DateTime.MinValue, DateTime.MinValue).Select(x => x.TipoDoc + "-" + x.NumDoc + ":" + x.inEstado));
                    return (c, a1, a2, rec + ":" + m2, f, h, logic.DevolveContadorHistoricoViatura("RA-77-01"));
                });
                Assert.Equal("501:RA Cliente:RA Marca/RA Modelo:Cliente Sem Crédito", criado);
                Assert.Equal("RAO-501", ativos);
                Assert.Equal("True:Revisão|Óleo|Filtros:120000", alterado);
                Assert.Equal("False:Não existe nenhum documento com este tipo e número.| Tipo - RAO | Numero - 99999", recusa);
                Assert.Equal("True:0:True", fechado);
                Assert.Equal("RAO-501:2", historico);
                Assert.Equal(1, contagem);
                Assert.Equal("RA Cliente:977010001:RA-77-01:Revisão:Óleo\r\nFiltros", BaseDados.Escalar("gestoc",
                    "SELECT CONCAT_WS(':', teNome, teContribuinte, teProcesso, teResumo, meTrabalhos_Efectuar) FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'RAO' AND inDocumento_Numero = 501"));
                // The series counter must have advanced exactly once from its seeded 500.
                Assert.Equal(501L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT inNumerador FROM tbDocumentos_Serie WHERE teDocumento_Tipo = 'RAO'")));
                Assert.Equal("RA Marca", BaseDados.Escalar("gestoc",
                    "SELECT m.teDescricao FROM tbViaturas v JOIN tbViaturas_Marcas m ON m.inCodigo = v.inMarca WHERE v.teMatricula = 'RA-77-01'"));
            }
            finally
            {
                BaseDados.Executa("gestoc", LimpaRececao);
            }
        }

        /// <summary>
        /// A document in the kiosk's reception state is stored with its lines under the header's type and number, and is
        /// found by number (what AdicionaDocumento returns) and by plate.
        /// </summary>
        [Fact]
        public void DocumentoEmRececaoComAsSuasLinhasPeloNumeroEPelaMatricula()
        {
            // Guide lines for RA- references are cleared under type RAO and also under an empty
            // type. The series starts at 600, so the expected number is 601, and a bare vehicle
            // row is enough because the customer is left empty.
            BaseDados.Executa("gestoc", LimpaRececao + "DELETE FROM tbVendas_Guias_Linhas WHERE teGuia_Tipo IN ('RAO', '') AND teReferencia LIKE 'RA-%';" +
                "INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo) VALUES ('RAO', 'Ordem de reparação RA', 2);" +
                "INSERT INTO tbDocumentos_Serie (teTipo_Entidade, teDocumento_Tipo, byFilial, teSerie, teCodigo_Unico_Validacao, inNumerador) VALUES ('Clientes', 'RAO', 1, 'A', 'ATRA', 600);" +
                "INSERT INTO tbOperadores (byNumero, byCodigo, teNome) VALUES (77, 1, 'ra.rececao');" +
                "INSERT INTO tbViaturas (teMatricula) VALUES ('RA-77-01');" +
                "INSERT INTO tbEmpresas (byCodigo, teDesignacao_Primeira, teTelefone) SELECT 1, 'Oficina RA', '210000000' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tbEmpresas WHERE byCodigo = 1)");
            try
            {
                var linhas = AspNet.Executa(() =>
                {
                    var logic = new Documento_Logic();
                    // Lines are passed without a document type or number; the returned document
                    // has each line stamped with RAO and the new number, in the order given.
                    var doc = logic.AdicionaDocumento(new Documento_Model { TipoDoc = "RAO", inEstado = 1, Filial = new Filial_Model { Id = 1 }, Cliente = new Cliente_Model(),
                        Viatura = new Viatura_Model { Matricula = "RA-77-01" }, Linhas = new List<DocumentoLinha_Model> {
                            new DocumentoLinha_Model { Nivel = 1, teReferencia = "RA-OLEO", teDescricao = "Óleo", nuQuantidade = 4 },
                            new DocumentoLinha_Model { Nivel = 1, teReferencia = "RA-FILTRO", teDescricao = "Filtro", nuQuantidade = 1 } } }, "ra.rececao", false, out _);
                    // Finding the document by plate must return this same number, with state 1
                    // here instead of the 4 used in the previous test.
                    return doc.NumDoc + ":" + string.Join(",", doc.Linhas.Select(l => l.teDocumento_tipo + "/" + l.inDocumento_Numero + "/" + l.teReferencia)) + ":" +
                        logic.DevolveDocumento("RA-77-01").NumDoc + ":" + string.Join(";", logic.DevolveDocumentosAtivos("RA-77-01"));
                });
                Assert.Equal("601:RAO/601/RA-OLEO,RAO/601/RA-FILTRO:601:RAO-601", linhas);
            }
            finally
            {
                BaseDados.Executa("gestoc", LimpaRececao + "DELETE FROM tbVendas_Guias_Linhas WHERE teGuia_Tipo IN ('RAO', '') AND teReferencia LIKE 'RA-%'");
            }
        }

        [Fact]
        public void RelatorioExportadoEEnviadoPorEmail()
        {
            // Binds the same loopback port as the seller-portal mail test, so only one of the two
            // listeners can be bound at a time.
            var escuta = new TcpListener(IPAddress.Loopback, 2525);
            escuta.Start();
            var mensagem = Task.Run(() =>
            {
                var texto = new StringBuilder();
                using (var cliente = escuta.AcceptTcpClient())
                using (var fluxo = cliente.GetStream())
                using (var leitor = new StreamReader(fluxo, Encoding.ASCII))
                using (var escritor = new StreamWriter(fluxo, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                {
                    escritor.WriteLine("220 localhost SMTP");
                    string linha;
                    // Unlike the seller-portal listener, commands are matched case-insensitively,
                    // and QUIT is answered with 221 inside the loop just before breaking.
                    while ((linha = leitor.ReadLine()) != null)
                    {
                        texto.Append(linha).Append("\n");
                        if (linha.ToUpperInvariant().StartsWith("DATA"))
                        {
                            escritor.WriteLine("354 Fim com .");
                            while ((linha = leitor.ReadLine()) != null && linha != ".")
                                texto.Append(linha).Append("\n");
                        }
                        // After the body loop, linha is either the lone dot or null, so the null
                        // check keeps a dropped connection from throwing here.
                        if (linha != null && linha.ToUpperInvariant().StartsWith("QUIT"))
                        {
                            escritor.WriteLine("221 Adeus");
                            break;
                        }
                        // One 250 per command; after DATA, this reply acknowledges the end of the
                        // body.
                        escritor.WriteLine("250 OK");
                    }
                }
                return texto.ToString();
            });
            try
            {
                var (tipos, caminho, pdf, enviado, sai) = AspNet.Executa(() =>
                {
                    var logic = new Documento_Logic();
                    // Report types for OR come back as Text=Value pairs, with the display name as
                    // text and the template file as value.
                    string lista = string.Join(";", logic.DevolveTiposRelatorio("OR").Select(t => t.Text + "=" + t.Value));
                    string ficheiro = logic.ConstroiRelatorio("OR_Folha_Obra.rpt", "OR", 501);
                    // Only the first five bytes are read, enough to confirm the file starts with a
                    // PDF header.
                    string inicio = Encoding.ASCII.GetString(File.ReadAllBytes(ficheiro).Take(5).ToArray());
                    // The sender is not among the arguments; the listener must still see the
                    // reception address as MAIL FROM, and the out message becomes the failure text
                    // of the assertion below.
                    bool ok = logic.EnviaEmailRelatorio("OR", 501, "cliente.ra@localhost", ficheiro, out string m);
                    // Backslashes are turned into slashes before GetFileName, so a Windows-style
                    // path still yields just the file name on any platform.
                    return (lista, Path.GetFileName(ficheiro.Replace('\\', '/')), inicio, ok, m);
                });
                Assert.Equal("Folha Obra=OR_Folha_Obra.rpt", tipos);
                Assert.Equal("OR_501.pdf", caminho);
                Assert.Equal("%PDF-", pdf);
                Assert.True(enviado, sai);
                Assert.True(mensagem.Wait(TimeSpan.FromSeconds(10)));
                Assert.Contains("RCPT TO:<cliente.ra@localhost>", mensagem.Result);
                Assert.Contains("MAIL FROM:<rececao@localhost>", mensagem.Result);
                Assert.Contains("OR_501.pdf", mensagem.Result);
            }
            finally
            {
                escuta.Stop();
            }
        }

        [Fact]
        public void PartesDaViaturaNoChecklistDoDocumento()
        {
            // Clears the checklist rows of document RAO 9701, so the first add cannot collide with
            // a part left by an earlier run.
            BaseDados.Executa("gestoc", "DELETE FROM tbCabecalhos_checklist WHERE teDocumento_tipo = 'RAO' AND inDocumento_Numero = 9701");
            var (adicionou, repetida, alterou, partes, inexistente, apagou) = AspNet.Executa(() =>
            {
                var logic = new Documento_Logic();
                bool a = logic.AdicionaParteViaturaInfo(new ParteViaturaInfo_Model { TipoDoc = "RAO", NumDoc = 9701, IdParte = 3, Observacoes = "Risco porta" }, out _);
                string r;
                // Adding the same part twice throws ArgumentException instead of returning false.
                try { logic.AdicionaParteViaturaInfo(new ParteViaturaInfo_Model { TipoDoc = "RAO", NumDoc = 9701, IdParte = 3 }, out _); r = "aceite"; }
                catch (ArgumentException e) { r = e.Message; }
                bool b = logic.AtualizaParteViaturaInfo(new ParteViaturaInfo_Model { TipoDoc = "RAO", NumDoc = 9701, IdParte = 3, Observacoes = "Risco fundo" }, out _);
                // Each part is rendered as id:observations:photo count; no photos are added, so
                // the count is 0.
                string lista = string.Join(";", logic.DevolvePartesViaturaInfo("RAO", 9701).Select(x => x.IdParte + ":" + x.Observacoes + ":" + x.Fotos.Count));
                // An unknown part id returns an empty model, with IdParte 0 and an empty photo
                // list, rather than null, and the return line relies on this when reading its
                // fields.
                var nenhuma = logic.DevolveParteViaturaInfo("RAO", 9701, 9);
                bool c = logic.ApagaParteViaturaInfo(new ParteViaturaInfo_Model { TipoDoc = "RAO", NumDoc = 9701, IdParte = 3 }, out _);
                return (a, r, b, lista, nenhuma.IdParte + ":" + nenhuma.Fotos.Count, c);
            });
            Assert.True(adicionou);
            Assert.Equal("A parte indicada já existe para o documento indicado.", repetida);
            Assert.True(alterou);
            Assert.Equal("3:Risco fundo:0", partes);
            Assert.Equal("0:0", inexistente);
            Assert.True(apagou);
            Assert.Equal(0L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbCabecalhos_checklist WHERE teDocumento_tipo = 'RAO' AND inDocumento_Numero = 9701")));
        }

        [Fact]
        public void ContactosDoClienteDaViaturaEDoDocumentoAlterados()
        {
            // The RAC2 header is seeded with entity 0 and the plate as teProcesso; its contact is
            // later changed by number and type.
            const string limpa = "DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'RAC2'; DELETE FROM tbViaturas WHERE teMatricula = 'RA-77-02';" +
                "DELETE FROM tbClientes WHERE teContribuinte = '977020002';";
            BaseDados.Executa("gestoc", limpa +
                "INSERT INTO tbClientes (teNome, teContribuinte, teContacto) VALUES ('RA Contactos', '977020002', '910000001');" +
                "INSERT INTO tbViaturas (teMatricula, teMarca, teModelo, teNome, teContacto) VALUES ('RA-77-02', 'Opel', 'Corsa', 'RA Contactos', '910000001');" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, teProcesso, teContacto, dhData_Emissao) VALUES ('RAC2', 9702, 0, 'RA-77-02', '910000001', NOW())");
            try
            {
                var (clientes, viatura, cliente, semCliente, or, vazio) = AspNet.Executa(() =>
                {
                    var logic = new Documento_Logic();
                    // The name is empty and the tax number alone must find exactly the one seeded
                    // customer.
                    var encontrados = logic.DevolveClientes("", "977020002");
                    int id = encontrados.Single().Id;
                    bool v = logic.AlteraContactoViatura("RA-77-02", "920000002", out _);
                    bool c = logic.AlteraContactoCliente(id, "930000003", out _);
                    // Customer id 0 is refused with false and a message about needing an
                    // associated customer, rather than an exception.
                    bool s = logic.AlteraContactoCliente(0, "930000003", out string m);
                    bool o = logic.AlteraContactoOr(9702, "RAC2", "940000004", out _);
                    string recusa;
                    // With both name and tax number empty, DevolveClientes throws
                    // ArgumentException.
                    try { logic.DevolveClientes("", ""); recusa = "aceite"; }
                    catch (ArgumentException e) { recusa = e.Message; }
                    return (encontrados.Count + ":" + encontrados[0].Nome, v, c + ":" + logic.DevolveCliente(id).Contacto, s + ":" + m, o, recusa);
                });
                Assert.Equal("1:RA Contactos", clientes);
                Assert.True(viatura);
                Assert.Equal("True:930000003", cliente);
                Assert.Equal("False:A viatura têm de ter um cliente associado", semCliente);
                Assert.True(or);
                Assert.Equal("Para pesquisar clientes é obrigatório indicar o nome ou o nº de contribuinte.", vazio);
                Assert.Equal("920000002", BaseDados.Escalar("gestoc", "SELECT teContacto FROM tbViaturas WHERE teMatricula = 'RA-77-02'"));
                Assert.Equal("940000004", BaseDados.Escalar("gestoc", "SELECT teContacto FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'RAC2' AND inDocumento_Numero = 9702"));
            }
            finally
            {
                BaseDados.Executa("gestoc", limpa);
            }
        }

        [Fact]
        public void ViaturaAlteradaComMarcaModeloELocalidadeNovas()
        {
            const string limpa = "DELETE FROM tbViaturas WHERE teMatricula = 'RA-77-03'; DELETE FROM tbViaturas_Modelos WHERE teDescricao = 'RA Modelo 3';" +
                "DELETE FROM tbViaturas_Marcas WHERE teDescricao = 'RA Marca 3'; DELETE FROM tbLocalidades WHERE teDescricao = 'RA Localidade 3';";
            // The vehicle is seeded with brand and model as free text, and the update then
            // supplies a new brand, model and owner locality by designation only.
            BaseDados.Executa("gestoc", limpa +
                "INSERT INTO tbViaturas (teMatricula, teMarca, teModelo, teNome, teCor) VALUES ('RA-77-03', 'Opel', 'Corsa', 'RA Dono', 'Branco')");
            try
            {
                var (alterou, lida, desconhecida, recusa) = AspNet.Executa(() =>
                {
                    var logic = new Documento_Logic();
                    // The owner comes back as Proprietario, with the name taken from the vehicle
                    // row, and its locality is changed below.
                    var viatura = logic.DevolveViatura("RA-77-03");
                    viatura.Cor = "Azul";
                    viatura.Marca = new Marca_Model { Designacao = "RA Marca 3" };
                    viatura.Modelo = new Modelo_Model { Designacao = "RA Modelo 3" };
                    viatura.Proprietario.Localidade = new Localidade_Model { Designacao = "RA Localidade 3" };
                    viatura.DataMatricula = new DateTime(2010, 5, 1);
                    viatura.DataLivrete = new DateTime(2012, 7, 1);
                    bool a = logic.AtualizaViatura(viatura, out _);
                    var v = logic.DevolveViatura("RA-77-03");
                    string r;
                    // Updating an unknown plate throws ArgumentException, while DevolveViatura for
                    // the same plate returns null.
                    try { logic.AtualizaViatura(new Viatura_Model { Matricula = "ZZ-RA-99" }, out _); r = "aceite"; }
                    catch (ArgumentException e) { r = e.Message; }
                    return (a, v.Cor + ":" + v.Marca.Designacao + "/" + v.Modelo.Designacao + ":" + v.Proprietario.Nome + ":" + v.Proprietario.Localidade.Designacao
                        + ":" + v.DataMatricula.ToString("yyyy-MM-dd") + "/" + v.DataLivrete.ToString("yyyy-MM-dd"),
                        logic.DevolveViatura("ZZ-RA-99") == null, r);
                });
                Assert.True(alterou);
                Assert.Equal("Azul:RA Marca 3/RA Modelo 3:RA Dono:RA Localidade 3:2010-05-01/2012-07-01", lida);
                Assert.True(desconhecida);
                Assert.Equal("Não existe nenhuma viatura na base de dados com esta matrícula.", recusa);
                // The vehicle's model row must point to the new brand row, so model and brand end
                // up linked to each other and to the vehicle.
                Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc",
                    "SELECT COUNT(*) FROM tbViaturas v JOIN tbViaturas_Modelos m ON m.inCodigo = v.inModelo JOIN tbViaturas_Marcas c ON c.inCodigo = m.inMarca WHERE v.teMatricula = 'RA-77-03' AND c.teDescricao = 'RA Marca 3'")));
            }
            finally
            {
                BaseDados.Executa("gestoc", limpa);
            }
        }

        [Fact]
        public void OrcamentosDaViaturaPaginadosEContados()
        {
            // Seeds two quotations for one plate: 97741 with state 1 and 97742 with state 3 and
            // the later emission date.
            const string limpa = "DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'ORC' AND teMatricula = 'RA-77-04';";
            BaseDados.Executa("gestoc", limpa +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, teMatricula, teProcesso, inEstado, teResumo, dhData_Emissao) VALUES " +
                "('ORC', 97741, 0, 'RA-77-04', 'RA-77-04', 1, 'Pneus', '2026-03-01'), ('ORC', 97742, 0, 'RA-77-04', 'RA-77-04', 3, 'Travões', '2026-03-02')");
            try
            {
                var (pagina, total, todos, aceites, nenhum) = AspNet.Executa(() =>
                {
                    var logic = new Documento_Logic();
                    // With page and size both 1, only the most recent quotation, 97742, is
                    // returned, and t receives the total of 2.
                    var primeira = logic.DevolveHistoricoOrcamentosV2("RA-77-04", 1, 1, out int t);
                    return (string.Join(";", primeira.Select(d => d.NumDoc + ":" + d.ResumoServicosEfectuar + ":" + d.Viatura.Matricula)), t,
                        string.Join(";", logic.DevolveHistoricoOrcamentos("RA-77-04").Select(d => d.NumDoc)),
                        logic.DevolveContadorHistoricoOrcamentos("RA-77-04", 3), logic.DevolveHistoricoOrcamentos("").Count);
                });
                Assert.Equal("97742:Travões:RA-77-04", pagina);
                Assert.Equal(2, total);
                Assert.Equal("97742;97741", todos);
                Assert.Equal(1, aceites);
                Assert.Equal(0, nenhum);
            }
            finally
            {
                BaseDados.Executa("gestoc", limpa);
            }
        }

        [Fact]
        public void FotosDoDocumentoESemDocumentoNumeradasNaPastaDosDossiers()
        {
            const string pasta = "/tmp/ra_dossiers";
            const string limpa = "DELETE c FROM tbDossier_Conteudo c JOIN tbDossier d ON d.inCodigo = c.inDossier WHERE d.teMatricula = 'RA-77-05';" +
                "DELETE FROM tbDossier WHERE teMatricula = 'RA-77-05'; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'RAF';";
            // The dossier folder comes from this tbGlobais setting; its previous value is saved so
            // the finally block can restore it.
            var anterior = BaseDados.Escalar("gestoc", "SELECT teValor FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'") as string;
            if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
            // The RAF header's execution date and time name the document's dossier subfolder, as
            // day-month-year then hour and minute, as the directory assertion below shows.
            BaseDados.Executa("gestoc", limpa + "REPLACE INTO tbGlobais VALUES ('Viaturas;Dossiers;Pasta', '" + pasta + "');" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, teProcesso, dhData_Emissao, dhData_Execucao) VALUES ('RAF', 9705, 0, 'RA-77-05', NOW(), '2026-03-02 09:30')");
            try
            {
                var (mesmoDossier, apagou, lidos) = AspNet.Executa(() =>
                {
                    var logic = new Documento_Logic();
                    // The same two-byte photo is reused for every call, and its .jpg type becomes
                    // the file extension.
                    var foto = new Foto_Model { TipoFicheiro = ".jpg", Bytes = new byte[] { 1, 2 } };
                    // EnviaFoto stores a checklist photo for part 3 with its observation, and its
                    // returned id is later read back through DevolveFoto.
                    int a = logic.EnviaFoto(foto, new ParteViaturaInfo_Model { TipoDoc = "RAF", NumDoc = 9705, IdParte = 3, Observacoes = "Risco" }, out _);
                    logic.AdicionaFotos(foto, 9705, "RAF", "Frente", out _);
                    // The document's photos are numbered per document as RAF_9705_01, _02 and so
                    // on. Three go into its folder; deleting this approval photo later leaves two
                    // files and removes its row.
                    int c = logic.AdicionaFotosClienteAprovacao(foto, 9705, "RAF", out _);
                    // A photo without a document goes into a folder named after the fourth
                    // argument, numbered 41_01, 41_02. Passing 0 as the last argument starts a
                    // dossier whose id is returned, and passing that id back adds to the same
                    // dossier, so d equals e.
                    int d = logic.AdicionaFotosClienteSemDocumento(foto, "RA-77-05", 41, 0, out _);
                    int e = logic.AdicionaFotosClienteSemDocumento(foto, "RA-77-05", 41, d, out _);
                    // The returned stream is disposed after its length is read; it must hold the
                    // two bytes written.
                    using (var s = logic.DevolveFoto(a))
                        return (d == e, logic.ApagarFoto(c, out _), s.Length);
                });
                Assert.True(mesmoDossier);
                Assert.True(apagou);
                Assert.Equal(2, lidos);
                Assert.Equal("RAF_9705_01.jpg;RAF_9705_02.jpg", string.Join(";", Directory.GetFiles(pasta + "/RA-77-05/02-03-2026_09_30").Select(Path.GetFileName).OrderBy(n => n)));
                Assert.Equal("41_01.jpg;41_02.jpg", string.Join(";", Directory.GetFiles(pasta + "/RA-77-05/41").Select(Path.GetFileName).OrderBy(n => n)));
                // Rows are listed in insertion order. The checklist photo has part 3, type D and
                // its observation; the others have part 0 and type V, and the deleted approval
                // photo has no row left.
                Assert.Equal("3:D:Risco;0:V:Frente;0:V:;0:V:", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(CONCAT_WS(':', inParte, teTipo, teDesignacao) ORDER BY c.inCodigo SEPARATOR ';') " +
                    "FROM tbDossier_Conteudo c JOIN tbDossier d ON d.inCodigo = c.inDossier WHERE d.teMatricula = 'RA-77-05'"));
            }
            finally
            {
                // Restores the previous setting, doubling any single quotes for the SQL literal,
                // or deletes it when none existed before.
                BaseDados.Executa("gestoc", limpa + (anterior == null ? "DELETE FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'"
                    : "UPDATE tbGlobais SET teValor = '" + anterior.Replace("'", "''") + "' WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'"));
                if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
            }
        }

        [Fact]
        public void FotoDeDocumentoInexistenteRecusada()
        {
            var recusa = AspNet.Executa(() =>
            {
                // Document RAF 9799 is never seeded, so AdicionaFotos throws ArgumentException,
                // with a message naming ParteViaturaInfo.TipoDoc and NumDoc.
                try { new Documento_Logic().AdicionaFotos(new Foto_Model { TipoFicheiro = ".jpg", Bytes = new byte[1] }, 9799, "RAF", "", out _); return ""; }
                catch (ArgumentException e) { return e.Message; }
            });
            Assert.Equal("O documento identificado em ParteViaturaInfo.TipoDoc e ParteViaturaInfo.NumDoc não existe na base de dados.", recusa);
        }

        /// <summary>
        /// Reads the sales line through tbVendas_Linhas_Logic inside the running AspNet.Executa
        /// call and formats the quantity with no decimals, so 2.0 becomes "2". Single throws if the
        /// line is missing or duplicated.
        /// </summary>
        private static string QuantidadeDaLinha()
        {
            return new Logic.Zensazo.tbVendas_Linhas_Logic().DevolveRegistos(0, 9601, "RAV", "RA-SRV1", "", 0, "").Single().nuQuantidade.ToString("0");
        }
    }
}
