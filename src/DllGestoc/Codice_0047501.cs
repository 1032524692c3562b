/*
 * Signs sales documents by linking each signature to the one on the previous document number, and
 * builds and sends SOAP transport-document requests for sales and purchase documents to obtain an
 * AT code. Each public method first looks up the header by type and number and stops unless
 * exactly one row matches, then resolves the document type and the company of the header's branch.
 * AssinaDocumento joins emission date, execution time, type, series, number and total with
 * semicolons, appends the prior signature, passes it to Assinaturas.Operacao.Assinar and saves the
 * result on the header. CodigoAT and CodigoATCompras read a "name;nif" value from global settings,
 * call Encriptar_Dados_Cabecalho_WS, concatenate an escaped XML envelope, then call Enviar and
 * Resposta on that same Operacao instance. The only state kept between calls is the connection
 * string in con, set once by a constructor; checked failures come back as false plus a message in
 * saiMensagem rather than as exceptions.
 */
using Logic.DllGestoc;
using Logic.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocSistema;
using Model.Zensazo;
using Model.GestocSistema;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;


namespace Logic.DllGestoc
{
    /// <summary>
    /// Stateless apart from the connection string, so one instance can serve several calls in any
    /// order; each method creates its own logic objects and its own Operacao instance.
    /// </summary>
    public class Codice_0047501
    {
        // variavel de ligacao a BD
        private string con = "";
        #region Construtores

        /// <summary>
        /// Reads the connection string from the configuration record "Global_ConnectionGestoc"; the
        /// logic objects that the methods construct with con all use this value.
        /// </summary>
        public Codice_0047501()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
        }

