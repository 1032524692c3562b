/*
 * Publishes an article as an ad on the Custo Justo partner API and removes it again.
 * AdicionRegisto uploads each article image first, builds the entry JSON with the returned image
 * ids, then posts it and returns the first result value as the entry code. ApagaRegisto looks up
 * the stored code for the article/publication pair and fetches the remote entry. It returns early
 * when that entry is already deleted, and otherwise deletes it by the listID the API reported. The
 * base link, the token and the author and location values come from key/value rows of the
 * publication. All HTTP helpers return a bool plus an out message instead of throwing, so the
 * public methods only branch on that bool.
 */
using Dal.Gestoc;
using Logic.Zensazo;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using IO = System.IO;

namespace Logic.Sucata.Protocolos
{ 
    public class CustoJustoLogic
    {

        /// <summary>
        /// Read from the configuration record "Global_ConnectionGestoc" when each instance is
        /// constructed, so creating this object already queries configuration; every DAL built in
        /// this class receives this same connection string.
        /// </summary>
        readonly string _con = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;

        #region Metodos Publicos

        /// <summary>
        /// Runs three steps in a fixed order: upload images, build the JSON, post the entry. The
        /// images come first because their returned ids are embedded in the JSON. On false,
        /// saiMensagem is prefixed with the step that failed and codigo stays empty.
        /// </summary>
        public bool AdicionRegisto(int inArtigo, int inPublicacao, out string codigo, out string saiMensagem)
        {
            codigo = "";
            saiMensagem = "";

            tbWebS_PublicacoesChaves_Dal webSPublicacoesChavesDal = new tbWebS_PublicacoesChaves_Dal(_con);
            // The publication must have rows keyed "link" and "token". FirstOrDefault followed by
            // .teValor means a missing row throws instead of returning false.
            List<Model.Gestoc.tbWebS_PublicacoesChaves_Model> listaDados = webSPublicacoesChavesDal.DevolveRegisto(inPublicacao, string.Empty);
            string link = "";
            string token = "";
            link = listaDados.Where(x => x.teChave == "link").FirstOrDefault().teValor;
            token = listaDados.Where(x => x.teChave == "token").FirstOrDefault().teValor;
            string resposta = "";

            bool resultado;
            List<string> codigosImagem;
            // If any image upload fails, no entry is posted. Images already uploaded before the
            // failure are not removed by this code.
            resultado = UploadImagens(inArtigo, link, token, out saiMensagem, out codigosImagem);
            if (!resultado)
            {
                saiMensagem = "Erro enviar imagens. " + saiMensagem;
                return false;
            }

            string json = DevolveJsonPedido(inArtigo, inPublicacao, codigosImagem, listaDados);
            // An empty JSON comes back when the catalog definition for the article's family and
            // subfamily does not have loCustoJusto set.
            if (string.IsNullOrEmpty(json))
            {
                saiMensagem = "Erro ao gerar o Json do pedido";
                return false;
            }

            // The entry is posted to link + "/partner/entries" with the JSON built above and the
            // raw token as the Authorization header.
            resultado = PostRequest(link + "/partner/entries", json, token, out resposta, out saiMensagem);

            if (!resultado)
            {
                saiMensagem = "Erro enviar pedido. " + saiMensagem;
                return false;
            }
            // The response must contain a non-empty results array; the value of its first item is
            // what callers receive as codigo.
            AddProductResponse resp = JsonConvert.DeserializeObject<AddProductResponse>(resposta);
            if (resp.results == null || !resp.results.Any())
            {
                saiMensagem = "Erro ao deserializar  com a resposta do custo justo!";
                return false;
            }

            codigo = resp.results.FirstOrDefault().value;

            return true;
        }

