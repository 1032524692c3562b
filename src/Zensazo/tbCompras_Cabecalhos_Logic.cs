/*
 * Handles purchase document headers. Queries and updates go through to a data-access object, and
 * the queries also get the path of a shared SQL file. The main job is creating a document with
 * AdicionaRegisto. It takes the next number, inserts the header, then updates the counters.
 * Depending on the document type's configuration it then writes a ledger history entry, one cash
 * movement per payment means and a pending item. After that it saves the lines to one of three
 * line tables, signs the document and, for transport guides, requests the AT code. A configuration
 * flag sends creation to AdicionaRegistoV2, which numbers by series instead of by branch. All
 * helper logic objects are built with the same connection string, kept in con.
 */
using Dal;
using Logic.DllGestoc;
using Model.Zensazo;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Logic.Zensazo
{
    /// <summary>
    /// Logic layer for purchase headers. Every instance has its own connection string and
    /// data-access object, set once in the constructors and used by every method after that.
    /// </summary>
    public class tbCompras_Cabecalhos_Logic
    {
        /// <summary>
        /// Data-access object for the header table. Both constructors create it with the same
        /// string they store in con, so header queries and helper logic objects point at the same
        /// database.
        /// </summary>
        private Dal.Zensazo.tbCompras_Cabecalhos_Dal tbComprasCabecalhosDal;
        /// <summary>
        /// Folder holding the SQL files, ending in "Querys/Zensazo/" so a file name can be added
        /// directly. Outside a web request (no HttpContext) it sits under the application base
        /// directory. Inside a request it is mapped from the site's virtual root.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current == null ? AppDomain.CurrentDomain.BaseDirectory + ("Querys/Zensazo/") : HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        /// <summary>
        /// Reads configuration values. Here it reads the flag that is passed to the header insert
        /// as executaProcedureNULL.
        /// </summary>
        private readonly Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic configuracoesLogic = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();

        /// <summary>
        /// Connection string passed to the data-access object and to every helper logic object that
        /// AdicionaRegisto and AdicionaRegistoV2 create with an explicit connection.
        /// </summary>
        private string con = "";
        /// <summary>
        /// Takes the connection string from the "Global_ConnectionZensazo" configuration entry, so
        /// this constructor depends on that entry being readable.
        /// </summary>
        public tbCompras_Cabecalhos_Logic()
        {
            this.con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbComprasCabecalhosDal = new Dal.Zensazo.tbCompras_Cabecalhos_Dal(con);
        }
        /// <summary>
        /// Uses the given connection string instead of the configuration entry, for callers that
        /// already have one.
        /// </summary>
        public tbCompras_Cabecalhos_Logic(string con)
        {
            this.con = con;
            tbComprasCabecalhosDal = new Dal.Zensazo.tbCompras_Cabecalhos_Dal(con);
        }

        /// <summary>
        /// Filtered, paged header query. The data-access object gets every filter unchanged, plus
        /// the path of tbCompras_Cabecalhos.sql, and fills totalPaginas. AlteraEstado also uses it
        /// to fetch one document by type and number.
        /// </summary>
        public List<tbCompras_Cabecalhos_Model> DevolveRegistos(List<int> estados, bool incluiEstados, List<string> documentos, DateTime dataExecucaoInicio, DateTime dataExecucaoFim, DateTime dataAlteracao, int inDocumento_Numero, string matricula, int pagina, int registosPPagina, out int totalPaginas, string nif, bool? documentoFaturado, int? byFilial, bool? ordemAscendente, int? byOperador, string teCodigo_Postal, int? precoMin, int? precoMax, string campoOrdenacao, string ordenacao)
        {
            var pastaFicheiroSqlPai = pastaFicheirosSql + "tbCompras_Cabecalhos.sql";
            return tbComprasCabecalhosDal.DevolveRegistos(estados, incluiEstados, documentos, dataExecucaoInicio, dataExecucaoFim, dataAlteracao, inDocumento_Numero, matricula, pastaFicheiroSqlPai, pagina, registosPPagina, out totalPaginas, nif, documentoFaturado, byFilial, ordemAscendente, byOperador, teCodigo_Postal, precoMin, precoMax, campoOrdenacao, ordenacao);
        }

        /// <summary>
        /// Second query form with fewer filters (document, emission date range, supplier, branch,
        /// status), reading the same SQL file. Here the data-access object reports a total record
        /// count rather than a page count.
        /// </summary>
        public List<tbCompras_Cabecalhos_Model> DevolveRegistosV2(string documento, DateTime dataEmissaoInicio, DateTime dataEmissaoFim, int pagina, int registosPPagina, out int totalRegistos, string fornecedor, int? byFilial, int? idEstado)
        {
            var pastaFicheiroSqlPai = pastaFicheirosSql + "tbCompras_Cabecalhos.sql";
            return tbComprasCabecalhosDal.DevolveRegistosV2(documento, dataEmissaoInicio, dataEmissaoFim, pagina, registosPPagina, pastaFicheiroSqlPai, out totalRegistos, fornecedor, byFilial, idEstado);
        }

        /// <summary>
        /// Reads one header by document type and number, using the same SQL file as the list
        /// queries.
        /// </summary>
        public tbCompras_Cabecalhos_Model DevolveRegistosId(string documento, int nrDoc)
        {
            var pastaFicheiroSqlPai = pastaFicheirosSql + "tbCompras_Cabecalhos.sql";
            return tbComprasCabecalhosDal.DevolveRegistosId(documento, nrDoc, pastaFicheiroSqlPai);
        }

        /// <summary>
        /// Passes the whole model to the data-access update. The result and message come straight
        /// from it.
        /// </summary>
        public bool AlteraRegisto(Model.Zensazo.tbCompras_Cabecalhos_Model modelo, out string saiMensagem)
        {
            return tbComprasCabecalhosDal.AlteraRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// Creates a purchase document and returns its new number, or 0 on failure with the reason
        /// in saiMensagem. The steps run in this order: lock check, numbering, header insert,
        /// counter update, history, payment movements, pending item, lines, signing, AT code. Each
        /// step that fails returns 0 at once, and no step here undoes the writes made before it.
        /// Exceptions inside the try become a generic message with the exception text.
        /// </summary>
        public int AdicionaRegisto(Model.Zensazo.tbCompras_Cabecalhos_Model modelo, out string saiMensagem, List<Tuple<int, decimal>> meiosPagamento, List<tbLinhas_Model> linhas = null)
        {

            // Only read when an HTTP request is present, so code running outside a web request
            // always takes the branch-counter path below. The read is outside the try, so a value
            // Convert.ToBoolean cannot parse raises an exception to the caller instead of becoming
            // a message.
            var novaLogicaNumeradores = HttpContext.Current != null && Convert.ToBoolean(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("global_NumeradoresAtualizados").Valor);
            if (novaLogicaNumeradores)
            {
                // With the flag on, all of the work, including the message and the returned
                // number, comes from AdicionaRegistoV2.
                var inDocumento_NumeroNovo = AdicionaRegistoV2(modelo, out saiMensagem, meiosPagamento, linhas);
                return inDocumento_NumeroNovo;
            }

            try
            {
                // Step marker. It also gives the out parameter a value before the early returns
                // below, which is why those returns leave this text in saiMensagem.
                saiMensagem = "tbCompras_Cabecalhos_Logic.AdicionaRegisto - 0";
                // Passed to the header insert. It is false whenever there is no HTTP request, and
                // bool.Parse raises for a configured value that is not "True" or "False"; the
                // catch below turns that into the generic message.
                var executaProcedureNULL = HttpContext.Current != null && bool.Parse(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor);
                // Hold the result of each optional write. They are only read to decide whether to
                // stop with that step's message.
                bool criarHistorico = false, criarPendentes = false, criarConMovimentos = false;

                tbCCForDocumentos_Logic ccForDocumentosLogic = new tbCCForDocumentos_Logic(con);
                //Valida que o documento nao esta em alteração
                var bloqueado = ccForDocumentosLogic.ValidaDocumentoBloqueado(modelo.teDocumento_Tipo);
                // A locked document type stops the creation before any counter is read or anything
                // is written, and asks the user to try again.
                if (bloqueado)
                {
                    saiMensagem = "Não foi possivél gravar o documento. Tente novamente por favor.";
                    return 0;
                }

                // Counter rows for the document type. With none, creation stops with the step
                // marker as the message. Only the first row is used below.
                var dt = ccForDocumentosLogic.DevolveRegistosNumeradores(modelo.teDocumento_Tipo);
                if (dt == null || !dt.Any())
                    return 0;

                Model.Zensazo.tbCCForDocumentos_Model documentoCCForModel = dt.First();
                int inDocumento_Numero = 0;

                // The branch counters are kept in one string, each branch followed by its last
                // number twice. For "1;10;10;2;25;25" and byFilial 2, IndexOf gives 3, numFilial
                // becomes 4 and the new number is 25 + 1 = 26.
                string[] filiais = documentoCCForModel.teFiliais_Numeradores.Split(';');
                // The branch is found by text comparison of modelo.byFilial against the split
                // entries. When it is absent, IndexOf gives -1, numFilial becomes 0 and the
                // fallback counter is used.
                var numFilial = Array.IndexOf(filiais, modelo.byFilial.ToString()) + 1;
                // Needs a value after the branch entry. For "1;10;10;2" and branch 2, numFilial is
                // 4, which is not less than the count of 4, so the general counter is used.
                if (numFilial > 0 && filiais.Count() > numFilial)
                    inDocumento_Numero = int.Parse(filiais[numFilial]) + 1;
                else
                    inDocumento_Numero = documentoCCForModel.inNumerador + 1;

                // The number and the type code are set on the model before the insert so the
                // header row is stored with them. byTipo later decides which line table receives
                // the lines.
                modelo.inDocumento_Numero = inDocumento_Numero;
                modelo.byTipo = documentoCCForModel.byTipo;

                bool result = true;

                saiMensagem = "tbCompras_Cabecalhos_Logic.Insere";

                var documentos_Serie_Logic = new tbDocumentos_Serie_Logic(con);
                // The series is looked up by warehouse (byArmazem) for the "Fornecedores" group.
                // With no series row, the header gets empty series and validation code strings
                // instead of failing.
                var documentoSerieModel = documentos_Serie_Logic.DevolveRegistos(modelo.teDocumento_Tipo, "Fornecedores", modelo.byArmazem);
                modelo.teSerie = documentoSerieModel == null ? "" : documentoSerieModel.teSerie;
                modelo.teCodigo_Unico = documentoSerieModel == null ? "" : documentoSerieModel.teCodigo_Unico_Validacao;

                // Header insert. Passing saiMensagem by ref lets the data-access layer replace the
                // step marker with its own message, which is what the caller sees if this returns
                // false.
                result = tbComprasCabecalhosDal.AdicionaRegisto(modelo, executaProcedureNULL, ref saiMensagem);
                if (result)
                {
                    // Alterar numeradores 
                    saiMensagem = "tbCompras_Cabecalhos_Logic.AlteraNumeradores";

                    // Only when the branch was found are both copies after its entry set to the
                    // new number, so "1;10;10;2;25;25" becomes "1;10;10;2;26;26" for branch 2.
                    if (numFilial > 0)
                    {
                        filiais[numFilial] = inDocumento_Numero.ToString();
                        filiais[numFilial + 1] = inDocumento_Numero.ToString();
                    }

                    // The general counter and external number take the new number even when it
                    // came from a branch. So after branch 2 issues 26, inNumerador is also 26.
                    documentoCCForModel.inNumerador = inDocumento_Numero;
                    documentoCCForModel.teNumExterno = inDocumento_Numero.ToString();
                    string teFiliaisNumeradoresString = "";

                    // Rebuilds the counter string from the array, adding a separator after every
                    // entry, including the last.
                    foreach (string filial in filiais)
                    {
                        teFiliaisNumeradoresString += filial + ";";
                    }

                    // Drops the trailing separator: "1;10;10;2;26;26;" becomes "1;10;10;2;26;26".
                    // An empty original string splits into one empty entry, becomes ";" and
                    // returns to an empty string here.
                    teFiliaisNumeradoresString = teFiliaisNumeradoresString.Substring(0, teFiliaisNumeradoresString.Length - 1);
                    documentoCCForModel.teFiliais_Numeradores = teFiliaisNumeradoresString;

                    string mensagemNumeradorActualizar;
                    // Saves the updated counters with the document type row. A failure returns 0
                    // after the header has already been inserted.
                    result = ccForDocumentosLogic.AlteraRegisto(documentoCCForModel, out mensagemNumeradorActualizar);
                    if (!result)
                    {
                        saiMensagem = "Não foi possivél gravar o documento (Alteração Numerador)." + mensagemNumeradorActualizar;
                        return 0;
                    }

                    //Criar Historico
                    if (documentoCCForModel.loFinanceiro && (documentoCCForModel.loCredito || documentoCCForModel.loDebito))
                    {
                        GestocSistema.tbOperadores_Logic tbOperadoresLogic = new GestocSistema.tbOperadores_Logic(con);
                        // Operator record for the document's operator. Its employee number, name
                        // and key are copied into the history entry.
                        var tbOperadoresModelo = tbOperadoresLogic.DevolveRegistos("", modelo.byOperador, 0).FirstOrDefault();

                        tbCondicoes_Pagamento_Logic tbCondicoesPagamentoLogic = new tbCondicoes_Pagamento_Logic(con);
                        // Payment condition of the document. Its byValor is used as a number of
                        // days: with 30, the history due date is 30 days after now.
                        var tbCondicoesPagamentoModel = tbCondicoesPagamentoLogic.DevolveRegistos(modelo.byCondicao_Pagamento).FirstOrDefault();
                        string teDescricao = "";

                        tbCCForHistorico_Logic tbCCForHistoricoLogic = new tbCCForHistorico_Logic();
                        var historicoMaxInCodigo = tbCCForHistoricoLogic.GetMaxInCodigo();
                        // The description depends on the fiscal code. For "FT" and number 26 it is
                        // "FATURA Nº 26". A credit note adds the type's requisition document in
                        // parentheses only when the model's supplier document is not empty. Any
                        // code not listed gives just "Nº 26".
                        if (documentoCCForModel.teDocumento_Fiscal == "NC")
                            teDescricao = "NOTA CREDITO Nº " + modelo.inDocumento_Numero.ToString() + (string.IsNullOrEmpty(modelo.teDocumento_Fornecedor) ? "" : " (" + documentoCCForModel.teRequisicao_Documento + ")");
                        else if (documentoCCForModel.teDocumento_Fiscal == "ND")
                            teDescricao = "NOTA DEBITO Nº " + modelo.inDocumento_Numero.ToString();
                        else if (documentoCCForModel.teDocumento_Fiscal == "FS")
                            teDescricao = "FATURA SIMPLIFICADA Nº " + modelo.inDocumento_Numero.ToString();
                        else if (documentoCCForModel.teDocumento_Fiscal == "FR")
                            teDescricao = "FATURA-RECIBO Nº " + modelo.inDocumento_Numero.ToString();
                        else if (documentoCCForModel.teDocumento_Fiscal == "FT")
                            teDescricao = "FATURA Nº " + modelo.inDocumento_Numero.ToString();
                        else if (documentoCCForModel.teDocumento_Fiscal == "PF")
                            teDescricao = "PRÓ-FORMA Nº " + modelo.inDocumento_Numero.ToString();
                        else
                            teDescricao = "Nº " + modelo.inDocumento_Numero.ToString();

                        // Each column takes the net total when its flag is set, so a type flagged
                        // for both gets the same net total in credit and debit.
                        decimal moCredito = 0;
                        decimal moDebito = 0;

                        if (documentoCCForModel.loCredito)
                            moCredito = modelo.moTotal_Liquido;

                        if (documentoCCForModel.loDebito)
                            moDebito = modelo.moTotal_Liquido;

                        // History entry marked as settled (loLiquidado true) with nothing paid,
                        // exchange rate 1, currency 0 and every date taken from the current time
                        // except the due date.
                        tbCCForHistorico_Model tbCCForHistoricoModel = new tbCCForHistorico_Model
                        {
                            teDocTipo = modelo.teDocumento_Tipo,
                            inDocNumero = modelo.inDocumento_Numero,
                            teDocNumExterno = modelo.inDocumento_Numero.ToString(),
                            dhDatEmissao = DateTime.Now,
                            dhDatVencimento = DateTime.Now.AddDays(tbCondicoesPagamentoModel.byValor),
                            byConPagamento = modelo.byCondicao_Pagamento,
                            teDescricao = teDescricao,
                            byFuncionario = (short)tbOperadoresModelo.inFuncionario,
                            inViatura = 0,
                            byRubrica = 0,
                            meImprimir = "",
                            moCredito = moCredito,
                            moDebito = moDebito,
                            moBruto = modelo.moTotal_Mercadoria,
                            moLiquido = modelo.moTotal_Liquido,
                            loDesLiquido = false,
                            nuDesPercentagem = 0,
                            moDesValor = 0,
                            moTotal = modelo.moTotal_Liquido,
                            moValPago = 0,
                            loLiquidacao = false,
                            loLiquidado = true,
                            inOrdem = 0,
                            loLetras = false,
                            teLetTipo = "",
                            inLetNumero = 0,
                            teLetConta = "",
                            byLetSeccao = 0,
                            byOperador_Numero = modelo.byOperador,
                            teOperador_Nome = tbOperadoresModelo.teNome,
                            teOperador_Chave = tbOperadoresModelo.teChave,
                            teValor_Extenso = "",
                            teComplementar_Tipo = "",
                            inComplementar_Numero = 0,
                            teContrapartida_Tipo = "",
                            inContrapartida_Numero = 0,
                            dhData_Liquidacao = DateTime.Now,
                            inTesouraria_Numero = 0,
                            byFilial = modelo.byFilial,
                            dhData_Execucao = DateTime.Now,
                            loMensagem_Imprime = false,
                            teDocumento_Fornecedor = "",
                            inExportacao = 0,
                            loPredatados = false,
                            loInapto = false,
                            byTipo = modelo.byTipo,
                            inMoeda = 0,
                            nuCambio = 1,
                            dhData_Transferencia = DateTime.Now
                        };

                        string mensagemErroHistorico;
                        // Inserts the history entry through a logic object built with the shared
                        // connection. A failure stops creation with that logic's message added to
                        // the text.
                        criarHistorico = new tbCCForHistorico_Logic(con).AdicionaRegisto(tbCCForHistoricoModel, out mensagemErroHistorico);
                        if (!criarHistorico)
                        {
                            saiMensagem = "Não foi possivél gravar o documento (Adiciona Historico)." + mensagemErroHistorico;
                            return 0;
                        }
                    }

                    // (Montar lista meios pagamento e adicionar Meios Liquidacao)

                    if (documentoCCForModel.loFinanceiro && documentoCCForModel.loConMeiPagamento)
                    {
                        // Item1 is the payment means code and Item2 its amount. A null list makes
                        // foreach throw, which the catch turns into the generic message.
                        foreach (var meio in meiosPagamento)
                        {
                            tbMeiLiquidacao_Logic tbMeiLiquidacaoLogic = new tbMeiLiquidacao_Logic(con);
                            // The payment means code is narrowed with Convert.ToInt16, so a value
                            // outside the short range throws OverflowException and ends in the
                            // generic message. The first matching row supplies account, section,
                            // profile and the movement document code.
                            var meioLiquidacao = tbMeiLiquidacaoLogic.DevolveRegistos(Convert.ToInt16(meio.Item1)).FirstOrDefault();

                            tbConDocumentos_Logic tbConDocumentosLogic = new tbConDocumentos_Logic(con);
                            // Movement document type linked to the payment means. Its code and
                            // current counter give the movement's type and number.
                            var conDocumento = tbConDocumentosLogic.DevolveRegistos("", meioLiquidacao.byMovimento).FirstOrDefault();

                            GestocSistema.tbOperadores_Logic tbOperadoresLogic = new GestocSistema.tbOperadores_Logic(con);
                            var tbOperadoresModelo = tbOperadoresLogic.DevolveRegistos("", modelo.byOperador, 0).FirstOrDefault();

                            decimal moCredito = 0;
                            decimal moDebito = 0;

                            // The amount goes in the column opposite to the document's flags: a
                            // type with loCredito true and loDebito false gives a movement with
                            // moCredito 0 and moDebito equal to the amount. With both flags false,
                            // both columns get the amount.
                            if (!documentoCCForModel.loCredito)
                                moCredito = meio.Item2;

                            if (!documentoCCForModel.loDebito)
                                moDebito = meio.Item2;

                            // The movement is numbered with the movement type's counter plus one.
                            // inCCNumero takes documentoCCForModel.inNumerador, which already
                            // holds the new document number after the counter update.
                            tbConMovimentos_Model tbConMovimentosModel = new tbConMovimentos_Model
                            {
                                teMovTipo = conDocumento.teCodigo,
                                inMovNumero = conDocumento.inNumerador + 1,
                                teMovNumExterno = "",
                                teDescricao = modelo.teDocumento_Tipo + " Nº " + modelo.inDocumento_Numero.ToString(),
                                teConta = meioLiquidacao.teConta,
                                teConDescricao = meioLiquidacao.teConDescricao,
                                bySeccao = meioLiquidacao.bySeccao,
                                teSecDescricao = meioLiquidacao.teSecDescricao,
                                byRubrica = conDocumento.byRubrica,
                                teRubDescricao = conDocumento.teRubDescricao,
                                byGrupo = conDocumento.byGrupo,
                                teGruDescricao = conDocumento.teGruDescricao,
                                teEntTipo = "F",
                                teEntNome = modelo.teNome,
                                teComplementares = "",
                                moDebito = moDebito,
                                moCredito = moCredito,
                                moSaldo = 0,
                                moNumerario = 0,
                                loEfectivo = true,
                                dhDatEfectivacao = DateTime.Now,
                                inAleDias = 0,
                                loReconciliado = false,
                                inDocReconciliacao = 0,
                                loDebitar = false,
                                loCaixa = conDocumento.loCaixa,
                                loBancos = conDocumento.loBancos,
                                loTransferencia = conDocumento.loTransferencia,
                                loTransferido = false,
                                loPagamento = meioLiquidacao.loPagamento,
                                loDocumentado = false,
                                loDevolvido = false,
                                dhData = DateTime.Now,
                                dhHora = DateTime.Now,
                                dhDatDocumento = DateTime.Now,
                                dhData_Execucao = DateTime.Now,
                                dhDatMovimento = DateTime.Now,
                                dhDatValor = DateTime.Now,
                                inCabNumero = 0,
                                teCabTipo = "",
                                teDocTipo = modelo.teDocumento_Tipo,
                                inDocNumero = modelo.inDocumento_Numero,
                                teDevTipo = "",
                                inDevNumero = 0,
                                byOperador = modelo.byOperador,
                                byPerfil = meioLiquidacao.byPerfil,
                                loLetra = meioLiquidacao.loLetra,
                                teLetTipo = "",
                                inLetNumero = 0,
                                inViatura = 0,
                                byFuncionario = tbOperadoresModelo.inFuncionario,
                                inCatDias = 0,
                                teCCTipo = modelo.teDocumento_Tipo,
                                inCCNumero = documentoCCForModel.inNumerador,
                                byFilial = modelo.byFilial,
                                inDocDocumentacao = 0,
                                teTransferencia_Tipo = "",
                                inTransferencia_Numero = 0,
                                inExportacao = modelo.inExportacao,
                                loInapto = false,
                                inMoeda = 0,
                                nuCambio = 1,
                                nuCambio_Actual = 0
                            };

                            string mensagemErroConMovimentos;
                            // Inserts the movement; a failure stops creation with that step's
                            // message.
                            criarConMovimentos = new tbConMovimentos_Logic(con).AdicionaRegisto(tbConMovimentosModel, out mensagemErroConMovimentos);
                            if (!criarConMovimentos)
                            {
                                saiMensagem = "Não foi possivél gravar o documento (Adiciona Meios Liquidacao)." + mensagemErroConMovimentos;
                                return 0;
                            }

                            // Carries only the code, number and counter. The counter is the value
                            // read for this movement plus one, matching the number the movement
                            // just used.
                            tbConDocumentos_Model tbConDocumentosNovoModel = new tbConDocumentos_Model
                            {
                                teCodigo = conDocumento.teCodigo,
                                byNumero = conDocumento.byNumero,
                                inNumerador = conDocumento.inNumerador + 1
                            };

                            // Moves the movement type's counter forward after each means. This
                            // object is built without the shared connection, unlike the others
                            // here.
                            result = new tbConDocumentos_Logic().AtualizaRegisto(tbConDocumentosNovoModel, out string mensagemErroAtualizaRegistoMeios);
                            if (!result)
                            {
                                saiMensagem = "Não foi possivél gravar o documento (Atualiza Registo Meios Liquidacao)." + mensagemErroAtualizaRegistoMeios;
                                return 0;
                            }
                        }
                    }

                    //Criar Pendentes
                    if (documentoCCForModel.loFinanceiro && documentoCCForModel.loPendente)
                    {
                        tbMeiLiquidacao_Logic tbMeiLiquidacaoLogic = new tbMeiLiquidacao_Logic(con);
                        // Account and section for the pending item come from the model's
                        // nmMeioLiquidacao, narrowed to short the same way as the payment means
                        // codes.
                        var meioLiquidacao = tbMeiLiquidacaoLogic.DevolveRegistos(Convert.ToInt16(modelo.nmMeioLiquidacao)).FirstOrDefault();

                        tbCCForPendentes_Logic tbCCForPendentesLogic = new tbCCForPendentes_Logic(con);
                        // The new pending item's order is the current highest code plus one, so
                        // with a highest value of 57 it gets inOrdem 58.
                        var pendentesMaxInCodigo = tbCCForPendentesLogic.GetMaxInCodigo();
                        // Unlike the history entry, emission and due dates come from the model.
                        // moValor and moPendente both start at the net total with nothing paid,
                        // while moLiquido takes the merchandise total.
                        tbCCForPendentes_Model tbCCForPendentesModel = new tbCCForPendentes_Model
                        {
                            teDocTipo = modelo.teDocumento_Tipo,
                            inDocNumero = modelo.inDocumento_Numero,
                            teDocNumExterno = modelo.inDocumento_Numero.ToString(),
                            teConta = meioLiquidacao.teConta,
                            bySeccao = meioLiquidacao.bySeccao,
                            dhDatEmissao = modelo.dhData_Emissao,
                            dhDatVencimento = modelo.dhData_Vencimento,
                            teDescricao = modelo.teDocumento_Tipo + " Nº " + modelo.inDocumento_Numero.ToString(),
                            moValor = modelo.moTotal_Liquido,
                            moLiquido = modelo.moTotal_Mercadoria,
                            moPendente = modelo.moTotal_Liquido,
                            inOrdem = pendentesMaxInCodigo + 1,
                            teDocumentos_Liquidacao = documentoCCForModel.teDocumentos_Liquidacao,
                            loLetras = false,
                            moPago = 0,
                            byFilial = modelo.byFilial,
                            dhData_Execucao = DateTime.Now,
                            loPredatados = false,
                            byTipo = modelo.byTipo,
                            inMoeda = 0,
                            nuCambio = 1
                        };

                        string mensagemErroPendentes;
                        // Inserts the pending item; on failure, creation stops with that message
                        // added.
                        criarPendentes = new tbCCForPendentes_Logic(con).AdicionaRegisto(tbCCForPendentesModel, out mensagemErroPendentes);
                        if (!criarPendentes)
                        {
                            saiMensagem = "Não foi possivél gravar o documento (Adiciona Pendentes)." + mensagemErroPendentes;
                            return 0;
                        }
                    }

                    // Montar linhas do objeto tbLinhasModel

                    if (linhas != null)
                    {
                        // One logic object per line table, created once and reused for every line.
                        // Which one is used depends on modelo.byTipo.
                        tbCompras_Linhas_Logic tbComprasLinhasLogic = new tbCompras_Linhas_Logic(con);
                        tbCompras_Guias_Linhas_Logic tbComprasGuiasLinhasLogic = new tbCompras_Guias_Linhas_Logic(con);
                        tbCompras_Encomendas_Linhas_Logic tbComprasEncomendasLinhasLogic = new tbCompras_Encomendas_Linhas_Logic(con);
                        // Each line is saved on its own, so a failure returns 0 with the lines
                        // before it already stored.
                        foreach (var lin in linhas)
                        {
                            // byTipo 0 writes to the purchase lines table, 1 to the guide lines
                            // table, and any other value to the order lines table.
                            if (modelo.byTipo == 0)
                            {
                                List<tbCompras_Linhas_Model> tbComprasLinhasModelo = new List<tbCompras_Linhas_Model>();
                                // Values derived from the line, for example with preco 10,
                                // nuIva_Taxa 23, quantidade 2 and moPreco_Unitario_Bruto 12: unit
                                // net 12.3, total net 24.6, total discounted 20, total gross 24,
                                // unit and line discount 2, total discount 4, unit VAT 2.3, total
                                // VAT 4.6. The stored unit gross is preco, while the total gross
                                // uses the line's own moPreco_Unitario_Bruto. Quantity is stored
                                // as float.
                                tbCompras_Linhas_Model tbComprasLinhasModel = new tbCompras_Linhas_Model
                                {
                                    teDocumento_Tipo = modelo.teDocumento_Tipo,
                                    inDocumento_Numero = modelo.inDocumento_Numero,
                                    byOperador = modelo.byOperador,
                                    byFilial = (byte)modelo.byFilial,
                                    byArmazem = modelo.byArmazem,
                                    inArtigo = lin.inArtigo,
                                    teArtigo_Codigo = lin.teArtigo_Codigo,
                                    teReferencia = lin.teReferencia,
                                    teDescricao = lin.teDescricao,
                                    teUnidade = lin.teUnidade,
                                    nuQuantidade = (float)lin.quantidade,
                                    nuDesconto_Linha_Percentagem = lin.nuDesconto_Linha_Percentagem,
                                    nuDesconto_Percentagem = lin.nuDesconto_Percentagem,
                                    nuDesconto_Linha_Primeiro_Percentagem = lin.nuDesconto_Linha_Primeiro_Percentagem,
                                    nuIva_Taxa = lin.nuIva_Taxa,
                                    moPreco_Unitario_Bruto = lin.preco,
                                    moPreco_Unitario_Descontado = lin.preco,
                                    moPreco_Unitario_Liquido = lin.preco * ((lin.nuIva_Taxa / 100) + 1),
                                    moPreco_Total_Bruto = lin.moPreco_Unitario_Bruto * lin.quantidade,
                                    moPreco_Total_Descontado = lin.preco * lin.quantidade,
                                    moPreco_Total_Liquido = lin.preco * ((lin.nuIva_Taxa / 100) + 1) * lin.quantidade,
                                    moDesconto_Linha_Unitario_Valor = Math.Round(lin.moPreco_Unitario_Bruto - lin.preco, 2),
                                    moDesconto_Linha_Total_Valor = lin.moPreco_Unitario_Bruto - lin.preco,
                                    moDesconto_Total_Valor = (lin.moPreco_Unitario_Bruto - lin.preco) * lin.quantidade,
                                    moIva_Unitario_Valor = lin.preco * (lin.nuIva_Taxa / 100),
                                    moIva_Total_Valor = lin.preco * (lin.nuIva_Taxa / 100) * lin.quantidade,
                                    moPreco_Medio = lin.moPreco_Medio,
                                    dhData = DateTime.Now,
                                    dhData_Execucao = DateTime.Now,
                                    dhData_Hora = DateTime.Now,
                                    teGuia_Tipo = lin.guiaTipo,
                                    inGuia_Numero = lin.guiaNumero,
                                    inGuia_Codigo = lin.guiaCodigo,
                                    teEncomenda_Tipo = lin.encTipo,
                                    inEncomenda_Codigo = lin.encCodigo,
                                    inEncomenda_Numero = lin.encNumero,
                                    teComplementar_Referencia = lin.teReferencia,
                                    inEntidade = modelo.inFornecedor
                                };

                                tbComprasLinhasModelo.Add(tbComprasLinhasModel);
                                // Saves a one-element list. The returned codes are checked below,
                                // and the out message is copied even on success.
                                var codigosLinhas = tbComprasLinhasLogic.AdicionaLinha(tbComprasLinhasModelo, out var mensagemErroLogico);
                                saiMensagem = mensagemErroLogico;
                                // An empty result or an element equal to 0 marks a failed line,
                                // and the method then returns 0 with the line error.
                                if (!codigosLinhas.Any() || codigosLinhas.Contains(0))
                                {
                                    saiMensagem = "Ocorreu um erro ao criar as Linhas. Erro:" + saiMensagem;
                                    return 0;
                                }
                            }
                            else if (modelo.byTipo == 1)
                            {
                                List<tbCompras_Guias_Linhas_Model> tbComprasGuiasLinhasModelo = new List<tbCompras_Guias_Linhas_Model>();
                                // Guide lines take the new document's type and number in the guide
                                // fields, leave the document fields empty or zero, and keep the
                                // order reference and position from the input line.
                                tbCompras_Guias_Linhas_Model tbComprasGuiasLinhasModel = new tbCompras_Guias_Linhas_Model
                                {
                                    teGuia_Tipo = modelo.teDocumento_Tipo,
                                    inGuia_Numero = modelo.inDocumento_Numero,
                                    byOperador = modelo.byOperador,
                                    byFilial = (byte)modelo.byFilial,
                                    byArmazem = modelo.byArmazem,
                                    inArtigo = lin.inArtigo,
                                    teArtigo_Codigo = lin.teArtigo_Codigo,
                                    teReferencia = lin.teReferencia,
                                    teDescricao = lin.teDescricao,
                                    teUnidade = lin.teUnidade,
                                    nuQuantidade = (float)lin.quantidade,
                                    nuDesconto_Linha_Percentagem = lin.nuDesconto_Linha_Percentagem,
                                    nuDesconto_Percentagem = lin.nuDesconto_Percentagem,
                                    nuDesconto_Linha_Primeiro_Percentagem = lin.nuDesconto_Linha_Primeiro_Percentagem,
                                    nuIva_Taxa = lin.nuIva_Taxa,
                                    moPreco_Unitario_Bruto = lin.preco,
                                    moPreco_Unitario_Descontado = lin.preco,
                                    moPreco_Unitario_Liquido = lin.preco * ((lin.nuIva_Taxa / 100) + 1),
                                    moPreco_Total_Bruto = lin.moPreco_Unitario_Bruto * lin.quantidade,
                                    moPreco_Total_Descontado = lin.preco * lin.quantidade,
                                    moPreco_Total_Liquido = lin.preco * ((lin.nuIva_Taxa / 100) + 1) * lin.quantidade,
                                    moDesconto_Linha_Unitario_Valor = Math.Round(lin.moPreco_Unitario_Bruto - lin.preco, 2),
                                    moDesconto_Linha_Total_Valor = lin.moPreco_Unitario_Bruto - lin.preco,
                                    moDesconto_Total_Valor = (lin.moPreco_Unitario_Bruto - lin.preco) * lin.quantidade,
                                    moIva_Unitario_Valor = lin.preco * (lin.nuIva_Taxa / 100),
                                    moIva_Total_Valor = lin.preco * (lin.nuIva_Taxa / 100) * lin.quantidade,
                                    moPreco_Medio = lin.moPreco_Medio,
                                    dhData = DateTime.Now,
                                    dhData_Execucao = DateTime.Now,
                                    dhData_Hora = DateTime.Now,
                                    teDocumento_Tipo = "",
                                    inDocumento_Codigo = 0,
                                    inDocumento_Numero = 0,
                                    teEncomenda_Tipo = lin.encTipo,
                                    inEncomenda_Codigo = lin.encCodigo,
                                    inEncomenda_Numero = lin.encNumero,
                                    teComplementar_Referencia = lin.teReferencia,
                                    tePosicao = lin.tePosicao,
                                    inEntidade = modelo.inFornecedor
                                };

                                tbComprasGuiasLinhasModelo.Add(tbComprasGuiasLinhasModel);
                                // Same save and check as for purchase lines, on the guide lines
                                // table.
                                var codigosLinhas = tbComprasGuiasLinhasLogic.AdicionaLinha(tbComprasGuiasLinhasModelo, out var mensagemErroLogico);
                                saiMensagem = mensagemErroLogico;
                                if (!codigosLinhas.Any() || codigosLinhas.Contains(0))
                                {
                                    saiMensagem = "Ocorreu um erro ao criar as Linhas. Erro:" + saiMensagem;
                                    return 0;
                                }
                            }
                            else
                            {
                                List<tbCompras_Encomendas_Linhas_Model> tbComprasLinhasModelo = new List<tbCompras_Encomendas_Linhas_Model>();
                                // Order lines put the new document in the order fields and keep
                                // the guide reference. Unlike the other two tables, the unit gross
                                // here is the line's moPreco_Unitario_Bruto rather than preco.
                                tbCompras_Encomendas_Linhas_Model tbComprasLinhasModel = new tbCompras_Encomendas_Linhas_Model
                                {
                                    teEncomenda_Tipo = modelo.teDocumento_Tipo,
                                    inEncomenda_Numero = modelo.inDocumento_Numero,
                                    byOperador = modelo.byOperador,
                                    byFilial = (byte)modelo.byFilial,
                                    byArmazem = modelo.byArmazem,
                                    inArtigo = lin.inArtigo,
                                    teArtigo_Codigo = lin.teArtigo_Codigo,
                                    teReferencia = lin.teReferencia,
                                    teDescricao = lin.teDescricao,
                                    teUnidade = lin.teUnidade,
                                    nuQuantidade = (float)lin.quantidade,
                                    nuDesconto_Linha_Percentagem = lin.nuDesconto_Linha_Percentagem,
                                    nuDesconto_Percentagem = lin.nuDesconto_Percentagem,
                                    nuDesconto_Linha_Primeiro_Percentagem = lin.nuDesconto_Linha_Primeiro_Percentagem,
                                    nuIva_Taxa = lin.nuIva_Taxa,
                                    moPreco_Unitario_Bruto = lin.moPreco_Unitario_Bruto,
                                    moPreco_Unitario_Descontado = lin.preco,
                                    moPreco_Unitario_Liquido = lin.preco * ((lin.nuIva_Taxa / 100) + 1),
                                    moPreco_Total_Bruto = lin.moPreco_Unitario_Bruto * lin.quantidade,
                                    moPreco_Total_Descontado = lin.preco * lin.quantidade,
                                    moPreco_Total_Liquido = lin.preco * ((lin.nuIva_Taxa / 100) + 1) * lin.quantidade,
                                    moDesconto_Linha_Unitario_Valor = Math.Round(lin.moPreco_Unitario_Bruto - lin.preco, 2),
                                    moDesconto_Linha_Total_Valor = lin.moPreco_Unitario_Bruto - lin.preco,
                                    moDesconto_Total_Valor = (lin.moPreco_Unitario_Bruto - lin.preco) * lin.quantidade,
                                    moIva_Unitario_Valor = lin.preco * (lin.nuIva_Taxa / 100),
                                    moIva_Total_Valor = lin.preco * (lin.nuIva_Taxa / 100) * lin.quantidade,
                                    moPreco_Medio = lin.moPreco_Medio,
                                    dhData = DateTime.Now,
                                    dhData_Execucao = DateTime.Now,
                                    dhData_Hora = DateTime.Now,
                                    teDocumento_Tipo = "",
                                    inDocumento_Codigo = 0,
                                    inDocumento_Numero = 0,
                                    teGuia_Tipo = lin.guiaTipo,
                                    inGuia_Numero = lin.guiaNumero,
                                    inGuia_Codigo = lin.guiaCodigo,
                                    teComplementar_Referencia = lin.teReferencia,
                                    tePosicao = lin.tePosicao,
                                    inEntidade = modelo.inFornecedor
                                };

                                tbComprasLinhasModelo.Add(tbComprasLinhasModel);
                                // Same save and check as the other tables, on the order lines
                                // table.
                                var codigosLinhas = tbComprasEncomendasLinhasLogic.AdicionaLinha(tbComprasLinhasModelo, out var mensagemErroLogico);
                                saiMensagem = mensagemErroLogico;
                                if (!codigosLinhas.Any() || codigosLinhas.Contains(0))
                                {
                                    saiMensagem = "Ocorreu um erro ao criar as Linhas. Erro:" + saiMensagem;
                                    return 0;
                                }
                            }
                        }

                        // After all lines are saved the message is cleared. A failed line has
                        // already returned 0 with its error.
                        saiMensagem = "";
                    }

                    //ASSINAR DOCUMENTO
                    if (documentoCCForModel.teDocumento_Fiscal != "FI")
                    {
                        // Signing runs after the lines are stored, for every fiscal code except
                        // "FI", including an empty one. Its return value is not read.
                        var cod = new Codice_0047501(con);
                        cod.AssinaDocumento(modelo.inDocumento_Numero, modelo.teDocumento_Tipo, out saiMensagem);
                    }

                    //AT
                    if (documentoCCForModel.teDocumento_Fiscal == "GR" ||
                        documentoCCForModel.teDocumento_Fiscal == "GT" ||
                        documentoCCForModel.teDocumento_Fiscal == "GA" ||
                        documentoCCForModel.teDocumento_Fiscal == "GD" ||
                        documentoCCForModel.teDocumento_Fiscal == "GC" ||
                        documentoCCForModel.teDocumento_Fiscal == "GRT")
                    {
                        var codAt = new Codice_0047501(con);
                        // Guide codes "GR", "GT", "GA", "GD", "GC" and "GRT" request the AT code
                        // with origin and destination address, postal code and name from the
                        // model, two empty strings and the input lines, which may be null.
                        if (!codAt.CodigoATCompras(modelo.inDocumento_Numero, modelo.teDocumento_Tipo, modelo.guiaMoradaOrigem, modelo.guiaCodigoPostalOrigem, "", modelo.guiaNomeOrigem, modelo.guiaMoradaDestino, modelo.guiaCodigoPostalDestino, "", modelo.guiaNomeDestino, linhas, out saiMensagem))
                            return 0;
                    }

                    // A transport document whose AT code fails returns 0 with that message, as a
                    // failed line does; the signing's message is not kept.
                    saiMensagem = "OK";
                    // Success returns the number assigned above, which is also in
                    // modelo.inDocumento_Numero.
                    return inDocumento_Numero;
                }
                else
                {
                    // Reached only when the header insert failed, so the condition always holds.
                    // Only this failure unlocks the document type; the other returns of 0 leave it
                    // as it is.
                    if (!result)
                    {
                        ccForDocumentosLogic.DesbloqueiaDocumento(modelo.teDocumento_Tipo);
                    }

                    return 0;
                }
            }
            catch (Exception e)
            {
                // Any exception inside the try, including a null lookup result used in a record,
                // ends here with the exception text added to the generic message.
                saiMensagem = "Não foi possivél gravar o documento (Erro Generico-0.1)." + e.Message;
                return 0;
            }
        }

        /// <summary>
        /// Same creation steps as AdicionaRegisto, but the number comes from the document series
        /// counter rather than the branch counter string. There is no lock check and no unlock.
        /// Callable directly or through AdicionaRegisto when the numbering flag is on.
        /// </summary>
        public int AdicionaRegistoV2(Model.Zensazo.tbCompras_Cabecalhos_Model modelo, out string saiMensagem, List<Tuple<int, decimal>> meiosPagamento, List<tbLinhas_Model> linhas = null)
        {
            try
            {
                saiMensagem = "tbCompras_Cabecalhos_Logic.AdicionaRegisto - 0";
                // Same flag as in the other path; it is false outside a web request.
                var executaProcedureNULL = HttpContext.Current != null && bool.Parse(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor);
                bool criarHistorico = false, criarPendentes = false, criarConMovimentos = false;

                var documentos_Serie_Logic = new tbDocumentos_Serie_Logic(con);
                // The numbering series is looked up by branch (byFilial). Without one, creation
                // stops at once with the step marker as the message.
                var documentoSerieModel = documentos_Serie_Logic.DevolveRegistos(modelo.teDocumento_Tipo, "Fornecedores", modelo.byFilial);
                if (documentoSerieModel == null)
                    return 0;

                tbCCForDocumentos_Logic ccForDocumentosLogic = new tbCCForDocumentos_Logic(con);
                // The document type row is still needed here for byTipo, the fiscal code and the
                // financial flags, even though its counters are not used.
                var dt = ccForDocumentosLogic.DevolveRegistosNumeradores(modelo.teDocumento_Tipo);
                if (dt == null || !dt.Any())
                    return 0;

                Model.Zensazo.tbCCForDocumentos_Model documentoCCForModel = dt.First();
                int inDocumento_Numero = 0;

                // Next number is the series counter plus one: a series at 41 gives document 42.
                inDocumento_Numero = documentoSerieModel.inNumerador + 1;

                modelo.inDocumento_Numero = inDocumento_Numero;
                modelo.byTipo = documentoCCForModel.byTipo;

                bool result = true;

                saiMensagem = "tbCompras_Cabecalhos_Logic.Insere";

                // A second series lookup, by warehouse, supplies the stored series code and
                // validation code. This row can differ from the branch series used for numbering,
                // and a missing one leaves both strings empty.
                var documentoSerieModelo = new tbDocumentos_Serie_Logic(con).DevolveRegistos(modelo.teDocumento_Tipo, "Fornecedores", modelo.byArmazem);
                modelo.teSerie = documentoSerieModelo == null ? "" : documentoSerieModelo.teSerie;
                modelo.teCodigo_Unico = documentoSerieModelo == null ? "" : documentoSerieModelo.teCodigo_Unico_Validacao;

                // Header insert, with the same ref message handling as in the other path.
                result = tbComprasCabecalhosDal.AdicionaRegisto(modelo, executaProcedureNULL, ref saiMensagem);
                if (result)
                {
                    // Alterar numeradores 
                    saiMensagem = "tbCompras_Cabecalhos_Logic.AlteraNumeradores";

                    // Only the branch series counter is moved forward. The document type counters
                    // and the branch counter string are left as they were.
                    documentoSerieModel.inNumerador = inDocumento_Numero;
                    string mensagemNumeradorActualizar;
                    // Saves the series through the same logic object that read it. A failure
                    // returns 0 with the header already inserted.
                    result = documentos_Serie_Logic.AlteraRegisto(documentoSerieModel, out mensagemNumeradorActualizar);
                    if (!result)
                    {
                        saiMensagem = "Não foi possível gravar o documento (Alteração Numerador)." + mensagemNumeradorActualizar;
                        return 0;
                    }

                    //Criar Historico
                    if (documentoCCForModel.loFinanceiro && (documentoCCForModel.loCredito || documentoCCForModel.loDebito))
                    {
                        GestocSistema.tbOperadores_Logic tbOperadoresLogic = new GestocSistema.tbOperadores_Logic(con);
                        var tbOperadoresModelo = tbOperadoresLogic.DevolveRegistos("", modelo.byOperador, 0).FirstOrDefault();

                        tbCondicoes_Pagamento_Logic tbCondicoesPagamentoLogic = new tbCondicoes_Pagamento_Logic(con);
                        var tbCondicoesPagamentoModel = tbCondicoesPagamentoLogic.DevolveRegistos(modelo.byCondicao_Pagamento).FirstOrDefault();
                        string teDescricao = "";

                        tbCCForHistorico_Logic tbCCForHistoricoLogic = new tbCCForHistorico_Logic();
                        var historicoMaxInCodigo = tbCCForHistoricoLogic.GetMaxInCodigo();
                        // Same description rule as the other path: for "NC" and number 42 with a
                        // supplier document, "NOTA CREDITO Nº 42" followed by the requisition
                        // document in parentheses.
                        if (documentoCCForModel.teDocumento_Fiscal == "NC")
                            teDescricao = "NOTA CREDITO Nº " + modelo.inDocumento_Numero.ToString() + (string.IsNullOrEmpty(modelo.teDocumento_Fornecedor) ? "" : " (" + documentoCCForModel.teRequisicao_Documento + ")");
                        else if (documentoCCForModel.teDocumento_Fiscal == "ND")
                            teDescricao = "NOTA DEBITO Nº " + modelo.inDocumento_Numero.ToString();
                        else if (documentoCCForModel.teDocumento_Fiscal == "FS")
                            teDescricao = "FATURA SIMPLIFICADA Nº " + modelo.inDocumento_Numero.ToString();
                        else if (documentoCCForModel.teDocumento_Fiscal == "FR")
                            teDescricao = "FATURA-RECIBO Nº " + modelo.inDocumento_Numero.ToString();
                        else if (documentoCCForModel.teDocumento_Fiscal == "FT")
                            teDescricao = "FATURA Nº " + modelo.inDocumento_Numero.ToString();
                        else if (documentoCCForModel.teDocumento_Fiscal == "PF")
                            teDescricao = "PRÓ-FORMA Nº " + modelo.inDocumento_Numero.ToString();
                        else
                            teDescricao = "Nº " + modelo.inDocumento_Numero.ToString();

                        decimal moCredito = 0;
                        decimal moDebito = 0;

                        if (documentoCCForModel.loCredito)
                            moCredito = modelo.moTotal_Liquido;

                        if (documentoCCForModel.loDebito)
                            moDebito = modelo.moTotal_Liquido;

                        // Same history entry as in the other path, with the number taken from the
                        // series.
                        tbCCForHistorico_Model tbCCForHistoricoModel = new tbCCForHistorico_Model
                        {
                            teDocTipo = modelo.teDocumento_Tipo,
                            inDocNumero = modelo.inDocumento_Numero,
                            teDocNumExterno = modelo.inDocumento_Numero.ToString(),
                            dhDatEmissao = DateTime.Now,
                            dhDatVencimento = DateTime.Now.AddDays(tbCondicoesPagamentoModel.byValor),
                            byConPagamento = modelo.byCondicao_Pagamento,
                            teDescricao = teDescricao,
                            byFuncionario = (short)tbOperadoresModelo.inFuncionario,
                            inViatura = 0,
                            byRubrica = 0,
                            meImprimir = "",
                            moCredito = moCredito,
                            moDebito = moDebito,
                            moBruto = modelo.moTotal_Mercadoria,
                            moLiquido = modelo.moTotal_Liquido,
                            loDesLiquido = false,
                            nuDesPercentagem = 0,
                            moDesValor = 0,
                            moTotal = modelo.moTotal_Liquido,
                            moValPago = 0,
                            loLiquidacao = false,
                            loLiquidado = true,
                            inOrdem = 0,
                            loLetras = false,
                            teLetTipo = "",
                            inLetNumero = 0,
                            teLetConta = "",
                            byLetSeccao = 0,
                            byOperador_Numero = modelo.byOperador,
                            teOperador_Nome = tbOperadoresModelo.teNome,
                            teOperador_Chave = tbOperadoresModelo.teChave,
                            teValor_Extenso = "",
                            teComplementar_Tipo = "",
                            inComplementar_Numero = 0,
                            teContrapartida_Tipo = "",
                            inContrapartida_Numero = 0,
                            dhData_Liquidacao = DateTime.Now,
                            inTesouraria_Numero = 0,
                            byFilial = modelo.byFilial,
                            dhData_Execucao = DateTime.Now,
                            loMensagem_Imprime = false,
                            teDocumento_Fornecedor = "",
                            inExportacao = 0,
                            loPredatados = false,
                            loInapto = false,
                            byTipo = modelo.byTipo,
                            inMoeda = 0,
                            nuCambio = 1,
                            dhData_Transferencia = DateTime.Now
                        };

                        string mensagemErroHistorico;
                        criarHistorico = new tbCCForHistorico_Logic(con).AdicionaRegisto(tbCCForHistoricoModel, out mensagemErroHistorico);
                        if (!criarHistorico)
                        {
                            saiMensagem = "Não foi possivél gravar o documento (Adiciona Historico)." + mensagemErroHistorico;
                            return 0;
                        }
                    }

                    // (Montar lista meios pagamento e adicionar Meios Liquidacao)

                    if (documentoCCForModel.loFinanceiro && documentoCCForModel.loConMeiPagamento)
                    {
                        foreach (var meio in meiosPagamento)
                        {
                            tbMeiLiquidacao_Logic tbMeiLiquidacaoLogic = new tbMeiLiquidacao_Logic(con);
                            var meioLiquidacao = tbMeiLiquidacaoLogic.DevolveRegistos(Convert.ToInt16(meio.Item1)).FirstOrDefault();

                            tbConDocumentos_Logic tbConDocumentosLogic = new tbConDocumentos_Logic(con);
                            var conDocumento = tbConDocumentosLogic.DevolveRegistos("", meioLiquidacao.byMovimento).FirstOrDefault();

                            GestocSistema.tbOperadores_Logic tbOperadoresLogic = new GestocSistema.tbOperadores_Logic(con);
                            var tbOperadoresModelo = tbOperadoresLogic.DevolveRegistos("", modelo.byOperador, 0).FirstOrDefault();

                            decimal moCredito = 0;
                            decimal moDebito = 0;

                            // Same opposite-column rule: a debit-flagged type places each amount
                            // in moCredito.
                            if (!documentoCCForModel.loCredito)
                                moCredito = meio.Item2;

                            if (!documentoCCForModel.loDebito)
                                moDebito = meio.Item2;

                            // Here inCCNumero is the new document number directly, since the
                            // document type counter is not updated in this path.
                            tbConMovimentos_Model tbConMovimentosModel = new tbConMovimentos_Model
                            {
                                teMovTipo = conDocumento.teCodigo,
                                inMovNumero = conDocumento.inNumerador + 1,
                                teMovNumExterno = "",
                                teDescricao = modelo.teDocumento_Tipo + " Nº " + modelo.inDocumento_Numero.ToString(),
                                teConta = meioLiquidacao.teConta,
                                teConDescricao = meioLiquidacao.teConDescricao,
                                bySeccao = meioLiquidacao.bySeccao,
                                teSecDescricao = meioLiquidacao.teSecDescricao,
                                byRubrica = conDocumento.byRubrica,
                                teRubDescricao = conDocumento.teRubDescricao,
                                byGrupo = conDocumento.byGrupo,
                                teGruDescricao = conDocumento.teGruDescricao,
                                teEntTipo = "F",
                                teEntNome = modelo.teNome,
                                teComplementares = "",
                                moDebito = moDebito,
                                moCredito = moCredito,
                                moSaldo = 0,
                                moNumerario = 0,
                                loEfectivo = true,
                                dhDatEfectivacao = DateTime.Now,
                                inAleDias = 0,
                                loReconciliado = false,
                                inDocReconciliacao = 0,
                                loDebitar = false,
                                loCaixa = conDocumento.loCaixa,
                                loBancos = conDocumento.loBancos,
                                loTransferencia = conDocumento.loTransferencia,
                                loTransferido = false,
                                loPagamento = meioLiquidacao.loPagamento,
                                loDocumentado = false,
                                loDevolvido = false,
                                dhData = DateTime.Now,
                                dhHora = DateTime.Now,
                                dhDatDocumento = DateTime.Now,
                                dhData_Execucao = DateTime.Now,
                                dhDatMovimento = DateTime.Now,
                                dhDatValor = DateTime.Now,
                                inCabNumero = 0,
                                teCabTipo = "",
                                teDocTipo = modelo.teDocumento_Tipo,
                                inDocNumero = modelo.inDocumento_Numero,
                                teDevTipo = "",
                                inDevNumero = 0,
                                byOperador = modelo.byOperador,
                                byPerfil = meioLiquidacao.byPerfil,
                                loLetra = meioLiquidacao.loLetra,
                                teLetTipo = "",
                                inLetNumero = 0,
                                inViatura = 0,
                                byFuncionario = tbOperadoresModelo.inFuncionario,
                                inCatDias = 0,
                                teCCTipo = modelo.teDocumento_Tipo,
                                inCCNumero = inDocumento_Numero,
                                byFilial = modelo.byFilial,
                                inDocDocumentacao = 0,
                                teTransferencia_Tipo = "",
                                inTransferencia_Numero = 0,
                                inExportacao = modelo.inExportacao,
                                loInapto = false,
                                inMoeda = 0,
                                nuCambio = 1,
                                nuCambio_Actual = 0
                            };

                            string mensagemErroConMovimentos;
                            criarConMovimentos = new tbConMovimentos_Logic(con).AdicionaRegisto(tbConMovimentosModel, out mensagemErroConMovimentos);
                            if (!criarConMovimentos)
                            {
                                saiMensagem = "Não foi possivél gravar o documento (Adiciona Meios Liquidacao)." + mensagemErroConMovimentos;
                                return 0;
                            }

                            tbConDocumentos_Model tbConDocumentosNovoModel = new tbConDocumentos_Model
                            {
                                teCodigo = conDocumento.teCodigo,
                                byNumero = conDocumento.byNumero,
                                inNumerador = conDocumento.inNumerador + 1
                            };

                            // Moves the movement type's counter forward after each means, as in
                            // the other path.
                            result = new tbConDocumentos_Logic().AtualizaRegisto(tbConDocumentosNovoModel, out string mensagemErroAtualizaRegistoMeios);
                            if (!result)
                            {
                                saiMensagem = "Não foi possivél gravar o documento (Atualiza Registo Meios Liquidacao)." + mensagemErroAtualizaRegistoMeios;
                                return 0;
                            }
                        }
                    }

                    //Criar Pendentes
                    if (documentoCCForModel.loFinanceiro && documentoCCForModel.loPendente)
                    {
                        tbMeiLiquidacao_Logic tbMeiLiquidacaoLogic = new tbMeiLiquidacao_Logic(con);
                        var meioLiquidacao = tbMeiLiquidacaoLogic.DevolveRegistos(Convert.ToInt16(modelo.nmMeioLiquidacao)).FirstOrDefault();

                        tbCCForPendentes_Logic tbCCForPendentesLogic = new tbCCForPendentes_Logic(con);
                        var pendentesMaxInCodigo = tbCCForPendentesLogic.GetMaxInCodigo();
                        tbCCForPendentes_Model tbCCForPendentesModel = new tbCCForPendentes_Model
                        {
                            teDocTipo = modelo.teDocumento_Tipo,
                            inDocNumero = modelo.inDocumento_Numero,
                            teDocNumExterno = modelo.inDocumento_Numero.ToString(),
                            teConta = meioLiquidacao.teConta,
                            bySeccao = meioLiquidacao.bySeccao,
                            dhDatEmissao = modelo.dhData_Emissao,
                            dhDatVencimento = modelo.dhData_Vencimento,
                            teDescricao = modelo.teDocumento_Tipo + " Nº " + modelo.inDocumento_Numero.ToString(),
                            moValor = modelo.moTotal_Liquido,
                            moLiquido = modelo.moTotal_Mercadoria,
                            moPendente = modelo.moTotal_Liquido,
                            inOrdem = pendentesMaxInCodigo + 1,
                            teDocumentos_Liquidacao = documentoCCForModel.teDocumentos_Liquidacao,
                            loLetras = false,
                            moPago = 0,
                            byFilial = modelo.byFilial,
                            dhData_Execucao = DateTime.Now,
                            loPredatados = false,
                            byTipo = modelo.byTipo,
                            inMoeda = 0,
                            nuCambio = 1
                        };

                        string mensagemErroPendentes;
                        criarPendentes = new tbCCForPendentes_Logic(con).AdicionaRegisto(tbCCForPendentesModel, out mensagemErroPendentes);
                        if (!criarPendentes)
                        {
                            saiMensagem = "Não foi possivél gravar o documento (Adiciona Pendentes)." + mensagemErroPendentes;
                            return 0;
                        }
                    }

                    // Montar linhas do objeto tbLinhasModel

                    if (linhas != null)
                    {
                        tbCompras_Linhas_Logic tbComprasLinhasLogic = new tbCompras_Linhas_Logic(con);
                        tbCompras_Guias_Linhas_Logic tbComprasGuiasLinhasLogic = new tbCompras_Guias_Linhas_Logic(con);
                        tbCompras_Encomendas_Linhas_Logic tbComprasEncomendasLinhasLogic = new tbCompras_Encomendas_Linhas_Logic(con);
                        // Line saving is the same as in the other path: one line per call, table
                        // chosen by byTipo, stopping at the first failed line.
                        foreach (var lin in linhas)
                        {
                            if (modelo.byTipo == 0)
                            {
                                List<tbCompras_Linhas_Model> tbComprasLinhasModelo = new List<tbCompras_Linhas_Model>();
                                // Same derived values as the other path: preco 10 at 23% VAT and
                                // quantity 2 gives total net 24.6 and total VAT 4.6.
                                tbCompras_Linhas_Model tbComprasLinhasModel = new tbCompras_Linhas_Model
                                {
                                    teDocumento_Tipo = modelo.teDocumento_Tipo,
                                    inDocumento_Numero = modelo.inDocumento_Numero,
                                    byOperador = modelo.byOperador,
                                    byFilial = (byte)modelo.byFilial,
                                    byArmazem = modelo.byArmazem,
                                    inArtigo = lin.inArtigo,
                                    teArtigo_Codigo = lin.teArtigo_Codigo,
                                    teReferencia = lin.teReferencia,
                                    teDescricao = lin.teDescricao,
                                    teUnidade = lin.teUnidade,
                                    nuQuantidade = (float)lin.quantidade,
                                    nuDesconto_Linha_Percentagem = lin.nuDesconto_Linha_Percentagem,
                                    nuDesconto_Percentagem = lin.nuDesconto_Percentagem,
                                    nuDesconto_Linha_Primeiro_Percentagem = lin.nuDesconto_Linha_Primeiro_Percentagem,
                                    nuIva_Taxa = lin.nuIva_Taxa,
                                    moPreco_Unitario_Bruto = lin.preco,
                                    moPreco_Unitario_Descontado = lin.preco,
                                    moPreco_Unitario_Liquido = lin.preco * ((lin.nuIva_Taxa / 100) + 1),
                                    moPreco_Total_Bruto = lin.moPreco_Unitario_Bruto * lin.quantidade,
                                    moPreco_Total_Descontado = lin.preco * lin.quantidade,
                                    moPreco_Total_Liquido = lin.preco * ((lin.nuIva_Taxa / 100) + 1) * lin.quantidade,
                                    moDesconto_Linha_Unitario_Valor = Math.Round(lin.moPreco_Unitario_Bruto - lin.preco, 2),
                                    moDesconto_Linha_Total_Valor = lin.moPreco_Unitario_Bruto - lin.preco,
                                    moDesconto_Total_Valor = (lin.moPreco_Unitario_Bruto - lin.preco) * lin.quantidade,
                                    moIva_Unitario_Valor = lin.preco * (lin.nuIva_Taxa / 100),
                                    moIva_Total_Valor = lin.preco * (lin.nuIva_Taxa / 100) * lin.quantidade,
                                    moPreco_Medio = lin.moPreco_Medio,
                                    dhData = DateTime.Now,
                                    dhData_Execucao = DateTime.Now,
                                    dhData_Hora = DateTime.Now,
                                    teGuia_Tipo = lin.guiaTipo,
                                    inGuia_Numero = lin.guiaNumero,
                                    inGuia_Codigo = lin.guiaCodigo,
                                    teEncomenda_Tipo = lin.encTipo,
                                    inEncomenda_Codigo = lin.encCodigo,
                                    inEncomenda_Numero = lin.encNumero,
                                    teComplementar_Referencia = lin.teReferencia,
                                    inEntidade = modelo.inFornecedor
                                };

                                tbComprasLinhasModelo.Add(tbComprasLinhasModel);
                                var codigosLinhas = tbComprasLinhasLogic.AdicionaLinha(tbComprasLinhasModelo, out var mensagemErroLogico);
                                saiMensagem = mensagemErroLogico;
                                // An empty result or a 0 in it marks a failed line, and the
                                // method then returns 0 with the line error.
                                if (!codigosLinhas.Any() || codigosLinhas.Contains(0))
                                {
                                    saiMensagem = "Ocorreu um erro ao criar as Linhas. Erro:" + saiMensagem;
                                    return 0;
                                }
                            }
                            else if (modelo.byTipo == 1)
                            {
                                List<tbCompras_Guias_Linhas_Model> tbComprasGuiasLinhasModelo = new List<tbCompras_Guias_Linhas_Model>();
                                tbCompras_Guias_Linhas_Model tbComprasGuiasLinhasModel = new tbCompras_Guias_Linhas_Model
                                {
                                    teGuia_Tipo = modelo.teDocumento_Tipo,
                                    inGuia_Numero = modelo.inDocumento_Numero,
                                    byOperador = modelo.byOperador,
                                    byFilial = (byte)modelo.byFilial,
                                    byArmazem = modelo.byArmazem,
                                    inArtigo = lin.inArtigo,
                                    teArtigo_Codigo = lin.teArtigo_Codigo,
                                    teReferencia = lin.teReferencia,
                                    teDescricao = lin.teDescricao,
                                    teUnidade = lin.teUnidade,
                                    nuQuantidade = (float)lin.quantidade,
                                    nuDesconto_Linha_Percentagem = lin.nuDesconto_Linha_Percentagem,
                                    nuDesconto_Percentagem = lin.nuDesconto_Percentagem,
                                    nuDesconto_Linha_Primeiro_Percentagem = lin.nuDesconto_Linha_Primeiro_Percentagem,
                                    nuIva_Taxa = lin.nuIva_Taxa,
                                    moPreco_Unitario_Bruto = lin.preco,
                                    moPreco_Unitario_Descontado = lin.preco,
                                    moPreco_Unitario_Liquido = lin.preco * ((lin.nuIva_Taxa / 100) + 1),
                                    moPreco_Total_Bruto = lin.moPreco_Unitario_Bruto * lin.quantidade,
                                    moPreco_Total_Descontado = lin.preco * lin.quantidade,
                                    moPreco_Total_Liquido = lin.preco * ((lin.nuIva_Taxa / 100) + 1) * lin.quantidade,
                                    moDesconto_Linha_Unitario_Valor = Math.Round(lin.moPreco_Unitario_Bruto - lin.preco, 2),
                                    moDesconto_Linha_Total_Valor = lin.moPreco_Unitario_Bruto - lin.preco,
                                    moDesconto_Total_Valor = (lin.moPreco_Unitario_Bruto - lin.preco) * lin.quantidade,
                                    moIva_Unitario_Valor = lin.preco * (lin.nuIva_Taxa / 100),
                                    moIva_Total_Valor = lin.preco * (lin.nuIva_Taxa / 100) * lin.quantidade,
                                    moPreco_Medio = lin.moPreco_Medio,
                                    dhData = DateTime.Now,
                                    dhData_Execucao = DateTime.Now,
                                    dhData_Hora = DateTime.Now,
                                    teDocumento_Tipo = "",
                                    inDocumento_Codigo = 0,
                                    inDocumento_Numero = 0,
                                    teEncomenda_Tipo = lin.encTipo,
                                    inEncomenda_Codigo = lin.encCodigo,
                                    inEncomenda_Numero = lin.encNumero,
                                    teComplementar_Referencia = lin.teReferencia,
                                    tePosicao = lin.tePosicao,
                                    inEntidade = modelo.inFornecedor
                                };

                                // Guide line save, checked as for the other tables.
                                tbComprasGuiasLinhasModelo.Add(tbComprasGuiasLinhasModel);
                                var codigosLinhas = tbComprasGuiasLinhasLogic.AdicionaLinha(tbComprasGuiasLinhasModelo, out var mensagemErroLogico);
                                saiMensagem = mensagemErroLogico;
                                if (!codigosLinhas.Any() || codigosLinhas.Contains(0))
                                {
                                    saiMensagem = "Ocorreu um erro ao criar as Linhas. Erro:" + saiMensagem;
                                    return 0;
                                }
                            }
                            else
                            {
                                List<tbCompras_Encomendas_Linhas_Model> tbComprasLinhasModelo = new List<tbCompras_Encomendas_Linhas_Model>();
                                // Order lines again take unit gross from the line's own
                                // moPreco_Unitario_Bruto.
                                tbCompras_Encomendas_Linhas_Model tbComprasLinhasModel = new tbCompras_Encomendas_Linhas_Model
                                {
                                    teEncomenda_Tipo = modelo.teDocumento_Tipo,
                                    inEncomenda_Numero = modelo.inDocumento_Numero,
                                    byOperador = modelo.byOperador,
                                    byFilial = (byte)modelo.byFilial,
                                    byArmazem = modelo.byArmazem,
                                    inArtigo = lin.inArtigo,
                                    teArtigo_Codigo = lin.teArtigo_Codigo,
                                    teReferencia = lin.teReferencia,
                                    teDescricao = lin.teDescricao,
                                    teUnidade = lin.teUnidade,
                                    nuQuantidade = (float)lin.quantidade,
                                    nuDesconto_Linha_Percentagem = lin.nuDesconto_Linha_Percentagem,
                                    nuDesconto_Percentagem = lin.nuDesconto_Percentagem,
                                    nuDesconto_Linha_Primeiro_Percentagem = lin.nuDesconto_Linha_Primeiro_Percentagem,
                                    nuIva_Taxa = lin.nuIva_Taxa,
                                    moPreco_Unitario_Bruto = lin.moPreco_Unitario_Bruto,
                                    moPreco_Unitario_Descontado = lin.preco,
                                    moPreco_Unitario_Liquido = lin.preco * ((lin.nuIva_Taxa / 100) + 1),
                                    moPreco_Total_Bruto = lin.moPreco_Unitario_Bruto * lin.quantidade,
                                    moPreco_Total_Descontado = lin.preco * lin.quantidade,
                                    moPreco_Total_Liquido = lin.preco * ((lin.nuIva_Taxa / 100) + 1) * lin.quantidade,
                                    moDesconto_Linha_Unitario_Valor = Math.Round(lin.moPreco_Unitario_Bruto - lin.preco, 2),
                                    moDesconto_Linha_Total_Valor = lin.moPreco_Unitario_Bruto - lin.preco,
                                    moDesconto_Total_Valor = (lin.moPreco_Unitario_Bruto - lin.preco) * lin.quantidade,
                                    moIva_Unitario_Valor = lin.preco * (lin.nuIva_Taxa / 100),
                                    moIva_Total_Valor = lin.preco * (lin.nuIva_Taxa / 100) * lin.quantidade,
                                    moPreco_Medio = lin.moPreco_Medio,
                                    dhData = DateTime.Now,
                                    dhData_Execucao = DateTime.Now,
                                    dhData_Hora = DateTime.Now,
                                    teDocumento_Tipo = "",
                                    inDocumento_Codigo = 0,
                                    inDocumento_Numero = 0,
                                    teGuia_Tipo = lin.guiaTipo,
                                    inGuia_Numero = lin.guiaNumero,
                                    inGuia_Codigo = lin.guiaCodigo,
                                    teComplementar_Referencia = lin.teReferencia,
                                    tePosicao = lin.tePosicao,
                                    inEntidade = modelo.inFornecedor
                                };

                                tbComprasLinhasModelo.Add(tbComprasLinhasModel);
                                var codigosLinhas = tbComprasEncomendasLinhasLogic.AdicionaLinha(tbComprasLinhasModelo, out var mensagemErroLogico);
                                saiMensagem = mensagemErroLogico;
                                if (!codigosLinhas.Any() || codigosLinhas.Contains(0))
                                {
                                    saiMensagem = "Ocorreu um erro ao criar as Linhas. Erro:" + saiMensagem;
                                    return 0;
                                }
                            }
                        }

                        // After every line is stored, the last line's message is cleared before
                        // signing.
                        saiMensagem = "";
                    }

                    //ASSINAR DOCUMENTO
                    if (documentoCCForModel.teDocumento_Fiscal != "FI")
                    {
                        // Signing for every fiscal code other than "FI". Its message is later
                        // replaced by "OK" or by the AT message.
                        var cod = new Codice_0047501(con);
                        cod.AssinaDocumento(modelo.inDocumento_Numero, modelo.teDocumento_Tipo, out saiMensagem);
                    }

                    //AT
                    if (documentoCCForModel.teDocumento_Fiscal == "GR" ||
                        documentoCCForModel.teDocumento_Fiscal == "GT" ||
                        documentoCCForModel.teDocumento_Fiscal == "GA" ||
                        documentoCCForModel.teDocumento_Fiscal == "GD" ||
                        documentoCCForModel.teDocumento_Fiscal == "GC" ||
                        documentoCCForModel.teDocumento_Fiscal == "GRT")
                    {
                        var codAt = new Codice_0047501(con);
                        // AT code request for transport guides. A failure returns 0 with the AT
                        // step's message.
                        if (!codAt.CodigoATCompras(modelo.inDocumento_Numero, modelo.teDocumento_Tipo, modelo.guiaMoradaOrigem, modelo.guiaCodigoPostalOrigem, "", modelo.guiaNomeOrigem, modelo.guiaMoradaDestino, modelo.guiaCodigoPostalDestino, "", modelo.guiaNomeDestino, linhas, out saiMensagem))
                            return 0;
                    }

                    saiMensagem = "OK";
                    // Returns the series-based number that was also written into the model and the
                    // series counter.
                    return inDocumento_Numero;
                }
                else
                {
                    // A failed header insert returns 0 with the data-access message. This path has
                    // no lock to release.
                    return 0;
                }
            }
            catch (Exception e)
            {
                // Any exception in this path gets the same generic prefix as in the other path, so
                // the message text does not show which path failed.
                saiMensagem = "Não foi possivél gravar o documento (Erro Generico-0.1)." + e.Message;
                return 0;
            }
        }

        /// <summary>
        /// Updates the closing type and number of one header, identified by its type and number.
        /// The data-access layer gives the result and message.
        /// </summary>
        public bool AlteraCampoFechoTipo(int inDocumento_Numero, string teDocumento_Tipo, int inFecho_Numero, string teFecho_Tipo, out string saiMensagem)
        {
            return tbComprasCabecalhosDal.AlteraCampoFechoTipo(inDocumento_Numero, teDocumento_Tipo, inFecho_Numero, teFecho_Tipo, out saiMensagem);
        }

        /// <summary>
        /// Lists suppliers for an article across the given document types; the call goes straight
        /// to the data-access layer.
        /// </summary>
        public List<tbCompras_Fornecedores> DevolveFornecedores(List<string> documentos, int inArtigo)
        {
            return tbComprasCabecalhosDal.DevolveFornecedores(documentos, inArtigo);
        }

        /// <summary>
        /// Reads headers for a type and number and returns only number, warehouse and type for
        /// each, in a new list.
        /// </summary>
        public List<ComprasCabecalhos_Simplificado_Model> DevolveRegistos_Simplificado(int inDocumentoNumero, string teDocumentoTipo)
        {
            var res = tbComprasCabecalhosDal.DevolveRegistos_Simplificado(inDocumentoNumero, teDocumentoTipo);

            // The projection keeps the data-access order and returns an empty list when nothing
            // matched.
            var final = res.Select(x => new ComprasCabecalhos_Simplificado_Model()
            {
                inDocumento_Numero = x.inDocumento_Numero,
                byArmazem = x.byArmazem,
                teDocumento_Tipo = x.teDocumento_Tipo
            })
                .ToList();

            return final;
        }

        /// <summary>
        /// Most recent purchase document for an article in a warehouse, as decided by the
        /// data-access query.
        /// </summary>
        public ComprasDocMaisRecenteModel DevolveDocCompraMaisRecenteIdArtigo(int idArtigo,int byArmazem)
        {
            return tbComprasCabecalhosDal.DevolveDocCompraMaisRecenteIdArtigo(idArtigo, byArmazem);
        }


        /// <summary>
        /// Stores a URL against one purchase header identified by type and number.
        /// </summary>
        public bool GuardaUrlEncomendaTornevan(int inDocNumero, string teDocTipo, string url, out string saiMensagem)
        {
            return tbComprasCabecalhosDal.GuardaUrlEncomendaTornevan(inDocNumero, teDocTipo, url, out saiMensagem);
        }


        /// <summary>
        /// Este método vai devolver a lista de encomendas apartir do num de compras enviado.
        /// </summary>
        /// <param name="docs">Com o formato:
        ///     Tipo Doc , Numero Doc
        /// </param>
        public List<ComprasCabecalhosNrGiafModel> DevolveNrEncomendasGiaf(List<Tuple<string, int>> docs)
        {
            // Each tuple is document type then number. The call goes straight to the data-access
            // layer.
            return tbComprasCabecalhosDal.DevolveNrEncomendasGiaf(docs);
        }

        /// <summary>
        /// Changes only the status of one document: it loads the full record through the filtered
        /// query, sets inEstado and saves the whole record back.
        /// </summary>
        public bool AlteraEstado(int numeroDocumento, string tipoDocumento, int estado, out string saiMensagem)
        {
            // Asks for the given type and number with an empty status list, minimum dates, page 0
            // and 0 rows per page. Only the first result is used; the page total is discarded.
            var documento = DevolveRegistos(new List<int>(), false, new List<string>() { tipoDocumento }, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue
            , numeroDocumento, string.Empty, 0, 0, out var totalPaginas, string.Empty, null, null, null, null, string.Empty, null, null, string.Empty, string.Empty).FirstOrDefault();

            // When the query returns nothing, no update is attempted and the message names the
            // type and number that were searched.
            if (documento == null)
            {
                saiMensagem = "Não existe nenhum documento com este tipo e número." + $"| Tipo - {tipoDocumento} | Numero - {numeroDocumento}";
                return false;
            }

            documento.inEstado = estado;
            // Saves through the data-access update, so every field read by the query is written
            // back along with the new status.
            return tbComprasCabecalhosDal.AlteraRegisto(documento, out saiMensagem);
        }
    }
}