        /// <summary>
        /// Uses the given connection string as it is; some lookups below (series, globals,
        /// configuration) are built without con and do not receive it.
        /// </summary>
        public Codice_0047501(string connection)
        {
            con = connection;
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string before SecurityElement.Escape replaces
        /// &amp;, &lt;, &gt;, quotes and apostrophes with entities. For example, a company name
        /// "A&amp;B" is written as "A&amp;amp;B", which keeps the hand-built envelope well-formed.
        /// </summary>
        private static string EscapaXml(object valor)
        {
            return System.Security.SecurityElement.Escape(Convert.ToString(valor));
        }


        #endregion

        #region Assinatura de Documentos 

        /// <summary>
        /// Returns true only after the new signature has been generated and persisted. Because the
        /// input includes the stored signature of number numeroDocumento - 1, documents of one type
        /// must be signed in ascending number order: signing 15 before 14 would chain to whatever
        /// 14 holds at that moment.
        /// </summary>
        public bool AssinaDocumento(int numeroDocumento, string tipoDocumento, out string saiMensagem)
        {
            // Receives the total row count from both lookups below; its value is not read
            // afterwards.
            int conta = 0;
            tbVendas_Cabecalhos_Logic logDocumento = new tbVendas_Cabecalhos_Logic(con);
            // Fetches the predecessor, number numeroDocumento - 1 of the same type. The five date
            // arguments are all the minimum DateTime, and since day and month are both 1 the
            // string parses the same under day-first and month-first cultures.
            List<tbVendas_Cabecalhos_Model> ultimoDocumento = logDocumento.DevolveRegistos(new List<int>(), false, new List<string> { tipoDocumento }, Convert.ToDateTime("01/01/0001 00:00:00"), Convert.ToDateTime("01/01/0001 00:00:00"), Convert.ToDateTime("01/01/0001 00:00:00"), Convert.ToDateTime("01/01/0001 00:00:00"), Convert.ToDateTime("01/01/0001 00:00:00"), numeroDocumento - 1, "", 1, Int32.MaxValue, out conta, "", "", 0, 0, null, null, null, null, null, null, null, null, null, null, null).ToList();
            // Same query as the one above but for the document being signed; the two calls differ
            // only in the number argument.
            List<tbVendas_Cabecalhos_Model> documentoAssinar = logDocumento.DevolveRegistos(new List<int>(), false, new List<string> { tipoDocumento }, Convert.ToDateTime("01/01/0001 00:00:00"), Convert.ToDateTime("01/01/0001 00:00:00"), Convert.ToDateTime("01/01/0001 00:00:00"), Convert.ToDateTime("01/01/0001 00:00:00"), Convert.ToDateTime("01/01/0001 00:00:00"), numeroDocumento, "", 1, Int32.MaxValue, out conta, "", "", 0, 0, null, null, null, null, null, null, null, null, null, null, null).ToList();
            // Zero or several rows both abort here, so an ambiguous number never produces a
            // signature.
            if (!documentoAssinar.Any() || documentoAssinar.Count > 1)
            {
                saiMensagem = "Erro ao assinar o documento. Documento  nao identificado";
                return false;
            }
            // With no predecessor, for example the first document of a type or number 1, an empty
            // model is used so its teAssinatura takes whatever value a new model holds; string
            // concatenation treats null as empty, so the chain then starts with just the trailing
            // ";".
            if (!ultimoDocumento.Any()) ultimoDocumento = new List<tbVendas_Cabecalhos_Model> { new tbVendas_Cabecalhos_Model() };
            tbVendas_Cabecalhos_Model doc = documentoAssinar.First();
            tbVendas_Cabecalhos_Model docAnterior = ultimoDocumento.First();
            tbCCCliDocumentos_Logic logTipoDocumento = new tbCCCliDocumentos_Logic(con);
            // The type must resolve to exactly one configuration row, otherwise signing stops
            // before anything is generated.
            List<tbCCCliDocumentos_Model> tipoDocumentoSerie = logTipoDocumento.DevolveRegistos(tipoDocumento);
            if (!tipoDocumentoSerie.Any() || tipoDocumentoSerie.Count > 1)
            {
                saiMensagem = "Erro ao assinar o documento. Tipo Documento nao identificado";
                return false;
            }
            tbEmpresas_Logic logEmpresas = new tbEmpresas_Logic(con);
            // The company is chosen by the header's branch (byFilial), and that branch must map to
            // exactly one company row.
            List<tbEmpresas_Model> empDocumento = logEmpresas.DevolveRegistos(doc.byFilial);
            if (!empDocumento.Any() || empDocumento.Count > 1)
            {
                saiMensagem = "Erro ao assinar o documento. Empresa nao identificado";
                return false;
            }
            tbDocumentos_Serie_Logic logDocSerie = new tbDocumentos_Serie_Logic();
            // The series is searched by document type, the fixed side "Clientes" and the header's
            // warehouse.
            tbDocumentos_Serie_Model modSerie = logDocSerie.DevolveRegistos(doc.teDocumento_Tipo, "Clientes", doc.byArmazem);
            // A missing series row gives an empty series, so the type/number part reads "FT /15"
            // instead of "FT A/15".
            string serieAssinar = modSerie == null ? "" : modSerie.teSerie; ;
            // Emission date only, with a fixed invariant pattern, so the signed text does not
            // depend on the server culture.
            string dataDocumento = doc.dhData_Emissao.ToString("yyyy-MM-dd");
            // Execution timestamp with a literal T separator and 24-hour clock, giving a pattern
            // such as yyyy-MM-ddTHH:mm:ss.
            string dataExecucaoDocumento = doc.dhData_Execucao.ToString("yyyy-MM-ddTHH:mm:ss");
            string tipoDoc = doc.teDocumento_Tipo;
            string prefixoEmpresa = empDocumento.First().tePrefixo;
            string tipoSerie = tipoDocumentoSerie.First().teSerie;
            string numDoc = doc.inDocumento_Numero.ToString();
            // Rounds to two places using Math.Round's default to-even rule, then forces a dot
            // separator. For example, 10.125 becomes 10.12, and in a comma-decimal culture "10,12"
            // becomes "10.12".
            string total = Math.Round(doc.moTotal_Liquido, 2).ToString().Replace(",", ".");
            // Gives "date;datetime;TYPE SERIES/NUMBER;total". For example, type FT, series A,
            // number 15 and total 10.12 end in ";FT A/15;10.12"; this exact string is also stored
            // in teAssinatura_Dados.
            string dadosAssinaturaGerar = dataDocumento + ";" + dataExecucaoDocumento + ";" + tipoDoc + " " + serieAssinar + "/" + numDoc + ";" + total;
            string novaAssinatura = "";
            try
            {
                Assinaturas.Operacao assinarDocumento = new Assinaturas.Operacao();
                // The text passed to Assinar is the data string, a ";" and the previous document's
                // signature, which links each signature to the one before it.
                novaAssinatura = assinarDocumento.Assinar(dadosAssinaturaGerar + ";" + docAnterior.teAssinatura);
            }
            catch (Exception erro)
            {
                // The failure message includes the full text that was being signed, so the input
                // can be checked after an exception from the signing library.
                saiMensagem = "Erro ao assinar o documento. Erro ao Invoca a DLL Codice_0047501. Erro:" + erro.Message + "Assinatura:" + dadosAssinaturaGerar + ";" + docAnterior.teAssinatura;
                return false;
            }
            // An empty or null result counts as a failure and nothing is written to the header.
            if (string.IsNullOrEmpty(novaAssinatura))
            {
                saiMensagem = "Erro ao assinar o documento. Assinatura Invalida Codice_0047501.";
                return false;
            }
            // The three header fields are set in memory first and then persisted together by the
            // logic call below; on failure the in-memory model still holds them.
            doc.teAssinatura_Dados = dadosAssinaturaGerar;
            doc.inVersao = 1;
            doc.teAssinatura = novaAssinatura;
            // The persistence layer writes its own text into saiMensagem; on failure that text is
            // wrapped with a prefix below, and on success it is overwritten with an empty string.
            bool isAssinado = logDocumento.AssinaDocumento(doc, out saiMensagem);
            if (!isAssinado)
            {
                saiMensagem = "Erro ao assinar o documento. Erro ao atualizar o novo documento com a assinatura gerada. Erro: " + saiMensagem;
                return false;
            }
            saiMensagem = "";
            return true;
        }

        #endregion

        #region Gerar o Código AT

        /// <summary>
        /// Builds the transport-document request for a sales document and sends it. nomeOrigem and
        /// nomeDestino are accepted but never written into the envelope. Reaching the end of the
        /// method means a non-blank response came back; it then returns false with an empty
        /// saiMensagem.
        /// </summary>
        public bool CodigoAT(int numeroDocumento, string tipoDocumento, string moradaOrigem, string codigoPostalOrigem, string cidadeOrigem, string nomeOrigem, string moradaDestino, string codigoPostalDestino, string cidadeDestino, string nomeDestino, out string saiMensagem)
        {
            int conta = 0;
            tbVendas_Cabecalhos_Logic logDocumento = new tbVendas_Cabecalhos_Logic(con);
            // Looks up the header by type and exact number, with the minimum DateTime in every
            // date filter, as in AssinaDocumento.
            List<tbVendas_Cabecalhos_Model> documentoAssinar = logDocumento.DevolveRegistos(new List<int>(), false, new List<string> { tipoDocumento }, Convert.ToDateTime("01/01/0001 00:00:00"), Convert.ToDateTime("01/01/0001 00:00:00"), Convert.ToDateTime("01/01/0001 00:00:00"), Convert.ToDateTime("01/01/0001 00:00:00"), Convert.ToDateTime("01/01/0001 00:00:00"), numeroDocumento, "", 1, Int32.MaxValue, out conta, string.Empty, string.Empty, 0, 0, null, null, null, null, null, null, null, null, null, null, null).ToList();
            if (!documentoAssinar.Any() || documentoAssinar.Count() > 1)
            {
                saiMensagem = "Erro ao gerar o Código AT. Documento  nao identificado";
                return false;
            }
            tbVendas_Cabecalhos_Model doc = documentoAssinar.First();
            tbCCCliDocumentos_Logic logTipoDocumento = new tbCCCliDocumentos_Logic(con);
            // The document type row supplies teDocumento_Fiscal for MovementType and byProcesso
            // for the market check below.
            List<tbCCCliDocumentos_Model> tipoDocumentoSerie = logTipoDocumento.DevolveRegistos(tipoDocumento);
            if (!tipoDocumentoSerie.Any() || tipoDocumentoSerie.Count > 1)
            {
                saiMensagem = "Erro ao gerar o Código AT. Tipo Documento nao identificado";
                return false;
            }
            tbEmpresas_Logic logEmpresas = new tbEmpresas_Logic(con);
            // Unlike AssinaDocumento, this takes the first company row for the branch without
            // requiring exactly one.
            tbEmpresas_Model empDocumento = logEmpresas.DevolveRegistos(doc.byFilial).FirstOrDefault();
            string chave = "";
            if (!string.IsNullOrEmpty(empDocumento.teContribuinte))
            {
                // The filter is "Empresa;Saft;" followed by the company's tax number, so each
                // taxpayer has its own credentials row.
                string filtro = "Empresa;Saft;" + empDocumento.teContribuinte;
                // The global setting is keyed as "Empresa;Saft;" followed by the company tax
                // number. Its value is expected to look like "name;nif"; a missing setting reads as empty.
                chave = Convert.ToString(new tbGlobais_Logic().DevolveRegistos(filtro).FirstOrDefault()?.teValor);
            }
            else
            {
                saiMensagem = "Erro ao gerar o Código AT. Filial nº " + doc.byFilial.ToString() + " sem número de contribuinte.";
                return false;
            }
            string nif = "";
            string nmEmpresa = "";
            // The value is split on ';', with the name in position 0 and the nif in position 1.
            // For example, "Name;Code" gives nmEmpresa "Name" and nif "Code".
            if (!string.IsNullOrEmpty(chave))
            {
                string[] tempChave = chave.Split(';');
                nif = tempChave[1];
                nmEmpresa = tempChave[0];
            }
            else
            {
                saiMensagem = "Erro ao gerar o Código AT. Esta Filial não têm chave.";
                return false;
            }
            // The same configured path is later passed to both Encriptar_Dados_Cabecalho_WS and
            // Enviar.
            string caminhoChave = new Configuracoes_Logic().DevolveRegistoUnico("Global_CaminhoFinancas").Valor;
            // A value with nothing after the ';' leaves nif empty and is rejected here.
            if (string.IsNullOrEmpty(nif))
            {
                saiMensagem = "Erro ao gerar o Código AT. Chave não definida.";
                return false;
            }
            if (string.IsNullOrEmpty(caminhoChave))
            {
                saiMensagem = "Erro ao gerar o Código AT. Chave Publica não definida.";
                return false;
            }
            // Encriptar_Dados_Cabecalho_WS, Enviar and Resposta are all called on the one Operacao
            // instance created below, in that order; the envelope is only built if the first call
            // returns true.
            bool isEncriptado = false;
            try
            {
                Assinaturas.Operacao assinarDocumento = new Assinaturas.Operacao();
                isEncriptado = assinarDocumento.Encriptar_Dados_Cabecalho_WS(caminhoChave, nif);
                string xmlDoc = "";
                if (isEncriptado)
                {
                    #region Montar o Header do FS

                    // The envelope is a plain string concatenated in schema order, so any element
                    // added later has to go in its correct position. Every free-text value passes
                    // through EscapaXml.
                    xmlDoc += "<S:Envelope xmlns:S='http://schemas.xmlsoap.org/soap/envelope/'>";
                    xmlDoc += "<S:Header>";
                    xmlDoc += "<wss:Security xmlns:wss='http://schemas.xmlsoap.org/ws/2002/12/secext'>";
                    xmlDoc += "<wss:UsernameToken>";
                    // The header credentials come from the split global value: the name goes into
                    // Username, and the nif goes into both Password and Created; Nonce is left
                    // empty.
                    xmlDoc += "<wss:Username>" + EscapaXml(nmEmpresa) + "</wss:Username>";
                    xmlDoc += "<wss:Password>" + EscapaXml(nif) + "</wss:Password>";
                    xmlDoc += "<wss:Nonce></wss:Nonce>";
                    xmlDoc += "<wss:Created>" + EscapaXml(nif) + "</wss:Created>";
                    xmlDoc += "</wss:UsernameToken>";
                    xmlDoc += "</wss:Security>";
                    xmlDoc += "</S:Header>";
                    xmlDoc += "<S:Body>";
                    xmlDoc += "<ns2:envioDocumentoTransporteRequestElem xmlns:ns2='https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/'>";
                    // The issuing company block comes from the branch's company row, and its
                    // country is fixed to PT.
                    xmlDoc += "<TaxRegistrationNumber>" + EscapaXml(empDocumento.teContribuinte) + "</TaxRegistrationNumber>";
                    xmlDoc += "<CompanyName>" + EscapaXml(empDocumento.teDesignacao_Primeira) + "</CompanyName>";
                    xmlDoc += "<CompanyAddress>";
                    xmlDoc += "<Addressdetail>" + EscapaXml(empDocumento.teMorada) + "</Addressdetail>";
                    xmlDoc += "<City>" + EscapaXml(empDocumento.teLocalidade) + "</City>";
                    xmlDoc += "<PostalCode>" + EscapaXml(empDocumento.teCodigo_Postal) + "</PostalCode>";
                    xmlDoc += "<Country>PT</Country>";
                    xmlDoc += "</CompanyAddress>";
                    // Gives "TYPE PREFIX/NUMBER", for example "GT P/7". The company prefix is used
                    // here, whereas AssinaDocumento uses the series from the series table.
                    xmlDoc += string.Format("<DocumentNumber>{0} {1}/{2}</DocumentNumber>", EscapaXml(doc.teDocumento_Tipo), EscapaXml(empDocumento.tePrefixo), doc.inDocumento_Numero);
                    // ATDocCodeID holds a single space and MovementStatus is fixed to N.
                    xmlDoc += "<ATDocCodeID> </ATDocCodeID>";
                    xmlDoc += "<MovementStatus>N</MovementStatus>";
                    // The date is formatted with DateTime's default current-culture string, unlike
                    // the explicit pattern used for signing.
                    xmlDoc += string.Format("<MovementDate>{0}</MovementDate>", doc.dhData_Emissao);
                    // MovementType is the fiscal code from the document type row.
                    xmlDoc += "<MovementType>" + EscapaXml(tipoDocumentoSerie.FirstOrDefault().teDocumento_Fiscal) + "</MovementType>";
                    #endregion

                    #region Montar o Cliente

                    bool isNacional = true;
                    tbClientes_Logic logCliente = new tbClientes_Logic(con);
                    // The client record is looked up by the header's entity (inEntidade) and
                    // supplies the tax ID when that entity is not the document's own customer.
                    tbClientes_Model cliente = logCliente.DevolveRegistos(string.Empty, doc.inEntidade, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, null, null).FirstOrDefault();
                    // loMercado_Nacional is read only when there is an entity and the type's
                    // byProcesso is not 3; otherwise isNacional stays true.
                    if (doc.inEntidade != 0 && tipoDocumentoSerie.First().byProcesso != 3) isNacional = cliente.loMercado_Nacional;
                    // When entity and customer are the same, the tax number stored on the document
                    // header is sent; otherwise the client record's number is used.
                    if (doc.inEntidade == doc.inCliente) xmlDoc += "<CustomerTaxID>" + EscapaXml(doc.teContribuinte) + "</CustomerTaxID>";
                    else xmlDoc += "<CustomerTaxID>" + EscapaXml(cliente.teContribuinte) + "</CustomerTaxID>";
                    //Nes regras da AT não é possivel ter informação preenchida se for cliente nacional.
                    xmlDoc += "<CustomerAddress>";
                    xmlDoc += "<Addressdetail></Addressdetail>";
                    xmlDoc += "<City></City>";
                    xmlDoc += "<PostalCode></PostalCode>";
                    xmlDoc += "<Country>PT</Country>";
                    xmlDoc += "</CustomerAddress>";
                    xmlDoc += "<CustomerName></CustomerName>";
                    #endregion

                    #region Morada
                    // Destination and origin come straight from the parameters, each with a fixed
                    // PT country.
                    xmlDoc += "<AddressTo>";
                    xmlDoc += "<Addressdetail>" + EscapaXml(moradaDestino) + "</Addressdetail>";
                    xmlDoc += "<City>" + EscapaXml(cidadeDestino) + "</City>";
                    xmlDoc += "<PostalCode>" + EscapaXml(codigoPostalDestino) + "</PostalCode>";
                    xmlDoc += "<Country>PT</Country>";
                    xmlDoc += "</AddressTo>";
                    xmlDoc += "<AddressFrom>";
                    xmlDoc += "<Addressdetail>" + EscapaXml(moradaOrigem) + "</Addressdetail>";
                    xmlDoc += "<City>" + EscapaXml(cidadeOrigem) + "</City>";
                    xmlDoc += "<PostalCode>" + EscapaXml(codigoPostalOrigem) + "</PostalCode>";
                    xmlDoc += "<Country>PT</Country>";
                    xmlDoc += "</AddressFrom>";
                    #endregion
                    // MovementStartTime is sent as an empty element.
                    xmlDoc += "<MovementStartTime></MovementStartTime>";

                    #region Montar Linhas
                    // byTipo picks the line table: 0 uses sales lines, 1 uses sales delivery-note
                    // lines, and any other value uses order lines. Every branch writes the same
                    // five elements per line, and a document with no lines produces no Line
                    // elements.
                    if (doc.byTipo == 0)
                    {
                        //se for documento de orvendas
                        tbVendas_Linhas_Logic logLinhas = new tbVendas_Linhas_Logic(con);
                        // Lines are fetched by document number and type, the same keys used for
                        // the header.
                        List<tbVendas_Linhas_Model> listaLinhas = logLinhas.DevolveRegistos(0, numeroDocumento, tipoDocumento, string.Empty, string.Empty, 0, string.Empty);
                        foreach (tbVendas_Linhas_Model linha in listaLinhas)
                        {
                            xmlDoc += "<Line>";
                            xmlDoc += "<ProductDescription>" + EscapaXml(linha.teDescricao) + "</ProductDescription>";
                            // Quantity and UnitPrice use string.Format without a provider, so the
                            // decimal separator follows the current culture, unlike the total in
                            // AssinaDocumento.
                            xmlDoc += string.Format("<Quantity>{0}</Quantity>", linha.nuQuantidade);
                            xmlDoc += "<UnitOfMeasure>" + EscapaXml(linha.teUnidade) + "</UnitOfMeasure>";
                            xmlDoc += string.Format("<UnitPrice>{0}</UnitPrice>", linha.moPreco_Unitario_Descontado);
                            xmlDoc += "</Line>";
                        }
                    }
                    else if (doc.byTipo == 1)
                    {
                        //se for documento de orguias
                        tbVendas_Guias_Linhas_Logic logLinhas = new tbVendas_Guias_Linhas_Logic(con);
                        // Delivery-note lines use the six-argument overload, without the trailing
                        // string filter passed for sales lines.
                        List<tbVendas_Guias_Linhas_Model> listaLinhas = logLinhas.DevolveRegistos(0, numeroDocumento, tipoDocumento, string.Empty, string.Empty, 0);
                        foreach (tbVendas_Guias_Linhas_Model linha in listaLinhas)
                        {
                            xmlDoc += "<Line>";
                            xmlDoc += "<ProductDescription>" + EscapaXml(linha.teDescricao) + "</ProductDescription>";
                            xmlDoc += string.Format("<Quantity>{0}</Quantity>", linha.nuQuantidade);
                            xmlDoc += "<UnitOfMeasure>" + EscapaXml(linha.teUnidade) + "</UnitOfMeasure>";
                            xmlDoc += string.Format("<UnitPrice>{0}</UnitPrice>", linha.moPreco_Unitario_Descontado);
                            xmlDoc += "</Line>";
                        }
                    }
                    else
                    {
                        //se for documento de orgvencom
                        tbVendas_Encomendas_Linhas_Logic logLinhas = new tbVendas_Encomendas_Linhas_Logic(con);
                        // Any byTipo other than 0 or 1 falls through to this order-lines table.
                        List<tbVendas_Encomendas_Linhas_Model> listaLinhas = logLinhas.DevolveRegistos(0, numeroDocumento, tipoDocumento, string.Empty, string.Empty, 0);
                        foreach (tbVendas_Encomendas_Linhas_Model linha in listaLinhas)
                        {
                            xmlDoc += "<Line>";
                            xmlDoc += "<ProductDescription>" + EscapaXml(linha.teDescricao) + "</ProductDescription>";
                            xmlDoc += string.Format("<Quantity>{0}</Quantity>", linha.nuQuantidade);
                            xmlDoc += "<UnitOfMeasure>" + EscapaXml(linha.teUnidade) + "</UnitOfMeasure>";
                            xmlDoc += string.Format("<UnitPrice>{0}</UnitPrice>", linha.moPreco_Unitario_Descontado);
                            xmlDoc += "</Line>";
                        }
                    }
                    #endregion

                    #region Fecho do FS
                    // Closes the request element, the body and the envelope in reverse order of
                    // opening.
                    xmlDoc += "</ns2:envioDocumentoTransporteRequestElem>";
                    xmlDoc += "</S:Body>";
                    xmlDoc += "</S:Envelope>";
                    // The request goes out using the configured path; a false result ends the
                    // method before any response is read.
                    bool isEnviado = assinarDocumento.Enviar(caminhoChave, xmlDoc);
                    string respotaDocumento = "";
                    if (isEnviado)
                    {
                        // Resposta is only read after a successful send, on the same instance that
                        // sent the request.
                        respotaDocumento = assinarDocumento.Resposta();
                    }
                    else
                    {
                        saiMensagem = "Erro ao gerar o Código AT. Não foi possivél enviar o pedido para obter o Código AT.";
                        return false;
                    }
                    // A blank or whitespace response is treated as failure; a non-blank one is not
                    // parsed or stored here.
                    if (string.IsNullOrWhiteSpace(respotaDocumento))
                    {
                        saiMensagem = "Erro ao gerar o Código AT. Não foi possivél assinar o documento.";
                        return false;
                    }
                    #endregion
                }
                else
                {
                    saiMensagem = "Erro ao gerar o Código AT. Não foi possivél Encriptar os dados do cabeçalho.";
                    return false;
                }
            }
            catch (Exception erro)
            {
                // Any exception from the library calls or from building the envelope ends up here,
                // with only the exception message kept.
                saiMensagem = "Erro ao assinar o documento. Erro ao Invoca a DLL Codice_0047501. Erro:" + erro.Message;
                return false;
            }
            // Only reached after a successful send with a non-blank response.
            saiMensagem = "";
            return false;
        }

        /// <summary>
        /// The purchase-side counterpart of CodigoAT: the header, document types and counterparty
        /// come from purchase and supplier tables, and the supplier's address and name are filled
        /// in. The listaLinhas parameter is not read; lines are loaded from the database by byTipo.
        /// nomeOrigem and nomeDestino are also unused.
        /// </summary>
        public bool CodigoATCompras(int numeroDocumento, string tipoDocumento, string moradaOrigem, string codigoPostalOrigem, string cidadeOrigem, string nomeOrigem, string moradaDestino, string codigoPostalDestino, string cidadeDestino, string nomeDestino, List<tbLinhas_Model> listaLinhas, out string saiMensagem)
        {
            int conta = 0;
            tbCompras_Cabecalhos_Logic logDocumento = new tbCompras_Cabecalhos_Logic(con);
            // The purchase header lookup takes three date filters instead of five, followed by the
            // exact document number.
            List<tbCompras_Cabecalhos_Model> documentoAssinar = logDocumento.DevolveRegistos(new List<int>(), false, new List<string> { tipoDocumento }, Convert.ToDateTime("01/01/0001 00:00:00"), Convert.ToDateTime("01/01/0001 00:00:00"), Convert.ToDateTime("01/01/0001 00:00:00"), numeroDocumento, "", 1, Int32.MaxValue, out conta, string.Empty, null, 0, true, null, string.Empty, null, null, string.Empty, string.Empty).ToList();
            if (!documentoAssinar.Any() || documentoAssinar.Count() > 1)
            {
                saiMensagem = "Erro ao gerar o Código AT. Documento  nao identificado";
                return false;
            }
            tbCompras_Cabecalhos_Model doc = documentoAssinar.First();
            tbCCForDocumentos_Logic logTipoDocumento = new tbCCForDocumentos_Logic(con);
            // Document types are read from the supplier-side table, which supplies
            // teDocumento_Fiscal for MovementType.
            List<tbCCForDocumentos_Model> tipoDocumentoSerie = logTipoDocumento.DevolveRegistos(tipoDocumento);
            if (!tipoDocumentoSerie.Any() || tipoDocumentoSerie.Count > 1)
            {
                saiMensagem = "Erro ao gerar o Código AT. Tipo Documento nao identificado";
                return false;
            }
            tbEmpresas_Logic logEmpresas = new tbEmpresas_Logic(con);
            // The first company row for the header's branch supplies the issuer block and the tax
            // number used for the credentials lookup.
            tbEmpresas_Model empDocumento = logEmpresas.DevolveRegistos(doc.byFilial).FirstOrDefault();
            string chave = "";
            if (!string.IsNullOrEmpty(empDocumento.teContribuinte))
            {
                string filtro = "Empresa;Saft;" + empDocumento.teContribuinte;
                // Reads the credentials row keyed by "Empresa;Saft;" plus the tax number, the same
                // key used on the sales side.
                chave = Convert.ToString(new tbGlobais_Logic().DevolveRegistos(filtro).FirstOrDefault().teValor);
            }
            else
            {
                saiMensagem = "Erro ao gerar o Código AT. Filial nº " + doc.byFilial.ToString() + " sem número de contribuinte.";
                return false;
            }
            string nif = "";
            string nmEmpresa = "";
            if (!string.IsNullOrEmpty(chave))
            {
                // Split the same way as in CodigoAT: name in position 0, nif in position 1.
                string[] tempChave = chave.Split(';');
                nif = tempChave[1];
                nmEmpresa = tempChave[0];
            }
            else
            {
                saiMensagem = "Erro ao gerar o Código AT. Esta Filial não têm chave.";
                return false;
            }
            // The same configured path as on the sales side.
            string caminhoChave = new Configuracoes_Logic().DevolveRegistoUnico("Global_CaminhoFinancas").Valor;
            if (string.IsNullOrEmpty(nif))
            {
                saiMensagem = "Erro ao gerar o Código AT. Chave não definida.";
                return false;
            }
            if (string.IsNullOrEmpty(caminhoChave))
            {
                saiMensagem = "Erro ao gerar o Código AT. Chave Publica não definida.";
                return false;
            }
            bool isEncriptado = false;
            try
            {
                // Encriptar, Enviar and Resposta run on this one instance, as in CodigoAT.
                Assinaturas.Operacao assinarDocumento = new Assinaturas.Operacao();
                isEncriptado = assinarDocumento.Encriptar_Dados_Cabecalho_WS(caminhoChave, nif);
                string xmlDoc = "";
                if (isEncriptado)
                {
                    #region Montar o Header do FS

                    xmlDoc += "<S:Envelope xmlns:S='http://schemas.xmlsoap.org/soap/envelope/'>";
                    xmlDoc += "<S:Header>";
                    xmlDoc += "<wss:Security xmlns:wss='http://schemas.xmlsoap.org/ws/2002/12/secext'>";
                    xmlDoc += "<wss:UsernameToken>";
                    xmlDoc += "<wss:Username>" + EscapaXml(nmEmpresa) + "</wss:Username>";
                    xmlDoc += "<wss:Password>" + EscapaXml(nif) + "</wss:Password>";
                    xmlDoc += "<wss:Nonce></wss:Nonce>";
                    xmlDoc += "<wss:Created>" + EscapaXml(nif) + "</wss:Created>";
                    xmlDoc += "</wss:UsernameToken>";
                    xmlDoc += "</wss:Security>";
                    xmlDoc += "</S:Header>";
                    xmlDoc += "<S:Body>";
                    // This request element's namespace includes a port and has no trailing slash,
                    // unlike the one in CodigoAT.
                    xmlDoc += "<ns2:envioDocumentoTransporteRequestElem xmlns:ns2='https://servicos.portaldasfinancas.gov.pt:701/sgdtws/documentosTransporte'>";
                    xmlDoc += "<TaxRegistrationNumber>" + EscapaXml(empDocumento.teContribuinte) + "</TaxRegistrationNumber>";
                    xmlDoc += "<CompanyName>" + EscapaXml(empDocumento.teDesignacao_Primeira) + "</CompanyName>";
                    xmlDoc += "<CompanyAddress>";
                    xmlDoc += "<Addressdetail>" + EscapaXml(empDocumento.teMorada) + "</Addressdetail>";
                    xmlDoc += "<City>" + EscapaXml(empDocumento.teLocalidade) + "</City>";
                    xmlDoc += "<PostalCode>" + EscapaXml(empDocumento.teCodigo_Postal) + "</PostalCode>";
                    xmlDoc += "<Country>PT</Country>";
                    xmlDoc += "</CompanyAddress>";
                    // The document number is built from the purchase header's type and number
                    // together with the company prefix.
                    xmlDoc += string.Format("<DocumentNumber>{0} {1}/{2}</DocumentNumber>", EscapaXml(doc.teDocumento_Tipo), EscapaXml(empDocumento.tePrefixo), doc.inDocumento_Numero);
                    xmlDoc += "<ATDocCodeID> </ATDocCodeID>";
                    xmlDoc += "<MovementStatus>N</MovementStatus>";
                    xmlDoc += string.Format("<MovementDate>{0}</MovementDate>", doc.dhData_Emissao);
                    xmlDoc += "<MovementType>" + EscapaXml(tipoDocumentoSerie.FirstOrDefault().teDocumento_Fiscal) + "</MovementType>";
                    #endregion

                    #region Montar o Fornecedor

                    bool isNacional = true;
                    tbFornecedores_Logic logFornecedor = new tbFornecedores_Logic(con);
                    // The supplier is looked up by the header's inFornecedor.
                    tbFornecedores_Model fornecedor = logFornecedor.DevolveRegistos(string.Empty, doc.inFornecedor, string.Empty, null, null, null, string.Empty, string.Empty).FirstOrDefault();
                    // Any byMercado_Tipo other than 0 marks the supplier as not national.
                    if (fornecedor.byMercado_Tipo != 0) isNacional = false;
                    // The tax ID always comes from the purchase header, not from the supplier
                    // record.
                    xmlDoc += "<CustomerTaxID>" + EscapaXml(doc.teContribuinte) + "</CustomerTaxID>";

                    // Unlike the sales version, the supplier's address, postal code description,
                    // locality description and country are sent, so the country can differ from
                    // PT.
                    xmlDoc += "<CustomerAddress>";
                    xmlDoc += "<Addressdetail>" + EscapaXml(fornecedor.teMorada) + "</Addressdetail>";
                    xmlDoc += "<City>" + EscapaXml(fornecedor.nmLocalidadeDescricao) + "</City>";
                    xmlDoc += "<PostalCode>" + EscapaXml(fornecedor.nmCodigoPostalDescricao) + "</PostalCode>";
                    xmlDoc += "<Country>" + EscapaXml(fornecedor.tePais) + "</Country>";
                    
                    xmlDoc += "</CustomerAddress>";
                    // The supplier's name fills CustomerName, which the sales version leaves
                    // empty.
                    xmlDoc += "<CustomerName>" + EscapaXml(fornecedor.teNome) + "</CustomerName>";

                    #endregion

                    #region Morada

                    // Destination and origin are taken from the parameters, with a fixed PT
                    // country, exactly as on the sales side.
                    xmlDoc += "<AddressTo>";
                    xmlDoc += "<Addressdetail>" + EscapaXml(moradaDestino) + "</Addressdetail>";
                    xmlDoc += "<City>" + EscapaXml(cidadeDestino) + "</City>";
                    xmlDoc += "<PostalCode>" + EscapaXml(codigoPostalDestino) + "</PostalCode>";
                    xmlDoc += "<Country>PT</Country>";
                    xmlDoc += "</AddressTo>";
                    xmlDoc += "<AddressFrom>";
                    xmlDoc += "<Addressdetail>" + EscapaXml(moradaOrigem) + "</Addressdetail>";
                    xmlDoc += "<City>" + EscapaXml(cidadeOrigem) + "</City>";
                    xmlDoc += "<PostalCode>" + EscapaXml(codigoPostalOrigem) + "</PostalCode>";
                    xmlDoc += "<Country>PT</Country>";
                    xmlDoc += "</AddressFrom>";

                    #endregion

                    // MovementStartTime is sent empty here as well.
                    xmlDoc += "<MovementStartTime></MovementStartTime>";
                    #region Montar Linhas
                    // byTipo 0 reads purchase lines and 1 reads purchase delivery-note lines; any
                    // other value reads the sales order-lines table by this number and type.
                    if (doc.byTipo == 0)
                    {
                        tbCompras_Linhas_Logic logLinhas = new tbCompras_Linhas_Logic(con);
                        // Purchase lines use the seven-argument overload with a trailing empty
                        // string filter.
                        List<tbCompras_Linhas_Model> linhasDocumento = logLinhas.DevolveRegistos(0, numeroDocumento, tipoDocumento, string.Empty, string.Empty, 0, string.Empty);
                        foreach (tbCompras_Linhas_Model linha in linhasDocumento)
                        {
                            xmlDoc += "<Line>";
                            xmlDoc += "<ProductDescription>" + EscapaXml(linha.teDescricao) + "</ProductDescription>";
                            xmlDoc += string.Format("<Quantity>{0}</Quantity>", linha.nuQuantidade);
                            xmlDoc += "<UnitOfMeasure>" + EscapaXml(linha.teUnidade) + "</UnitOfMeasure>";
                            xmlDoc += string.Format("<UnitPrice>{0}</UnitPrice>", linha.moPreco_Unitario_Descontado);
                            xmlDoc += "</Line>";
                        }
                    }
                    else if (doc.byTipo == 1)
                    {
                        //se for documento de orguias
                        tbCompras_Guias_Linhas_Logic logLinhas = new tbCompras_Guias_Linhas_Logic(con);
                        // Purchase delivery-note lines are fetched with the six-argument overload.
                        List<tbCompras_Guias_Linhas_Model> linhasDocumento = logLinhas.DevolveRegistos(0, numeroDocumento, tipoDocumento, string.Empty, string.Empty, 0);
                        foreach (tbCompras_Guias_Linhas_Model linha in linhasDocumento)
                        {
                            xmlDoc += "<Line>";
                            xmlDoc += "<ProductDescription>" + EscapaXml(linha.teDescricao) + "</ProductDescription>";
                            xmlDoc += string.Format("<Quantity>{0}</Quantity>", linha.nuQuantidade);
                            xmlDoc += "<UnitOfMeasure>" + EscapaXml(linha.teUnidade) + "</UnitOfMeasure>";
                            xmlDoc += string.Format("<UnitPrice>{0}</UnitPrice>", linha.moPreco_Unitario_Descontado);
                            xmlDoc += "</Line>";
                        }
                    }
                    else
                    {
                        //se for documento de orgvencom
                        tbVendas_Encomendas_Linhas_Logic logLinhas = new tbVendas_Encomendas_Linhas_Logic(con);
                        // The fallback branch queries tbVendas_Encomendas_Linhas with the purchase
                        // document's number and type.
                        List<tbVendas_Encomendas_Linhas_Model> linhasDocumento = logLinhas.DevolveRegistos(0, numeroDocumento, tipoDocumento, string.Empty, string.Empty, 0);
                        foreach (tbVendas_Encomendas_Linhas_Model linha in linhasDocumento)
                        {
                            xmlDoc += "<Line>";
                            xmlDoc += "<ProductDescription>" + EscapaXml(linha.teDescricao) + "</ProductDescription>";
                            xmlDoc += string.Format("<Quantity>{0}</Quantity>", linha.nuQuantidade);
                            xmlDoc += "<UnitOfMeasure>" + EscapaXml(linha.teUnidade) + "</UnitOfMeasure>";
                            xmlDoc += string.Format("<UnitPrice>{0}</UnitPrice>", linha.moPreco_Unitario_Descontado);
                            xmlDoc += "</Line>";
                        }
                    }
                    #endregion

                    #region Fecho do FS

                    // The envelope is closed the same way as in CodigoAT.
                    xmlDoc += "</ns2:envioDocumentoTransporteRequestElem>";
                    xmlDoc += "</S:Body>";
                    xmlDoc += "</S:Envelope>";
                    // Sending, the failure check and reading the response follow the same sequence
                    // as the sales version.
                    bool isEnviado = assinarDocumento.Enviar(caminhoChave, xmlDoc);
                    string respotaDocumento = "";
                    if (isEnviado)
                    {
                        respotaDocumento = assinarDocumento.Resposta();
                    }
                    else
                    {
                        saiMensagem = "Erro ao gerar o Código AT. Não foi possivél enviar o pedido para obter o Código AT.";
                        return false;
                    }
                    // A blank response ends with failure; any other response is left unread by
                    // this method.
                    if (string.IsNullOrWhiteSpace(respotaDocumento))
                    {
                        saiMensagem = "Erro ao gerar o Código AT. Não foi possivél assinar o documento.";
                        return false;
                    }
                    #endregion
                }
                else
                {
                    saiMensagem = "Erro ao gerar o Código AT. Não foi possivél Encriptar os dados do cabeçalho.";
                    return false;
                }
            }
            catch (Exception erro)
            {
                // Exceptions are reported with the same wording as in CodigoAT.
                saiMensagem = "Erro ao assinar o documento. Erro ao Invoca a DLL Codice_0047501. Erro:" + erro.Message;
                return false;
            }
            // Reached after a successful send with a non-blank response; the result is false with
            // an empty message, matching CodigoAT.
            saiMensagem = "";
            return false;
        }

        #endregion

    }
}
