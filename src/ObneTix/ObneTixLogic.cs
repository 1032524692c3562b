/*
 * Creates one sales document in the local tables from an incoming header (CabecalhosModel) and its
 * lines (LinhasModel). IntegraEncomendas first reads a configured document-type code and looks up
 * the customer, restriction, payment condition, shipping method, document type, operator and
 * warehouse records. It then validates them in a fixed order and stops at the first failure. It
 * saves a header built from those records and the summed line totals, then uses the number that
 * save returns to key every line record. The document type's byTipo decides whether lines go to
 * the invoice, guide or order line table, and each checked failure returns 0 with a message in
 * saiMens.
 */
using Logic.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocSistema;
using Model.Zensazo;
using Model.ObneTix;
using System.Collections.Generic;
using System.Linq;

namespace Logic.ObneTix
{
    /// <summary>
    /// Holds no fields: every call to IntegraEncomendas creates its own logic objects, so calls
    /// share no state through this class.
    /// </summary>
    public class ObneTixLogic
    {
        /// <summary>
        /// Returns the number of the saved header and sets saiMens to "OK" on success. On a checked
        /// failure it returns 0 and saiMens carries the reason, so callers test the return value or
        /// the exact text OK. All lookups run before any check. The header is written before any
        /// line because each line needs the header number.
        /// </summary>
        public int IntegraEncomendas(CabecalhosModel cabecalhoModel, List<LinhasModel> linhasModel, out string saiMens)
        {
            // One instance per lookup or write table, all local to this call.
            tbArtigos_Logic artigosLogic = new tbArtigos_Logic();
            tbClientes_Logic clienteLogic = new tbClientes_Logic();
            tbRestricoes_Logic restricaoLogic = new tbRestricoes_Logic();
            tbCondicoes_Pagamento_Logic condicoesPagamentoLogic = new tbCondicoes_Pagamento_Logic();
            tbExpedicoes_Logic expedicoesLogic = new tbExpedicoes_Logic();
            tbCCCliDocumentos_Logic ccCliDocLogic = new tbCCCliDocumentos_Logic();
            tbArmazens_Logic armazensLogic = new tbArmazens_Logic();
            tbVendas_Cabecalhos_Logic cabecalhosLogic = new tbVendas_Cabecalhos_Logic();
            // These three line logic objects match the three byTipo branches further down; at most
            // one of them is used in a call.
            tbVendas_Linhas_Logic linhasLogic = new tbVendas_Linhas_Logic();
            tbVendas_Guias_Linhas_Logic linhasGuiasLogic = new tbVendas_Guias_Linhas_Logic();
            tbVendas_Encomendas_Linhas_Logic linhasEncLogic = new tbVendas_Encomendas_Linhas_Logic();
            tbGlobais_Logic globaisLogic = new tbGlobais_Logic();
            Configuracoes_Logic configLogic = new Configuracoes_Logic();
            tbOperadores_Logic operadoresLogic = new tbOperadores_Logic();

            // The Valor read here has three roles: it is the key for the document-type lookup
            // below, it is stored as teDocumento_Tipo on the header, and in the invoice branch it
            // becomes each line's teDocumento_Tipo.
            var tipoDocumentoIntegracao = configLogic.DevolveRegistoUnico("ObneTix_DocuemntosGerarEncomenda").Valor;

            // Each lookup takes the first matching record, or the type's default when nothing
            // matches. The checks further down treat a default record or a zero code as not found.
            var cliente = clienteLogic.DevolveRegistos(string.Empty, cabecalhoModel.IdCliente, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, null, null).FirstOrDefault();
            // Payment terms are not read from the customer directly. The customer's code selects a
            // restriction record, and that record's byCondicao_Pagamento selects the payment
            // condition, so these three lookups must stay in this order.
            var restricoes = restricaoLogic.DevolveRegistos(0, cliente.inCodigo, 1, "").FirstOrDefault();
            var condiPagamento = condicoesPagamentoLogic.DevolveRegistos(restricoes.byCondicao_Pagamento).FirstOrDefault();
            // The shipping method is chosen by the incoming IdMetodoEnvio; its code and
            // description are copied to the header.
            var expedicoes = expedicoesLogic.DevolveRegistos(cabecalhoModel.IdMetodoEnvio, null, string.Empty, null, null).FirstOrDefault();
            // Document type for the configured code. Besides byTipo, which later picks the line
            // table, it supplies the load and unload places, the message, the print flags and the
            // rubric code copied into the header.
            var tiposDocs = ccCliDocLogic.DevolveRegistos(tipoDocumentoIntegracao).FirstOrDefault();
            // The operator check below tests byNumero, while the header and every line store
            // byCodigo from this same record.
            var registoOperador = operadoresLogic.DevolveRegistos(string.Empty, cabecalhoModel.IdOperador, 0).FirstOrDefault();
            // Warehouses are loaded in full and filtered in memory on byCodigo == IdArmazem. The
            // match supplies byArmazem and byFilial for the header and all lines.
            var registoArmazem = (from x in armazensLogic.DevolveTodos()
                                  where x.byCodigo == cabecalhoModel.IdArmazem
                                  select x).FirstOrDefault();
            // First() throws when no record exists, before any validation message can be returned.
            // The value stays as text and is run through decimal.Parse at each use in the line
            // loops, where non-numeric text throws FormatException.
            var taxaIvaRecuperavelGlobal = globaisLogic.DevolveRegistos("Gestoc_1004_Predefinida").First().teValor;

                // These three checks run only for a known customer (IdCliente > 0). For IdCliente
                // <= 0 the header takes name, address, locality, postcode and tax number from
                // cabecalhoModel instead of the customer record.
                if (cabecalhoModel.IdCliente > 0)
                {
                    // A null result and a record with code 0 are both treated as missing. The
                    // first failing check decides which message is returned.
                    if (cliente == null || cliente.inCodigo == 0)
                    {
                        saiMens = "Cliente não identificado!";
                        return 0;
                    }

                    if (condiPagamento == null || condiPagamento.byCodigo == 0)
                    {
                        saiMens = "Condição Pagamento não identificado!";
                        return 0;
                    }

                    if (expedicoes == null || expedicoes.byCodigo == 0)
                    {
                        saiMens = "Meio Expedição não identificado!";
                        return 0;
                    }
                }

                // The document type, operator and warehouse checks apply whatever IdCliente is. An
                // empty teCodigo counts as no document type.
                if (tiposDocs == null || tiposDocs.teCodigo == "")
                {
                    saiMens = "Tipo do Documento não identificado!";
                    return 0;
                }

                if (registoOperador == null || registoOperador.byNumero == 0)
                {
                    saiMens = "Operador não identificado!";
                    return 0;
                }

                // A zero warehouse code is rejected, so byArmazem on the header and lines is
                // nonzero past this point.
                if (registoArmazem == null || registoArmazem.byCodigo == 0)
                {
                    saiMens = "Armazem não identificado!";
                    return 0;
                }

                // Header totals are sums over the incoming lines. For example, TotalIliquido 100
                // and 50 with TotalDescontos 10 and 5 give moTotal_Mercadoria 150,
                // moTotal_Desconto 15 and moTotal_Descontado 135; an empty line list gives zeros.
                // An empty Requisicao becomes ENCOMENDAS ONLINE, but null is kept. teContacto
                // keeps at most 99 characters, so a 120-character contact is cut to its first 99.
                // dhData_Liquidacao is now plus condiPagamento.byValor days, so 30 gives thirty
                // days ahead. inDocumento_Numero is left 0; the lines use the number returned by
                // the save.
                tbVendas_Cabecalhos_Model cabecalhos = new tbVendas_Cabecalhos_Model()
                {
                    inEntidade = (short)cliente.inCodigo,
                    inCliente = (short)cliente.inCodigo,
                    teNome = cabecalhoModel.IdCliente > 0 ? cliente.teNome : cabecalhoModel.Nome,
                    teMorada = cabecalhoModel.IdCliente > 0 ? cliente.teMorada : cabecalhoModel.Morada,
                    teLocalidade = cabecalhoModel.IdCliente > 0 ? cliente.nmLocalidadeDescricao : cabecalhoModel.Localidade,
                    teCodigo_Postal = cabecalhoModel.IdCliente > 0 ? cliente.nmCodigosPostaisDescricao : cabecalhoModel.CodigoPostal,
                    byVendedor = 0,
                    byCondicao_Pagamento = condiPagamento.byCodigo,
                    byOperador = registoOperador.byCodigo,
                    byMoeda = 1,
                    byTipo = (short)tiposDocs.byTipo,
                    teEncomenda = "",
                    teRequisicao = cabecalhoModel.Requisicao == "" ? "ENCOMENDAS ONLINE" : cabecalhoModel.Requisicao,
                    nuDesconto_Comercial = (float)cliente.nuDesconto,
                    moTotal_Liquido = linhasModel.Sum(x => x.Total),
                    moTotal_Mercadoria = linhasModel.Sum(x => x.TotalIliquido),
                    moTotal_Desconto = linhasModel.Sum(x => x.TotalDescontos),
                    moTotal_Descontado = linhasModel.Sum(x => x.TotalIliquido) - linhasModel.Sum(x => x.TotalDescontos),
                    moTotal_Iva = linhasModel.Sum(x => x.TotalIva),
                    moTotal_Portes = decimal.Zero,
                    moTotal_Iva_Portes = decimal.Zero,
                    moTotal_Servicos_Internos = decimal.Zero,
                    moTotal_Servicos_Externos = decimal.Zero,
                    meObservacoes = cabecalhoModel.Observacoes,
                    byExpedicao = (short)expedicoes.byCodigo,
                    teLocal_Carga = tiposDocs.teLocal_Carga,
                    dhData_Carga = System.DateTime.Now,
                    dhHora_Carga = System.DateTime.Now,
                    teLocal_Descarga = tiposDocs.teLocal_Descarga,
                    dhData_Descarga = System.DateTime.Now,
                    dhHora_Descarga = System.DateTime.Now,
                    meMensagem = tiposDocs.meMensagem,
                    loImprime = tiposDocs.loMensagem_Imprime,
                    meRosto = tiposDocs.meRosto,
                    meGarantia = tiposDocs.meGarantia,
                    byRubrica = (short)tiposDocs.inRubrica_Mercadorias,
                    loLiquidado = false,
                    dhData_Liquidacao = System.DateTime.Now.AddDays(condiPagamento.byValor),
                    inTesouraria_Numero = 0,
                    teAlteracoes = "",
                    meTrabalhos_Efectuar = "",
                    teProcesso = cabecalhoModel.Matricula,
                    teQuilometros = "",
                    dhData_Inicio = System.DateTime.Now,
                    dhData_Fim = System.DateTime.Now,
                    teContacto = cliente.teContacto.Length > 99 ? cliente.teContacto.Substring(0, 99) : cliente.teContacto,
                    teFecho_Tipo = "",
                    inFecho_Numero = 0,
                    teExpedicao_Descricao = expedicoes.teDescricao,
                    loStock_Confirmado = true,
                    dhData_Execucao = System.DateTime.Now,
                    inProduzido = 0,
                    loProducao_Terminada = false,
                    loTransporte_Imprime = tiposDocs.loTransporte_Imprime,
                    moRetencao = 0,
                    moAcerto = 0,
                    inEstado = 1,
                    inExportacao = 0,
                    teParametros_Sinistro = "",
                    dhData_Sinistro = System.DateTime.Now,
                    dhHora_Sinistro = System.DateTime.Now,
                    teCausa_Sinistro = "",
                    meLocal_Sinistro = "",
                    meDescricao_Sinistro = "",
                    teLocal_Reparacao = "",
                    dhData_Prevista_Reparacao = System.DateTime.Now,
                    dhHora_Prevista_Reparacao = System.DateTime.Now,
                    teReferencia_Vidro = "",
                    moReferencia_Vidro_Valor = 0,
                    moMontagem_Friso_Valor = 0,
                    moVidro_Origem_Valor = 0,
                    moAdiantamento = 0,
                    inCentro = 1,
                    teResumo = "",
                    dhComissoes = System.DateTime.Now,
                    teTelefone = cliente.teTelefone,
                    teTelemovel = "",
                    teMail = cliente.teMail,
                    teAssinatura = "",
                    inVersao = 0,
                    teEntidade_Facturacao = "E",
                    nuCambio = 1f,
                    loMostrar_Mensagem_Outras_Isencoes = false,
                    teAssinatura_Dados = "",
                    teCodigo_Identificacao_AT = "",
                    inPrecos_Imprimiu = 0,
                    inAutorizador = 0,
                    teFuncionarios = "",
                    byFilial = (short)registoArmazem.byFilial,
                    byArmazem = (short)registoArmazem.byCodigo,
                    teContribuinte = cabecalhoModel.IdCliente > 0 ? cliente.teContribuinte : cabecalhoModel.Contribuinte,
                    dhData_Emissao = System.DateTime.Now,
                    teDocumento_Tipo = tipoDocumentoIntegracao,
                    inDocumento_Numero = 0,
                };

                // msg is the out target for the header save and later for the line save, so each
                // check reads the result of the most recent call.
                string msg;
                // The returned integer is the new document number that links every line to this
                // header.
                int cabDocumento = cabecalhosLogic.AdicionaRegisto(cabecalhos, out msg, null);

                // Success needs both the exact text OK and a nonzero number. Otherwise no line is
                // written and the save message is appended to the error.
                if (msg != "OK" || cabDocumento == 0)
                {
                    saiMens = "Erro ao adicionar o documento: Erro:" + msg;
                    return 0;
                }
                else
                {
                    // byTipo picks the line table and the link fields. 0 writes tbVendas_Linhas
                    // rows with the document number and the configured type text. 1 writes guide
                    // lines with inGuia_Numero, and teGuia_Tipo from tiposDocs.teCodigo. 2 writes
                    // order lines with inEncomenda_Numero and teEncomenda_Tipo. For any other
                    // byTipo no line is written and the method still returns the header number.
                    if (tiposDocs.byTipo == 0) //Fatura
                    {
                        // Lines are collected first and saved in one AdicionaLinha call after the
                        // loop.
                        List<tbVendas_Linhas_Model> linhasDoc = new List<tbVendas_Linhas_Model>();
                        // Line numbers start at 1 and follow input order: three items get 1, 2 and
                        // 3.
                        int numLinha = 0;
                        foreach (var item in linhasModel)
                        {
                            // Each item is matched to a stock article by its brand and reference
                            // codes. The article supplies id, code, reference, description, unit,
                            // brand, flags and cost; prices, quantities, discounts and totals come
                            // from the item.
                            var linhaArtigo = artigosLogic.DevolveRegisto_Tecdoc(item.MarcaTecdoc, item.ReferenciaTecdoc);
                            numLinha++;
                            tbVendas_Linhas_Model linha = new tbVendas_Linhas_Model();
                            // inEntidade repeats the header's value, which is the customer code
                            // cast to short.
                            linha.inEntidade = cabecalhos.inEntidade;
                            linha.inNumero_Linha = numLinha;
                            // These two fields tie the invoice line to the header: the number
                            // returned by the save and the configured type text.
                            linha.inDocumento_Numero = cabDocumento;
                            linha.teDocumento_Tipo = tipoDocumentoIntegracao;
                            // Guide, order, purchase, integration, production and retention fields
                            // have no source in this integration and are set to 0, empty text or
                            // false.
                            linha.inGuia_Numero = 0;
                            linha.teGuia_Tipo = "";
                            linha.inEncomenda_Numero = 0;
                            linha.teEncomenda_Tipo = "";
                            linha.dhData = System.DateTime.Now;
                            linha.loEncomenda_Entrada = false;
                            linha.loEncomenda_Saida = false;
                            linha.loDocumento_Entrada = false;
                            linha.loDocumento_Saida = false;
                            linha.loGuia_Entrada = false;
                            linha.loGuia_Saida = false;
                            linha.inViatura = 0;
                            linha.moCompra_Preco = 0;
                            linha.nuCompra_Desconto = 0;
                            linha.inCompra_Fornecedor = 0;
                            linha.teCompra_Tipo = "";
                            linha.inCompra_Numero = 0;
                            linha.inCompras_Codigo = 0;
                            linha.byCompras_Tipo = 0;
                            linha.tePosicao = "";
                            linha.loIntegrado = false;
                            linha.byIntegracao_Tipo = 0;
                            linha.byPosto_Integrador = 0;
                            linha.loComprado = false;
                            linha.loMovimentou_Stock = false;
                            linha.loRequisitar = false;
                            linha.dhData_Execucao = System.DateTime.Now;
                            linha.inProduzido = 0;
                            linha.loProducao = false;
                            linha.inEquivalencia_Externa = 0;
                            linha.loAcumulacao = false;
                            linha.moRetencao = 0;
                            linha.nuRetencao_Taxa = 0;
                            linha.teTempos = "";
                            linha.nuTempo = 0;
                            linha.inCentro = 1;
                            linha.moPreco_Unitario_Bruto_Com_Iva = 0;
                            linha.moPreco_Total_Descontado_Com_Iva = 0;
                            linha.moPreco_Unitario_Bruto_Real = 0;
                            linha.moPreco_Unitario_Bruto_Unico = 0;
                            linha.dhData_Hora = System.DateTime.Now;
                            linha.teRequisicao = "";
                            linha.teProcesso = "";
                            linha.nuLargura = 1;
                            linha.nuAltura = 1;
                            linha.teComplementar_Serie = "";
                            // Warehouse, branch and operator come from the records validated
                            // above, the same ones used on the header.
                            linha.byArmazem = registoArmazem.byCodigo;
                            linha.byFilial = (int)(byte)registoArmazem.byFilial;
                            linha.inFuncionario = registoOperador.byCodigo;
                            linha.byVendedor = 0;
                            linha.inArtigo = linhaArtigo.inNumero;
                            linha.teArtigo_Codigo = linhaArtigo.teCodigo;
                            linha.teReferencia = linhaArtigo.teReferencia;
                            linha.teDescricao = linhaArtigo.teDesignacao;
                            linha.teUnidade = linhaArtigo.teUnidade;
                            linha.loGenerico = linhaArtigo.loGenerico;
                            linha.teComplementar_Referencia = "";
                            linha.teComplementar_Marca = linhaArtigo.teMarca_Descricao;
                            linha.loServico_Interno = linhaArtigo.loServico_Interno;
                            linha.loServico_Externo = linhaArtigo.loServico_Externo;
                            linha.loStock = linhaArtigo.loStock;

                            linha.loNumero_Serie = linhaArtigo.loNumero_Serie;
                            linha.teReferencia_Fornecedor = "";
                            // Average cost: an article flagged loEcoValor takes the item's unit
                            // price. Every other article takes its moPreco_Custo_Medio, since the
                            // last two branches assign the same value.
                            if (linhaArtigo.loEcoValor)
                            {
                                linha.moPreco_Medio = item.PrecoUnitario;
                            }
                            else if (linhaArtigo.loGenerico == false && linhaArtigo.loServico_Externo == false && linhaArtigo.loServico_Interno == false)
                            {
                                linha.moPreco_Medio = linhaArtigo.moPreco_Custo_Medio;
                            }
                            else
                            {
                                linha.moPreco_Medio = linhaArtigo.moPreco_Custo_Medio;
                            }
                            linha.moPreco_Unitario_Bruto = item.PrecoUnitario;
                            linha.moPreco_Unitario_Descontado = item.PrecoUnitarioDescontado;
                            // The net unit price adds the global rate to the discounted price.
                            // With rate text 20 and PrecoUnitarioDescontado 10, the result is 10 ×
                            // (20/100 + 1) = 12.
                            linha.moPreco_Unitario_Liquido = item.PrecoUnitarioDescontado * ((decimal.Parse(taxaIvaRecuperavelGlobal) / 100) + 1);
                            linha.nuQuantidade = (float)item.Quantidade;
                            // Only the first of the five line discount slots carries the item's
                            // Desconto; the other slots and the overall line percentage stay 0.
                            linha.nuDesconto_Linha_Primeiro_Percentagem = item.Desconto;
                            linha.nuDesconto_Linha_Segundo_Percentagem = 0;
                            linha.nuDesconto_Linha_Terceiro_Percentagem = 0;
                            linha.nuDesconto_Linha_Quarto_Percentagem = 0;
                            linha.nuDesconto_Linha_Quinto_Percentagem = 0;
                            linha.nuDesconto_Linha_Percentagem = 0;
                            // The unit discount value is PrecoUnitario times Desconto divided by
                            // 100. The total discount is copied from item.TotalDescontos rather
                            // than recomputed.
                            linha.moDesconto_Linha_Unitario_Valor = item.PrecoUnitario * (item.Desconto / 100);
                            linha.moDesconto_Linha_Total_Valor = item.TotalDescontos;
                            linha.nuDesconto_Comercial_Percentagem = 0;
                            linha.moDesconto_Comercial_Unitario_Valor = 0;
                            linha.moDesconto_Comercial_Total_Valor = 0;
                            // Commercial discount values are all 0 here, so the combined unit and
                            // total discounts equal the line discount values.
                            linha.moDesconto_Unitario_Valor = linha.moDesconto_Linha_Unitario_Valor + linha.moDesconto_Comercial_Unitario_Valor;
                            linha.moDesconto_Total_Valor = linha.moDesconto_Linha_Total_Valor + linha.moDesconto_Comercial_Total_Valor;
                            linha.nuDesconto_Percentagem = item.Desconto;
                            linha.nuIva_Taxa = decimal.Parse(taxaIvaRecuperavelGlobal);
                            // Unit Iva is the discounted price times the rate over 100: 10 at rate
                            // 20 gives 2, which added to 10 matches the net unit price of 12
                            // above.
                            linha.moIva_Unitario_Valor = item.PrecoUnitarioDescontado * (decimal.Parse(taxaIvaRecuperavelGlobal) / 100);
                            // Total Iva, the gross total and the discounted total are taken from
                            // the item as sent. Only the net total is derived here, as Total × (1
                            // + rate/100), so 30 at rate 20 gives 36.
                            linha.moIva_Total_Valor = item.TotalIva;
                            linha.moPreco_Total_Bruto = item.TotalIliquido;
                            linha.moPreco_Total_Descontado = item.Total;
                            linha.moPreco_Total_Liquido = item.Total * ((decimal.Parse(taxaIvaRecuperavelGlobal) / 100) + 1);
                            linhasDoc.Add(linha);
                        }

                        // All invoice lines go in one call, and any text but OK returns 0. In that
                        // case the header saved earlier is not removed by this method.
                        linhasLogic.AdicionaLinha(linhasDoc, out msg);

                        if (msg != "OK")
                        {
                            saiMens = "Erro ao adicionar linha! Erro: " + msg;
                            return 0;
                        }
                    }
                    else if (tiposDocs.byTipo == 1)
                    {
                        // Guide branch: the same field mapping as the invoice branch, except for
                        // the link fields and the float unit price below.
                        List<tbVendas_Guias_Linhas_Model> linhasDoc = new List<tbVendas_Guias_Linhas_Model>();
                        int numLinha = 0;
                        foreach (var item in linhasModel)
                        {
                            var linhaArtigo = artigosLogic.DevolveRegisto_Tecdoc(item.MarcaTecdoc, item.ReferenciaTecdoc);
                            numLinha++;
                            tbVendas_Guias_Linhas_Model linha = new tbVendas_Guias_Linhas_Model();
                            linha.inEntidade = cabecalhos.inEntidade;
                            linha.inNumero_Linha = numLinha;
                            linha.inDocumento_Numero = 0;
                            linha.teDocumento_Tipo = "";
                            // The guide line is tied to the header through inGuia_Numero and
                            // teGuia_Tipo. Here teGuia_Tipo is the document type's teCodigo, not
                            // the configured text, and the document number and type fields stay 0
                            // and empty.
                            linha.inGuia_Numero = cabDocumento;
                            linha.teGuia_Tipo = tiposDocs.teCodigo;
                            linha.inEncomenda_Numero = 0;
                            linha.teEncomenda_Tipo = "";
                            linha.dhData = System.DateTime.Now;
                            linha.loEncomenda_Entrada = false;
                            linha.loEncomenda_Saida = false;
                            linha.teDocumento_Tipo = "";
                            linha.inDocumento_Numero = 0;
                            linha.loDocumento_Entrada = false;
                            linha.loDocumento_Saida = false;
                            linha.loGuia_Entrada = false;
                            linha.loGuia_Saida = false;
                            linha.inViatura = 0;
                            linha.moCompra_Preco = 0;
                            linha.nuCompra_Desconto = 0;
                            linha.inCompra_Fornecedor = 0;
                            linha.teCompra_Tipo = "";
                            linha.inCompra_Numero = 0;
                            linha.inCompras_Codigo = 0;
                            linha.byCompras_Tipo = 0;
                            linha.tePosicao = "";
                            linha.loIntegrado = false;
                            linha.byIntegracao_Tipo = 0;
                            linha.byPosto_Integrador = 0;
                            linha.loComprado = false;
                            linha.loMovimentou_Stock = false;
                            linha.loRequisitar = false;
                            linha.dhData_Execucao = System.DateTime.Now;
                            linha.inProduzido = 0;
                            linha.loProducao = false;
                            linha.inEquivalencia_Externa = 0;
                            linha.loAcumulacao = false;
                            linha.moRetencao = 0;
                            linha.nuRetencao_Taxa = 0;
                            linha.teTempos = "";
                            linha.nuTempo = 0;
                            linha.inCentro = 1;
                            linha.moPreco_Unitario_Bruto_Com_Iva = 0;
                            linha.moPreco_Total_Descontado_Com_Iva = 0;
                            linha.moPreco_Unitario_Bruto_Real = 0;
                            linha.moPreco_Unitario_Bruto_Unico = 0;
                            linha.dhData_Hora = System.DateTime.Now;
                            linha.teRequisicao = "";
                            linha.teProcesso = "";
                            linha.nuLargura = 1;
                            linha.nuAltura = 1;
                            linha.teComplementar_Serie = "";
                            linha.byArmazem = registoArmazem.byCodigo;
                            linha.byFilial = (byte)registoArmazem.byFilial;
                            linha.inFuncionario = registoOperador.byCodigo;
                            linha.byVendedor = 0;
                            linha.inArtigo = linhaArtigo.inNumero;
                            linha.teArtigo_Codigo = linhaArtigo.teCodigo;
                            linha.teReferencia = linhaArtigo.teReferencia;
                            linha.teDescricao = linhaArtigo.teDesignacao;
                            linha.teUnidade = linhaArtigo.teUnidade;
                            linha.loGenerico = linhaArtigo.loGenerico;
                            linha.teComplementar_Referencia = "";
                            linha.teComplementar_Marca = linhaArtigo.teMarca_Descricao;
                            linha.loServico_Interno = linhaArtigo.loServico_Interno;
                            linha.loServico_Externo = linhaArtigo.loServico_Externo;
                            linha.loStock = linhaArtigo.loStock;

                            linha.loNumero_Serie = linhaArtigo.loNumero_Serie;
                            linha.teReferencia_Fornecedor = "";
                            // Same cost rule as the invoice branch: loEcoValor uses the item's
                            // unit price, and all other articles use the article's average cost.
                            if (linhaArtigo.loEcoValor)
                            {
                                linha.moPreco_Medio = item.PrecoUnitario;
                            }
                            else if (linhaArtigo.loGenerico == false && linhaArtigo.loServico_Externo == false && linhaArtigo.loServico_Interno == false)
                            {
                                linha.moPreco_Medio = linhaArtigo.moPreco_Custo_Medio;
                            }
                            else
                            {
                                linha.moPreco_Medio = linhaArtigo.moPreco_Custo_Medio;
                            }
                            // Unlike the other two branches, the gross unit price is converted to
                            // float here.
                            linha.moPreco_Unitario_Bruto = (float)item.PrecoUnitario;
                            linha.moPreco_Unitario_Descontado = item.PrecoUnitarioDescontado;
                            // Same rate arithmetic as the invoice branch: 10 discounted, at rate
                            // 20, gives a net unit price of 12.
                            linha.moPreco_Unitario_Liquido = item.PrecoUnitarioDescontado * ((decimal.Parse(taxaIvaRecuperavelGlobal) / 100) + 1);
                            linha.nuQuantidade = (float)item.Quantidade;
                            linha.nuDesconto_Linha_Primeiro_Percentagem = item.Desconto;
                            linha.nuDesconto_Linha_Segundo_Percentagem = 0;
                            linha.nuDesconto_Linha_Terceiro_Percentagem = 0;
                            linha.nuDesconto_Linha_Quarto_Percentagem = 0;
                            linha.nuDesconto_Linha_Quinto_Percentagem = 0;
                            linha.nuDesconto_Linha_Percentagem = 0;
                            linha.moDesconto_Linha_Unitario_Valor = item.PrecoUnitario * (item.Desconto / 100);
                            linha.moDesconto_Linha_Total_Valor = item.TotalDescontos;
                            linha.nuDesconto_Comercial_Percentagem = 0;
                            linha.moDesconto_Comercial_Unitario_Valor = 0;
                            linha.moDesconto_Comercial_Total_Valor = 0;
                            linha.moDesconto_Unitario_Valor = linha.moDesconto_Linha_Unitario_Valor + linha.moDesconto_Comercial_Unitario_Valor;
                            linha.moDesconto_Total_Valor = linha.moDesconto_Linha_Total_Valor + linha.moDesconto_Comercial_Total_Valor;
                            linha.nuDesconto_Percentagem = item.Desconto;
                            linha.nuIva_Taxa = decimal.Parse(taxaIvaRecuperavelGlobal);
                            linha.moIva_Unitario_Valor = item.PrecoUnitarioDescontado * (decimal.Parse(taxaIvaRecuperavelGlobal) / 100);
                            linha.moIva_Total_Valor = item.TotalIva;
                            linha.moPreco_Total_Bruto = item.TotalIliquido;
                            linha.moPreco_Total_Descontado = item.Total;
                            linha.moPreco_Total_Liquido = item.Total * ((decimal.Parse(taxaIvaRecuperavelGlobal) / 100) + 1);
                            linhasDoc.Add(linha);
                        }

                        // Guide lines are saved in one call. A message other than OK returns 0,
                        // with the header already written.
                        linhasGuiasLogic.AdicionaLinha(linhasDoc, out msg);

                        if (msg != "OK")
                        {
                            saiMens = "Erro ao adicionar linha! Erro: " + msg;
                            return 0;
                        }
                    }
                    else if (tiposDocs.byTipo == 2)
                    {
                        // Order branch: the same mapping again, with the lines linked by order
                        // number and type.
                        List<tbVendas_Encomendas_Linhas_Model> linhasDoc = new List<tbVendas_Encomendas_Linhas_Model>();
                        int numLinha = 0;
                        foreach (var item in linhasModel)
                        {
                            var linhaArtigo = artigosLogic.DevolveRegisto_Tecdoc(item.MarcaTecdoc, item.ReferenciaTecdoc);
                            numLinha++;
                            tbVendas_Encomendas_Linhas_Model linha = new tbVendas_Encomendas_Linhas_Model();
                            linha.inEntidade = cabecalhos.inEntidade;
                            linha.inNumero_Linha = numLinha;
                            linha.inDocumento_Numero = 0;
                            linha.teDocumento_Tipo = "";
                            linha.inGuia_Numero = 0;
                            linha.teGuia_Tipo = "";
                            // inEncomenda_Numero takes the header number and teEncomenda_Tipo the
                            // document type's teCodigo. The document and guide link fields stay 0
                            // and empty.
                            linha.inEncomenda_Numero = cabDocumento;
                            linha.teEncomenda_Tipo = tiposDocs.teCodigo;
                            linha.dhData = System.DateTime.Now;
                            linha.loEncomenda_Entrada = false;
                            linha.loEncomenda_Saida = false;
                            linha.teDocumento_Tipo = "";
                            linha.inDocumento_Numero = 0;
                            linha.loDocumento_Entrada = false;
                            linha.loDocumento_Saida = false;
                            linha.loGuia_Entrada = false;
                            linha.loGuia_Saida = false;
                            linha.inViatura = 0;
                            linha.moCompra_Preco = 0;
                            linha.nuCompra_Desconto = 0;
                            linha.inCompra_Fornecedor = 0;
                            linha.teCompra_Tipo = "";
                            linha.inCompra_Numero = 0;
                            linha.inCompras_Codigo = 0;
                            linha.byCompras_Tipo = 0;
                            linha.tePosicao = "";
                            linha.loIntegrado = false;
                            linha.byIntegracao_Tipo = 0;
                            linha.byPosto_Integrador = 0;
                            linha.loComprado = false;
                            linha.loMovimentou_Stock = false;
                            linha.loRequisitar = false;
                            linha.dhData_Execucao = System.DateTime.Now;
                            linha.inProduzido = 0;
                            linha.loProducao = false;
                            linha.inEquivalencia_Externa = 0;
                            linha.loAcumulacao = false;
                            linha.moRetencao = 0;
                            linha.nuRetencao_Taxa = 0;
                            linha.teTempos = "";
                            linha.nuTempo = 0;
                            linha.inCentro = 1;
                            linha.moPreco_Unitario_Bruto_Com_Iva = 0;
                            linha.moPreco_Total_Descontado_Com_Iva = 0;
                            linha.moPreco_Unitario_Bruto_Real = 0;
                            linha.moPreco_Unitario_Bruto_Unico = 0;
                            linha.dhData_Hora = System.DateTime.Now;
                            linha.teRequisicao = "";
                            linha.teProcesso = "";
                            linha.nuLargura = 1;
                            linha.nuAltura = 1;
                            linha.teComplementar_Serie = "";
                            linha.byArmazem = registoArmazem.byCodigo;
                            linha.byFilial = (byte)registoArmazem.byFilial;
                            linha.inFuncionario = registoOperador.byCodigo;
                            linha.byVendedor = 0;
                            linha.inArtigo = linhaArtigo.inNumero;
                            linha.teArtigo_Codigo = linhaArtigo.teCodigo;
                            linha.teReferencia = linhaArtigo.teReferencia;
                            linha.teDescricao = linhaArtigo.teDesignacao;
                            linha.teUnidade = linhaArtigo.teUnidade;
                            linha.loGenerico = linhaArtigo.loGenerico;
                            linha.teComplementar_Referencia = "";
                            linha.teComplementar_Marca = linhaArtigo.teMarca_Descricao;
                            linha.loServico_Interno = linhaArtigo.loServico_Interno;
                            linha.loServico_Externo = linhaArtigo.loServico_Externo;
                            linha.loStock = linhaArtigo.loStock;

                            linha.loNumero_Serie = linhaArtigo.loNumero_Serie;
                            linha.teReferencia_Fornecedor = "";
                            // Same cost rule as the other branches: loEcoValor uses the item's
                            // unit price, and all other articles use moPreco_Custo_Medio.
                            if (linhaArtigo.loEcoValor)
                            {
                                linha.moPreco_Medio = item.PrecoUnitario;
                            }
                            else if (linhaArtigo.loGenerico == false && linhaArtigo.loServico_Externo == false && linhaArtigo.loServico_Interno == false)
                            {
                                linha.moPreco_Medio = linhaArtigo.moPreco_Custo_Medio;
                            }
                            else
                            {
                                linha.moPreco_Medio = linhaArtigo.moPreco_Custo_Medio;
                            }
                            linha.moPreco_Unitario_Bruto = item.PrecoUnitario;
                            linha.moPreco_Unitario_Descontado = item.PrecoUnitarioDescontado;
                            // Net unit price, unit Iva and net total use the same global rate
                            // arithmetic as the invoice and guide branches.
                            linha.moPreco_Unitario_Liquido = item.PrecoUnitarioDescontado * ((decimal.Parse(taxaIvaRecuperavelGlobal) / 100) + 1);
                            linha.nuQuantidade = (float)item.Quantidade;
                            linha.nuDesconto_Linha_Primeiro_Percentagem = item.Desconto;
                            linha.nuDesconto_Linha_Segundo_Percentagem = 0;
                            linha.nuDesconto_Linha_Terceiro_Percentagem = 0;
                            linha.nuDesconto_Linha_Quarto_Percentagem = 0;
                            linha.nuDesconto_Linha_Quinto_Percentagem = 0;
                            linha.nuDesconto_Linha_Percentagem = 0;
                            linha.moDesconto_Linha_Unitario_Valor = item.PrecoUnitario * (item.Desconto / 100);
                            linha.moDesconto_Linha_Total_Valor = item.TotalDescontos;
                            linha.nuDesconto_Comercial_Percentagem = 0;
                            linha.moDesconto_Comercial_Unitario_Valor = 0;
                            linha.moDesconto_Comercial_Total_Valor = 0;
                            linha.moDesconto_Unitario_Valor = linha.moDesconto_Linha_Unitario_Valor + linha.moDesconto_Comercial_Unitario_Valor;
                            linha.moDesconto_Total_Valor = linha.moDesconto_Linha_Total_Valor + linha.moDesconto_Comercial_Total_Valor;
                            linha.nuDesconto_Percentagem = item.Desconto;
                            linha.nuIva_Taxa = decimal.Parse(taxaIvaRecuperavelGlobal);
                            linha.moIva_Unitario_Valor = item.PrecoUnitarioDescontado * (decimal.Parse(taxaIvaRecuperavelGlobal) / 100);
                            linha.moIva_Total_Valor = item.TotalIva;
                            linha.moPreco_Total_Bruto = item.TotalIliquido;
                            linha.moPreco_Total_Descontado = item.Total;
                            linha.moPreco_Total_Liquido = item.Total * ((decimal.Parse(taxaIvaRecuperavelGlobal) / 100) + 1);
                            linhasDoc.Add(linha);
                        }

                        // Order lines are saved in one call, and the message is checked the same
                        // way as in the other branches.
                        linhasEncLogic.AdicionaLinha(linhasDoc, out msg);

                        if (msg != "OK")
                        {
                            saiMens = "Erro ao adicionar linha! Erro: " + msg;
                            return 0;
                        }
                    }
                    else if (msg != "OK")
                    {
                        saiMens = "Erro grave com a identificação do documento";
                        return 0;
                    }

                // Reached after a header save that reported OK and, for byTipo 0, 1 or 2, a line
                // save that also reported OK. The returned number is nonzero because of the check
                // after the header save.
                saiMens = "OK";
                return cabDocumento;
            }
        }
    }
}
