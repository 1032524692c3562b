/*
 * Reads one day of sales headers for a company and writes incoming sales documents and their lines
 * into the header and line tables. The line table is chosen by the header's document level: 0, 1,
 * or any other value. AdicionaDocumento converts the incoming model, then either reuses an
 * existing header or inserts a new one, and re-reads it. Before inserting the incoming lines, it
 * creates a separate document of a configured type, plus an alert, for lines whose article stock
 * falls short. AdicionaLinhas does only that final line insert, for a header that already exists.
 * Each method creates its own logic objects, and the only shared state is the DAL and the folder
 * paths resolved when the class is constructed.
 */
using Dal.Vhc;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.Zensazo;
using Logic.GestocSistema;
using Model.Zensazo;
using Model.Vhc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Logic.Vhc
{
    /// <summary>
    /// Every instance resolves its connection string and folders at construction, so building one
    /// costs a configuration read.
    /// </summary>
    public class VendasCabecalhos_Logic
    {
        /// <summary>
        /// The connection string comes from the "Global_ConnectionGestoc" configuration entry, read
        /// once per instance.
        /// </summary>
        private readonly VendasCabecalhos_Dal _vendasCabecalhosDal = new VendasCabecalhos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        /// <summary>
        /// HttpContext.Current is null outside an ASP.NET request, so this class can only be
        /// constructed while a request is being handled.
        /// </summary>
        private readonly string _pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Vhc/");
        private readonly string _pastaFicheirosIntegracaoHonda = HttpContext.Current.Server.MapPath("~/Configuracoes/FicheirosIntegracao/Honda/");

        /// <summary>
        /// Returns the headers of the company whose external link code equals locationCode. Returns
        /// an empty list when no company matches.
        /// </summary>
        public List<VendasCabecalhos_Model> DevolveRegistos(DateTime dataInicial, DateTime dataFinal, string locationCode)
        {
            // The caller's dataFinal is replaced, so the queried range is always dataInicial up to
            // one day later. For example, a dataInicial of midnight on the 5th gives a range
            // ending at midnight on the 6th.
            dataFinal = dataInicial.AddDays(1);
            // The SQL text is loaded from a file in the mapped query folder, so renaming or moving
            // that file breaks this query.
            var ficheiroQuery = $"{_pastaFicheirosSql}VendasCabecalhos_DevolveRegistos.sql";
            var empresaLogic = new tbEmpresas_Logic();
            // Every company is fetched and then filtered in memory by teLigacao_Externa, so the
            // comparison is case-sensitive and exact.
            var listaEmpressas = empresaLogic.DevolveRegistos(0, string.Empty).Where(x => x.teLigacao_Externa == locationCode).ToList();
            // With no matching company, the DAL is never called and an empty list is returned.
            if (!listaEmpressas.Any())
                return new List<VendasCabecalhos_Model>();

            // If several companies share the same link code, the first one returned is used.
            var empresaAtual = listaEmpressas.FirstOrDefault().byCodigo;

            // The DAL runs the file's SQL for the adjusted range and the chosen company code.
            return _vendasCabecalhosDal.DevolveRegistos(ficheiroQuery, dataInicial, dataFinal, empresaAtual);
        }

        /// <summary>
        /// Adiciona as Linhas de Documentos
        /// </summary>
        public bool AdicionaLinhas(List<Linhas_Model> listaLinhas)
        {
            // The document type and number are taken from the first line only, so every line is
            // assumed to belong to that document. First() throws InvalidOperationException on an
            // empty list.
            var tipoDocumento = listaLinhas.First().TipoDocumento;
            var numeroDocumento = listaLinhas.First().NumeroDocumento;

            //verificar a que tipo de documento pertence as linhas atravez do tipoDocumentto
            var logicDoc = new tbVendas_Cabecalhos_Logic();
            // Looks up the header by type and number. First() throws when no header matches, so
            // the document must already exist before its lines are added.
            var documentoCabecalho = logicDoc.DevolveRegistos(new List<int>(), true, new List<string> {tipoDocumento}, DateTime.MinValue, DateTime.MinValue,DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, numeroDocumento, string.Empty, 0, 0, out int totalRegistos, string.Empty, string.Empty, 0, 0, null, null, null, string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, string.Empty).First();
            // The header's byTipo picks the target table: 0 goes to tbVendas_Linhas and 1 goes to
            // guide lines. Every other value, including 2, falls to the order-line table in the
            // default branch.
            switch (documentoCabecalho.byTipo)
            {
                //confirmado que pertence a uma linha de orcamento
                case 0:
                    List<tbVendas_Linhas_Model> orcamentolinhas = new List<tbVendas_Linhas_Model>();
                    foreach (var linhasVhc in listaLinhas)
                    {
                        // Each incoming line is converted by the model's own constructor, which
                        // copies its fields, including NumeroDocumento.
                        orcamentolinhas.Add(new tbVendas_Linhas_Model(linhasVhc));
                    }
                    var logicOrcamentosLinhas = new tbVendas_Linhas_Logic();
                    // The error text from the insert decides the result, so this branch returns
                    // false when the insert fails.
                    logicOrcamentosLinhas.AdicionaLinha(orcamentolinhas, out string erroLinhaOrcamento);
                    // The insert's error text must be exactly "OK" for this method to return true.
                    return erroLinhaOrcamento == "OK";
                case 1:
                    List<tbVendas_Guias_Linhas_Model> guiaLinhas = new List<tbVendas_Guias_Linhas_Model>();
                    foreach (var linhasVhc in listaLinhas)
                    {
                        guiaLinhas.Add(new tbVendas_Guias_Linhas_Model(linhasVhc));

                    }
                    var logicGuiasLinhas = new tbVendas_Guias_Linhas_Logic();
                    logicGuiasLinhas.AdicionaLinha(guiaLinhas, out string erroLinhaGuia);
                    // Same success rule as the other branches: only an error text of "OK" counts
                    // as success.
                    return erroLinhaGuia == "OK";
                default:
                    List<tbVendas_Encomendas_Linhas_Model> encomendaLinhas = new List<tbVendas_Encomendas_Linhas_Model>();
                    foreach (var linhasVhc in listaLinhas)
                    {
                        // Any byTipo other than 0 or 1 ends up here, so an unexpected level is
                        // still written as order lines.
                        encomendaLinhas.Add(new tbVendas_Encomendas_Linhas_Model(linhasVhc));
                    }
                    var logicEncomendasLinhas = new tbVendas_Encomendas_Linhas_Logic();
                    logicEncomendasLinhas.AdicionaLinha(encomendaLinhas, out string erroLinhaEncomenda);
                    // Returns true only when the insert reports "OK".
                    return erroLinhaEncomenda == "OK";
            }
        }

        /// <summary>
        /// Returns true when no lines need inserting. Otherwise it returns whether the final insert
        /// of the incoming lines reported "OK". Bad input or a failed header insert is reported by
        /// throwing instead.
        /// </summary>
        public bool AdicionaDocumento(VendasCabecalhos_Model vendasCabecalhoModel, string tipoDocumento)
        {
            if (vendasCabecalhoModel == null)
            {
                // A null model is rejected before any database work is done.
                throw new ArgumentNullException("modelo", "O documento não pode ser nulo.");
            }

            if (String.IsNullOrEmpty(tipoDocumento))
            {
                // A null or empty document type is rejected, because the type drives both the
                // level lookup and the header re-read.
                throw new ArgumentException("O Tipo de Documento não está definido.", "modelo.TipoDoc");
            }

            // The document level for this type is looked up once and passed into the header
            // conversion.
            int niveldocumentoInt = (new tbCCCliDocumentos_Logic()).DevolveNivelDocumento_PorCodigo(tipoDocumento);
            tbVendas_Cabecalhos_Model vendasCabecalhosModel;
            try
            {
                vendasCabecalhosModel = new tbVendas_Cabecalhos_Model(vendasCabecalhoModel, niveldocumentoInt);
            }
            catch (Exception)
            {
                // Any failure in the conversion is replaced by an ArgumentException, and the
                // original exception is not kept.
                throw new ArgumentException("Erro ao converter a entidade.", "modelo");
            }

            // Branch and centre are fixed at 1, whatever the incoming model carries.
            short inFilial = 1;
            short inCentro = 1;
            vendasCabecalhosModel.byFilial = inFilial;
            vendasCabecalhosModel.inCentro = inCentro;
            // The expected delivery date is set to now, and the closing number and closing type
            // are cleared before the insert.
            vendasCabecalhosModel.dhData_Prevista_Entrega = DateTime.Now;
            vendasCabecalhosModel.inFecho_Numero = 0;
            vendasCabecalhosModel.teFecho_Tipo = "";

            int documentoId = 0;
            // A positive number is checked against existing headers first, so sending the same
            // document twice reuses it rather than adding a second header, and its lines and
            // orders are not added again.
            if (vendasCabecalhoModel.inDocumento_Numero > 0)
            {
                //verificar se existe
                var listaTipos = new List<string>();
                // The existence check uses the model's own teDocumento_Tipo, which may differ from
                // the tipoDocumento parameter used for the re-read below.
                listaTipos.Add(vendasCabecalhoModel.teDocumento_Tipo);
                var logicDoc = new tbVendas_Cabecalhos_Logic();
                // Pages over every match with page 1 and a size of int.MaxValue, then takes only
                // the first match, or null when none exists.
                var documentoExistente = logicDoc.DevolveRegistos(new List<int>(), false, listaTipos, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, vendasCabecalhoModel.inDocumento_Numero, string.Empty, 1, int.MaxValue, out int totalExistentes, string.Empty, string.Empty, 0, 0, null, null, null, string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, string.Empty).FirstOrDefault();
                if (documentoExistente != null && documentoExistente.inDocumento_Numero > 0)
                {
                    // With linhasDocumento cleared, every later block is skipped and the method
                    // reaches its final return of true.
                    documentoId = documentoExistente.inDocumento_Numero;
                    vendasCabecalhoModel.linhasDocumento = null;
                }
                else
                    documentoId = logicDoc.AdicionaRegisto(vendasCabecalhosModel, out var erroCabecalho, new List<Tuple<int, decimal>>());
            }
            else
            {
                // A zero or negative number always inserts a new header without checking for
                // duplicates.
                documentoId = new tbVendas_Cabecalhos_Logic().AdicionaRegisto(vendasCabecalhosModel, out var erroCabecalho, new List<Tuple<int, decimal>>());
            }

            // An id of 0 is taken as a failed header insert. The method then throws, and no lines
            // or orders are written.
            if (documentoId == 0)
                throw new ArgumentException("Erro a inserir o cabecalho - ", "modelo");

            var documentoCabecalhologic = new tbVendas_Cabecalhos_Logic();
            // Re-reads the stored header using the tipoDocumento parameter. Its warehouse, branch,
            // entity and level drive everything below, and First() throws if the re-read finds
            // nothing.
            tbVendas_Cabecalhos_Model documentoCabecalho = documentoCabecalhologic.DevolveRegistos(new List<int>(), true, new List<string> { tipoDocumento }, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, documentoId, string.Empty, 0, 0, out int totalDocumentos, string.Empty, string.Empty, 0, 0, null, null, null, string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, string.Empty).First();

            
            #region ADicionar Linhas se Prenchidas
            // Stock checking and automatic ordering only run when the incoming document carries at
            // least one line.
            if (vendasCabecalhoModel.linhasDocumento != null && vendasCabecalhoModel.linhasDocumento.Any())
            {
                //verificar se o artigo exitste
                var nmLinhasPara_VhcGestoc = new List<tbVendas_Linhas_Model>();
                var artigosLogic = new tbArtigos_Logic();

                var empresasLogic = new tbEmpresas_Logic();
                // The number of companies in the database decides how stock is read. A single
                // company compares against the article's total real stock, while several companies
                // compare against the stock of the header's warehouse.
                int nmEmpresasBd = empresasLogic.DevolveRegistos(0, string.Empty).Count;

                foreach (var linhaVhc in vendasCabecalhoModel.linhasDocumento)
                {
                    if (String.IsNullOrEmpty(linhaVhc.PecaReferencia))
                    {
                        // Lines without a reference keep their IdGestoc unchanged and are not
                        // stock-checked. They are still inserted with the other lines at the end.
                        continue;
                    }

                    // Looks up the article by reference, and only the first match is used.
                    var artigoEncontrado = artigosLogic.DevolveRegistos(0, linhaVhc.PecaReferencia, null, null, null, null, true, null, null, null, string.Empty, string.Empty, string.Empty, null, null, null, null, null, string.Empty, null, null, null, string.Empty, true, true, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, out int totalArtigos);
                    if (artigoEncontrado.Any())
                    {
                        var artigo = artigoEncontrado.First();
                        // Records the matched article number on the incoming line, so the final
                        // insert carries it.
                        linhaVhc.IdGestoc = artigo.inNumero;

                        // Lines whose PecaId is "MO" keep their article number but skip the stock
                        // check, so they never produce an order line.
                        if (linhaVhc.PecaId != "MO")
                        {
                            if (nmEmpresasBd == 1)
                            {
                                //verificar se o artigo existe stock suficiente
                                if ((decimal) artigo.nuStock_Real < linhaVhc.Quantidade)
                                {
                                    // Totals are unit prices times Quantidade; for example, a unit
                                    // price of 10 with a quantity of 2 gives a gross total of 20.
                                    // The net unit price is the discounted price raised by TaxaIva
                                    // read as a percentage.
                                    nmLinhasPara_VhcGestoc.Add(new tbVendas_Linhas_Model
                                    {
                                        inArtigo = artigo.inNumero,
                                        teReferencia = artigo.teReferencia,
                                        teDescricao = artigo.teDesignacao,
                                        teUnidade = artigo.teUnidade,
                                        byArmazem = documentoCabecalho.byArmazem,
                                        byFilial = documentoCabecalho.byFilial,
                                        dhData = DateTime.Now,
                                        dhData_Execucao = DateTime.Now,
                                        dhData_Hora = DateTime.Now,
                                        moPreco_Unitario_Bruto = linhaVhc.PrecoOriginal,
                                        nuDesconto_Linha_Percentagem = linhaVhc.TaxaDesconto,
                                        moPreco_Unitario_Descontado = linhaVhc.PrecoUnitarioDescontado,
                                        nuIva_Taxa = linhaVhc.TaxaIva,
                                        moPreco_Unitario_Liquido = linhaVhc.PrecoUnitarioDescontado * (1 + linhaVhc.TaxaIva / 100),
                                        nuQuantidade = (float) linhaVhc.Quantidade,
                                        moPreco_Total_Bruto = linhaVhc.PrecoOriginal * linhaVhc.Quantidade,
                                        moPreco_Total_Descontado = linhaVhc.PrecoUnitarioDescontado * linhaVhc.Quantidade,
                                        moPreco_Total_Descontado_Com_Iva = linhaVhc.PrecoUnitarioDescontado * (1 + linhaVhc.TaxaIva / 100) * linhaVhc.Quantidade,
                                    });
                                }
                            }
                            else
                            {
                                //ver quantidade no armazem atual
                                if (artigo.nmListaStocks.Where(x => x.byArmazem == documentoCabecalho.byArmazem).Any())
                                {
                                    // Uses the first stock row for the header's warehouse. An
                                    // article with no row for that warehouse fails the Any() check
                                    // above and is never ordered.
                                    if (artigo.nmListaStocks.Where(x => x.byArmazem == documentoCabecalho.byArmazem).FirstOrDefault().nuStock < linhaVhc.Quantidade)
                                    {
                                        // Builds the same line shape as in the single-company
                                        // branch, so both paths feed identical order totals.
                                        nmLinhasPara_VhcGestoc.Add(new tbVendas_Linhas_Model
                                        {
                                            inArtigo = artigo.inNumero,
                                            teReferencia = artigo.teReferencia,
                                            teDescricao = artigo.teDesignacao,
                                            teUnidade = artigo.teUnidade,
                                            byArmazem = documentoCabecalho.byArmazem,
                                            byFilial = documentoCabecalho.byFilial,
                                            dhData = DateTime.Now,
                                            dhData_Execucao = DateTime.Now,
                                            dhData_Hora = DateTime.Now,
                                            moPreco_Unitario_Bruto = linhaVhc.PrecoOriginal,
                                            nuDesconto_Linha_Percentagem = linhaVhc.TaxaDesconto,
                                            moPreco_Unitario_Descontado = linhaVhc.PrecoUnitarioDescontado,
                                            nuIva_Taxa = linhaVhc.TaxaIva,
                                            moPreco_Unitario_Liquido = linhaVhc.PrecoUnitarioDescontado * (1 + linhaVhc.TaxaIva / 100),
                                            nuQuantidade = (float) linhaVhc.Quantidade,
                                            moPreco_Total_Bruto = linhaVhc.PrecoOriginal * linhaVhc.Quantidade,
                                            moPreco_Total_Descontado = linhaVhc.PrecoUnitarioDescontado * linhaVhc.Quantidade,
                                            moPreco_Total_Descontado_Com_Iva = linhaVhc.PrecoUnitarioDescontado * (1 + linhaVhc.TaxaIva / 100) * linhaVhc.Quantidade,
                                        });
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // An unknown reference is marked with IdGestoc -2 and still goes into the
                        // final insert.
                        linhaVhc.IdGestoc = -2;
                    }
                }

                #region ADicionar Encomendas
                // The extra document and its alert are created only when at least one line fell
                // short of stock.
                if (nmLinhasPara_VhcGestoc.Any())
                {
                    var configuracoesLogic = new Configuracoes_Logic();
                    // The type of the generated document comes from the
                    // "AutoVhc_DocuemntoGerarEncomenda" configuration entry, spelled as stored.
                    var tipoDocumeno = configuracoesLogic.DevolveRegistoUnico("AutoVhc_DocuemntoGerarEncomenda").Valor;
                    var cabecalhosLogic = new tbVendas_Cabecalhos_Logic();
                    var documentosLogic = new tbCCCliDocumentos_Logic();
                    // The level of the configured type decides which line table the generated
                    // lines go to.
                    var niveldoc = documentosLogic.DevolveNivelDocumento_PorCodigo(tipoDocumeno);
                    // Customer and address data are copied from the stored header. For example,
                    // lines totalling 100 discounted and 123 with VAT give moTotal_Liquido 123 and
                    // moTotal_Iva 23.
                    var cabecalhoDoc = new tbVendas_Cabecalhos_Model
                    {
                        byTipo = (short) niveldoc,
                        byArmazem = documentoCabecalho.byArmazem,
                        byFilial = documentoCabecalho.byFilial,
                        teDocumento_Tipo = tipoDocumeno,
                        dhData_Emissao = DateTime.Now,
                        dhData_Execucao = DateTime.Now,
                        inEntidade = documentoCabecalho.inEntidade,
                        dhData_Vencimento = DateTime.Now,

                        teProcesso = documentoCabecalho.teProcesso,
                        teNome = documentoCabecalho.teNome,
                        teMorada = documentoCabecalho.teMorada,
                        teLocalidade = documentoCabecalho.teLocalidade,
                        teCodigo_Postal = documentoCabecalho.teCodigo_Postal,
                        teContacto = documentoCabecalho.teContacto,
                        teContribuinte = documentoCabecalho.teContribuinte,
                        moTotal_Mercadoria = nmLinhasPara_VhcGestoc.Sum(x => x.moPreco_Total_Bruto),
                        moTotal_Descontado = nmLinhasPara_VhcGestoc.Sum(x => x.moPreco_Total_Descontado),
                        moTotal_Liquido = nmLinhasPara_VhcGestoc.Sum(x => x.moPreco_Total_Descontado_Com_Iva),
                        moTotal_Iva = nmLinhasPara_VhcGestoc.Sum(x => x.moPreco_Total_Descontado_Com_Iva) - nmLinhasPara_VhcGestoc.Sum(x => x.moPreco_Total_Descontado)
                    };

                    // The id returned by the insert is stamped on every generated line below.
                    var idDocumento = cabecalhosLogic.AdicionaRegisto(cabecalhoDoc, out var erroCabecalho, new List<Tuple<int, decimal>>());
                    // Level 0 reuses the collected line objects themselves, setting their document
                    // number in place.
                    if (niveldoc == 0)
                    {
                        //reajustar o inoc pra new doc 
                        var nmLinhasToInsert = new List<tbVendas_Linhas_Model>();
                        foreach (var x in nmLinhasPara_VhcGestoc)
                        {
                            x.inDocumento_Numero = idDocumento;
                            nmLinhasToInsert.Add(x);
                        }

                        var logicLinhasOrcamento = new tbVendas_Linhas_Logic();
                        logicLinhasOrcamento.AdicionaLinha(nmLinhasToInsert, out string erroLinhaOrcamento);
                    }
                    else if (niveldoc == 1)
                    {
                        // Level 1 converts each line to a guide line, casting the branch to byte
                        // and the gross unit price to double.
                        var linhasGuia = new List<tbVendas_Guias_Linhas_Model>();
                        foreach (var x in nmLinhasPara_VhcGestoc)
                        {
                            linhasGuia.Add(new tbVendas_Guias_Linhas_Model
                            {
                                inGuia_Numero = idDocumento,
                                teGuia_Tipo = tipoDocumeno,
                                inArtigo = x.inArtigo,
                                teReferencia = x.teReferencia,
                                teDescricao = x.teDescricao,
                                teUnidade = x.teUnidade,
                                byArmazem = x.byArmazem,
                                byFilial = (byte) x.byFilial,
                                dhData = DateTime.Now,
                                dhData_Execucao = DateTime.Now,
                                dhData_Hora = DateTime.Now,
                                moPreco_Unitario_Bruto = (double) x.moPreco_Unitario_Bruto,
                                nuDesconto_Linha_Percentagem = x.nuDesconto_Linha_Percentagem,
                                moPreco_Unitario_Descontado = x.moPreco_Unitario_Descontado,
                                nuIva_Taxa = x.nuIva_Taxa,
                                moPreco_Unitario_Liquido = x.moPreco_Unitario_Liquido,
                                nuQuantidade = x.nuQuantidade,
                                moPreco_Total_Bruto = x.moPreco_Total_Bruto,
                                moPreco_Total_Descontado = x.moPreco_Total_Descontado,
                                moPreco_Total_Descontado_Com_Iva = x.moPreco_Total_Descontado_Com_Iva,
                            });
                        }

                        var logicGuiasLinhas = new tbVendas_Guias_Linhas_Logic();
                        logicGuiasLinhas.AdicionaLinha(linhasGuia, out string erroLinhaGuia);
                    }
                    else if (niveldoc == 2)
                    {
                        // Level 2 converts each line to an order line. A level other than 0, 1 or
                        // 2 inserts no lines, but the header and alert are still created.
                        var linhasEncomenda = new List<tbVendas_Encomendas_Linhas_Model>();
                        foreach (var x in nmLinhasPara_VhcGestoc)
                        {
                            linhasEncomenda.Add(new tbVendas_Encomendas_Linhas_Model
                            {
                                inEncomenda_Numero = idDocumento,
                                teEncomenda_Tipo = tipoDocumeno,
                                inArtigo = x.inArtigo,
                                teReferencia = x.teReferencia,
                                teDescricao = x.teDescricao,
                                teUnidade = x.teUnidade,
                                byArmazem = x.byArmazem,
                                byFilial = (byte) x.byFilial,
                                dhData = DateTime.Now,
                                dhData_Execucao = DateTime.Now,
                                dhData_Hora = DateTime.Now,
                                moPreco_Unitario_Bruto = x.moPreco_Unitario_Bruto,
                                nuDesconto_Linha_Percentagem = x.nuDesconto_Linha_Percentagem,
                                moPreco_Unitario_Descontado = x.moPreco_Unitario_Descontado,
                                nuIva_Taxa = x.nuIva_Taxa,
                                moPreco_Unitario_Liquido = x.moPreco_Unitario_Liquido,
                                nuQuantidade = x.nuQuantidade,
                                moPreco_Total_Bruto = x.moPreco_Total_Bruto,
                                moPreco_Total_Descontado = x.moPreco_Total_Descontado,
                                moPreco_Total_Descontado_Com_Iva = x.moPreco_Total_Descontado_Com_Iva,
                            });
                        }

                        var logicEncomendasLinhas = new tbVendas_Encomendas_Linhas_Logic();
                        logicEncomendasLinhas.AdicionaLinha(linhasEncomenda, out string erroLinhaEncomenda);
                    }

                    #region Adicionar Alarme

                    // The alert's operators are a semicolon-separated configuration string, stored
                    // on the alert exactly as read.
                    var operadoresAdicionarAlerta = configuracoesLogic.DevolveRegistoUnico("AutoVhc_OperadoresAltertaEncomendas").Valor;
                    // The alert origin must be an integer in configuration, or int.Parse throws
                    // FormatException and the method stops after the generated document was
                    // already written.
                    var origemNoVhcAlerta = int.Parse(configuracoesLogic.DevolveRegistoUnico("AutoVhc_OperadoresEnvioAlertasEncomendas").Valor.ToString());

                    // Empty entries are dropped and each remaining entry is parsed, so "3;;7;"
                    // becomes 3 and 7. A non-numeric entry throws FormatException.
                    var listaOperadores = operadoresAdicionarAlerta.Split(';').ToList().Where(x => !String.IsNullOrEmpty(x)).Select(x => int.Parse(x)).ToList();

                    var logicalerta = new tbViaturas_Alertas_Logic();
                    // The alert is active from now for two days, keyed on the header's process
                    // field. It names both the generated document id and the original document
                    // number.
                    var alerta = new tbViaturas_Alertas_Model
                    {
                        byOrigem = (short)origemNoVhcAlerta,
                        teOperadores = operadoresAdicionarAlerta,
                        teNatureza = "O",
                        loActivo = true,
                        dhData = DateTime.Now,
                        dhAlarme = DateTime.Now,
                        dhData_Fim = DateTime.Now.AddDays(2),
                        teMatricula = cabecalhoDoc.teProcesso,
                        teResumo = "ENCOMENDA OR-" + documentoCabecalho.inDocumento_Numero,
                        meConteudo = string.Format("FOI EFETUADA UMA ENCOMENDA ({0}) PARA COMPLETAR A OR {1} ORÇAMENTADA NO VHC.", idDocumento, documentoCabecalho.inDocumento_Numero),
                    };

                    // Runs after every generated line insert, whatever those inserts reported.
                    logicalerta.AdicionaLinha(alerta, out string erroAlerta);

                    #endregion
                }

                #endregion
            }
            #endregion

            //verificar a que tipo de documento pertence a true
            if (documentoCabecalho.byTipo == 0 && vendasCabecalhoModel.linhasDocumento != null)
            {
                // Stamps each incoming line with the stored header's number before converting it,
                // so a reused header receives its own number. Lines skipped or marked -2 above are
                // included.
                List<tbVendas_Linhas_Model> orcamentolinhas = new List<tbVendas_Linhas_Model>();
                foreach (var linhasVhc in vendasCabecalhoModel.linhasDocumento)
                {
                    linhasVhc.NumeroDocumento = documentoCabecalho.inDocumento_Numero;
                    orcamentolinhas.Add(new tbVendas_Linhas_Model(linhasVhc));
                }

                var logicOrcamentosLinhas = new tbVendas_Linhas_Logic();
                logicOrcamentosLinhas.AdicionaLinha(orcamentolinhas, out string erroLinhaOrcamento);
                // Only an error text of exactly "OK" from the line insert makes the method return
                // true.
                return erroLinhaOrcamento == "OK";
            }
            else if (documentoCabecalho.byTipo == 1 && vendasCabecalhoModel.linhasDocumento != null)
            {
                // Level 1 headers receive their incoming lines as guide lines, stamped with the
                // header number.
                List<tbVendas_Guias_Linhas_Model> guiaLinhas = new List<tbVendas_Guias_Linhas_Model>();
                foreach (var linhasVhc in vendasCabecalhoModel.linhasDocumento)
                {
                    linhasVhc.NumeroDocumento = documentoCabecalho.inDocumento_Numero;
                    guiaLinhas.Add(new tbVendas_Guias_Linhas_Model(linhasVhc));

                }

                var logicGuiasLinhas = new tbVendas_Guias_Linhas_Logic();
                logicGuiasLinhas.AdicionaLinha(guiaLinhas, out string erroLinhaGuia);
                // Returns true only when the guide-line insert reports "OK".
                return erroLinhaGuia == "OK";
            }
            else
            {
                // Only level 2 writes order lines here; any other level falls through to the final
                // return.
                if (documentoCabecalho.byTipo == 2 && vendasCabecalhoModel.linhasDocumento != null)
                {
                    List<tbVendas_Encomendas_Linhas_Model> encomendaLinhas = new List<tbVendas_Encomendas_Linhas_Model>();
                    foreach (var linhasVhc in vendasCabecalhoModel.linhasDocumento)
                    {
                        linhasVhc.NumeroDocumento = documentoCabecalho.inDocumento_Numero;
                        // Each line is stamped with the header number before its conversion to an
                        // order line.
                        encomendaLinhas.Add(new tbVendas_Encomendas_Linhas_Model(linhasVhc));
                    }

                    var logicEncomendasLinhas = new tbVendas_Encomendas_Linhas_Logic();
                    logicEncomendasLinhas.AdicionaLinha(encomendaLinhas, out string erroLinhaEncomenda);
                    // Returns true only when the order-line insert reports "OK".
                    return erroLinhaEncomenda == "OK";
                }

                // Reached when there are no lines, including the reused-header case, or when the
                // header level is not 0, 1 or 2. Nothing more is inserted.
                return true;
            }
        }
    }
}