        /// <summary>
        /// Works in three steps: read the stored publication record, GET the remote entry by its
        /// teCodigo, then DELETE it by the listID from that GET. An entry already reported as
        /// "deleted" returns true without a DELETE. Any GET failure, and any reply without listID,
        /// is reported as the entry still being processed.
        /// </summary>
        public bool ApagaRegisto(int inArtigo, int inPublicacao, out string saiMensagem)
        {
            saiMensagem = "";
            tbWebS_PublicacoesChaves_Dal webSPublicacoesChavesDal = new tbWebS_PublicacoesChaves_Dal(_con);
            List<Model.Gestoc.tbWebS_PublicacoesChaves_Model> listaDados = webSPublicacoesChavesDal.DevolveRegisto(inPublicacao, string.Empty);
            string link = "";
            string token = "";
            link = listaDados.Where(x => x.teChave == "link").FirstOrDefault().teValor;
            token = listaDados.Where(x => x.teChave == "token").FirstOrDefault().teValor;
            string resposta = "";

            Dal.Gestoc.tbWebS_PublicacoesArtigos_Dal publicacoesArtigosDal = new Dal.Gestoc.tbWebS_PublicacoesArtigos_Dal(_con);
            // The record is found by the (article, publication) pair, and its teCodigo is the only
            // link to the remote entry used here.
            Model.Gestoc.tbWebS_PublicacoesArtigos_Model publicacaModel = publicacoesArtigosDal.DevolveRegisto(inArtigo, inPublicacao);
            if (publicacaModel == null)
            {
                saiMensagem = "Artigo não foi encontrado";
                return false;
            }
           
            string serviceUrl = link + "/partner/entries/" + publicacaModel.teCodigo;

            bool resultado = GetRequest(serviceUrl, token, out resposta, out saiMensagem);
            if (!resultado)
            {
                // This replaces the specific message GetRequest produced, so the caller never sees
                // the HTTP error text from the GET.
                saiMensagem = "Artigo em processamento para ser importado para o custo justo!";
                return false;
            }

            if (resposta != null)
            { 
                ArticleResponse resposta1 = JsonConvert.DeserializeObject<ArticleResponse>(resposta);

                // A reply that deserializes to nothing or has no listID is treated the same as an
                // entry the API has not finished importing.
                if (resposta1 == null || string.IsNullOrEmpty(resposta1.listID))
                {
                    saiMensagem = "Artigo em processamento para ser importado para o custo justo!";
                    return false;
                }

                // An entry the API already marks as deleted counts as success, so it is not
                // deleted a second time.
                if (resposta1 != null && resposta1.status == "deleted")
                {
                    return true;
                }

                // The DELETE uses the listID returned by the GET, not the stored teCodigo used for
                // the lookup.
                serviceUrl = link + "/partner/entries/" + resposta1.listID;

                // A failed request returns false with the message from DeleteRequest. Otherwise
                // success is decided from the response body.
                resultado = DeleteRequest(serviceUrl, token, out resposta, out saiMensagem);

                // Success needs both a successful DELETE and a reply with at least one result; on
                // that path the message is cleared.
                if (resultado && resposta != null)
                {
                    AddProductResponse resp = JsonConvert.DeserializeObject<AddProductResponse>(resposta);
                    if (resp.results == null || !resp.results.Any())
                    {
                        saiMensagem = "Erro com a resposta do custo justo!";
                        return false;
                    }
                    saiMensagem = "";
                    return true;
                }
            }
            // Reached when DeleteRequest failed, in which case saiMensagem still holds its
            // message.
            return false;
        }

        public bool AlteraRegisto(int inArtigo, int inPublicacao, out string saiMensagem)
        {
            saiMensagem = "";
            return true;
        }

      

        #endregion

        #region Metodos Privados

