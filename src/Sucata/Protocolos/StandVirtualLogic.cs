/*
 * Publishes stock articles as adverts on a remote marketplace API and keeps the local publication
 * table in step with it. Each network call (POST, DELETE, PATCH, GET) asks RequestToken for a
 * fresh bearer token using per-publication keys read from the database, then calls the API base
 * link plus a relative path. AdicionRegisto runs a fixed chain: upload the image collection,
 * create the advert with the returned collection id, store the advert code locally, activate it,
 * then request a promotion. AtualizaDescricao pushes rebuilt titles and descriptions in batches of
 * 100, and DevolveArtigos pages through the remote advert list and hands every id to the data
 * layer.
 */
using Dal.Gestoc;
using Dal.Sucata;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.Zensazo;
using Model.Sucata;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Model.Gestoc;

namespace Logic.Sucata.Protocolos
{
    public class StandVirtualLogic
    {
        /// <summary>
        /// Connection string read once per instance from the configuration table; every data-access
        /// object created by this class is built with it.
        /// </summary>
        private string _con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
        /// <summary>
        /// Returns true only when every step in the chain succeeds; on the first failure it returns
        /// false with a message in saiMensagem. A step that fails after the advert is created
        /// leaves earlier effects in place, both the remote advert and the local row.
        /// </summary>
        public bool AdicionRegisto(int inArtigo, int inPublicacao, string user, out string codigo, out string saiMensagem)
        {
            codigo = "";
            int idImagens = 0;

            // An article with no images yields an empty string, so the whole publication stops
            // here before any network call.
            var imagensJson = DevolveJsonImagens(inArtigo);

            if (string.IsNullOrEmpty(imagensJson))
            {
                saiMensagem = "Erro ao gerar o Json das imagens";
                return false;
            }

            // The collection must be created first because its id is embedded in the advert body
            // built below.
            var resultadoimagens = PostRequest(inPublicacao, "/imageCollections", imagensJson, out var respostaPedido, out var saaiMensagem);

            if (!resultadoimagens)
            {
                saiMensagem = "Erro enviar imagens. " + saaiMensagem;
                return false;
            }

            // The response is expected to carry an id that converts to an int; that value becomes
            // idImagens.
            var dadosImagens = JsonConvert.DeserializeObject<RootObjectImagem>(respostaPedido);
            idImagens = Convert.ToInt32(dadosImagens.id);



            // Empty here means the article has no standard sub-family mapping or its catalogue
            // definition has loStd off (see DevolveJsonPedido).
            var pedidoJson = DevolveJsonPedido(inArtigo, inPublicacao, idImagens);

            if (string.IsNullOrEmpty(pedidoJson))
            {
                saiMensagem = "Erro ao gerar o Json do pedido";
                return false;
            }

            var resultadoEnviarPedido = PostRequest(inPublicacao, "/account/adverts", pedidoJson, out var respostaPedido1, out var saaiMensagem1);

            if (!resultadoEnviarPedido)
            {
                saiMensagem = "Erro enviar pedido. " + saaiMensagem1;
                return false;
            }


            // Before deserializing, the quoted tokens "0" and "1" in the response text are
            // rewritten; after these three replacements every "1" ends up as an empty quoted
            // string.
            respostaPedido1 = respostaPedido1.Replace("\"0\"", "__invalid_name__0");
            respostaPedido1 = respostaPedido1.Replace("\"1\"", "__invalid_name__1");
            respostaPedido1 = respostaPedido1.Replace("__invalid_name__1", "\"\"");

            var dadosPedido = JsonConvert.DeserializeObject<RootObjectArtigo>(respostaPedido1);

            // An id of zero or less is treated as a failed creation even though the POST itself
            // returned success.
            if (dadosPedido.id > 0)
                codigo = dadosPedido.id.ToString();
            else
            {
                saiMensagem = "Erro ao deserializar a entidade de respota";
                return false;
            }


            // The advert code is saved against the article and publication before activation, so
            // ApagaRegisto can later find it by the same pair.
            var daRegisto = new tbWebS_PublicacoesArtigos_Dal(_con);
            var regRegisto = new tbWebS_PublicacoesArtigos_Model
            {
                inArtigo = inArtigo,
                inPublicacao = inPublicacao,
                teCodigo = codigo,
                teUtilizador = user,
                dhData = DateTime.Now,
            };

            // The data layer reports its own error text through the ref argument, which is then
            // appended to the message.
            resultadoEnviarPedido = daRegisto.AdiconarRegisto(regRegisto,ref saaiMensagem1);

            if (!resultadoEnviarPedido)
            {
                saiMensagem = "Erro ao registar o codigo da API (StandVirtual) na BD" + saaiMensagem1;
                return false;
            }

            // Activation sends an empty body; PostRequest then sets ContentLength to 0 and writes
            // no stream.
            resultadoEnviarPedido = PostRequest(inPublicacao, $"/account/adverts/{codigo}/activate", "", out respostaPedido1, out var saaiMensagem2);

            if (!resultadoEnviarPedido)
            {
                saiMensagem = "Erro ativar pedido. " + saaiMensagem2;
                return false;
            }

            // Fixed promotion body: paid from the account, with a single promotion id passed as a
            // literal.
            var promocoesJson = "{\"payment_type\":\"account\",\"promotion_ids\":[49]}";

            resultadoEnviarPedido = PostRequest(inPublicacao, $"/account/adverts/{codigo}/promotions/", promocoesJson, out respostaPedido1, out var saaiMensagem3);


            if (!resultadoEnviarPedido)
            {
                saiMensagem = "Erro ativar pedido. " + saaiMensagem3;
                return false;
            }

            saiMensagem = "";
            return true;
        }

