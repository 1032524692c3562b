/*
 * Integration tests for the scrap-part and vehicle logic, run against the gestoc database. Each
 * test first deletes rows it may have left, found by references starting SUC- and plates starting
 * SU-, then seeds its own rows with SQL. It calls the logic classes inside AspNet.Executa and
 * returns a tuple, which it asserts afterwards, checking side effects with direct SQL through
 * BaseDados.Escalar. The publication tests add the shared PreparaPublicacoes rows. Some also start
 * a Mercado stub, write its address into the publication keys as the link, and then inspect the
 * requests it recorded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Logic.Sucata;
using Model.Gestoc;
using Model.Zensazo;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Sucata: scrap parts (their listings, creation with fitments, images and vehicle parts, price, location,
    /// history) and the vehicles they come from.
    /// </summary>
    public class SucataTests
    {
        /// <summary>
        /// Child rows are deleted before the SUC- parts, because their subqueries find them through
        /// tbArtigos rows that must still exist. VAT is then reset to code 1 at rate 23; any row
        /// with code 1 or rate 23 is deleted first, so the insert cannot collide.
        /// </summary>
        private const string LimpaArtigos = "DELETE FROM tbWebS_PublicacoesArtigos WHERE inArtigo IN (SELECT inNumero FROM tbArtigos WHERE teReferencia LIKE 'SUC-%');" +
            "DELETE FROM tbViaturas_Pecas WHERE teReferencia LIKE 'SUC-%' OR teMatricula LIKE 'SU-%';" +
            "DELETE FROM tbWebS_CatalogosArtigos WHERE teMatricula LIKE 'SU-%';" +
            "DELETE FROM tbWebS_ArtigosImagens WHERE inArtigo IN (SELECT inNumero FROM tbArtigos WHERE teReferencia LIKE 'SUC-%');" +
            "DELETE FROM tbArtigos_Arrumo WHERE inArtigo IN (SELECT inNumero FROM tbArtigos WHERE teReferencia LIKE 'SUC-%');" +
            "DELETE FROM tbWebS_ArtigosHistorico WHERE inArtigo IN (SELECT inNumero FROM tbArtigos WHERE teReferencia LIKE 'SUC-%');" +
            "DELETE FROM tbArtigos WHERE teReferencia LIKE 'SUC-%'; DELETE FROM tbLocalizacao WHERE teDescricao LIKE 'SUC-%' OR teDescricao LIKE 'SU-%';" +
            "DELETE FROM tbIva WHERE byCodigo = 1 OR nuTaxa = 23; INSERT INTO tbIva VALUES (1,'Normal',23);";

        [Fact]
        public void ListagensDePecasFiltradasPaginadasEVazias()
        {
            // Seeds three parts. A1 and A3 are in subfamily 9301 and A2 in 9302, and A3 is
            // inactive. A1 and A2 come from the same vehicle, SU-00-01, and only A2 is published,
            // on publication 93 with code X1.
            BaseDados.Executa("gestoc", LimpaArtigos +
                "INSERT INTO tbArtigos (teReferencia, teDesignacao, inFamilia, inSubFamilia, moPreco_Venda, nuStock_Real, loInactivo, teLocalizacao) VALUES " +
                "('SUC-A1','Porta',93,9301,50,1,0,'SUC-P1'),('SUC-A2','Capot',93,9302,80,2,0,'SUC-P1'),('SUC-A3','Farol',93,9301,20,1,1,'SUC-P2');" +
                "INSERT INTO tbViaturas_Pecas (teMatricula, inArtigo, teReferencia) SELECT 'SU-00-01', inNumero, teReferencia FROM tbArtigos WHERE teReferencia IN ('SUC-A1','SUC-A2');" +
                "INSERT INTO tbWebS_PublicacoesArtigos (inArtigo, inPublicacao, teCodigo) SELECT inNumero, 93, 'X1' FROM tbArtigos WHERE teReferencia = 'SUC-A2'");
            var r = AspNet.Executa(() =>
            {
                var l = new ArtigosLogic();
                // Family 93 with the last boolean true is expected to return all three parts, in
                // the order A3, A2, A1. The vehicle count is expected to be 1, the single plate
                // that both linked parts share.
                var todos = l.DevolveListagemArtigos(0, "SUC-A", "", 93, null, "", "", 1, 10, null, null, null, null, null, true, "", out int total, out int viaturas);
                // With the flag false and no family filter, the inactive A3 is expected to drop
                // out, leaving 2.
                var ativos = l.DevolveListagemArtigos(0, "SUC-A", "", null, null, "", "", 1, 10, null, null, null, null, null, false, "", out int totalAtivos, out _);
                // Asks for page 2 at one row per page with 10 and 60 in the filter slots; the test
                // expects A1 alone there.
                var pagina2 = l.DevolveListagemArtigos(0, "SUC-", "", null, null, "", "", 2, 1, null, null, 10, 60, null, null, "", out _, out _);
                // 93 in this slot is expected to select the published A2. Single() also requires
                // A2 to have exactly one publication row, whose code is X1.
                var publicadas = l.DevolveListagemPubicacoes(0, "SUC-", "", null, null, "", "", 1, 10, null, null, null, null, null, 93, null, "", out _, out _);
                // 93 moves to the next slot and the text Porta is added; of the parts not
                // published on 93, only A1 is expected.
                var naoPublicadas = l.DevolveListagemPubicacoes(0, "SUC-", "", null, null, "", "", 1, 10, null, null, null, null, null, null, 93, "Porta", out _, out _);
                // A prefix that matches nothing: the list and the total are both checked through
                // their sum, which must be 0.
                var nenhuma = l.DevolveListagemVendas(0, "SUC-ZZ", "", null, null, "", "", 1, 10, null, null, null, null, null, "", true, out int totalNenhuma, out _);
                return (total, viaturas, string.Join(",", todos.Select(x => x.Referencia)), totalAtivos, string.Join(",", pagina2.Select(x => x.Referencia)),
                    string.Join(",", publicadas.Select(x => x.Referencia + ":" + x.PublicacoesArtigos.Single().teCodigo)),
                    string.Join(",", naoPublicadas.Select(x => x.Referencia)), nenhuma.Count + totalNenhuma);
            });
            Assert.Equal(3, r.Item1);
            Assert.Equal(1, r.Item2);
            Assert.Equal("SUC-A3,SUC-A2,SUC-A1", r.Item3);
            Assert.Equal(2, r.Item4);
            Assert.Equal("SUC-A1", r.Item5);
            Assert.Equal("SUC-A2:X1", r.Item6);
            Assert.Equal("SUC-A1", r.Item7);
            Assert.Equal(0, r.Item8);
        }

        [Fact]
        public void PecaCriadaComAplicacoesImagensEAlterada()
        {
            // The image folder must exist before the part is created, because the image bytes are
            // written there and read back at the end.
            Directory.CreateDirectory("/tmp/sucata_imagens");
            // Sets the default VAT and image-folder globals, family 93 with subfamily 9301, and a
            // catalogue counter of 4 for 93/9301. Creating the part is expected to raise that
            // counter to 5.
            BaseDados.Executa("gestoc", LimpaArtigos +
                "REPLACE INTO tbGlobais VALUES ('Gestoc_1004_Predefinida','23'),('Artigos;Pasta_Imagens','/tmp/sucata_imagens/');" +
                "REPLACE INTO tbFamilias VALUES (93,'Carroçaria'); REPLACE INTO tbSubFamilias VALUES (9301,'Porta frente',93);" +
                "REPLACE INTO tbWebS_CatalogosDefinicoes (inFamilia, inSubFamilia, inContador) VALUES (93,9301,4)");
            var r = AspNet.Executa(() =>
            {
                var l = new ArtigosLogic();
                // Two fitments from two vehicles with stock 1 and 2. The part's stock is later
                // expected to be their sum, 3, and its fourth reference the first fitment's make
                // and model.
                var aplicacoes = new List<tbWebS_CatalogosArtigos_Model>
                {
                    new tbWebS_CatalogosArtigos_Model { teCampo1 = "Renault", teCampo2 = "Clio", teMatricula = "SU-00-02", nuStock = 1 },
                    new tbWebS_CatalogosArtigos_Model { teCampo1 = "Renault", teCampo2 = "Megane", teMatricula = "SU-00-03", nuStock = 2 }
                };
                // The file name contains a space; the stored path is expected to end in
                // "_portafrente.jpg", so the space is dropped and the name lower-cased.
                var imagens = new List<Tuple<string, byte[]>> { Tuple.Create("porta frente.jpg", new byte[] { 1, 2, 3 }) };
                bool criado = l.AdicionaArtigo(new tbArtigos_Model { teReferencia = "SUC-N1", moPreco_Venda = 123, inFamilia = 93, inSubFamilia = 9301,
                    teLocalizacao = "SUC-L1", teAlteracao_Dados = "ana" }, aplicacoes, imagens, out string mensagem, out int id);
                // The location text SUC-L1 is turned into its code with tbLocalizacao_Logic and
                // used as the listing's location filter. Single() requires the new part to be the
                // only match.
                int naLocalizacao = l.DevolveListagemArtigos(0, "", "", null, null, "", "", 1, 10, null, null, null, null,
                    new Logic.Zensazo.tbLocalizacao_Logic().DevolveRegistos("SUC-L1").Single().inCodigo, true, "", out _, out _).Single().Id;
                // Price and location are changed after creation; the SQL checks below read the row
                // after both changes.
                bool preco = l.AlteraPreco(id, 75m, out _);
                bool localizacao = l.AlteraLocalizacao(id, "SUC-L2", out _);
                // Id -1 does not exist, so the call must return false with a message naming the
                // id.
                bool recusado = l.AlteraPreco(-1, 10m, out string mensagemRecusa);
                var historico = l.DevolveHistorico(id).Single();
                // The id is negated when the location listing returned a different part, which
                // makes the later r.id > 0 check fail.
                return (criado, mensagem, id: id == naLocalizacao ? id : -id, l.ExisteReferencia("SUC-N1"), l.ExisteReferencia("SUC-NADA"), l.ExisteStock(id),
                    preco && localizacao, recusado, mensagemRecusa, historico.teResultado + "/" + historico.teUtilizador);
            });
            Assert.True(r.criado, r.mensagem);
            Assert.True(r.id > 0, "the new part is listed under its location");
            Assert.True(r.Item4);
            Assert.False(r.Item5);
            Assert.True(r.Item6);
            Assert.True(r.Item7);
            Assert.False(r.recusado);
            Assert.Equal("Artigo inexistente: -1", r.mensagemRecusa);
            Assert.Equal("Artigo Criado com sucesso/ana", r.Item10);
            // Shared WHERE clause for the checks on the created row.
            string onde = " WHERE inNumero = " + r.id;
            // Expected values: price 75 from AlteraPreco, stock 3 from the fitments (1 + 2),
            // designation from subfamily 9301, current location SUC-L2, and first reference
            // SUC-L1, the location given at creation.
            Assert.Equal("75.0000|3|Porta frente|SUC-L2|SUC-L1", BaseDados.Escalar("gestoc", "SELECT CONCAT_WS('|', moPreco_Venda, nuStock_Real, teDesignacao, teLocalizacao, " +
                "teReferencia_Primeira) FROM tbArtigos" + onde));
            // Checks that the location change also moved inLocalizacao to the tbLocalizacao row
            // described SUC-L2, not just the text field.
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbLocalizacao l JOIN tbArtigos a ON a.inLocalizacao = l.inCodigo AND l.teDescricao = 'SUC-L2'" + onde)));
            Assert.Equal("Renault Clio", BaseDados.Escalar("gestoc", "SELECT teReferencia_Quarta FROM tbArtigos" + onde));
            // Each fitment is expected to become a storage row at a location named after its
            // plate, holding that fitment's stock. The decimals print with three places.
            Assert.Equal("SU-00-02:1.000,SU-00-03:2.000", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(l.teDescricao, ':', r.nuStock ORDER BY l.teDescricao) " +
                "FROM tbArtigos_Arrumo r JOIN tbLocalizacao l ON l.inCodigo = r.inLocalizacao WHERE r.inArtigo = " + r.id));
            // One vehicle-part row per fitment, two in all.
            Assert.Equal(2L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbViaturas_Pecas WHERE inArtigo = " + r.id)));
            // inOrdem 1 is the first, and here only, image.
            string imagem = BaseDados.Escalar("gestoc", "SELECT teCaminho FROM tbWebS_ArtigosImagens WHERE inOrdem = 1 AND inArtigo = " + r.id).ToString();
            Assert.EndsWith("_portafrente.jpg", imagem);
            // The file saved in the image folder must hold exactly the bytes passed in.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes("/tmp/sucata_imagens/" + imagem));
            // The 93/9301 catalogue counter seeded at 4 must now be 5.
            Assert.Equal(5, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inContador FROM tbWebS_CatalogosDefinicoes WHERE inFamilia = 93 AND inSubFamilia = 9301")));
        }

        /// <summary>
        /// A part with stock 3 whose fitments hold 2, 2 and 1: the excess is taken off from where the running total
        /// passes the part's stock, so the fitments end as 2, 0 and 1.
        /// </summary>
        [Fact]
        public void StockDasAplicacoesAcertadoAoDaPeca()
        {
            // Stock 3 on the part against fitments of 2, 2 and 1, inserted in that order, so
            // inCodigo follows the order the summary describes.
            BaseDados.Executa("gestoc", LimpaArtigos +
                "INSERT INTO tbArtigos (teReferencia, teDesignacao, nuStock_Real) VALUES ('SUC-S1','Porta',3);" +
                "INSERT INTO tbWebS_CatalogosArtigos (inArtigo, teMatricula, nuStock) SELECT inNumero, 'SU-01-01', 2 FROM tbArtigos WHERE teReferencia = 'SUC-S1';" +
                "INSERT INTO tbWebS_CatalogosArtigos (inArtigo, teMatricula, nuStock) SELECT inNumero, 'SU-01-02', 2 FROM tbArtigos WHERE teReferencia = 'SUC-S1';" +
                "INSERT INTO tbWebS_CatalogosArtigos (inArtigo, teMatricula, nuStock) SELECT inNumero, 'SU-01-03', 1 FROM tbArtigos WHERE teReferencia = 'SUC-S1'");
            Assert.True(AspNet.Executa(() =>
            {
                var l = new ArtigosLogic();
                // The part's id comes from a listing by its exact reference; only the bool from
                // AjustaStockAplicacoes leaves the lambda.
                return l.AjustaStockAplicacoes(l.DevolveListagemArtigos(0, "SUC-S1", "", null, null, "", "", 1, 1, null, null, null, null, null, true, "", out _, out _).Single().Id);
            }));
            // The id is read again with SQL, because the lambda returned only the bool.
            int id = Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumero FROM tbArtigos WHERE teReferencia = 'SUC-S1'"));
            Assert.Equal("2.000,0.000,1.000", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(nuStock ORDER BY inCodigo) FROM tbWebS_CatalogosArtigos WHERE inArtigo = " + id));
        }

        [Fact]
        public void ViaturaLidaEInativadaComAsSuasPecas()
        {
            // Parts whose reference starts SU- are also deleted, because the vehicle's own part
            // uses the plate SU-00-09 as its reference. SUC-OUTRA is the control that must stay
            // active.
            BaseDados.Executa("gestoc", LimpaArtigos + "DELETE FROM tbViaturas WHERE teMatricula LIKE 'SU-%'; DELETE FROM tbArtigos WHERE teReferencia LIKE 'SU-%';" +
                "INSERT INTO tbViaturas (teMatricula, teMarca, teModelo, teCombustivel) VALUES ('SU-00-09','Fiat','Punto','Gasolina');" +
                "INSERT INTO tbArtigos (teReferencia, teDesignacao) VALUES ('SU-00-09','Porta'),('SUC-OUTRA','Farol')");
            var r = AspNet.Executa(() =>
            {
                var l = new ViaturasLogic();
                var viatura = l.DevolveDadosViatura("SU-00-09");
                bool inativa = l.ViaturaInativa("SU-00-09", out string mensagem);
                bool recusada = l.ViaturaInativa("SU-99-99", out string mensagemRecusa);
                // An unknown plate is expected to give null rather than throw.
                return (viatura.teMarca + " " + viatura.teModelo, l.DevolveDadosViatura("SU-99-99") == null,
                    l.DevolveViaturasExcel().Where(x => x.teMatricula.StartsWith("SU-")).Select(x => x.teMatricula + ":" + x.loInativo).Single(),
                    inativa, recusada, mensagemRecusa);
            });
            Assert.Equal("Fiat Punto", r.Item1);
            Assert.True(r.Item2);
            Assert.Equal("SU-00-09:True", r.Item3);
            Assert.True(r.inativa);
            Assert.False(r.recusada);
            Assert.Equal("Viatura inexistente: SU-99-99", r.mensagemRecusa);
            // Ordered by reference, so SU-00-09 comes first: the part whose reference equals the
            // plate is inactivated, and the other part is left as it was.
            Assert.Equal("1,0", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(loInactivo ORDER BY teReferencia) FROM tbArtigos WHERE teReferencia IN ('SU-00-09','SUC-OUTRA')"));
        }

        /// <summary>
        /// Builds on LimpaArtigos, frees publications 9301 to 9303 with their keys, and sets the
        /// 93/9301 catalogue definition whose texts appear in ads. It seeds E1 and E2, both priced
        /// 100 with VAT code 1 and each fitted to vehicle SU-00-05. Only E1 gets an image row,
        /// named after its own id.
        /// </summary>
        private const string PreparaPublicacoes = LimpaArtigos + "DELETE FROM tbWebS_Publicacoes WHERE inCodigo IN (9301, 9302, 9303);" +
            "DELETE FROM tbWebS_PublicacoesChaves WHERE inPublicacao IN (9301, 9302, 9303);" +
            "REPLACE INTO tbWebS_CatalogosDefinicoes (inFamilia, inSubFamilia, inPeso, loStd, loCustoJusto, loEbay, teDescricaoFrances, teDescricaoStd, teDescricaoCustoJusto) " +
            "VALUES (93,9301,3,1,1,1,'porte avant','Porta da frente','Porta frente');" +
            "INSERT INTO tbArtigos (teReferencia, teReferencia_Primeira, teDesignacao, inFamilia, inSubFamilia, moPreco_Venda, nuStock_Real, byIva) VALUES " +
            "('SUC-E1','7700 1','Porta',93,9301,100,1,1),('SUC-E2','7700 2','Capot',93,9301,100,1,1);" +
            "INSERT INTO tbWebS_CatalogosArtigos (inArtigo, teCampo1, teCampo2, teMatricula, nuStock) SELECT inNumero, 'Renault', 'Clio', 'SU-00-05', 1 FROM tbArtigos WHERE teReferencia LIKE 'SUC-E%';" +
            "INSERT INTO tbWebS_ArtigosImagens (inArtigo, inOrdem, teCaminho) SELECT inNumero, 1, CONCAT(inNumero, '_1.jpg') FROM tbArtigos WHERE teReferencia = 'SUC-E1';";

        [Fact]
        public void PecaPublicadaERetiradaDoEbay()
        {
            // The link key names port 1 on the local machine, yet the test still expects the
            // publish and the withdrawal to succeed.
            BaseDados.Executa("gestoc", PreparaPublicacoes +
                "INSERT INTO tbWebS_Publicacoes VALUES (9303,'eBay França',3,10);" +
                "INSERT INTO tbWebS_PublicacoesChaves VALUES (9303,'devId','dev'),(9303,'appId','app'),(9303,'certId','cert'),(9303,'token','tok')," +
                "(9303,'link','http://127.0.0.1:1/ws/api.dll'),(9303,'codigoPostal','4700-000'),(9303,'emailPaypal','loja@exemplo.pt'),(9303,'cidade','Braga')");
            int e1 = Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumero FROM tbArtigos WHERE teReferencia = 'SUC-E1'"));
            int e2 = Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumero FROM tbArtigos WHERE teReferencia = 'SUC-E2'"));
            // Clears the history for both parts, so the later count of 2 comes only from this
            // test's publish and withdrawal.
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_ArtigosHistorico WHERE inArtigo IN (" + e1 + "," + e2 + ")");
            var r = AspNet.Executa(() =>
            {
                var l = new tbWebS_PublicacoesArtigosLogic();
                int a1 = new ArtigosLogic().DevolveListagemArtigos(0, "SUC-E1", "", null, null, "", "", 1, 1, null, null, null, null, null, true, "", out _, out _).Single().Id;
                int a2 = new ArtigosLogic().DevolveListagemArtigos(0, "SUC-E2", "", null, null, "", "", 1, 1, null, null, null, null, null, true, "", out _, out _).Single().Id;
                // E2 has no image row, so it must be refused with "Artigo sem imagens.".
                bool semImagens = l.AdicionaRegisto(a2, 9303, "ana", out string mensagemSemImagens);
                bool publicado = l.AdicionaRegisto(a1, 9303, "ana", out string mensagem);
                string codigo = new Logic.Zensazo.tbWebS_PublicacoesArtigos_Logic().DevolveRestigos(a1).Single().teCodigo;
                bool retirado = l.RemoveRegisto(a1, 9303, "rui", out string mensagemRetirado);
                return (semImagens, mensagemSemImagens, publicado, mensagem, codigo, retirado, mensagemRetirado);
            });
            Assert.False(r.semImagens);
            Assert.Equal("Artigo sem imagens.", r.mensagemSemImagens);
            Assert.True(r.publicado, r.mensagem);
            // The stored code must be exactly twelve digits.
            Assert.Matches("^[0-9]{12}$", r.codigo);
            Assert.True(r.retirado, r.mensagemRetirado);
            Assert.Equal(0L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWebS_PublicacoesArtigos WHERE inArtigo = " + e1)));
            // Two history rows are expected, one for the publish and one for the withdrawal, and
            // the code must appear in at least one of them.
            Assert.Equal(2L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWebS_ArtigosHistorico WHERE inArtigo = " + e1)));
            Assert.Contains(r.codigo, BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teResultado) FROM tbWebS_ArtigosHistorico WHERE inArtigo = " + e1).ToString());
        }

        /// <summary>
        /// A marketplace on 127.0.0.1: answers each request with the reply whose key (method, path and query) it matches, and
        /// keeps what it was sent.
        /// </summary>
        private sealed class Mercado : IDisposable
        {
            /// <summary>
            /// Runs on its own background thread; each Mercado owns one listener, which Dispose
            /// closes.
            /// </summary>
            private readonly System.Net.HttpListener ouvinte = new System.Net.HttpListener();
            public readonly List<string> Pedidos = new List<string>();
            public readonly string Endereco;

            public Mercado(Dictionary<string, string> respostas)
            {
                // Picks a random port from 20000 to 39999, since Next's upper bound is exclusive.
                // A port already in use makes Start throw and fails the test.
                int porta = new Random().Next(20000, 40000);
                Endereco = "http://127.0.0.1:" + porta;
                ouvinte.Prefixes.Add(Endereco + "/");
                ouvinte.Start();
                new System.Threading.Thread(() =>
                {
                    while (ouvinte.IsListening)
                    {
                        System.Net.HttpListenerContext c;
                        // GetContext throws once Dispose closes the listener, which ends the
                        // thread.
                        try { c = ouvinte.GetContext(); } catch { return; }
                        // The key includes the query, so "?page=1" and "?page=2" can have
                        // different replies.
                        string chave = c.Request.HttpMethod + " " + c.Request.Url.PathAndQuery;
                        string corpo = new StreamReader(c.Request.InputStream).ReadToEnd();
                        // Each request is stored as key, Authorization header and body joined by
                        // spaces. Tests match the start of that string, for example the method,
                        // path and "Bearer T93".
                        lock (Pedidos) Pedidos.Add(chave + " " + c.Request.Headers["Authorization"] + " " + corpo);
                        var resposta = respostas.FirstOrDefault(x => x.Key == chave);
                        // An unknown key gets 404 with body {}. A known key with an empty reply
                        // gets 200 with an empty body.
                        c.Response.StatusCode = resposta.Key == null ? 404 : 200;
                        var bytes = System.Text.Encoding.UTF8.GetBytes(resposta.Value ?? "{}");
                        c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        c.Response.Close();
                    }
                }) { IsBackground = true }.Start();
            }

            public void Dispose() { ouvinte.Close(); }
        }

        [Fact]
        public void PecaPublicadaERetiradaDoStandVirtual()
        {
            // Token T93, image collection 77 and advert 5551, which is activated and promoted
            // before being deleted. Each key must match the method and path the logic uses, or the
            // stub answers 404.
            using (var mercado = new Mercado(new Dictionary<string, string>
            {
                ["POST /oauth/token"] = "{\"access_token\":\"T93\"}",
                ["POST /imageCollections"] = "{\"id\":\"77\"}",
                ["POST /account/adverts"] = "{\"id\":5551,\"status\":\"new\"}",
                ["POST /account/adverts/5551/activate"] = "",
                ["POST /account/adverts/5551/promotions/"] = "{}",
                ["DELETE /adverts/5551"] = ""
            }))
            {
                // Publication 9301 points its link at the stub. The 93/9301 family and subfamily
                // map to the external pair F93/S931, which the ad must carry.
                BaseDados.Executa("gestoc", PreparaPublicacoes +
                    "INSERT INTO tbWebS_Publicacoes VALUES (9301,'StandVirtual',1,0);" +
                    "INSERT INTO tbWebS_PublicacoesChaves VALUES (9301,'link','" + mercado.Endereco + "'),(9301,'username','u'),(9301,'password','p'),(9301,'client_id','c')," +
                    "(9301,'client_secret','s'),(9301,'partner_code','pc'),(9301,'grant_type','partner');" +
                    "REPLACE INTO tbWebS_FamiliasStd VALUES (9301,'F93','Carroçaria',NULL); REPLACE INTO tbWebS_SubFamiliasStd VALUES (9301,9301,'S931','Portas',NULL);" +
                    "REPLACE INTO tbWebS_StdAssociacaoSubFamilias VALUES (93,9301,9301)");
                int e1 = Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumero FROM tbArtigos WHERE teReferencia = 'SUC-E1'"));
                var r = AspNet.Executa(() =>
                {
                    var l = new tbWebS_PublicacoesArtigosLogic();
                    int a1 = new ArtigosLogic().DevolveListagemArtigos(0, "SUC-E1", "", null, null, "", "", 1, 1, null, null, null, null, null, true, "", out _, out _).Single().Id;
                    bool publicado = l.AdicionaRegisto(a1, 9301, "ana", out string mensagem);
                    string codigo = new Logic.Zensazo.tbWebS_PublicacoesArtigos_Logic().DevolveRestigos(a1).Single().teCodigo;
                    bool retirado = l.RemoveRegisto(a1, 9301, "rui", out string mensagemRetirado);
                    return (publicado, mensagem, codigo, retirado, mensagemRetirado);
                });
                Assert.True(r.publicado, r.mensagem);
                // The stored code is the advert id the stub returned.
                Assert.Equal("5551", r.codigo);
                Assert.True(r.retirado, r.mensagemRetirado);
                Assert.Equal(0L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWebS_PublicacoesArtigos WHERE inArtigo = " + e1)));
                // Single() requires exactly one advert-creation request, sent with the token from
                // the first reply.
                var anuncio = mercado.Pedidos.Single(x => x.StartsWith("POST /account/adverts Bearer T93 "));
                Assert.Contains("\"image_collection_id\":\"77\"", anuncio);
                // 123.00 is the seeded price 100 with VAT code 1's rate of 23: 100 × 1.23 =
                // 123.00.
                Assert.Contains("\"value\":123.00", anuncio);
                Assert.Contains("\"type\":\"F93\",\"subtype\":\"S931\"", anuncio);
                // The image collection lists E1's file name under key 1, matching its inOrdem of
                // 1.
                Assert.Contains(mercado.Pedidos, x => x.StartsWith("POST /imageCollections Bearer T93 {\"1\":\"http://localhost:8080/Dossiers/" + e1 + "_1.jpg\"}"));
                Assert.Contains(mercado.Pedidos, x => x.StartsWith("DELETE /adverts/5551 Bearer T93"));
            }
        }

        [Fact]
        public void PecaPublicadaERetiradaDoCustoJusto()
        {
            // The entry id CJ77 is returned on creation, but the delete is expected to target
            // listID L88, which a GET on that entry returns.
            using (var mercado = new Mercado(new Dictionary<string, string>
            {
                ["POST /images/ads"] = "{\"image\":{\"id\":\"IMG9\"}}",
                ["POST /partner/entries"] = "{\"results\":[{\"field\":\"id\",\"value\":\"CJ77\"}]}",
                ["GET /partner/entries/CJ77"] = "{\"listID\":\"L88\",\"status\":\"active\"}",
                ["DELETE /partner/entries/L88"] = "{\"results\":[{\"field\":\"id\",\"value\":\"L88\"}]}"
            }))
            {
                // The folder and the file are created because this marketplace uploads the image
                // bytes, and the recorded upload must include the file name.
                Directory.CreateDirectory("/tmp/sucata_imagens");
                BaseDados.Executa("gestoc", PreparaPublicacoes +
                    "REPLACE INTO tbGlobais VALUES ('Artigos;Pasta_Imagens','/tmp/sucata_imagens/');" +
                    "INSERT INTO tbWebS_Publicacoes VALUES (9302,'CustoJusto',2,0);" +
                    "INSERT INTO tbWebS_PublicacoesChaves VALUES (9302,'link','" + mercado.Endereco + "'),(9302,'token','K93'),(9302,'author->email','loja@exemplo.pt')," +
                    "(9302,'author->name','Sucata'),(9302,'author->phone','253000000'),(9302,'author->phoneDisabled','false'),(9302,'auth->professionalAd','true')," +
                    "(9302,'author->salesmanDisabled','false'),(9302,'author->vatNumber','500000000'),(9302,'category','2040'),(9302,'location->area','3')," +
                    "(9302,'location->cp6','4700-000'),(9302,'location->district','1'),(9302,'location->subArea','7'),(9302,'type','s')");
                int e1 = Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumero FROM tbArtigos WHERE teReferencia = 'SUC-E1'"));
                File.WriteAllBytes("/tmp/sucata_imagens/" + e1 + "_1.jpg", new byte[] { 9, 8, 7 });
                var r = AspNet.Executa(() =>
                {
                    var l = new tbWebS_PublicacoesArtigosLogic();
                    int a1 = new ArtigosLogic().DevolveListagemArtigos(0, "SUC-E1", "", null, null, "", "", 1, 1, null, null, null, null, null, true, "", out _, out _).Single().Id;
                    bool publicado = l.AdicionaRegisto(a1, 9302, "ana", out string mensagem);
                    string codigo = new Logic.Zensazo.tbWebS_PublicacoesArtigos_Logic().DevolveRestigos(a1).Single().teCodigo;
                    bool retirado = l.RemoveRegisto(a1, 9302, "rui", out string mensagemRetirado);
                    return (publicado, mensagem, codigo, retirado, mensagemRetirado);
                });
                Assert.True(r.publicado, r.mensagem);
                // The stored code is the entry id, not the listID used later for the delete.
                Assert.Equal("CJ77", r.codigo);
                Assert.True(r.retirado, r.mensagemRetirado);
                Assert.Equal(0L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWebS_PublicacoesArtigos WHERE inArtigo = " + e1)));
                var anuncio = mercado.Pedidos.Single(x => x.StartsWith("POST /partner/entries "));
                Assert.Contains("\"images\":[\"IMG9\"]", anuncio);
                // Here the same 123 price is expected as an integer followed by a comma.
                Assert.Contains("\"price\":123,", anuncio);
                Assert.Contains("\"cp6\":\"4700-000\"", anuncio);
                // The upload must carry the token from the keys in its Authorization header.
                Assert.Contains(mercado.Pedidos, x => x.StartsWith("POST /images/ads Token K93 ") && x.Contains(e1 + "_1.jpg"));
                Assert.Contains(mercado.Pedidos, x => x.StartsWith("DELETE /partner/entries/L88"));
            }
        }

        /// <summary>
        /// The account's listing and the text updates always go through publication 1's keys.
        /// </summary>
        [Fact]
        public void AnunciosDoStandVirtualListadosEAtualizados()
        {
            using (var mercado = new Mercado(new Dictionary<string, string>
            {
                ["POST /oauth/token"] = "{\"access_token\":\"T1\"}",
                ["GET /account/adverts?page=1"] = "{\"results\":[{\"id\":7001},{\"id\":7002}],\"current_page\":1,\"total_pages\":2}",
                ["GET /account/adverts?page=2"] = "{\"results\":[{\"id\":7003}],\"current_page\":2,\"total_pages\":2}",
                ["PATCH /account/adverts"] = "{}"
            }))
            {
                // Rebuilds publication 1 against the stub. Both parts are linked to advert 7002,
                // but only E1 is flagged loAlterado.
                BaseDados.Executa("gestoc", PreparaPublicacoes + "DELETE FROM tbWebS_Publicacoes WHERE inCodigo = 1; DELETE FROM tbWebS_PublicacoesChaves WHERE inPublicacao = 1;" +
                    "INSERT INTO tbWebS_Publicacoes VALUES (1,'StandVirtual',1,0);" +
                    "INSERT INTO tbWebS_PublicacoesChaves VALUES (1,'link','" + mercado.Endereco + "'),(1,'username','u'),(1,'password','p'),(1,'client_id','c')," +
                    "(1,'client_secret','s'),(1,'partner_code','pc'),(1,'grant_type','partner');" +
                    "UPDATE tbArtigos SET loAlterado = 1 WHERE teReferencia = 'SUC-E1';" +
                    "INSERT INTO tbWebS_PublicacoesArtigos (inArtigo, inPublicacao, teCodigo) SELECT inNumero, 1, '7002' FROM tbArtigos WHERE teReferencia LIKE 'SUC-E%'");
                var r = AspNet.Executa(() =>
                {
                    var l = new Logic.Sucata.Protocolos.StandVirtualLogic();
                    // The first page reports two pages in total, so the listing is expected to
                    // fetch page 2 as well. All three ids end up in tbWebS_ListagemStd.
                    return (l.DevolveArtigos(), l.AtualizaDescricao());
                });
                Assert.True(r.Item1);
                Assert.True(r.Item2);
                Assert.Equal("7001,7002,7003", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teCodigo ORDER BY teCodigo) FROM tbWebS_ListagemStd"));
                var alteracao = mercado.Pedidos.Single(x => x.StartsWith("PATCH /account/adverts Bearer T1 "));
                // The expected title joins the designation, first reference, make and model, each
                // followed by a space. The description repeats those fields, followed by extra
                // spaces, a <br> and the catalogue text.
                Assert.Contains("{\"id\":7002,\"title\":\"Porta 7700 1 Renault Clio \",\"description\":\"Porta 7700 1 Renault Clio   <br>Porta da frente\"}", alteracao);
                // E2 is linked to the same advert but not flagged as changed, so its first
                // reference must not be sent.
                Assert.DoesNotContain("7700 2", alteracao);
                // Removes publication 1 at the end; LimpaArtigos and PreparaPublicacoes leave
                // publication code 1 in place. This runs only when every assertion above has
                // passed.
                BaseDados.Executa("gestoc", "DELETE FROM tbWebS_PublicacoesArtigos WHERE inPublicacao = 1; DELETE FROM tbWebS_PublicacoesChaves WHERE inPublicacao = 1; DELETE FROM tbWebS_Publicacoes WHERE inCodigo = 1");
            }
        }
    }
}
