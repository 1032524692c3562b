/*
 * Turns an online order, given as a header model and its lines, into a sales document written
 * through the Zensazo and GestocSistema logic classes. IntegraEncomendasGestoc first looks up the
 * client, the client's restriction and payment condition, the carrier, the document type and the
 * warehouse. It then builds and inserts one sales header, and writes the number that insert
 * returns into every line as the link back to it. Next it creates any vehicle registration from
 * the lines that is not yet stored. Finally the document type's byTipo chooses fatura, guia or
 * encomenda line models, which are inserted as one batch together with an optional shipping line
 * and an optional observations line.
 */
namespace Logic.Tecdoc
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Gestoc = Logic.Zensazo;
    using GestocOnline = Logic.GestocOnline;
    using GestocSistema = Logic.GestocSistema;
    using Model;

    /// <summary>
    /// Apart from con and the folder path, the class keeps no state between calls. Every lookup and
    /// insert in IntegraEncomendasGestoc goes through logic objects created from con at the start
    /// of that call, so two calls on one instance do not influence each other.
    /// </summary>
    public class Encomendas_Logic 
    {

        /// <summary>
        /// Connection string passed to every Zensazo and GestocSistema helper created in the
        /// method. It starts empty, and both constructors fill it: the parameterless one from
        /// configuration, the other from its argument.
        /// </summary>
        private string con = "";
        /// <summary>
        /// Resolved once, while the instance is being created and before either constructor body
        /// runs, by mapping the virtual folder through the current ASP.NET request.
        /// HttpContext.Current is null outside a request, so creating an instance without a request
        /// context throws at this line.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Tecdoc/");

        /// <summary>
        /// Reads the connection string from the configuration entry keyed Global_ConnectionGestoc.
        /// The Valor of the returned record is used as it is, so the entry must exist, and the
        /// value stays fixed for the life of the instance.
        /// </summary>
        public Encomendas_Logic()
        {
            // This reader is created only for this one lookup and then discarded; the method below
            // builds its own reader for the shipping VAT rate.
            GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic configuracoesLogic = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();
            con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionGestoc").Valor;

        }

        /// <summary>
        /// Takes the connection string directly, for callers that already know which database to
        /// use. The folder path field is still resolved from the current request, so this overload
        /// also needs an HTTP context.
        /// </summary>
        public Encomendas_Logic(string connection)
        {
            // Stored without any check; an empty or invalid string only shows itself when the
            // first helper in IntegraEncomendasGestoc queries the database.
            con = connection;
        }

        /// <summary>
        /// Writes one sales document from the order header cab and its lines, and reports the
        /// outcome as a bool instead of an exception message. It returns true only when the client
        /// is found, the header insert reports "OK" with a non-zero number, byTipo is 0, 1 or 2,
        /// and the batch line insert reports "OK". Every other path returns false. linhas must
        /// contain at least one line, because the warehouse is read through linhas.First(), which
        /// throws on an empty list.
        /// </summary>
        public bool IntegraEncomendasGestoc(Model.Tecdoc.EncomendasCabecalhos_Model cab, List<Model.Tecdoc.EncomendasLinhas_Model> linhas) 
        {

            // One helper per table involved, all built from con, so every lookup and insert in
            // this call reaches the same database. All of them are created up front, even though
            // each of the three line helpers is used by only one of the document-type branches.
            Gestoc.tbArtigos_Logic artigosLogic = new Gestoc.tbArtigos_Logic(con);
            Gestoc.tbClientes_Logic clientesLogic = new Gestoc.tbClientes_Logic(con);
            Gestoc.tbRestricoes_Logic restricoesLogic = new Gestoc.tbRestricoes_Logic(con);
            Gestoc.tbCondicoes_Pagamento_Logic condPagamentoLogic = new Gestoc.tbCondicoes_Pagamento_Logic(con);
            Gestoc.tbExpedicoes_Logic expedicoesLogic = new Gestoc.tbExpedicoes_Logic(con);
            Gestoc.tbCCCliDocumentos_Logic cccliDocumentosLogic = new Gestoc.tbCCCliDocumentos_Logic(con);
            GestocSistema.tbArmazens_Logic armazensLogic = new GestocSistema.tbArmazens_Logic(con);
            Gestoc.tbVendas_Cabecalhos_Logic vendinhasCabLogic = new Gestoc.tbVendas_Cabecalhos_Logic(con);
            Gestoc.tbVendas_Linhas_Logic vendinhasLinhasLogic = new Gestoc.tbVendas_Linhas_Logic(con);
            Gestoc.tbVendas_Guias_Linhas_Logic guiasLinhasLogic = new Gestoc.tbVendas_Guias_Linhas_Logic(con);
            Gestoc.tbVendas_Encomendas_Linhas_Logic encLinhasLogic = new Gestoc.tbVendas_Encomendas_Linhas_Logic(con);

            // Used only to read the shipping VAT rate from PortalVendedores_TaxaIvaPortes. Before
            // decimal.Parse, dots in the stored value are replaced by commas, so a stored 23.5 is
            // parsed from "23,5". The parse therefore depends on the current culture using a comma
            // as its decimal separator.
            GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic configuracoesLogic = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();

            // Shipping amount for the document. It feeds moTotal_Liquido and moTotal_Portes on the
            // header, and moTotal_Iva_Portes as portes times the configured rate divided by 100:
            // 10 at a rate of 23 gives 10 × 0.23 = 2.3. Each branch also checks it to decide
            // whether to append a PORTES line, which happens only when portes is greater than
            // zero.
            decimal portes = 0;

            // Per-line flag for the article being converted. Each branch resets it at the start of
            // every loop pass, so a missing article on one line never turns the following line
            // into a fallback line.
            bool artigoNaoEncontrado = false;


            //Portes

            //IVA PORTES

            var taxaIvaPortes = decimal.Parse(configuracoesLogic.DevolveRegistoUnico("PortalVendedores_TaxaIvaPortes").Valor.Replace('.', ','));


            //CLIENTE


            Model.Zensazo.tbClientes_Model cli = clientesLogic.DevolveRegistos(string.Empty, cab.IdCliente, string.Empty, null, null, null, "", "", "", null, null).FirstOrDefault();

            // The client is looked up by cab.IdCliente with every other filter empty or null, and
            // only the first match is used. When no client is found, nothing is read or written
            // and control goes straight to the final return false, the same result a failed header
            // insert gives.
            if (cli != null)
            {

                //OBTEM DESCONTOS E INFORMAÇÃO DO CLIENTE
                Model.Zensazo.tbRestricoes_Model res = restricoesLogic.DevolveRegistos(0, cli.inCodigo, 1, "").FirstOrDefault();
                // The payment condition is reached through the client's restrictions: the
                // restriction lookup above filters on cli.inCodigo, and the first result's
                // byCondicao_Pagamento selects the condition. cpag.byCodigo goes to the header,
                // and cpag.byValor is read as a number of days, so byValor 30 sets the header's
                // dhData_Liquidacao to thirty days from now.
                Model.Zensazo.tbCondicoes_Pagamento_Model cpag = condPagamentoLogic.DevolveRegistos(res.byCondicao_Pagamento).FirstOrDefault();
                // A carrier id of 0 in the order means "use the client's default". The header
                // stores the code and the description of the carrier chosen here. Below, the
                // document type comes from cab.TipoDocumento, and the warehouse for the header and
                // every line comes from the first order line only.
                Model.Zensazo.tbExpedicoes_Model exped = expedicoesLogic.DevolveRegistos(cab.IdTransportadora != 0 ? cab.IdTransportadora : cli.byExpedicao, null, "", null, null).FirstOrDefault();

                //TIPO DOCUMENTO
                Model.Zensazo.tbCCCliDocumentos_Model doc = cccliDocumentosLogic.DevolveRegistos(cab.TipoDocumento).FirstOrDefault();

                //ARMAZEM
                Model.GestocSistema.tbArmazens_Model armLin = armazensLogic.DevolveTodos().Where(x => x.byCodigo == linhas.First().IdArmazem).FirstOrDefault();

                //CABEÇALHO
                Model.Zensazo.tbVendas_Cabecalhos_Model modelo_cab = new Model.Zensazo.tbVendas_Cabecalhos_Model()
                {
                    inEntidade = cli.inCodigo,
                    inCliente = cli.inCodigo,
                    teNome = cab.Nome,
                    teMorada = cab.Morada,
                    teLocalidade = cab.LocalidadePostal,
                    teCodigo_Postal = cab.CodigoPostal,
                    byVendedor = (short)cab.IdVendedor,
                    byCondicao_Pagamento = cpag.byCodigo,
                    byOperador = 1,
                    byMoeda = 1, 
                    byTipo = (short)doc.byTipo,
                    teEncomenda = cab.Matricula,
                    teRequisicao = cab.Requisicao == "" ? "ENCOMENDAS ONLINE" : cab.Requisicao,
                    nuDesconto_Comercial = (float)cli.nuDesconto,
                    moTotal_Liquido = linhas.Sum(x => x.Total) + portes,
                    moTotal_Mercadoria = linhas.Sum(x => x.TotalIliquido),
                    moTotal_Desconto = linhas.Sum(x => x.TotalDescontos),
                    moTotal_Descontado = linhas.Sum(x => x.TotalIliquido) - linhas.Sum(x => x.TotalDescontos),
                    moTotal_Iva = linhas.Sum(x => x.TotalIva),
                    moTotal_Portes = portes,
                    moTotal_Iva_Portes = portes * (taxaIvaPortes / 100),
                    moTotal_Servicos_Internos = 0,
                    moTotal_Servicos_Externos = 0,
                    meObservacoes = cab.Observacoes,
                    byExpedicao = (short)exped.byCodigo,
                    teLocal_Carga = doc.teLocal_Carga,
                    dhData_Carga = DateTime.Now,
                    dhHora_Carga = DateTime.Now,
                    teLocal_Descarga = doc.teLocal_Descarga,
                    dhData_Descarga = DateTime.Now,
                    dhHora_Descarga = DateTime.Now,
                    meMensagem = doc.meMensagem,
                    loImprime = doc.loMensagem_Imprime,
                    meRosto = doc.meRosto,
                    meGarantia = doc.meGarantia,
                    byRubrica = (short)doc.inRubrica_Mercadorias,
                    loLiquidado = false,
                    dhData_Liquidacao = DateTime.Now.AddDays(cpag.byValor),
                    inTesouraria_Numero = 0,
                    teAlteracoes = "",
                    meTrabalhos_Efectuar = "",
                    teProcesso = "",
                    teQuilometros = "",
                    dhData_Inicio = DateTime.Now,
                    dhData_Fim = DateTime.Now,
                    teContacto = cli.teContacto.Length > 99 ? cli.teContacto.Substring(0, 99) : cli.teContacto,
                    teFecho_Tipo = "",
                    inFecho_Numero = 0,
                    teExpedicao_Descricao = exped.teDescricao,
                    loStock_Confirmado = true,
                    dhData_Execucao = DateTime.Now,
                    inProduzido = 0,
                    loProducao_Terminada = false,
                    loTransporte_Imprime = doc.loTransporte_Imprime,
                    moRetencao = 0,
                    moAcerto = 0,
                    inEstado = 1,
                    inExportacao = 0,
                    teParametros_Sinistro = "",
                    dhData_Sinistro = DateTime.Now,
                    dhHora_Sinistro = DateTime.Now,
                    teCausa_Sinistro = "",
                    meLocal_Sinistro = "",
                    meDescricao_Sinistro = "",
                    teLocal_Reparacao = "",
                    dhData_Prevista_Reparacao = DateTime.Now,
                    dhHora_Prevista_Reparacao = DateTime.Now,
                    teReferencia_Vidro = "",
                    moReferencia_Vidro_Valor = 0,
                    moMontagem_Friso_Valor = 0,
                    moVidro_Origem_Valor = 0,
                    moAdiantamento = 0,
                    inCentro = 1,
                    teResumo = "",
                    dhComissoes = DateTime.Now,
                    teTelefone = cli.teTelefone,
                    teTelemovel = "",
                    teMail = cli.teMail,
                    teAssinatura = "",
                    inVersao = 0,
                    teEntidade_Facturacao = "E",
                    nuCambio = 1,
                    loMostrar_Mensagem_Outras_Isencoes = false,
                    teAssinatura_Dados = "",
                    teCodigo_Identificacao_AT = "",
                    inPrecos_Imprimiu = 0,
                    inAutorizador = 0,
                    teFuncionarios = "",
                    byFilial = armLin.byFilial,
                    byArmazem = (short)armLin.byCodigo,
                    teContribuinte = cli.teContribuinte,
                    dhData_Emissao = DateTime.Now,
                    teDocumento_Tipo = cab.TipoDocumento,
                    inDocumento_Numero = 0,
                };


                // The header built above takes its totals from the order lines. moTotal_Mercadoria
                // sums TotalIliquido, moTotal_Desconto sums TotalDescontos, and moTotal_Descontado
                // is their difference, so lines of 100 and 50 gross with 10 and 5 discount give
                // 150, 15 and 135. An empty cab.Requisicao becomes "ENCOMENDAS ONLINE", and a
                // client contact longer than 99 characters is cut to its first 99.
                int ultimoDocumento = vendinhasCabLogic.AdicionaRegisto(modelo_cab, out string erroOut, null);

                // AdicionaRegisto returns the new header's number and reports its status through
                // erroOut. Both checks must pass, because that number is written into every line
                // as the link to this header. A zero number, or any text other than "OK", skips
                // all further work and ends at the final return false.
                if (erroOut == "OK" && ultimoDocumento != 0)
                {

                    // Each registration is handled once, even when several lines share it.
                    // Distinct compares the strings exactly, so "ab-12" and "AB-12" count as two
                    // registrations and each is checked and possibly created.
                    var matriculas = linhas.Select(x => x.Matricula).Distinct();

                    // Unlike the helpers at the top of the method, this one is built with no
                    // connection string argument. The database it uses is therefore decided inside
                    // tbViaturas_Logic, not by con.
                    var viaturaLogic = new Gestoc.tbViaturas_Logic();

                    // Vehicles are stored after the header insert and before any line is built, so
                    // every registration that a line carries in teProcesso is already present when
                    // the lines are written.
                    foreach (var item in matriculas)
                    {

                        // erroOut is reused from the header insert, and each vehicle call
                        // overwrites it. The method continues whatever these calls report, and the
                        // line insert overwrites erroOut once more before it is tested again.
                        var existeViatura = viaturaLogic.ExisteViatura(item, out erroOut);

                        if (!existeViatura)
                        {
                            // Only the registration is set on the new vehicle model; every other
                            // field keeps the model's default value.
                            viaturaLogic.NovaViatura(new Model.Zensazo.tbViaturas_Model { teMatricula = item }, out erroOut);
                        }

                    }


                    // The document type's byTipo selects the line table: 0 writes fatura lines, 1
                    // guia lines, 2 encomenda lines. The three branches build the same field
                    // values and differ only in which number-and-type pair points back to the
                    // header. Any other byTipo returns false after the header has been inserted.
                    if (modelo_cab.byTipo == 0) //FATURA
                    {
                        // All lines are collected in one list and inserted with a single call at
                        // the end, so nothing from this branch reaches the database until every
                        // line model has been built.
                        var lista_linhas = new List<Model.Zensazo.tbVendas_Linhas_Model>();
                        // Line counter shared by the article lines, the shipping line and the
                        // observations line. Article lines increment it before use, and each extra
                        // line uses ++num_linha. With three article lines, a positive portes and
                        // an observation, the numbers are 1, 2, 3, 4 and 5; with no shipping line
                        // the observation is 4.
                        int num_linha = 0;


                        // One fatura line per order line, in list order, so the order of linhas
                        // determines inNumero_Linha.
                        foreach (var fatlin in linhas)
                        {

                            // An article can come from two catalogues. A line flagged Gestoc is
                            // matched by its numeric IdProduto through DevolveArtigoGenerico; any
                            // other line is matched by the brand id and brand name pair through
                            // DevolveRegisto_Tecdoc. Either lookup may return null, and the flag
                            // below turns that into fallback values instead of skipping the line.
                            Model.Zensazo.tbArtigos_Model artIns;
                            if (fatlin.Gestoc)
                                artIns = artigosLogic.DevolveArtigoGenerico((int)fatlin.IdProduto);
                            else
                                artIns = artigosLogic.DevolveRegisto_Tecdoc(fatlin.nmIdMarca, fatlin.nmNomeMarca);


                            // Every later read of artIns is guarded by this flag. artIns is null
                            // exactly when the flag is true, and dereferencing it in that case
                            // would throw.
                            artigoNaoEncontrado = false;
                            if (artIns == null)
                                artigoNaoEncontrado = true;

                            num_linha++;

                            var model_linha = new Model.Zensazo.tbVendas_Linhas_Model();

                            // Header link for a fatura line: inEntidade repeats the client code,
                            // inDocumento_Numero holds the number AdicionaRegisto returned, and
                            // teDocumento_Tipo holds the order's document type. The guia and
                            // encomenda number-and-type pairs stay at 0 and empty.
                            model_linha.inEntidade = modelo_cab.inEntidade;
                            model_linha.inNumero_Linha = num_linha;
                            model_linha.inDocumento_Numero = ultimoDocumento;
                            model_linha.teDocumento_Tipo = cab.TipoDocumento;
                            model_linha.inGuia_Numero = 0;
                            model_linha.teGuia_Tipo = "";
                            model_linha.inEncomenda_Numero = 0;
                            model_linha.teEncomenda_Tipo = "";
                            // teProcesso carries the line's own registration, the same value
                            // handled by the vehicle loop above.
                            model_linha.teProcesso = fatlin.Matricula;
                            // DateTime.Now is read separately for each date field, so dhData,
                            // dhData_Execucao and dhData_Hora on one line can differ by the time
                            // that passes between assignments.
                            model_linha.dhData = DateTime.Now;
                            model_linha.loEncomenda_Entrada = false;
                            model_linha.loEncomenda_Saida = false;
                            model_linha.loDocumento_Entrada = false;
                            model_linha.loDocumento_Saida = false;
                            model_linha.loGuia_Entrada = false;
                            model_linha.loGuia_Saida = false;
                            model_linha.inViatura = 0;
                            model_linha.moCompra_Preco = 0;
                            model_linha.nuCompra_Desconto = 0;
                            model_linha.inCompra_Fornecedor = 0;
                            model_linha.teCompra_Tipo = "";
                            model_linha.inCompra_Numero = 0;
                            model_linha.inCompras_Codigo = 0;
                            model_linha.byCompras_Tipo = 0;
                            model_linha.tePosicao = "";
                            model_linha.loIntegrado = false;
                            model_linha.byIntegracao_Tipo = 0;
                            model_linha.byPosto_Integrador = 0;
                            model_linha.loComprado = false;
                            model_linha.loMovimentou_Stock = false;
                            model_linha.loRequisitar = false;
                            model_linha.dhData_Execucao = DateTime.Now;
                            model_linha.inProduzido = 0;
                            model_linha.loProducao = false;
                            model_linha.inEquivalencia_Externa = 0;
                            model_linha.loAcumulacao = false;
                            model_linha.moRetencao = 0;
                            model_linha.nuRetencao_Taxa = 0;
                            model_linha.teTempos = "";
                            model_linha.nuTempo = 0;
                            model_linha.inCentro = 1;
                            model_linha.moPreco_Unitario_Bruto_Com_Iva = 0;
                            model_linha.moPreco_Total_Descontado_Com_Iva = 0;
                            model_linha.moPreco_Unitario_Bruto_Real = 0;
                            model_linha.moPreco_Unitario_Bruto_Unico = 0;
                            model_linha.dhData_Hora = DateTime.Now;
                            model_linha.teRequisicao = "";
                            model_linha.nuLargura = 1;
                            model_linha.nuAltura = 1;
                            model_linha.teComplementar_Serie = "";
                            model_linha.byArmazem = armLin.byCodigo;
                            model_linha.byFilial = armLin.byFilial;
                            // inFuncionario and byVendedor are fixed at 1 on every line, while the
                            // header takes byVendedor from cab.IdVendedor.
                            model_linha.inFuncionario = 1;
                            model_linha.byVendedor = 1;
                            // Fallbacks for an unmatched article: number 0, empty code, the brand
                            // name as reference, unit "UNI", and every flag false. The brand name
                            // is also copied into teReferencia_Fornecedor. The description always
                            // comes from the order line's Designacao, whether the article was
                            // found or not.
                            model_linha.inArtigo = artigoNaoEncontrado ? 0 : artIns.inNumero;
                            model_linha.teArtigo_Codigo = artigoNaoEncontrado ? "" : artIns.teCodigo;
                            model_linha.teReferencia = artigoNaoEncontrado ? fatlin.nmNomeMarca : artIns.teReferencia;
                            model_linha.teDescricao = fatlin.Designacao;
                            model_linha.teUnidade = artigoNaoEncontrado ? "UNI" : artIns.teUnidade;
                            model_linha.loGenerico = artigoNaoEncontrado ? false : artIns.loGenerico;
                            // The secondary reference has its spaces removed and is then cut to
                            // its first 20 characters, so "AB 12 34" becomes "AB1234", and a
                            // 26-character value without spaces keeps only 20. A null or empty
                            // secondary reference gives an empty string, as a missing article
                            // does.
                            model_linha.teComplementar_Referencia = artigoNaoEncontrado ? "" : string.IsNullOrEmpty(artIns.teReferencia_Segunda) ? "" : artIns.teReferencia_Segunda.Replace(" ", "").Length > 20 ? artIns.teReferencia_Segunda.Replace(" ", "").Substring(0, 20) : artIns.teReferencia_Segunda.Replace(" ", "");
                            model_linha.teComplementar_Marca = artigoNaoEncontrado ? "" : artIns.teMarca_Descricao;
                            model_linha.loServico_Interno = artigoNaoEncontrado ? false : artIns.loServico_Interno;
                            model_linha.loServico_Externo = artigoNaoEncontrado ? false : artIns.loServico_Externo;
                            model_linha.loStock = artigoNaoEncontrado ? false : artIns.loStock;
                            model_linha.loNumero_Serie = artigoNaoEncontrado ? false : artIns.loNumero_Serie;
                            // Filled only for unmatched articles, so a matched line never gets a
                            // supplier reference here.
                            model_linha.teReferencia_Fornecedor = artigoNaoEncontrado ? fatlin.nmNomeMarca : "";
                            // Average cost: an article flagged loEcoValor takes the order line's
                            // unit price, and any other matched article takes its
                            // moPreco_Custo_Medio. The generic or service branch and the final
                            // branch assign the same value. An unmatched article falls through to
                            // the last branch, whose ternary gives 0.
                            if (!artigoNaoEncontrado && artIns.loEcoValor)
                                model_linha.moPreco_Medio = artigoNaoEncontrado ? 0 : fatlin.PrecoUni;
                            else if (!artigoNaoEncontrado && (artIns.loGenerico || artIns.loServico_Externo || artIns.loServico_Interno))
                                model_linha.moPreco_Medio = artigoNaoEncontrado ? 0 : artIns.moPreco_Custo_Medio;
                            else
                                model_linha.moPreco_Medio = artigoNaoEncontrado ? 0 : artIns.moPreco_Custo_Medio;
                            // The unit gross price is copied as a decimal, so no precision is lost.
                            model_linha.moPreco_Unitario_Bruto = fatlin.PrecoUni;
                            // The discounted and VAT-inclusive unit prices are copied straight
                            // from the order line; this code does no arithmetic on them.
                            model_linha.moPreco_Unitario_Descontado = fatlin.PrecoUniDescontado;
                            model_linha.moPreco_Unitario_Liquido = fatlin.PrecoUniComIva;
                            // Quantity and four of the five cascade percentages are cast to float
                            // for the model. The first percentage and the line and total
                            // percentages below are assigned without a cast.
                            model_linha.nuQuantidade = (float)fatlin.Quantidade;
                            model_linha.nuDesconto_Linha_Primeiro_Percentagem = fatlin.DscPrimeiro;
                            model_linha.nuDesconto_Linha_Segundo_Percentagem = (float)fatlin.DscSegundo;
                            model_linha.nuDesconto_Linha_Terceiro_Percentagem = (float)fatlin.DscTerceiro;
                            model_linha.nuDesconto_Linha_Quarto_Percentagem = (float)fatlin.DscQuarto;
                            model_linha.nuDesconto_Linha_Quinto_Percentagem = (float)fatlin.DscQuinto;
                            model_linha.nuDesconto_Linha_Percentagem = fatlin.PercentagemDescontosLin;
                            // The line's unit discount is the sum of the five per-unit cascade
                            // amounts. The five percentages are copied separately above and are
                            // not recomputed from these amounts. For example, unit amounts of
                            // 2.00, 1.00, 0, 0 and 0 give 3.00.
                            model_linha.moDesconto_Linha_Unitario_Valor = fatlin.TotalPrimeiroDscUni + fatlin.TotalDscSegundoUni + fatlin.TotalDscTerceiroUni + fatlin.TotalDscQuartoUni + fatlin.TotalDscQuintoUni;
                            // The same five-way sum over the line totals instead of the unit
                            // amounts, so totals of 20.00 and 10.00 on two of the discounts, with
                            // the rest at zero, give 30.00.
                            model_linha.moDesconto_Linha_Total_Valor = fatlin.TotalPrimeiroDsc + fatlin.TotalDscSegundo + fatlin.TotalDscTerceiro + fatlin.TotalDscQuarto + fatlin.TotalDscQuinto;
                            model_linha.nuDesconto_Comercial_Percentagem = (float)fatlin.DscCliente;
                            model_linha.moDesconto_Comercial_Unitario_Valor = fatlin.TotalDscClienteUni;
                            model_linha.moDesconto_Comercial_Total_Valor = fatlin.TotalDscCliente;
                            // The overall discount adds the line discounts to the client's
                            // commercial discount: 3.00 from the line plus 1.50 commercial gives a
                            // unit value of 4.50. The total field below is built the same way from
                            // the two totals. Both read fields assigned just above, so they must
                            // stay after those assignments.
                            model_linha.moDesconto_Unitario_Valor = model_linha.moDesconto_Linha_Unitario_Valor + model_linha.moDesconto_Comercial_Unitario_Valor;
                            model_linha.moDesconto_Total_Valor = model_linha.moDesconto_Linha_Total_Valor + model_linha.moDesconto_Comercial_Total_Valor;
                            model_linha.nuDesconto_Percentagem = fatlin.PercentagemDescontosTot;
                            // VAT rate and amounts are copied from the order line. The header's
                            // moTotal_Iva was summed from these same TotalIva values, so header
                            // and lines agree as long as both come from linhas.
                            model_linha.nuIva_Taxa = fatlin.TaxaIva;
                            model_linha.moIva_Unitario_Valor = fatlin.TotalIvaUn;
                            model_linha.moIva_Total_Valor = fatlin.TotalIva;
                            // The three totals are TotalIliquido before discounts, TotalLiquido
                            // after discounts, and Total, the same value the header summed into
                            // moTotal_Liquido.
                            model_linha.moPreco_Total_Bruto = fatlin.TotalIliquido;
                            model_linha.moPreco_Total_Descontado = fatlin.TotalLiquido;
                            model_linha.moPreco_Total_Liquido = fatlin.Total;

                            lista_linhas.Add(model_linha);

                        }

                        // A shipping line is appended only when portes is greater than zero. It
                        // has quantity 1, every price and total equal to portes, no discounts and
                        // a zero VAT rate, so shipping VAT appears only in the header's
                        // moTotal_Iva_Portes.
                        if (portes > 0)
                        {
                            var model_linha = new Model.Zensazo.tbVendas_Linhas_Model();

                            model_linha.inEntidade = modelo_cab.inEntidade;
                            // Pre-increment, so the shipping line takes the number right after the
                            // last article line; three article lines put it at 4.
                            model_linha.inNumero_Linha = ++num_linha;
                            model_linha.inDocumento_Numero = ultimoDocumento;
                            model_linha.teDocumento_Tipo = cab.TipoDocumento;
                            model_linha.inGuia_Numero = 0;
                            model_linha.teGuia_Tipo = "";
                            model_linha.inEncomenda_Numero = 0;
                            model_linha.teEncomenda_Tipo = "";
                            model_linha.dhData = DateTime.Now;
                            model_linha.loEncomenda_Entrada = false;
                            model_linha.loEncomenda_Saida = false;
                            model_linha.loDocumento_Entrada = false;
                            model_linha.loDocumento_Saida = false;
                            model_linha.loGuia_Entrada = false;
                            model_linha.loGuia_Saida = false;
                            model_linha.inViatura = 0;
                            model_linha.moCompra_Preco = 0;
                            model_linha.nuCompra_Desconto = 0;
                            model_linha.inCompra_Fornecedor = 0;
                            model_linha.teCompra_Tipo = "";
                            model_linha.inCompra_Numero = 0;
                            model_linha.inCompras_Codigo = 0;
                            model_linha.byCompras_Tipo = 0;
                            model_linha.tePosicao = "";
                            model_linha.loIntegrado = false;
                            model_linha.byIntegracao_Tipo = 0;
                            model_linha.byPosto_Integrador = 0;
                            model_linha.loComprado = false;
                            model_linha.loMovimentou_Stock = false;
                            model_linha.loRequisitar = false;
                            model_linha.dhData_Execucao = DateTime.Now;
                            model_linha.inProduzido = 0;
                            model_linha.loProducao = false;
                            model_linha.inEquivalencia_Externa = 0;
                            model_linha.loAcumulacao = false;
                            model_linha.moRetencao = 0;
                            model_linha.nuRetencao_Taxa = 0;
                            model_linha.teTempos = "";
                            model_linha.nuTempo = 0;
                            model_linha.inCentro = 1;
                            model_linha.moPreco_Unitario_Bruto_Com_Iva = 0;
                            model_linha.moPreco_Total_Descontado_Com_Iva = 0;
                            model_linha.moPreco_Unitario_Bruto_Real = 0;
                            model_linha.moPreco_Unitario_Bruto_Unico = 0;
                            model_linha.dhData_Hora = DateTime.Now;
                            model_linha.teRequisicao = "";
                            model_linha.teProcesso = "";
                            model_linha.nuLargura = 1;
                            model_linha.nuAltura = 1;
                            model_linha.teComplementar_Serie = "";
                            model_linha.byArmazem = armLin.byCodigo;
                            model_linha.byFilial = armLin.byFilial;
                            model_linha.inFuncionario = 1;
                            model_linha.byVendedor = 1;
                            // Article number -1 marks the shipping line, as distinct from matched
                            // articles, from 0 for an unmatched article, and from -2 for the
                            // observations line below.
                            model_linha.inArtigo = -1;
                            model_linha.teArtigo_Codigo = "";
                            model_linha.teReferencia = "";
                            // The fixed description "PORTES" is the only text on this line;
                            // reference, code and unit stay empty.
                            model_linha.teDescricao = "PORTES";
                            model_linha.teUnidade = "";
                            model_linha.loGenerico = false;
                            model_linha.teComplementar_Referencia = "";
                            model_linha.teComplementar_Marca = "";
                            model_linha.loServico_Interno = false;
                            model_linha.loServico_Externo = false;
                            model_linha.loStock = false;
                            model_linha.loNumero_Serie = false;
                            model_linha.teReferencia_Fornecedor = "";
                            model_linha.moPreco_Medio = 0;
                            model_linha.moPreco_Unitario_Bruto = portes;
                            model_linha.moPreco_Unitario_Descontado = portes;
                            model_linha.moPreco_Unitario_Liquido = portes;
                            model_linha.nuQuantidade = 1;
                            model_linha.nuDesconto_Linha_Primeiro_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Segundo_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Terceiro_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Quarto_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Quinto_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Percentagem = 0;
                            model_linha.moDesconto_Linha_Unitario_Valor = 0;
                            model_linha.moDesconto_Linha_Total_Valor = 0;
                            model_linha.nuDesconto_Comercial_Percentagem = 0;
                            model_linha.moDesconto_Comercial_Unitario_Valor = 0;
                            model_linha.moDesconto_Comercial_Total_Valor = 0;
                            model_linha.moDesconto_Unitario_Valor = 0;
                            model_linha.moDesconto_Total_Valor = 0;
                            model_linha.nuDesconto_Percentagem = 0;
                            model_linha.nuIva_Taxa = (decimal)0;
                            model_linha.moIva_Unitario_Valor = 0;
                            model_linha.moIva_Total_Valor = 0;
                            model_linha.moPreco_Total_Bruto = portes;
                            model_linha.moPreco_Total_Descontado = portes;
                            model_linha.moPreco_Total_Liquido = portes;

                            lista_linhas.Add(model_linha);


                        }

                        // An observations line is appended whenever cab.Observacoes is neither
                        // null nor empty. Its description is the full observation text, which the
                        // header also stores in meObservacoes, and it follows the shipping line if
                        // there is one.
                        if (!string.IsNullOrEmpty(cab.Observacoes))
                        {
                            var model_linha = new Model.Zensazo.tbVendas_Linhas_Model();

                            model_linha.inEntidade = modelo_cab.inEntidade;
                            // Numbered after the last line before it.
                            model_linha.inNumero_Linha = ++num_linha;
                            model_linha.inDocumento_Numero = ultimoDocumento;
                            model_linha.teDocumento_Tipo = cab.TipoDocumento;
                            model_linha.inGuia_Numero = 0;
                            model_linha.teGuia_Tipo = "";
                            model_linha.inEncomenda_Numero = 0;
                            model_linha.teEncomenda_Tipo = "";
                            model_linha.dhData = DateTime.Now;
                            model_linha.loEncomenda_Entrada = false;
                            model_linha.loEncomenda_Saida = false;
                            model_linha.loDocumento_Entrada = false;
                            model_linha.loDocumento_Saida = false;
                            model_linha.loGuia_Entrada = false;
                            model_linha.loGuia_Saida = false;
                            model_linha.inViatura = 0;
                            model_linha.moCompra_Preco = 0;
                            model_linha.nuCompra_Desconto = 0;
                            model_linha.inCompra_Fornecedor = 0;
                            model_linha.teCompra_Tipo = "";
                            model_linha.inCompra_Numero = 0;
                            model_linha.inCompras_Codigo = 0;
                            model_linha.byCompras_Tipo = 0;
                            model_linha.tePosicao = "";
                            model_linha.loIntegrado = false;
                            model_linha.byIntegracao_Tipo = 0;
                            model_linha.byPosto_Integrador = 0;
                            model_linha.loComprado = false;
                            model_linha.loMovimentou_Stock = false;
                            model_linha.loRequisitar = false;
                            model_linha.dhData_Execucao = DateTime.Now;
                            model_linha.inProduzido = 0;
                            model_linha.loProducao = false;
                            model_linha.inEquivalencia_Externa = 0;
                            model_linha.loAcumulacao = false;
                            model_linha.moRetencao = 0;
                            model_linha.nuRetencao_Taxa = 0;
                            model_linha.teTempos = "";
                            model_linha.nuTempo = 0;
                            model_linha.inCentro = 1;
                            model_linha.moPreco_Unitario_Bruto_Com_Iva = 0;
                            model_linha.moPreco_Total_Descontado_Com_Iva = 0;
                            model_linha.moPreco_Unitario_Bruto_Real = 0;
                            model_linha.moPreco_Unitario_Bruto_Unico = 0;
                            model_linha.dhData_Hora = DateTime.Now;
                            model_linha.teRequisicao = "";
                            model_linha.teProcesso = "";
                            model_linha.nuLargura = 1;
                            model_linha.nuAltura = 1;
                            model_linha.teComplementar_Serie = "";
                            model_linha.byArmazem = armLin.byCodigo;
                            model_linha.byFilial = armLin.byFilial;
                            model_linha.inFuncionario = 1;
                            model_linha.byVendedor = 1;
                            // Article number -2 marks the observations line, keeping it apart from
                            // the -1 shipping line and from article lines.
                            model_linha.inArtigo = -2;
                            model_linha.teArtigo_Codigo = "";
                            model_linha.teReferencia = "";
                            model_linha.teDescricao = cab.Observacoes;
                            model_linha.teUnidade = "";
                            model_linha.loGenerico = false;
                            model_linha.teComplementar_Referencia = "";
                            model_linha.teComplementar_Marca = "";
                            model_linha.loServico_Interno = false;
                            model_linha.loServico_Externo = false;
                            model_linha.loStock = false;
                            model_linha.loNumero_Serie = false;
                            model_linha.teReferencia_Fornecedor = "";
                            model_linha.moPreco_Medio = 0;
                            model_linha.moPreco_Unitario_Bruto = portes;
                            model_linha.moPreco_Unitario_Descontado = portes;
                            model_linha.moPreco_Unitario_Liquido = portes;
                            model_linha.nuQuantidade = 1;
                            model_linha.nuDesconto_Linha_Primeiro_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Segundo_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Terceiro_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Quarto_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Quinto_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Percentagem = 0;
                            model_linha.moDesconto_Linha_Unitario_Valor = 0;
                            model_linha.moDesconto_Linha_Total_Valor = 0;
                            model_linha.nuDesconto_Comercial_Percentagem = 0;
                            model_linha.moDesconto_Comercial_Unitario_Valor = 0;
                            model_linha.moDesconto_Comercial_Total_Valor = 0;
                            model_linha.moDesconto_Unitario_Valor = 0;
                            model_linha.moDesconto_Total_Valor = 0;
                            model_linha.nuDesconto_Percentagem = 0;
                            model_linha.nuIva_Taxa = (decimal)0;
                            model_linha.moIva_Unitario_Valor = 0;
                            model_linha.moIva_Total_Valor = 0;
                            model_linha.moPreco_Total_Bruto = portes;
                            model_linha.moPreco_Total_Descontado = portes;
                            model_linha.moPreco_Total_Liquido = portes;

                            lista_linhas.Add(model_linha);
                        }


                        // The whole list is written in one call. Any erroOut other than "OK" makes
                        // the method return false; otherwise control leaves the branch and reaches
                        // return true.
                        vendinhasLinhasLogic.AdicionaLinha(lista_linhas, out erroOut);

                        if (erroOut != "OK")
                            return false;

                    }
                    else if (modelo_cab.byTipo == 1) //GUIA
                    {

                        // Guia branch: the same three kinds of line as the fatura branch, built as
                        // guia line models, with the counter starting again at zero.
                        var lista_linhas = new List<Model.Zensazo.tbVendas_Guias_Linhas_Model>();
                        int num_linha = 0;


                        // One guia line per order line, in the order linhas gives them.
                        foreach (var fatlin in linhas)
                        {

                            Model.Zensazo.tbArtigos_Model artIns;
                            // Same two-catalogue lookup as the fatura lines: Gestoc-flagged lines
                            // by IdProduto, the rest by brand id and brand name; a null result
                            // leads to fallback values.
                            if (fatlin.Gestoc)
                                artIns = artigosLogic.DevolveArtigoGenerico((int)fatlin.IdProduto);
                            else
                                artIns = artigosLogic.DevolveRegisto_Tecdoc(fatlin.nmIdMarca, fatlin.nmNomeMarca);


                            // Reset on every pass so that artIns being null and the flag being
                            // true always go together for the current line.
                            artigoNaoEncontrado = false;
                            if (artIns == null)
                                artigoNaoEncontrado = true;

                            num_linha++;

                            var model_linha = new Model.Zensazo.tbVendas_Guias_Linhas_Model();

                            // Header link for a guia line: inGuia_Numero holds the number
                            // AdicionaRegisto returned and teGuia_Tipo the order's document type,
                            // while inDocumento_Numero and teDocumento_Tipo stay 0 and empty.
                            model_linha.inEntidade = modelo_cab.inEntidade;
                            model_linha.inNumero_Linha = num_linha;
                            model_linha.inDocumento_Numero = 0;
                            model_linha.teDocumento_Tipo = "";
                            model_linha.inGuia_Numero = ultimoDocumento;
                            model_linha.teGuia_Tipo = cab.TipoDocumento;
                            model_linha.inEncomenda_Numero = 0;
                            model_linha.teEncomenda_Tipo = "";
                            // The line's registration goes into teProcesso, as in the other two
                            // branches.
                            model_linha.teProcesso = fatlin.Matricula;
                            model_linha.dhData = DateTime.Now;
                            model_linha.loEncomenda_Entrada = false;
                            model_linha.loEncomenda_Saida = false;
                            model_linha.teDocumento_Tipo = "";
                            model_linha.inDocumento_Numero = 0;
                            model_linha.loDocumento_Entrada = false;
                            model_linha.loDocumento_Saida = false;
                            model_linha.loGuia_Entrada = false;
                            model_linha.loGuia_Saida = false;
                            model_linha.inViatura = 0;
                            model_linha.moCompra_Preco = 0;
                            model_linha.nuCompra_Desconto = 0;
                            model_linha.inCompra_Fornecedor = 0;
                            model_linha.teCompra_Tipo = "";
                            model_linha.inCompra_Numero = 0;
                            model_linha.inCompras_Codigo = 0;
                            model_linha.byCompras_Tipo = 0;
                            model_linha.tePosicao = "";
                            model_linha.loIntegrado = false;
                            model_linha.byIntegracao_Tipo = 0;
                            model_linha.byPosto_Integrador = 0;
                            model_linha.loComprado = false;
                            model_linha.loMovimentou_Stock = false;
                            model_linha.loRequisitar = false;
                            model_linha.dhData_Execucao = DateTime.Now;
                            model_linha.inProduzido = 0;
                            model_linha.loProducao = false;
                            model_linha.inEquivalencia_Externa = 0;
                            model_linha.loAcumulacao = false;
                            model_linha.moRetencao = 0;
                            model_linha.nuRetencao_Taxa = 0;
                            model_linha.teTempos = "";
                            model_linha.nuTempo = 0;
                            model_linha.inCentro = 1;
                            model_linha.moPreco_Unitario_Bruto_Com_Iva = 0;
                            model_linha.moPreco_Total_Descontado_Com_Iva = 0;
                            model_linha.moPreco_Unitario_Bruto_Real = 0;
                            model_linha.moPreco_Unitario_Bruto_Unico = 0;
                            model_linha.dhData_Hora = DateTime.Now;
                            model_linha.teRequisicao = "";
                            model_linha.nuLargura = 1;
                            model_linha.nuAltura = 1;
                            model_linha.teComplementar_Serie = "";
                            // Every guia line takes the warehouse and branch of armLin, the same
                            // values the header received.
                            model_linha.byArmazem = armLin.byCodigo;
                            model_linha.byFilial = armLin.byFilial;
                            model_linha.inFuncionario = 1;
                            model_linha.byVendedor = 1;
                            // Same fallback rule as the fatura lines: a null article gives number
                            // 0, empty code, the brand name as reference and unit "UNI".
                            model_linha.inArtigo = artigoNaoEncontrado ? 0 : artIns.inNumero;
                            model_linha.teArtigo_Codigo = artigoNaoEncontrado ? "" : artIns.teCodigo;
                            model_linha.teReferencia = artigoNaoEncontrado ? fatlin.nmNomeMarca : artIns.teReferencia;
                            model_linha.teDescricao = fatlin.Designacao;
                            model_linha.teUnidade = artigoNaoEncontrado ? "UNI" : artIns.teUnidade;
                            model_linha.loGenerico = artigoNaoEncontrado ? false : artIns.loGenerico;
                            // The secondary reference is stripped of spaces and limited to 20
                            // characters, as in the fatura branch.
                            model_linha.teComplementar_Referencia = artigoNaoEncontrado ? "" : string.IsNullOrEmpty(artIns.teReferencia_Segunda) ? "" : artIns.teReferencia_Segunda.Replace(" ", "").Length > 20 ? artIns.teReferencia_Segunda.Replace(" ", "").Substring(0, 20) : artIns.teReferencia_Segunda.Replace(" ", "");
                            model_linha.teComplementar_Marca = artigoNaoEncontrado ? "" : artIns.teMarca_Descricao;
                            model_linha.loServico_Interno = artigoNaoEncontrado ? false : artIns.loServico_Interno;
                            model_linha.loServico_Externo = artigoNaoEncontrado ? false : artIns.loServico_Externo;
                            model_linha.loStock = artigoNaoEncontrado ? false : artIns.loStock;
                            model_linha.loNumero_Serie = artigoNaoEncontrado ? false : artIns.loNumero_Serie;
                            model_linha.teReferencia_Fornecedor = artigoNaoEncontrado ? fatlin.nmNomeMarca : "";
                            // Average cost follows the fatura rule: the line's unit price for
                            // loEcoValor articles, the article's moPreco_Custo_Medio for other
                            // matched articles, and 0 when there is no article.
                            if (!artigoNaoEncontrado && artIns.loEcoValor)
                                model_linha.moPreco_Medio = artigoNaoEncontrado ? 0 : fatlin.PrecoUni;
                            else if (!artigoNaoEncontrado && (artIns.loGenerico || artIns.loServico_Externo || artIns.loServico_Interno))
                                model_linha.moPreco_Medio = artigoNaoEncontrado ? 0 : artIns.moPreco_Custo_Medio;
                            else
                                model_linha.moPreco_Medio = artigoNaoEncontrado ? 0 : artIns.moPreco_Custo_Medio;
                            model_linha.moPreco_Unitario_Bruto = (float)fatlin.PrecoUni;
                            model_linha.moPreco_Unitario_Descontado = fatlin.PrecoUniDescontado;
                            model_linha.moPreco_Unitario_Liquido = fatlin.PrecoUniComIva;
                            model_linha.nuQuantidade = (float)fatlin.Quantidade;
                            model_linha.nuDesconto_Linha_Primeiro_Percentagem = fatlin.DscPrimeiro;
                            model_linha.nuDesconto_Linha_Segundo_Percentagem = (float)fatlin.DscSegundo;
                            model_linha.nuDesconto_Linha_Terceiro_Percentagem = (float)fatlin.DscTerceiro;
                            model_linha.nuDesconto_Linha_Quarto_Percentagem = (float)fatlin.DscQuarto;
                            model_linha.nuDesconto_Linha_Quinto_Percentagem = (float)fatlin.DscQuinto;
                            model_linha.nuDesconto_Linha_Percentagem = fatlin.PercentagemDescontosLin;
                            // Unit and total line discounts are again the sums of the five cascade
                            // amounts, and the combined fields below add the commercial discount
                            // to them.
                            model_linha.moDesconto_Linha_Unitario_Valor = fatlin.TotalPrimeiroDscUni + fatlin.TotalDscSegundoUni + fatlin.TotalDscTerceiroUni + fatlin.TotalDscQuartoUni + fatlin.TotalDscQuintoUni;
                            model_linha.moDesconto_Linha_Total_Valor = fatlin.TotalPrimeiroDsc + fatlin.TotalDscSegundo + fatlin.TotalDscTerceiro + fatlin.TotalDscQuarto + fatlin.TotalDscQuinto;
                            model_linha.nuDesconto_Comercial_Percentagem = (float)fatlin.DscCliente;
                            model_linha.moDesconto_Comercial_Unitario_Valor = fatlin.TotalDscClienteUni;
                            model_linha.moDesconto_Comercial_Total_Valor = fatlin.TotalDscCliente;
                            model_linha.moDesconto_Unitario_Valor = model_linha.moDesconto_Linha_Unitario_Valor + model_linha.moDesconto_Comercial_Unitario_Valor;
                            model_linha.moDesconto_Total_Valor = model_linha.moDesconto_Linha_Total_Valor + model_linha.moDesconto_Comercial_Total_Valor;
                            model_linha.nuDesconto_Percentagem = fatlin.PercentagemDescontosTot;
                            // VAT rate and amounts come from the order line, matching the TotalIva
                            // values the header summed.
                            model_linha.nuIva_Taxa = fatlin.TaxaIva;
                            model_linha.moIva_Unitario_Valor = fatlin.TotalIvaUn;
                            model_linha.moIva_Total_Valor = fatlin.TotalIva;
                            model_linha.moPreco_Total_Bruto = fatlin.TotalIliquido;
                            model_linha.moPreco_Total_Descontado = fatlin.TotalLiquido;
                            model_linha.moPreco_Total_Liquido = fatlin.Total;


                            lista_linhas.Add(model_linha);

                        }

                        // Shipping line for the guia, built like the fatura one but linked through
                        // inGuia_Numero; it takes the next number after the last article line.
                        if (portes > 0)
                        {
                            var model_linha = new Model.Zensazo.tbVendas_Guias_Linhas_Model();

                            model_linha.inEntidade = modelo_cab.inEntidade;
                            model_linha.inNumero_Linha = ++num_linha;
                            model_linha.inDocumento_Numero = 0;
                            model_linha.teDocumento_Tipo = "";
                            model_linha.inGuia_Numero = ultimoDocumento;
                            model_linha.teGuia_Tipo = cab.TipoDocumento;
                            model_linha.inEncomenda_Numero = 0;
                            model_linha.teEncomenda_Tipo = "";
                            model_linha.dhData = DateTime.Now;
                            model_linha.loEncomenda_Entrada = false;
                            model_linha.loEncomenda_Saida = false;
                            model_linha.teDocumento_Tipo = "";
                            model_linha.inDocumento_Numero = 0;
                            model_linha.loDocumento_Entrada = false;
                            model_linha.loDocumento_Saida = false;
                            model_linha.loGuia_Entrada = false;
                            model_linha.loGuia_Saida = false;
                            model_linha.inViatura = 0;
                            model_linha.moCompra_Preco = 0;
                            model_linha.nuCompra_Desconto = 0;
                            model_linha.inCompra_Fornecedor = 0;
                            model_linha.teCompra_Tipo = "";
                            model_linha.inCompra_Numero = 0;
                            model_linha.inCompras_Codigo = 0;
                            model_linha.byCompras_Tipo = 0;
                            model_linha.tePosicao = "";
                            model_linha.loIntegrado = false;
                            model_linha.byIntegracao_Tipo = 0;
                            model_linha.byPosto_Integrador = 0;
                            model_linha.loComprado = false;
                            model_linha.loMovimentou_Stock = false;
                            model_linha.loRequisitar = false;
                            model_linha.dhData_Execucao = DateTime.Now;
                            model_linha.inProduzido = 0;
                            model_linha.loProducao = false;
                            model_linha.inEquivalencia_Externa = 0;
                            model_linha.loAcumulacao = false;
                            model_linha.moRetencao = 0;
                            model_linha.nuRetencao_Taxa = 0;
                            model_linha.teTempos = "";
                            model_linha.nuTempo = 0;
                            model_linha.inCentro = 1;
                            model_linha.moPreco_Unitario_Bruto_Com_Iva = 0;
                            model_linha.moPreco_Total_Descontado_Com_Iva = 0;
                            model_linha.moPreco_Unitario_Bruto_Real = 0;
                            model_linha.moPreco_Unitario_Bruto_Unico = 0;
                            model_linha.dhData_Hora = DateTime.Now;
                            model_linha.teRequisicao = "";
                            model_linha.teProcesso = "";
                            model_linha.nuLargura = 1;
                            model_linha.nuAltura = 1;
                            model_linha.teComplementar_Serie = "";
                            model_linha.byArmazem = armLin.byCodigo;
                            model_linha.byFilial = armLin.byFilial;
                            model_linha.inFuncionario = 1;
                            model_linha.byVendedor = 1;
                            // -1 identifies the shipping line in the guia table as well.
                            model_linha.inArtigo = -1;
                            model_linha.teArtigo_Codigo = "";
                            model_linha.teReferencia = "";
                            model_linha.teDescricao = "PORTES";
                            model_linha.teUnidade = "";
                            model_linha.loGenerico = false;
                            model_linha.teComplementar_Referencia = "";
                            model_linha.teComplementar_Marca = "";
                            model_linha.loServico_Interno = false;
                            model_linha.loServico_Externo = false;
                            model_linha.loStock = false;
                            model_linha.loNumero_Serie = false;
                            model_linha.teReferencia_Fornecedor = "";
                            model_linha.moPreco_Medio = 0;
                            model_linha.moPreco_Unitario_Bruto = (float)portes;
                            model_linha.moPreco_Unitario_Descontado = portes;
                            model_linha.moPreco_Unitario_Liquido = portes;
                            model_linha.nuQuantidade = 1;
                            model_linha.nuDesconto_Linha_Primeiro_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Segundo_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Terceiro_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Quarto_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Quinto_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Percentagem = 0;
                            model_linha.moDesconto_Linha_Unitario_Valor = 0;
                            model_linha.moDesconto_Linha_Total_Valor = 0;
                            model_linha.nuDesconto_Comercial_Percentagem = 0;
                            model_linha.moDesconto_Comercial_Unitario_Valor = 0;
                            model_linha.moDesconto_Comercial_Total_Valor = 0;
                            model_linha.moDesconto_Unitario_Valor = 0;
                            model_linha.moDesconto_Total_Valor = 0;
                            model_linha.nuDesconto_Percentagem = 0;
                            model_linha.nuIva_Taxa = (decimal)0;
                            model_linha.moIva_Unitario_Valor = 0;
                            model_linha.moIva_Total_Valor = 0;
                            model_linha.moPreco_Total_Bruto = portes;
                            model_linha.moPreco_Total_Descontado = portes;
                            model_linha.moPreco_Total_Liquido = portes;

                            lista_linhas.Add(model_linha);


                        }

                        // Observations line for the guia. It takes the number after the shipping
                        // line when one was added, otherwise the number right after the last
                        // article line.
                        if (!string.IsNullOrEmpty(cab.Observacoes))
                        {

                            var model_linha = new Model.Zensazo.tbVendas_Guias_Linhas_Model();

                            model_linha.inEntidade = modelo_cab.inEntidade;
                            model_linha.inNumero_Linha = ++num_linha;
                            // Only the guia pair is set early here; the document pair is set to 0
                            // and empty a few assignments later, so every link field ends up
                            // defined.
                            model_linha.inGuia_Numero = ultimoDocumento;
                            model_linha.teGuia_Tipo = cab.TipoDocumento;
                            model_linha.inEncomenda_Numero = 0;
                            model_linha.teEncomenda_Tipo = "";
                            model_linha.dhData = DateTime.Now;
                            model_linha.loEncomenda_Entrada = false;
                            model_linha.loEncomenda_Saida = false;
                            model_linha.teDocumento_Tipo = "";
                            model_linha.inDocumento_Numero = 0;
                            model_linha.loDocumento_Entrada = false;
                            model_linha.loDocumento_Saida = false;
                            model_linha.loGuia_Entrada = false;
                            model_linha.loGuia_Saida = false;
                            model_linha.inViatura = 0;
                            model_linha.moCompra_Preco = 0;
                            model_linha.nuCompra_Desconto = 0;
                            model_linha.inCompra_Fornecedor = 0;
                            model_linha.teCompra_Tipo = "";
                            model_linha.inCompra_Numero = 0;
                            model_linha.inCompras_Codigo = 0;
                            model_linha.byCompras_Tipo = 0;
                            model_linha.tePosicao = "";
                            model_linha.loIntegrado = false;
                            model_linha.byIntegracao_Tipo = 0;
                            model_linha.byPosto_Integrador = 0;
                            model_linha.loComprado = false;
                            model_linha.loMovimentou_Stock = false;
                            model_linha.loRequisitar = false;
                            model_linha.dhData_Execucao = DateTime.Now;
                            model_linha.inProduzido = 0;
                            model_linha.loProducao = false;
                            model_linha.inEquivalencia_Externa = 0;
                            model_linha.loAcumulacao = false;
                            model_linha.moRetencao = 0;
                            model_linha.nuRetencao_Taxa = 0;
                            model_linha.teTempos = "";
                            model_linha.nuTempo = 0;
                            model_linha.inCentro = 1;
                            model_linha.moPreco_Unitario_Bruto_Com_Iva = 0;
                            model_linha.moPreco_Total_Descontado_Com_Iva = 0;
                            model_linha.moPreco_Unitario_Bruto_Real = 0;
                            model_linha.moPreco_Unitario_Bruto_Unico = 0;
                            model_linha.dhData_Hora = DateTime.Now;
                            model_linha.teRequisicao = "";
                            model_linha.teProcesso = "";
                            model_linha.nuLargura = 1;
                            model_linha.nuAltura = 1;
                            model_linha.teComplementar_Serie = "";
                            model_linha.byArmazem = armLin.byCodigo;
                            model_linha.byFilial = armLin.byFilial;
                            model_linha.inFuncionario = 1;
                            model_linha.byVendedor = 1;
                            // -2 identifies the observations line, the same marker the fatura
                            // branch uses.
                            model_linha.inArtigo = -2;
                            model_linha.teArtigo_Codigo = "";
                            model_linha.teReferencia = "";
                            model_linha.teDescricao = cab.Observacoes;
                            model_linha.teUnidade = "";
                            model_linha.loGenerico = false;
                            model_linha.teComplementar_Referencia = "";
                            model_linha.teComplementar_Marca = "";
                            model_linha.loServico_Interno = false;
                            model_linha.loServico_Externo = false;
                            model_linha.loStock = false;
                            model_linha.loNumero_Serie = false;
                            model_linha.teReferencia_Fornecedor = "";
                            model_linha.moPreco_Medio = 0;
                            model_linha.moPreco_Unitario_Bruto = (float)portes;
                            model_linha.moPreco_Unitario_Descontado = portes;
                            model_linha.moPreco_Unitario_Liquido = portes;
                            model_linha.nuQuantidade = 1;
                            model_linha.nuDesconto_Linha_Primeiro_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Segundo_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Terceiro_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Quarto_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Quinto_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Percentagem = 0;
                            model_linha.moDesconto_Linha_Unitario_Valor = 0;
                            model_linha.moDesconto_Linha_Total_Valor = 0;
                            model_linha.nuDesconto_Comercial_Percentagem = 0;
                            model_linha.moDesconto_Comercial_Unitario_Valor = 0;
                            model_linha.moDesconto_Comercial_Total_Valor = 0;
                            model_linha.moDesconto_Unitario_Valor = 0;
                            model_linha.moDesconto_Total_Valor = 0;
                            model_linha.nuDesconto_Percentagem = 0;
                            model_linha.nuIva_Taxa = (decimal)0;
                            model_linha.moIva_Unitario_Valor = 0;
                            model_linha.moIva_Total_Valor = 0;
                            model_linha.moPreco_Total_Bruto = portes;
                            model_linha.moPreco_Total_Descontado = portes;
                            model_linha.moPreco_Total_Liquido = portes;


                            lista_linhas.Add(model_linha);
                        }

                        // Batch insert through the guia lines helper. The same "OK" test decides
                        // between going on to return true and returning false.
                        guiasLinhasLogic.AdicionaLinha(lista_linhas, out erroOut);

                        if (erroOut != "OK")
                            return false;
                    }
                    else if (modelo_cab.byTipo == 2) //ENCOMENDA
                    {

                        // Encomenda branch: the header number goes into inEncomenda_Numero and the
                        // document type into teEncomenda_Tipo, while the fatura and guia pairs
                        // stay at 0 and empty.
                        var lista_linhas = new List<Model.Zensazo.tbVendas_Encomendas_Linhas_Model>();
                        // Counter starts at zero, so encomenda lines are numbered from 1 in the
                        // same sequence as the other branches.
                        int num_linha = 0;


                        // One encomenda line per order line, in list order.
                        foreach (var fatlin in linhas)
                        {

                            Model.Zensazo.tbArtigos_Model artIns;
                            // Article lookup matches the other branches, so a given order line
                            // resolves to the same article whatever the document type.
                            if (fatlin.Gestoc)
                                artIns = artigosLogic.DevolveArtigoGenerico((int)fatlin.IdProduto);
                            else
                                artIns = artigosLogic.DevolveRegisto_Tecdoc(fatlin.nmIdMarca, fatlin.nmNomeMarca);


                            // Fresh flag for each line, so every guarded read of artIns below
                            // reflects this line's own lookup.
                            artigoNaoEncontrado = false;
                            if (artIns == null)
                                artigoNaoEncontrado = true;

                            num_linha++;

                            var model_linha = new Model.Zensazo.tbVendas_Encomendas_Linhas_Model();

                            model_linha.inEntidade = modelo_cab.inEntidade;
                            model_linha.inNumero_Linha = num_linha;
                            model_linha.inDocumento_Numero = 0;
                            model_linha.teDocumento_Tipo = "";
                            model_linha.inGuia_Numero = 0;
                            model_linha.teGuia_Tipo = "";
                            // Header link for an encomenda line, using the number returned by the
                            // header insert.
                            model_linha.inEncomenda_Numero = ultimoDocumento;
                            model_linha.teEncomenda_Tipo = cab.TipoDocumento;
                            // The registration goes into teProcesso, as in the fatura and guia
                            // lines.
                            model_linha.teProcesso = fatlin.Matricula;
                            model_linha.dhData = DateTime.Now;
                            model_linha.loEncomenda_Entrada = false;
                            model_linha.loEncomenda_Saida = false;
                            model_linha.teDocumento_Tipo = "";
                            model_linha.inDocumento_Numero = 0;
                            model_linha.loDocumento_Entrada = false;
                            model_linha.loDocumento_Saida = false;
                            model_linha.loGuia_Entrada = false;
                            model_linha.loGuia_Saida = false;
                            model_linha.inViatura = 0;
                            model_linha.moCompra_Preco = 0;
                            model_linha.nuCompra_Desconto = 0;
                            model_linha.inCompra_Fornecedor = 0;
                            model_linha.teCompra_Tipo = "";
                            model_linha.inCompra_Numero = 0;
                            model_linha.inCompras_Codigo = 0;
                            model_linha.byCompras_Tipo = 0;
                            model_linha.tePosicao = "";
                            model_linha.loIntegrado = false;
                            model_linha.byIntegracao_Tipo = 0;
                            model_linha.byPosto_Integrador = 0;
                            model_linha.loComprado = false;
                            model_linha.loMovimentou_Stock = false;
                            model_linha.loRequisitar = false;
                            model_linha.dhData_Execucao = DateTime.Now;
                            model_linha.inProduzido = 0;
                            model_linha.loProducao = false;
                            model_linha.inEquivalencia_Externa = 0;
                            model_linha.loAcumulacao = false;
                            model_linha.moRetencao = 0;
                            model_linha.nuRetencao_Taxa = 0;
                            model_linha.teTempos = "";
                            model_linha.nuTempo = 0;
                            model_linha.inCentro = 1;
                            model_linha.moPreco_Unitario_Bruto_Com_Iva = 0;
                            model_linha.moPreco_Total_Descontado_Com_Iva = 0;
                            model_linha.moPreco_Unitario_Bruto_Real = 0;
                            model_linha.moPreco_Unitario_Bruto_Unico = 0;
                            model_linha.dhData_Hora = DateTime.Now;
                            model_linha.teRequisicao = "";
                            model_linha.nuLargura = 1;
                            model_linha.nuAltura = 1;
                            model_linha.teComplementar_Serie = "";
                            model_linha.byArmazem = armLin.byCodigo;
                            model_linha.byFilial = armLin.byFilial;
                            model_linha.inFuncionario = 1;
                            model_linha.byVendedor = 1;
                            // Unmatched articles get number 0, empty code, the brand name as
                            // reference and unit "UNI", with every flag false.
                            model_linha.inArtigo = artigoNaoEncontrado ? 0 : artIns.inNumero;
                            model_linha.teArtigo_Codigo = artigoNaoEncontrado ? "" : artIns.teCodigo;
                            model_linha.teReferencia = artigoNaoEncontrado ? fatlin.nmNomeMarca : artIns.teReferencia;
                            model_linha.teDescricao = fatlin.Designacao;
                            model_linha.teUnidade = artigoNaoEncontrado ? "UNI" : artIns.teUnidade;
                            model_linha.loGenerico = artigoNaoEncontrado ? false : artIns.loGenerico;

                            // Spaces removed from the secondary reference and the result cut to 20
                            // characters; a null or empty value gives "".
                            model_linha.teComplementar_Referencia = artigoNaoEncontrado ? "" : string.IsNullOrEmpty(artIns.teReferencia_Segunda) ? "" : artIns.teReferencia_Segunda.Replace(" ", "").Length > 20 ? artIns.teReferencia_Segunda.Replace(" ", "").Substring(0, 20) : artIns.teReferencia_Segunda.Replace(" ", "");
                            model_linha.teComplementar_Marca = artigoNaoEncontrado ? "" : artIns.teMarca_Descricao;
                            model_linha.loServico_Interno = artigoNaoEncontrado ? false : artIns.loServico_Interno;
                            model_linha.loServico_Externo = artigoNaoEncontrado ? false : artIns.loServico_Externo;
                            model_linha.loStock = artigoNaoEncontrado ? false : artIns.loStock;
                            model_linha.loNumero_Serie = artigoNaoEncontrado ? false : artIns.loNumero_Serie;
                            // A supplier reference is written only for unmatched lines, where it
                            // repeats the brand name.
                            model_linha.teReferencia_Fornecedor = artigoNaoEncontrado ? fatlin.nmNomeMarca : "";
                            // Same average-cost rule: eco-value articles take the line's unit
                            // price, other matched articles their average cost, and a missing
                            // article gets 0.
                            if (!artigoNaoEncontrado && artIns.loEcoValor)
                                model_linha.moPreco_Medio = artigoNaoEncontrado ? 0 : fatlin.PrecoUni;
                            else if (!artigoNaoEncontrado && (artIns.loGenerico || artIns.loServico_Externo || artIns.loServico_Interno))
                                model_linha.moPreco_Medio = artigoNaoEncontrado ? 0 : artIns.moPreco_Custo_Medio;
                            else
                                model_linha.moPreco_Medio = artigoNaoEncontrado ? 0 : artIns.moPreco_Custo_Medio;
                            model_linha.moPreco_Unitario_Bruto = fatlin.PrecoUni;
                            model_linha.moPreco_Unitario_Descontado = fatlin.PrecoUniDescontado;
                            model_linha.moPreco_Unitario_Liquido = fatlin.PrecoUniComIva;
                            model_linha.nuQuantidade = (float)fatlin.Quantidade;
                            model_linha.nuDesconto_Linha_Primeiro_Percentagem = fatlin.DscPrimeiro;
                            model_linha.nuDesconto_Linha_Segundo_Percentagem = (float)fatlin.DscSegundo;
                            model_linha.nuDesconto_Linha_Terceiro_Percentagem = (float)fatlin.DscTerceiro;
                            model_linha.nuDesconto_Linha_Quarto_Percentagem = (float)fatlin.DscQuarto;
                            model_linha.nuDesconto_Linha_Quinto_Percentagem = (float)fatlin.DscQuinto;
                            model_linha.nuDesconto_Linha_Percentagem = fatlin.PercentagemDescontosLin;
                            // Five per-unit cascade amounts summed into the line's unit discount,
                            // as in the other branches.
                            model_linha.moDesconto_Linha_Unitario_Valor = fatlin.TotalPrimeiroDscUni + fatlin.TotalDscSegundoUni + fatlin.TotalDscTerceiroUni + fatlin.TotalDscQuartoUni + fatlin.TotalDscQuintoUni;
                            model_linha.moDesconto_Linha_Total_Valor = fatlin.TotalPrimeiroDsc + fatlin.TotalDscSegundo + fatlin.TotalDscTerceiro + fatlin.TotalDscQuarto + fatlin.TotalDscQuinto;
                            model_linha.nuDesconto_Comercial_Percentagem = (float)fatlin.DscCliente;
                            model_linha.moDesconto_Comercial_Unitario_Valor = fatlin.TotalDscClienteUni;
                            model_linha.moDesconto_Comercial_Total_Valor = fatlin.TotalDscCliente;
                            // The combined discounts read the line and commercial fields just
                            // assigned, so they must stay after them.
                            model_linha.moDesconto_Unitario_Valor = model_linha.moDesconto_Linha_Unitario_Valor + model_linha.moDesconto_Comercial_Unitario_Valor;
                            model_linha.moDesconto_Total_Valor = model_linha.moDesconto_Linha_Total_Valor + model_linha.moDesconto_Comercial_Total_Valor;
                            model_linha.nuDesconto_Percentagem = fatlin.PercentagemDescontosTot;
                            // VAT fields come from the order line, matching the header's summed
                            // moTotal_Iva.
                            model_linha.nuIva_Taxa = fatlin.TaxaIva;
                            model_linha.moIva_Unitario_Valor = fatlin.TotalIvaUn;
                            model_linha.moIva_Total_Valor = fatlin.TotalIva;
                            // The line totals repeat the fatura mapping: gross, discounted, then
                            // Total.
                            model_linha.moPreco_Total_Bruto = fatlin.TotalIliquido;
                            model_linha.moPreco_Total_Descontado = fatlin.TotalLiquido;
                            model_linha.moPreco_Total_Liquido = fatlin.Total;

                            lista_linhas.Add(model_linha);

                        }

                        // The encomenda gets a shipping line only when portes is greater than
                        // zero, numbered after the last article line.
                        if (portes > 0)
                        {
                            var model_linha = new Model.Zensazo.tbVendas_Encomendas_Linhas_Model();

                            model_linha.inEntidade = modelo_cab.inEntidade;
                            model_linha.inNumero_Linha = ++num_linha;
                            model_linha.inDocumento_Numero = 0;
                            model_linha.teDocumento_Tipo = "";
                            model_linha.inGuia_Numero = 0;
                            model_linha.teGuia_Tipo = "";
                            // The shipping line links to the header through the encomenda pair, as
                            // the article lines do.
                            model_linha.inEncomenda_Numero = ultimoDocumento;
                            model_linha.teEncomenda_Tipo = cab.TipoDocumento;
                            model_linha.dhData = DateTime.Now;
                            model_linha.loEncomenda_Entrada = false;
                            model_linha.loEncomenda_Saida = false;
                            model_linha.teDocumento_Tipo = "";
                            model_linha.inDocumento_Numero = 0;
                            model_linha.loDocumento_Entrada = false;
                            model_linha.loDocumento_Saida = false;
                            model_linha.loGuia_Entrada = false;
                            model_linha.loGuia_Saida = false;
                            model_linha.inViatura = 0;
                            model_linha.moCompra_Preco = 0;
                            model_linha.nuCompra_Desconto = 0;
                            model_linha.inCompra_Fornecedor = 0;
                            model_linha.teCompra_Tipo = "";
                            model_linha.inCompra_Numero = 0;
                            model_linha.inCompras_Codigo = 0;
                            model_linha.byCompras_Tipo = 0;
                            model_linha.tePosicao = "";
                            model_linha.loIntegrado = false;
                            model_linha.byIntegracao_Tipo = 0;
                            model_linha.byPosto_Integrador = 0;
                            model_linha.loComprado = false;
                            model_linha.loMovimentou_Stock = false;
                            model_linha.loRequisitar = false;
                            model_linha.dhData_Execucao = DateTime.Now;
                            model_linha.inProduzido = 0;
                            model_linha.loProducao = false;
                            model_linha.inEquivalencia_Externa = 0;
                            model_linha.loAcumulacao = false;
                            model_linha.moRetencao = 0;
                            model_linha.nuRetencao_Taxa = 0;
                            model_linha.teTempos = "";
                            model_linha.nuTempo = 0;
                            model_linha.inCentro = 1;
                            model_linha.moPreco_Unitario_Bruto_Com_Iva = 0;
                            model_linha.moPreco_Total_Descontado_Com_Iva = 0;
                            model_linha.moPreco_Unitario_Bruto_Real = 0;
                            model_linha.moPreco_Unitario_Bruto_Unico = 0;
                            model_linha.dhData_Hora = DateTime.Now;
                            model_linha.teRequisicao = "";
                            model_linha.teProcesso = "";
                            model_linha.nuLargura = 1;
                            model_linha.nuAltura = 1;
                            model_linha.teComplementar_Serie = "";
                            model_linha.byArmazem = armLin.byCodigo;
                            model_linha.byFilial = armLin.byFilial;
                            model_linha.inFuncionario = 1;
                            model_linha.byVendedor = 1;
                            // -1 marks the shipping line in the encomenda table.
                            model_linha.inArtigo = -1;
                            model_linha.teArtigo_Codigo = "";
                            model_linha.teReferencia = "";
                            model_linha.teDescricao = "PORTES";
                            model_linha.teUnidade = "";
                            model_linha.loGenerico = false;
                            model_linha.teComplementar_Referencia = "";
                            model_linha.teComplementar_Marca = "";
                            model_linha.loServico_Interno = false;
                            model_linha.loServico_Externo = false;
                            model_linha.loStock = false;
                            model_linha.loNumero_Serie = false;
                            model_linha.teReferencia_Fornecedor = "";
                            model_linha.moPreco_Medio = 0;
                            model_linha.moPreco_Unitario_Bruto = portes;
                            model_linha.moPreco_Unitario_Descontado = portes;
                            model_linha.moPreco_Unitario_Liquido = portes;
                            model_linha.nuQuantidade = 1;
                            model_linha.nuDesconto_Linha_Primeiro_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Segundo_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Terceiro_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Quarto_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Quinto_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Percentagem = 0;
                            model_linha.moDesconto_Linha_Unitario_Valor = 0;
                            model_linha.moDesconto_Linha_Total_Valor = 0;
                            model_linha.nuDesconto_Comercial_Percentagem = 0;
                            model_linha.moDesconto_Comercial_Unitario_Valor = 0;
                            model_linha.moDesconto_Comercial_Total_Valor = 0;
                            model_linha.moDesconto_Unitario_Valor = 0;
                            model_linha.moDesconto_Total_Valor = 0;
                            model_linha.nuDesconto_Percentagem = 0;
                            model_linha.nuIva_Taxa = (decimal)0;
                            model_linha.moIva_Unitario_Valor = 0;
                            model_linha.moIva_Total_Valor = 0;
                            model_linha.moPreco_Total_Bruto = portes;
                            model_linha.moPreco_Total_Descontado = portes;
                            model_linha.moPreco_Total_Liquido = portes;

                            lista_linhas.Add(model_linha);



                        }

                        // The encomenda gets an observations line whenever cab.Observacoes has
                        // text, numbered after every line before it.
                        if (!string.IsNullOrEmpty(cab.Observacoes))
                        {
                            var model_linha = new Model.Zensazo.tbVendas_Encomendas_Linhas_Model();

                            model_linha.inEntidade = modelo_cab.inEntidade;
                            model_linha.inNumero_Linha = ++num_linha;
                            model_linha.inEncomenda_Numero = ultimoDocumento;
                            model_linha.teEncomenda_Tipo = cab.TipoDocumento;
                            model_linha.dhData = DateTime.Now;
                            model_linha.loEncomenda_Entrada = false;
                            model_linha.loEncomenda_Saida = false;
                            model_linha.teDocumento_Tipo = "";
                            model_linha.inDocumento_Numero = 0;
                            model_linha.loDocumento_Entrada = false;
                            model_linha.loDocumento_Saida = false;
                            model_linha.loGuia_Entrada = false;
                            model_linha.loGuia_Saida = false;
                            model_linha.inViatura = 0;
                            model_linha.moCompra_Preco = 0;
                            model_linha.nuCompra_Desconto = 0;
                            model_linha.inCompra_Fornecedor = 0;
                            model_linha.teCompra_Tipo = "";
                            model_linha.inCompra_Numero = 0;
                            model_linha.inCompras_Codigo = 0;
                            model_linha.byCompras_Tipo = 0;
                            model_linha.tePosicao = "";
                            model_linha.loIntegrado = false;
                            model_linha.byIntegracao_Tipo = 0;
                            model_linha.byPosto_Integrador = 0;
                            model_linha.loComprado = false;
                            model_linha.loMovimentou_Stock = false;
                            model_linha.loRequisitar = false;
                            model_linha.dhData_Execucao = DateTime.Now;
                            model_linha.inProduzido = 0;
                            model_linha.loProducao = false;
                            model_linha.inEquivalencia_Externa = 0;
                            model_linha.loAcumulacao = false;
                            model_linha.moRetencao = 0;
                            model_linha.nuRetencao_Taxa = 0;
                            model_linha.teTempos = "";
                            model_linha.nuTempo = 0;
                            model_linha.inCentro = 1;
                            model_linha.moPreco_Unitario_Bruto_Com_Iva = 0;
                            model_linha.moPreco_Total_Descontado_Com_Iva = 0;
                            model_linha.moPreco_Unitario_Bruto_Real = 0;
                            model_linha.moPreco_Unitario_Bruto_Unico = 0;
                            model_linha.dhData_Hora = DateTime.Now;
                            model_linha.teRequisicao = "";
                            model_linha.teProcesso = "";
                            model_linha.nuLargura = 1;
                            model_linha.nuAltura = 1;
                            model_linha.teComplementar_Serie = "";
                            model_linha.byArmazem = armLin.byCodigo;
                            model_linha.byFilial = armLin.byFilial;
                            model_linha.inFuncionario = 1;
                            model_linha.byVendedor = 1;
                            // -2 marks the observations line in the encomenda table.
                            model_linha.inArtigo = -2;
                            model_linha.teArtigo_Codigo = "";
                            model_linha.teReferencia = "";
                            model_linha.teDescricao = cab.Observacoes;
                            model_linha.teUnidade = "";
                            model_linha.loGenerico = false;
                            model_linha.teComplementar_Referencia = "";
                            model_linha.teComplementar_Marca = "";
                            model_linha.loServico_Interno = false;
                            model_linha.loServico_Externo = false;
                            model_linha.loStock = false;
                            model_linha.loNumero_Serie = false;
                            model_linha.teReferencia_Fornecedor = "";
                            model_linha.moPreco_Medio = 0;
                            model_linha.moPreco_Unitario_Bruto = portes;
                            model_linha.moPreco_Unitario_Descontado = portes;
                            model_linha.moPreco_Unitario_Liquido = portes;
                            model_linha.nuQuantidade = 1;
                            model_linha.nuDesconto_Linha_Primeiro_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Segundo_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Terceiro_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Quarto_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Quinto_Percentagem = 0;
                            model_linha.nuDesconto_Linha_Percentagem = 0;
                            model_linha.moDesconto_Linha_Unitario_Valor = 0;
                            model_linha.moDesconto_Linha_Total_Valor = 0;
                            model_linha.nuDesconto_Comercial_Percentagem = 0;
                            model_linha.moDesconto_Comercial_Unitario_Valor = 0;
                            model_linha.moDesconto_Comercial_Total_Valor = 0;
                            model_linha.moDesconto_Unitario_Valor = 0;
                            model_linha.moDesconto_Total_Valor = 0;
                            model_linha.nuDesconto_Percentagem = 0;
                            model_linha.nuIva_Taxa = (decimal)0;
                            model_linha.moIva_Unitario_Valor = 0;
                            model_linha.moIva_Total_Valor = 0;
                            model_linha.moPreco_Total_Bruto = portes;
                            model_linha.moPreco_Total_Descontado = portes;
                            model_linha.moPreco_Total_Liquido = portes;

                            lista_linhas.Add(model_linha);
                        }


                        // Batch insert through the encomenda lines helper; anything other than
                        // "OK" in erroOut returns false.
                        encLinhasLogic.AdicionaLinha(lista_linhas, out erroOut);

                        if (erroOut != "OK")
                            return false;

                    }
                    else
                    {
                        // A document type whose byTipo is not 0, 1 or 2 has no line table here, so
                        // no lines are written and the method returns false.
                        return false;
                    }

                    // Reached only after one of the three branches has inserted its lines with
                    // "OK"; what the vehicle calls reported plays no part in this result.
                    return true;
                }

            }



            // Reached when no client is found or the header insert fails. Every path through the
            // branches leaves through its own return, so a successful line insert never arrives
            // here.
            return false;
        }

    }
}