        /// <summary>
        /// Removes the remote advert for an article and publication pair, using the advert code
        /// stored by AdicionRegisto.
        /// </summary>
        public bool ApagaRegisto(int inArtigo, int inPublicacao, out string saiMensagem)
        {

            var daRegisto = new tbWebS_PublicacoesArtigos_Dal(_con);
            // The stored code is appended as-is to the path, giving for example /adverts/12345 for
            // code "12345".
            var regRegisto = daRegisto.DevolveRegisto(inArtigo, inPublicacao);

            var resultadoEnviarPedido = DeleteRequest(inPublicacao, "/adverts/" + regRegisto.teCodigo, out var respostaPedido1, out var saaiMensagem1);

            if (!resultadoEnviarPedido)
            {
                saiMensagem = "Erro ao apagar artigo API " + saaiMensagem1;
                return false;
            }
            saiMensagem = "";
            return true;
        }

        /// <summary>
        /// Builds a JSON object whose keys are 1-based positions and whose values are the image
        /// base link followed by each stored path. With two images, link L and paths a.jpg and
        /// b.jpg, the result is {"1":"La.jpg","2":"Lb.jpg"}. No images returns string.Empty.
        /// </summary>
        private string DevolveJsonImagens(int inArtigo)
        {
            var configs = new Configuracoes_Logic();
            var link = configs.DevolveRegistoUnico("PortalSucata_LinkDossiersImagens").Valor;

            var daImagens = new tbWebS_ArtigosImagens_Dal(_con);
            var regImagens = daImagens.DevolveRegisto(inArtigo);

            // Keys start at 1 and grow by one per image in the order the data layer returns them.
            int contador = 1;
            string json = "{";
            if (regImagens.Count() > 0)
            {

                foreach (var artigoImagem in regImagens)
                {
                    // Each entry ends with a comma, so the last one leaves a trailing comma that
                    // is removed once the brace is closed.
                    json += "\"" + contador.ToString() + "\":";
                    json += "\"" + link + artigoImagem.teCaminho + "\",";
                    contador++;
                }

                // Turns the trailing ",}" into "}", for example {"1":"La.jpg",} becomes
                // {"1":"La.jpg"}.
                json += "}";
                json = json.Replace(",}", "}");
                return json;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Builds the advert creation body from the article, its catalogue fields, the publication
        /// markup, and the standard family and sub-family codes mapped from the article's internal
        /// family and sub-family. Returns string.Empty when the article has no standard mapping or
        /// its definition is not flagged loStd.
        /// </summary>
        private string DevolveJsonPedido(int inArtigo, int idPublicacao, int idImagens)
        {
            var daArtigos = new ArtigosDal(_con);
            var regArtigo = daArtigos.DevolveRegisto(inArtigo);

            var daArtigosDefinicoes = new tbWebS_CatalogosDefinicoes_Dal(_con);
            var regArtigosDefi = daArtigosDefinicoes.DevolveRegisto(regArtigo.IdFamilia, regArtigo.IdSubFamilia);



            var daArtigosCatalogo = new tbWebS_CatalogosArtigos_Dal(_con);
            var regArtigosCatalogo = daArtigosCatalogo.DevolveRegisto(inArtigo);

            var daPublicacoes = new tbWebS_Publicacoes_Dal(_con);
            var regPublicacoes = daPublicacoes.DevolveRegisto(idPublicacao);



            // Maps the internal family and sub-family pair to a standard sub-family id; without
            // that id no advert body can be built.
            var daPublicacoesAssociadoes = new tbWebS_StdAssociacaoSubFamilias_Dal(_con);
            var regPublicacoesAssociadoes = daPublicacoesAssociadoes.DevolveRegisto(regArtigo.IdFamilia, regArtigo.IdSubFamilia);


            // A missing mapping row and a mapping to id 0 are handled the same way: empty result.
            if (regPublicacoesAssociadoes == null || regPublicacoesAssociadoes.inSubFamiliaStd == 0)
                return string.Empty;


            // Fetches only the first page of size 1 for that sub-family id and keeps the first
            // row; its inFamiliaStd then selects the standard family.
            var logiAssociacaoSubFamiliaStd = new tbWebS_SubFamiliasStd_Logic(_con);
            var regSubFamiliaStd = logiAssociacaoSubFamiliaStd.DevolveRegistos(regPublicacoesAssociadoes.inSubFamiliaStd, 0, "", "", "", 1, 1, out var totalRegistos).FirstOrDefault();

            var logiFamiliaStd = new tbWebS_FamiliasStd_Logic(_con);
            var regFamiliaStd = logiFamiliaStd.DevolveRegistos(regSubFamiliaStd.inFamiliaStd, "", "", "", 1, 1, out totalRegistos).FirstOrDefault();

            // This check comes after the standard lookups, so those lookups run even for articles
            // that end up excluded.
            if (!regArtigosDefi.loStd)
                return string.Empty;

            decimal preco = 0;

            // Gross price is net × (1 + markup/100) × (1 + VAT/100), rounded to two places, and
            // the markup factor is skipped when the publication markup is zero or negative. For
            // example, net 100, markup 10 and VAT 23 give 100 × 1.10 × 1.23 = 135.30; with markup
            // 0 the result is 123.00.
            if (regPublicacoes.moPercentagem <= 0)
                preco = Math.Round(regArtigo.Preco * (1 + (regArtigo.TaxaIva / 100)),2);
            else
                preco = Math.Round(regArtigo.Preco * (1 + (regPublicacoes.moPercentagem / 100)) * (1 + (regArtigo.TaxaIva / 100)), 2);

            // Title starts with description and first reference, then appends each non-empty
            // catalogue field 1 to 20 of every catalogue row, each followed by a space; the same
            // logic is repeated in DevlveJsonAtualizacao.
            var titulo = regArtigo.Descricao + " " + regArtigo.Referencia1 + " ";

            // Several catalogue rows simply keep extending the same title, row after row.
            foreach (var artigoCatalogo in regArtigosCatalogo)
            {
                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo1))
                    titulo += artigoCatalogo.teCampo1 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo2))
                    titulo += artigoCatalogo.teCampo2 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo3))
                    titulo += artigoCatalogo.teCampo3 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo4))
                    titulo += artigoCatalogo.teCampo4 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo5))
                    titulo += artigoCatalogo.teCampo5 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo6))
                    titulo += artigoCatalogo.teCampo6 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo7))
                    titulo += artigoCatalogo.teCampo7 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo8))
                    titulo += artigoCatalogo.teCampo8 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo9))
                    titulo += artigoCatalogo.teCampo9 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo10))
                    titulo += artigoCatalogo.teCampo10 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo11))
                    titulo += artigoCatalogo.teCampo11 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo12))
                    titulo += artigoCatalogo.teCampo12 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo13))
                    titulo += artigoCatalogo.teCampo13 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo14))
                    titulo += artigoCatalogo.teCampo14 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo15))
                    titulo += artigoCatalogo.teCampo15 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo16))
                    titulo += artigoCatalogo.teCampo16 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo17))
                    titulo += artigoCatalogo.teCampo17 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo18))
                    titulo += artigoCatalogo.teCampo18 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo19))
                    titulo += artigoCatalogo.teCampo19 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo20))
                    titulo += artigoCatalogo.teCampo20 + " ";

            }

            // Title-cases each word; the trailing space left by the loop remains.
            titulo = ToPascalCase(titulo);

            // The title field is capped: any title of 50 or more characters is cut to its first
            // 49. The description field holds the full title, a line break and the standard
            // description text. The remaining literals, including the coordinates, are passed to
            // the API exactly as written.
            var postJson = new JsonPedido(titulo.Length >= 50 ? titulo.Substring(0, 49) : titulo,
                titulo + " \n" + regArtigosDefi.teDescricaoStd,
                661, "3", 1,
                "3152896",
                new JsonPedido.Goecoordinates(41.46008, -8.144),
                "business",
                idImagens.ToString(),
                new JsonPedido.Price(titulo, 1,
                    new JsonPedido.Business("arranged", preco, "EUR", "gross"),
                    regFamiliaStd.teCodigo,
                    regSubFamiliaStd.teCodigo),
                new JsonPedido.Attributes("Usados")
            );



            // Removing "_Apagar" from the serialized text affects every occurrence, property names
            // and values alike.
            var json = JsonConvert.SerializeObject(postJson);
            json = json.Replace("_Apagar", "");
            return json;
        }

        /// <summary>
        /// Gets an access token with a form-encoded POST to the publication's base link plus
        /// /oauth/token. On success it returns true and fills link and token. A missing key row
        /// makes FirstOrDefault return null, the .teValor access throws, and the generic catch
        /// turns that into false with a message.
        /// </summary>
        private bool RequestToken(int idPublicacao, out string link, out string token, out string saiMensagem)
        {
            var daChaves = new tbWebS_PublicacoesChaves_Dal(_con);
            // All key/value pairs for the publication; each required value is picked by its
            // teChave name below.
            var regChaves = daChaves.DevolveRegisto(idPublicacao, string.Empty);

            saiMensagem = "";
            token = "";
            link = "";
            try
            {
                // link is assigned first and stays set even if a later key is missing; callers
                // still use it when building error messages.
                link = regChaves.Where(u => u.teChave == "link").FirstOrDefault().teValor;
                var userName = regChaves.Where(u => u.teChave == "username").FirstOrDefault().teValor;
                var password = regChaves.Where(u => u.teChave == "password").FirstOrDefault().teValor;
                var clientId = regChaves.Where(u => u.teChave == "client_id").FirstOrDefault().teValor;
                var clientSecret = regChaves.Where(u => u.teChave == "client_secret").FirstOrDefault().teValor;
                var partnerCode = regChaves.Where(u => u.teChave == "partner_code").FirstOrDefault().teValor;
                var grantType = regChaves.Where(u => u.teChave == "grant_type").FirstOrDefault().teValor;

                var url = "/oauth/token";
                var tokenEndpoint = link + url;
                // Values are concatenated without URL encoding, so characters such as & or =
                // inside a value change how the form is split.
                var post = "client_id=" + clientId + "&password=" + password + "&username=" + userName + "&client_secret=" + clientSecret + "&partner_code=" + partnerCode + "&partner_secret=" + password + "&grant_type=" + grantType;


                // Sets the process-wide protocol to TLS 1.2, which affects every later request
                // made through ServicePointManager in the same process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                HttpWebRequest request = WebRequest.Create(tokenEndpoint) as HttpWebRequest;
                request.ContentType = "application/x-www-form-urlencoded";
                request.UserAgent = ".NET Framework";

                var bytes = Encoding.UTF8.GetBytes(post);

                request.Method = "POST";
                request.ContentLength = bytes.Length;

                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(bytes, 0, bytes.Length);
                }

                // With HttpWebRequest, a non-success status normally raises WebException, so most
                // HTTP errors reach the catch below rather than this status check.
                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        saiMensagem = string.Format("Erro StandVirtual Token. Erro Cod: {0} Erro Descr: {1}", response.StatusCode, response.StatusDescription);
                        return false;
                    }
                    var reader = new StreamReader(response.GetResponseStream());
                    var respostaToken = reader.ReadToEnd();
                    var obj = JsonConvert.DeserializeObject<RootObjectToken>(respostaToken);
                    token = obj.access_token;
                    return true;
                }

            }
            catch (WebException wex)
            {
                // For protocol errors the response body is read and reported with the status code;
                // a protocol error with no response object falls through to the generic message at
                // the end.
                if (wex.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = wex.Response as HttpWebResponse;
                    if (response != null)
                    {
                        var errText = new StreamReader(response.GetResponseStream()).ReadToEnd();
                        saiMensagem = string.Format("Erro StandVirtual Token. Erro Cod: {0} Erro Descr: {1}", response.StatusCode, errText);
                        return false;
                    }
                }
                else
                {
                    saiMensagem = "Erro StandVirtual Token. Erro Cod: -1 Erro Descr:  Erro Generico WebException " + wex.Message;
                    return false;
                }
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro StandVirtual Token. Erro Cod: -1 Erro Descr:  Erro Generico Exception " + ex.Message;
                return false;

            }


            // Reached only when a protocol-error WebException carries no response.
            saiMensagem = "Eroo generico Token .";
            return false;
        }

        /// <summary>
        /// Sends an authenticated POST to link + linkMethod and returns the raw response text in
        /// resposta. A token failure returns false before any API call, so every POST costs one
        /// extra token request; AdicionRegisto therefore requests four tokens.
        /// </summary>
        private bool PostRequest(int idPublicacao, string linkMethod, string json, out string resposta, out string saiMensagem)
        {
            var mensagem = "";
            saiMensagem = "";
            resposta = "";

            // link comes from the key table, so the target host changes per publication id.
            var result = RequestToken(idPublicacao, out var link, out var token, out mensagem);

            if (!result)
            {
                saiMensagem = "Erro Token: " + mensagem;
                return false;
            }


            try
            {

                var chamadaApi = link + linkMethod;


                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                HttpWebRequest request = WebRequest.Create(chamadaApi) as HttpWebRequest;

                request.Accept = "application/json";
                request.UserAgent = ".NET Framework";
                request.ContentType = "application/json";
                // ContentLength must equal the UTF-8 byte count of the body; StreamWriter's
                // default UTF-8 encoding writes no BOM, so the written bytes match this count.
                if (json != null && json != "")
                {
                    var bytes = Encoding.UTF8.GetBytes(json);
                    request.ContentLength = bytes.Length;
                }
                else
                    request.ContentLength = 0;

                request.Method = "POST";
                request.Headers["Authorization"] = "Bearer " + token;

                // For a null or empty body no request stream is opened, which is consistent with
                // the ContentLength of 0 set above.
                if (json != null && json != "")
                {
                    using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                    {
                        streamWriter.Write(json);
                        streamWriter.Flush();

                    }
                }

                // Any success status counts as true; the body is returned unparsed for the caller
                // to deserialize.
                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    var reader = new StreamReader(response.GetResponseStream());
                    resposta = reader.ReadToEnd();
                    return true;
                }

            }
            catch (WebException wex)
            {
                // Protocol errors report only the status code, not the response body; other
                // WebException statuses leave saiMensagem empty while still returning false.
                if (wex.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = wex.Response as HttpWebResponse;
                    if (response != null)
                        saiMensagem = string.Format("Std.01 | Não foi possível criar o produto do stdVirtual, ServiceUrl- {0}, IdPub- {1}, Resposta StdV -{2}", link, idPublicacao, response.StatusCode);
                    else
                        saiMensagem = string.Format("Std.01 | Não foi possível criar o produto do stdVirtual, ServiceUrl- {0}, IdPub- {1}, Resposta StdV -{2}", link, idPublicacao, wex.Message);
                }
                return false;
            }
            catch (Exception ex)
            {
                saiMensagem = string.Format("Std.01 | Não foi possível criar o produto do stdVirtual, ServiceUrl- {0}, IdPub- {1}, Resposta StdV -{2}", link, idPublicacao, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Sends an authenticated DELETE to link + linkMethod with no body, using the same token
        /// step and error handling as PostRequest.
        /// </summary>
        private bool DeleteRequest(int idPublicacao, string linkMethod, out string resposta, out string saiMensagem)
        {
            var mensagem = "";
            saiMensagem = "";
            resposta = "";

            // A token failure stops here, so the DELETE is never attempted.
            var result = RequestToken(idPublicacao, out var link, out var token, out mensagem);

            if (!result)
            {
                saiMensagem = "Erro Token: " + mensagem;
                return false;
            }


            try
            {

                var chamadaApi = link + linkMethod;


                // No protocol is set here, so the request relies on whatever
                // ServicePointManager.SecurityProtocol already holds, for example from
                // RequestToken earlier in the same call.
                HttpWebRequest request = WebRequest.Create(chamadaApi) as HttpWebRequest;

                request.Accept = "application/json";
                request.ContentType = "application/json";
                request.UserAgent = ".NET Framework";

                request.Method = "DELETE";
                request.Headers["Authorization"] = "Bearer " + token;

                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    var reader = new StreamReader(response.GetResponseStream());
                    resposta = reader.ReadToEnd();
                    return true;
                }

            }
            catch (WebException wex)
            {
                if (wex.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = wex.Response as HttpWebResponse;
                    if (response != null)
                        saiMensagem = string.Format("Std.01 | Não foi possível apagar o produto do stdVirtual, ServiceUrl- {0}, IdPub- {1}, Resposta StdV -{2}", link, idPublicacao, response.StatusCode);
                    else
                        saiMensagem = string.Format("Std.01 | Não foi possível apagar o produto do stdVirtual, ServiceUrl- {0}, IdPub- {1}, Resposta StdV -{2}", link, idPublicacao, wex.Message);
                }
                return false;
            }
            catch (Exception ex)
            {
                saiMensagem = string.Format("Std.01 | Não foi possível apagar o produto do stdVirtual, ServiceUrl- {0}, IdPub- {1}, Resposta StdV -{2}", link, idPublicacao, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads the adverts flagged for change, rebuilds each title and description, and sends
        /// them with PATCH in batches of 100, always through publication 1. The PATCH outcome is
        /// not inspected, so the method returns true whatever the responses were.
        /// </summary>
        public bool AtualizaDescricao()
        {


            var daArtigos = new tbWebS_PublicacoesArtigos_Dal(_con);
            var regArtigos = daArtigos.DevolveArtigosAlterarStd();

            // Number of batches is the count divided by 100, rounded up: 250 rows give 3 batches
            // of 100, 100 and 50, and 0 rows give no request.
            var loops = Math.Ceiling((decimal)regArtigos.Count() / 100);

            string titulo;
            string json;
            string description;

            for (int i = 0; i < loops; i++)
            {

                // Each batch is a JSON array of objects holding id (Item2, the advert code,
                // written unquoted) and title and description built from Item1, the article id.
                // The text is concatenated without escaping.
                json = "[";
                foreach (var artigo in regArtigos.Skip(i * 100).Take(100).ToList())
                {
                    DevlveJsonAtualizacao(artigo.Item1, out titulo, out description);
                    json += "{";
                    json += "\"id\":" + artigo.Item2 + ",\"title\":\"" + titulo +
                        "\",\"description\":\"" + description + "\"";

                    json += "},";
                }

                // Removes the comma after the last object before closing the array; each batch has
                // at least one item because the loop only runs while rows remain.
                json = json.Substring(0, json.Length - 1) + "]";


                // The argument order here is path first, then publication id, unlike PostRequest
                // and DeleteRequest.
                PatchRequest("/account/adverts", 1, json,out var msg, out var resp);

            }

            return true;

        }

        /// <summary>
        /// Sends an authenticated PATCH with a JSON body to link + linkMethod, mirroring
        /// PostRequest for the token step, the ContentLength rule and the error handling.
        /// </summary>
        private bool PatchRequest(string linkMethod, int idPublicacao, string json, out string saiMensagem, out string resposta)
        {
            var mensagem = "";
            resposta = "";
            saiMensagem = "";

            var result = RequestToken(idPublicacao, out var link, out var token, out mensagem);

            if (!result)
            {
                saiMensagem = "Erro Token: " + mensagem;
                return false;
            }


            try
            {

                var chamadaApi = link + linkMethod;


                HttpWebRequest request = WebRequest.Create(chamadaApi) as HttpWebRequest;

                request.Accept = "application/json";
                request.UserAgent = ".NET Framework";
                request.ContentType = "application/json";
                if (json != null && json != "")
                {
                    var bytes = Encoding.UTF8.GetBytes(json);
                    request.ContentLength = bytes.Length;
                }
                else
                    request.ContentLength = 0;

                request.Method = "PATCH";
                request.Headers["Authorization"] = "Bearer " + token;

                if (json != null && json != "")
                {
                    using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                    {
                        streamWriter.Write(json);
                        streamWriter.Flush();

                    }
                }

                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    var reader = new StreamReader(response.GetResponseStream());
                    resposta = reader.ReadToEnd();
                    return true;
                }

            }
            catch (WebException wex)
            {
                if (wex.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = wex.Response as HttpWebResponse;
                    if (response != null)
                        saiMensagem = string.Format("Std.01 | Não foi possível criar o produto do stdVirtual, ServiceUrl- {0}, IdPub- {1}, Resposta StdV -{2}", link, idPublicacao, response.StatusCode);
                    else
                        saiMensagem = string.Format("Std.01 | Não foi possível criar o produto do stdVirtual, ServiceUrl- {0}, IdPub- {1}, Resposta StdV -{2}", link, idPublicacao, wex.Message);
                }
                return false;
            }
            catch (Exception ex)
            {
                saiMensagem = string.Format("Std.01 | Não foi possível criar o produto do stdVirtual, ServiceUrl- {0}, IdPub- {1}, Resposta StdV -{2}", link, idPublicacao, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the title and description for an existing advert in the same way as
        /// DevolveJsonPedido, but without the price or the standard mapping. It always returns
        /// true.
        /// </summary>
        private bool DevlveJsonAtualizacao(int inArtigo,out string titulo, out string descricao)
        {

            var daArtigos = new ArtigosDal(_con);
            var regArtigo = daArtigos.DevolveRegisto(inArtigo);

            var daArtigosCatalogo = new tbWebS_CatalogosArtigos_Dal(_con);
            var regArtigosCatalogo = daArtigosCatalogo.DevolveRegisto(inArtigo);

            var daArtigosDefinicoes = new tbWebS_CatalogosDefinicoes_Dal(_con);
            var regArtigosDefi = daArtigosDefinicoes.DevolveRegisto(regArtigo.IdFamilia, regArtigo.IdSubFamilia);

            // Same composition as the creation title: description, first reference, then every
            // non-empty catalogue field 1 to 20 of each row, each followed by a space.
            titulo = regArtigo.Descricao + " " + regArtigo.Referencia1 + " ";

            foreach (var artigoCatalogo in regArtigosCatalogo)
            {
                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo1))
                    titulo += artigoCatalogo.teCampo1 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo2))
                    titulo += artigoCatalogo.teCampo2 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo3))
                    titulo += artigoCatalogo.teCampo3 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo4))
                    titulo += artigoCatalogo.teCampo4 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo5))
                    titulo += artigoCatalogo.teCampo5 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo6))
                    titulo += artigoCatalogo.teCampo6 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo7))
                    titulo += artigoCatalogo.teCampo7 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo8))
                    titulo += artigoCatalogo.teCampo8 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo9))
                    titulo += artigoCatalogo.teCampo9 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo10))
                    titulo += artigoCatalogo.teCampo10 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo11))
                    titulo += artigoCatalogo.teCampo11 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo12))
                    titulo += artigoCatalogo.teCampo12 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo13))
                    titulo += artigoCatalogo.teCampo13 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo14))
                    titulo += artigoCatalogo.teCampo14 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo15))
                    titulo += artigoCatalogo.teCampo15 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo16))
                    titulo += artigoCatalogo.teCampo16 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo17))
                    titulo += artigoCatalogo.teCampo17 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo18))
                    titulo += artigoCatalogo.teCampo18 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo19))
                    titulo += artigoCatalogo.teCampo19 + " ";

                if (!string.IsNullOrEmpty(artigoCatalogo.teCampo20))
                    titulo += artigoCatalogo.teCampo20 + " ";

            }

            titulo = ToPascalCase(titulo);
            // The description uses an HTML <br> separator here, while the creation body uses a
            // newline.
            descricao = titulo + "  <br>" + regArtigosDefi.teDescricaoStd;
            // The description is built before truncation, so it keeps the full title while the
            // title field is capped at 49 characters.
            titulo = titulo.Length >= 50 ? titulo.Substring(0, 49) : titulo;

            return true;
        }

        /// <summary>
        /// Collects every advert id from the remote account list and passes them all to the data
        /// layer in one call. It returns that data-layer result, and the result of each GET is not
        /// checked.
        /// </summary>
        public bool DevolveArtigos()
        {
            int pag = 1;


            // Fetches page 1 first; its total_pages decides how many more requests follow.
            var resp = GetReuqest("/account/adverts", 1, pag, out var json, out var saaiMensagem);

            var artigos = JsonConvert.DeserializeObject<ListagemArtigos>(json);
            var lista = artigos.results.ToList();

            // Pages 2 through total_pages are appended in order, so 3 total pages mean two extra
            // GETs.
            if (artigos.total_pages > 1)
            {

                for (int i = 2; i <= artigos.total_pages; i++)
                {
                    resp = GetReuqest("/account/adverts", 1, i, out json, out saaiMensagem);
                    artigos = JsonConvert.DeserializeObject<ListagemArtigos>(json);
                    lista.AddRange(artigos.results.ToList());

                }

            }


            var reg = new tbWebS_PublicacoesArtigos_Dal(_con);
            // Ids are converted to strings before insertion.
            resp = reg.InsereListagemStd(lista.Select(x => x.id.ToString()).ToList(), out saaiMensagem);

            return resp;

        }

        /// <summary>
        /// Sends an authenticated GET for one page of link + linkMethod, adding ?page=N, and
        /// returns the raw JSON in json.
        /// </summary>
        private bool GetReuqest(string linkMethod, int idPublicacao,int page, out string json, out string saiMensagem)
        {
            var mensagem = "";
            saiMensagem = "";
            json = "";

            // The token result is not checked, so a failed token lookup still sends the request,
            // with whatever link and token hold.
            RequestToken(idPublicacao, out var link, out var token, out mensagem);


            try
            {

                // The page parameter is appended with "?", so linkMethod itself must not already
                // contain a query string.
                var chamadaApi = link + linkMethod + "?page=" + page.ToString();


                HttpWebRequest request = WebRequest.Create(chamadaApi) as HttpWebRequest;

                request.Accept = "application/json";
                request.ContentType = "application/json";
                request.UserAgent = ".NET Framework";
                request.ContentLength = 0;

                request.Method = "GET";
                request.Headers["Authorization"] = "Bearer " + token;

                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    var reader = new StreamReader(response.GetResponseStream());
                     json = reader.ReadToEnd();
                    return true;
                }

            }
            catch (WebException wex)
            {
                if (wex.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = wex.Response as HttpWebResponse;
                    if (response != null)
                        saiMensagem = string.Format("Std.01 | Não foi possível criar o produto do stdVirtual, ServiceUrl- {0}, IdPub- {1}, Resposta StdV -{2}", link, idPublicacao, response.StatusCode);
                    else
                        saiMensagem = string.Format("Std.01 | Não foi possível criar o produto do stdVirtual, ServiceUrl- {0}, IdPub- {1}, Resposta StdV -{2}", link, idPublicacao, wex.Message);
                }
                return false;
            }
            catch (Exception ex)
            {
                saiMensagem = string.Format("Std.01 | Não foi possível criar o produto do stdVirtual, ServiceUrl- {0}, IdPub- {1}, Resposta StdV -{2}", link, idPublicacao, ex.Message);
                return false;
            }
        }





        /// <summary>
        /// Title-cases every word using the current thread culture, then splits on whitespace and
        /// rejoins with single spaces.
        /// </summary>
        public string ToPascalCase(string texto)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            var ti = culture.TextInfo;

            // ToTitleCase leaves words that are all upper-case unchanged, so a reference like
            // ABC123 keeps its case.
            texto = ti.ToTitleCase(texto);

            // Split() without separators keeps empty entries, so tabs and newlines become spaces
            // but runs of spaces stay the same length.
            var text = texto.Split();
            var str1 = (string.Join(" ", text));
            return str1;
        }



    }
}