        /// <summary>
        /// Loads the article, its catalog definition by family and subfamily, its catalog rows and
        /// the publication, then returns the serialized entry, or an empty string when the
        /// definition is not enabled for Custo Justo. The author, category, location and type
        /// values must all exist as key rows in chaves.
        /// </summary>
        string DevolveJsonPedido(int inArtigo, int idPublicacao , List<string> idImagens, List<Model.Gestoc.tbWebS_PublicacoesChaves_Model> chaves)
        {

            var artigosDal = new Dal.Sucata.ArtigosDal(_con);
            Model.Sucata.ArtigosModel model = artigosDal.DevolveRegisto(inArtigo);

            Dal.Gestoc.tbWebS_CatalogosDefinicoes_Dal catalogosDefinicoesDal = new Dal.Gestoc.tbWebS_CatalogosDefinicoes_Dal(_con);
            Model.Gestoc.tbWebS_CatalogosDefinicoes_Model definicaoModel = catalogosDefinicoesDal.DevolveRegisto(model.IdFamilia, model.IdSubFamilia);

            Dal.Gestoc.tbWebS_CatalogosArtigos_Dal webS_CatalogosArtigos_Dal = new Dal.Gestoc.tbWebS_CatalogosArtigos_Dal(_con);
            List<Model.Gestoc.tbWebS_CatalogosArtigos_Model> catalogosArtigosModel = webS_CatalogosArtigos_Dal.DevolveRegisto(inArtigo);


            var publicacoesDal = new Dal.Gestoc.tbWebS_Publicacoes_Dal(_con);
            Model.Gestoc.tbWebS_Publicacoes_Model publicacoesDalModel = publicacoesDal.DevolveRegisto(idPublicacao);
            
            string titulo = "";
            if (definicaoModel.loCustoJusto)
            {
                decimal preco = 0;
                // With no positive markup, only VAT is applied. For example, Preco 100 and TaxaIva
                // 23 give 100 * 1.23 = 123.00.
                if (publicacoesDalModel.moPercentagem <= 0)
                {
                    preco = Math.Round(((model.Preco * (1 + (model.TaxaIva / 100)))), 2);
                }
                else
                {
                    // Markup is applied before VAT. For example, Preco 100, moPercentagem 10 and
                    // TaxaIva 23 give 100 * 1.10 = 110, then 110 * 1.23 = 135.30. The JSON later
                    // sends decimal.ToInt32(135.30) = 135, because the conversion truncates toward
                    // zero.
                    preco = Math.Round(((model.Preco * (1 + (publicacoesDalModel.moPercentagem / 100))) * (1 + (model.TaxaIva / 100))), 2);
                }

                // The title starts with Descricao and Referencia1, each followed by a space, so it
                // always ends with a trailing space that is never trimmed.
                titulo = (model.Descricao + " " + model.Referencia1 + " " );

                // Each catalog row adds its non-empty teCampo1 to teCampo20 in that order, each
                // followed by one space. Null or empty fields are skipped, so they add no extra
                // spaces. Rows are used in the order the DAL returns them.
                foreach (var artigoCatalogo in catalogosArtigosModel)
                {
                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo1))
                        titulo = titulo + artigoCatalogo.teCampo1 + " ";

                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo2))
                        titulo = titulo + artigoCatalogo.teCampo2 + " ";

                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo3))
                        titulo = titulo + artigoCatalogo.teCampo3 + " ";

                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo4))
                        titulo = titulo + artigoCatalogo.teCampo4 + " ";

                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo5))
                        titulo = titulo + artigoCatalogo.teCampo5 + " ";

                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo6))
                        titulo = titulo + artigoCatalogo.teCampo6 + " "; 

                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo7))
                        titulo = titulo + artigoCatalogo.teCampo7 + " ";

                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo8))
                        titulo = titulo + artigoCatalogo.teCampo8 + " ";


                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo9))
                        titulo = titulo + artigoCatalogo.teCampo9 + " ";


                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo10))
                        titulo = titulo + artigoCatalogo.teCampo10 + " ";


                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo11))
                        titulo = titulo + artigoCatalogo.teCampo11 + " ";


                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo12))
                        titulo = titulo + artigoCatalogo.teCampo12 + " ";


                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo13))
                        titulo = titulo + artigoCatalogo.teCampo13 + " ";


                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo14))
                        titulo = titulo + artigoCatalogo.teCampo14 + " ";


                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo15))
                        titulo = titulo + artigoCatalogo.teCampo15 + " ";


                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo16))
                        titulo = titulo + artigoCatalogo.teCampo16 + " ";


                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo17))
                        titulo = titulo + artigoCatalogo.teCampo17 + " ";


                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo18))
                        titulo = titulo + artigoCatalogo.teCampo18 + " ";


                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo19))
                        titulo = titulo + artigoCatalogo.teCampo19 + " ";


                    if (!string.IsNullOrEmpty(artigoCatalogo.teCampo20))
                        titulo = titulo + artigoCatalogo.teCampo20 + " ";

                }
                // Title-cases the whole title, e.g. "travão disco " becomes "Travão Disco ".
                titulo = ToPascalCase(titulo);

                // The anonymous property names become the JSON field names exactly as written.
                // Each key is read with First, which throws InvalidOperationException when the row
                // is missing. bool.Parse and int.Parse throw FormatException on values that are
                // not booleans or integers. professionalAd is read from the row keyed
                // "auth->professionalAd", so that row name must match exactly. Both metadata
                // values are the article Id followed by the local time as 14 digits to the second,
                // so two calls in the same second give equal values.
                var pedido = new
                {
                    author = new
                    {
                        email = chaves.First(x => x.teChave == "author->email").teValor,
                        name = chaves.First(x => x.teChave == "author->name").teValor,
                        phone = chaves.First(x => x.teChave == "author->phone").teValor,
                        phoneDisabled = bool.Parse(chaves.First(x => x.teChave == "author->phoneDisabled").teValor),
                        professionalAd = bool.Parse(chaves.First(x => x.teChave == "auth->professionalAd").teValor),
                        salesmanDisabled = bool.Parse(chaves.First(x => x.teChave == "author->salesmanDisabled").teValor),
                        vatNumber = chaves.First(x => x.teChave == "author->vatNumber").teValor
                    },
                    body = titulo + " \n" + definicaoModel.teDescricaoCustoJusto,
                    category = chaves.First(x => x.teChave == "category").teValor,
                    images = idImagens,
                    location = new
                    {
                        area = int.Parse(chaves.First(x => x.teChave == "location->area").teValor),
                        cp6 = chaves.First(x => x.teChave == "location->cp6").teValor,
                        district = int.Parse(chaves.First(x => x.teChave == "location->district").teValor),
                        subArea = int.Parse(chaves.First(x => x.teChave == "location->subArea").teValor)
                    },
                    metadata = new
                    {
                        email = model.Id.ToString() + DateTime.Now.ToString("yyyyMMddHHmmss"),
                        refInterna = model.Id.ToString() + DateTime.Now.ToString("yyyyMMddHHmmss")
                    },
                    price = decimal.ToInt32(preco),
                    title = titulo,
                    type = chaves.First(x => x.teChave == "type").teValor

                };
                // Serialized with default Newtonsoft settings; images becomes a JSON array of the
                // ids in upload order.
                var json = JsonConvert.SerializeObject(pedido);

                return json;
            }
            else
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Sends a DELETE with the raw token as the Authorization header, with no scheme prefix.
        /// Returns true with the body in resposta for any response GetResponse does not throw on;
        /// error statuses arrive as a WebException with ProtocolError.
        /// </summary>
        bool DeleteRequest(string serviceUrl, string token, out string resposta, out string saiMensagem)
        {
            resposta = "";
            saiMensagem = "";
            

           
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(serviceUrl);

                httpWebRequest.Accept = "application/json";
                httpWebRequest.ContentType = "application/json";

                // Expect100Continue is a static ServicePointManager setting, so this changes every
                // later request in the process, not just this one.
                ServicePointManager.Expect100Continue = false;
                httpWebRequest.Method = "DELETE";
                httpWebRequest.Headers[HttpRequestHeader.Authorization] = token;

                using (var httpResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                { 

                    var streamReader1 = new StreamReader(httpResponse.GetResponseStream());
                    resposta = streamReader1.ReadToEnd();
                    return true;
                }

            }
            catch (WebException webEx)
            {
                // ProtocolError means the server answered with an error status. Its body is read
                // so the API's own error text reaches the caller. Timeouts, name resolution and
                // connection failures have no response, so only the exception message is used.
                if (webEx.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = webEx.Response as HttpWebResponse;
                    if (response != null)
                    {
                        string text;
                        using (StreamReader reader1 = new StreamReader(response.GetResponseStream()))
                        {
                            text = reader1.ReadToEnd();
                        }
                        saiMensagem = "CJ.01 | Não foi possível apagar o produto do CustoJusto, ServiceUrl- " + serviceUrl + ",  Resposta CJ -" + text;
                        return false;
                    }
                    else
                    {
                        saiMensagem = "CJ.01 | Não foi possível apagar o produto do CustoJusto, ServiceUrl- " + serviceUrl + ", Resposta CJ -" + webEx.Message;
                        return false;
                    }
                }
                else
                {
                    saiMensagem = "Erro ao apgar do custo justo. " + webEx.Message;
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any other exception, such as a UriFormatException from WebRequest.Create on a
                // malformed link, is also turned into false with a message.
                saiMensagem = "CJ.01 | Não foi possível apagar o produto do CustoJusto, ServiceUrl- " + serviceUrl + ",  Resposta CJ -" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Posts jsonParam as a JSON body with the raw token as the Authorization header. It
        /// returns the response body on success and the same kind of error message as the other
        /// helpers on failure.
        /// </summary>
        bool PostRequest(string serviceUrl, string jsonParam, string token, out string resposta, out string saiMensagem)
        {

            resposta = "";
            saiMensagem = "";


            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(serviceUrl);
                httpWebRequest.Accept = "application/json";
                httpWebRequest.ContentType = "application/json";

                ServicePointManager.Expect100Continue = false;
                if (jsonParam != null && jsonParam != "")
                {
                    // ContentLength must be the UTF-8 byte count, not the character count; "ã",
                    // for example, is two bytes. StreamWriter writes UTF-8 without a BOM by
                    // default, so the bytes written below match this count.
                    byte[] content = Encoding.UTF8.GetBytes(jsonParam);
                    httpWebRequest.ContentLength = content.Length;
                }
                else
                {
                    httpWebRequest.ContentLength = 0;
                }
                // The method and headers are set before GetRequestStream, because HttpWebRequest
                // rejects header changes once the request stream has been opened.
                httpWebRequest.Method = "POST";
                httpWebRequest.Headers[HttpRequestHeader.Authorization] = token;

                // For an empty or null body, ContentLength stays 0 and the request stream is never
                // opened.
                if (jsonParam != null && jsonParam != "")
                {
                    using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {



                        streamWriter.Write(jsonParam);
                        streamWriter.Flush();

                    }
                }

                // GetResponse is what actually sends the request and waits for the reply;
                // disposing the response here releases the connection.
                using (var httpResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                {


                    var streamReader = new StreamReader(httpResponse.GetResponseStream());
                    resposta = streamReader.ReadToEnd();
                    return true;
                }

            }
            catch (WebException webEx)
            {
                if (webEx.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = webEx.Response as HttpWebResponse;
                    if (response != null)
                    {
                        string text;
                        using (StreamReader reader1 = new StreamReader(response.GetResponseStream()))
                        {
                            text = reader1.ReadToEnd();
                        }
                        saiMensagem = "CJ.01 | Não foi possível inserir o produto do CustoJusto, ServiceUrl- " + serviceUrl + " Resposta CJ -" + text;
                        return false;
                    }
                    else
                    {
                        saiMensagem = "CJ.01 | Não foi possível inserir o produto do CustoJusto, ServiceUrl- " + serviceUrl + " Resposta CJ -" + webEx.Message;
                        return false;
                    }
                }
                else
                {
                    saiMensagem = "Erro ao inserir custo justo " + webEx.Message;
                    return false;
                }
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro ao inserir custo justo " + ex.Message;
                return false;
            }

        }
         
        /// <summary>
        /// Uploads every image row of the article in order and collects the returned image ids. It
        /// returns false on the first failure, leaving codigos empty. An article with no images
        /// returns true with an empty list.
        /// </summary>
        bool UploadImagens(int idArtigo, string link, string token, out string saiMensagem, out List<string> codigos)
        {
            tbWebS_ArtigosImagens_Dal webS_ArtigosImagens_Dal = new tbWebS_ArtigosImagens_Dal(_con);
            List<Model.Gestoc.tbWebS_ArtigosImagens_Model> listaDados = webS_ArtigosImagens_Dal.DevolveRegisto(idArtigo);

            codigos = new List<string>();

            tbGlobais_Logic _tbGlobais_Logic = new tbGlobais_Logic(_con);
            // The global "Artigos;Pasta_Imagens" must exist. Its value is joined to teCaminho with
            // no separator added, so "Imagens/" + "123/a.jpg" gives "Imagens/123/a.jpg".
            string caminhoFicheiro = _tbGlobais_Logic.DevolveRegistos("Artigos;Pasta_Imagens").FirstOrDefault().teValor;

            foreach (var imagem in listaDados)
            {
                // Success is judged by resposta being non-empty rather than by the returned bool.
                // PostImageRequest leaves resposta empty on every failure path, so both give the
                // same result.
                var retorno = PostImageRequest(link + "/images/ads", caminhoFicheiro +  imagem.teCaminho, token, out var resposta, out var saiMensagemImagens);

                if (resposta != null && !string.IsNullOrEmpty(resposta))
                {
                    ImageRequest resp = JsonConvert.DeserializeObject<ImageRequest>(resposta);
                    // Each reply must deserialize to an object with image.id. Ids are appended in
                    // the order the rows were returned, and that order is kept in the entry's
                    // images array.
                    codigos.Add(resp.image.id);
                }
                else
                {
                    // Discards the ids collected so far and skips the remaining images; earlier
                    // uploads stay on the server.
                    codigos = new List<string>();
                    saiMensagem = "Erro ao upload imagens " + saiMensagemImagens;
                    return false;
                }
            }
            saiMensagem = "";
        return true;
        }

        /// <summary>
        /// Reads the file fully into memory, wraps it in a multipart/form-data body and posts it
        /// with "Token " + token as the Authorization header. Any failure, including a missing
        /// file, returns false with resposta left empty.
        /// </summary>
        bool PostImageRequest(string serviceUrl, string file, string token, out string resposta, out string saiMensagem)
        {
            resposta = "";
            saiMensagem = "";
            
            try
            {

                string filename = IO.Path.GetFileName(file); // requires "using System.IO;"
                // The format is the text after the last dot, e.g. "foto.final.jpg" gives "jpg"; a
                // name with no dot gives the whole name.
                string fileformat = filename.Split('.').Last();

                // A missing or unreadable file throws here and is caught by the general catch
                // below, which returns false.
                FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read); // Open the file
                byte[] data = new byte[fs.Length];
                fs.Read(data, 0, data.Length); // Read from file
                fs.Close(); // Close the file


                // The three form parts are written in insertion order: filename, fileformat, then
                // the file bytes with content type "application/image".
                var postParameters = new Dictionary<string, object>();
                postParameters.Add("filename", filename);
                postParameters.Add("fileformat", fileformat);
                postParameters.Add("file", new FileParameter(data, filename, "application/image"));

                // The boundary is ten dashes plus the new Guid as 32 hex digits. It must not occur
                // inside the file bytes, and a fresh Guid per request makes that unlikely.
                string formDataBoundary = string.Format("----------{0:N}", Guid.NewGuid());
                string contentType = "multipart/form-data; boundary=" + formDataBoundary;

                byte[] formData = GetMultipartFormData(postParameters, formDataBoundary);

                HttpWebRequest request = WebRequest.Create(serviceUrl) as HttpWebRequest;

                // Set up the request properties.
                request.ContentType = contentType;
                request.Method = "POST";
                // Unlike the JSON requests, this Authorization header carries a "Token " prefix
                // before the token.
                request.Headers[HttpRequestHeader.Authorization] = "Token " + token;
                request.UserAgent = "Someone";
                request.CookieContainer = new CookieContainer();
                // ContentLength is the exact size of the built form body and is set before the
                // request stream is opened.
                request.ContentLength = formData.Length;

                // Send the form data to the request.
                using (IO.Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(formData, 0, formData.Length);
                    requestStream.Close();
                }

                using (var httpResponse = request.GetResponse() as HttpWebResponse)
                {


                    var streamReader = new StreamReader(httpResponse.GetResponseStream());
                    resposta = streamReader.ReadToEnd();
                    return true;
            }
                 
            }
            catch (WebException webEx)
            {
                if (webEx.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = webEx.Response as HttpWebResponse;
                    if (response != null)
                    {
                        string text;
                        using (StreamReader reader1 = new StreamReader(response.GetResponseStream()))
                        {
                            text = reader1.ReadToEnd();
                        }
                        saiMensagem = "CJ.01 | Não foi possível adicionar imagem produto do CustoJusto, ServiceUrl- " + serviceUrl + ",, Resposta CJ -" + text;
                        return false;
                    }
                    else
                    {
                        saiMensagem = "CJ.01 | Não foi possível adicionar imagem  produto do CustoJusto, ServiceUrl- " + serviceUrl + ",, Resposta CJ -" + webEx.Message;
                        return false;
                    }
                }
                else
                {
                    // For failures with no HTTP response, only the exception message is returned,
                    // without the URL.
                    saiMensagem = webEx.Message;
                    return false;
                }
            }
            catch (Exception ex)
            { 
                 saiMensagem = "CJ.01 | Não foi possível adicionar imagem produto do CustoJusto, ServiceUrl- " + serviceUrl + ",, Resposta CJ -" + ex.Message;
                return false;
            }

        }

        /// <summary>
        /// Fetches a single entry as JSON with the raw token as the Authorization header. Its only
        /// caller in this class, ApagaRegisto, replaces the failure message with its own.
        /// </summary>
        private bool GetRequest(string serviceUrl, string token, out string resposta, out string saiMensagem)
        {
            resposta = "";
            saiMensagem = "";


            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(serviceUrl);

                httpWebRequest.Accept = "application/json";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = "GET";
                httpWebRequest.Headers[HttpRequestHeader.Authorization] = token;
                 
                using (var httpResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                {


                    var streamReader1 = new StreamReader(httpResponse.GetResponseStream());
                    resposta = streamReader1.ReadToEnd();
                    return true;
                }

            }
            catch (WebException webEx)
            {
                if (webEx.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = webEx.Response as HttpWebResponse;
                    if (response != null)
                    {
                        string text;
                        using (StreamReader reader1 = new StreamReader(response.GetResponseStream()))
                        {
                            text = reader1.ReadToEnd();
                        }
                        saiMensagem = "CJ.01 | Não foi possível devolver o produto do CustoJusto, ServiceUrl- " + serviceUrl + ",  Resposta CJ -" + text;
                        return false;
                    }
                    else
                    {
                        saiMensagem = "CJ.01 | Não foi possível devolver o produto do CustoJusto, ServiceUrl- " + serviceUrl + ",  Resposta CJ -" + webEx.Message;
                        return false;
                    }
                }
                else
                {
                    saiMensagem = webEx.Message;
                    return false;
                }
            }
            catch (Exception ex)
            {
                saiMensagem = "CJ.01 | Não foi possível devolver o produto do CustoJusto, ServiceUrl- " + serviceUrl + ", Resposta CJ -" + ex.Message;
                return false;
            }

        }


        #endregion

        #region Metodos Auxiliares

        /// <summary>
        /// Builds the whole multipart body in memory. Each part begins with "--boundary", then its
        /// headers, a blank line and its content. Parts after the first are preceded by CRLF. The
        /// body ends with CRLF, "--boundary--" and CRLF. For one text part named "a" with value
        /// "x", the body is "--B\r\nContent-Disposition: form-data;
        /// name=\"a\"\r\n\r\nx\r\n--B--\r\n".
        /// </summary>
        private byte[] GetMultipartFormData(Dictionary<string, object> postParameters, string boundary)
        {
            Stream formDataStream = new MemoryStream();
            bool needsCLRF = false;

            var encoding = Encoding.UTF8;

            foreach (var param in postParameters)
            {
                // Add a CRLF to allow multiple parameters to be added.
                // Skip it on the first parameter, add it to subsequent parameters.
                if (needsCLRF)
                    formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

                needsCLRF = true;

                // A file part gets a header with a filename and Content-Type, followed by the raw
                // bytes. A null file name falls back to the parameter key, and a null content type
                // falls back to application/octet-stream.
                if (param.Value is FileParameter)
                {
                    FileParameter fileToUpload = (FileParameter)param.Value;

                    // Add just the first part of this param, since we will write the file data directly to the Stream
                    string header = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n",
                        boundary,
                        param.Key,
                        fileToUpload.FileName ?? param.Key,
                        fileToUpload.ContentType ?? "application/octet-stream");

                    formDataStream.Write(encoding.GetBytes(header), 0, encoding.GetByteCount(header));

                    // Write the file data directly to the Stream, rather than serializing it to a string.
                    formDataStream.Write(fileToUpload.File, 0, fileToUpload.File.Length);
                }
                else
                {
                    // Text parts use the value's ToString, so non-string values are formatted by
                    // the current culture.
                    string postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
                        boundary,
                        param.Key,
                        param.Value);
                    formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));
                }
            }

            // Add the end of the request.  Start with a newline
            string footer = "\r\n--" + boundary + "--\r\n";
            // The leading CRLF here ends the last part's content before the closing delimiter.
            formDataStream.Write(encoding.GetBytes(footer), 0, encoding.GetByteCount(footer));

            // Dump the Stream into a byte[]
            formDataStream.Position = 0;
            // Position is reset to 0 first, otherwise Read would start at the end of the stream
            // and copy nothing.
            byte[] formData = new byte[formDataStream.Length];
            formDataStream.Read(formData, 0, formData.Length);
            formDataStream.Close();

            return formData;
        }

        /// <summary>
        /// Holds a file's bytes with an optional name and content type. The shorter constructors
        /// pass null for the omitted values, which GetMultipartFormData replaces with defaults.
        /// </summary>
        class FileParameter
        {
            public byte[] File { get; set; }
            public string FileName { get; set; }
            public string ContentType { get; set; }
            public FileParameter(byte[] file) : this(file, null) { }
            public FileParameter(byte[] file, string filename) : this(file, filename, null) { }
            public FileParameter(byte[] file, string filename, string contenttype)
            {
                File = file;
                FileName = filename;
                ContentType = contenttype;
            }
        }


        /// <summary>
        /// Title-cases the text and returns it with its words still separated by spaces.
        /// </summary>
        public string ToPascalCase(string texto)
        {
           
            // Uses the calling thread's culture, so casing rules, such as those for dotted and
            // dotless i, depend on where this runs. ToTitleCase leaves words that are entirely
            // upper case unchanged.
            TextInfo mTextInfo = Thread.CurrentThread.CurrentCulture.TextInfo;
            texto = mTextInfo.ToTitleCase(texto);

            // An empty separator array makes Split break on whitespace. Joining with " " then
            // turns each whitespace character into one space, e.g. "a\tb\nc" becomes "a b c".
            // Because StringSplitOptions.None keeps empty entries, runs of whitespace keep their
            // length.
            var strings = texto.Split(new string[] { }, StringSplitOptions.None);
            var str = string.Join(" ", strings);
            return str;
        }
        #endregion

    }
}
