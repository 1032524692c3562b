/*
 * Copies a sales header and its lines into a new header, links the two, signs the new one, and
 * separately lists headers through a SQL file. DevolveRegistos hands the path of
 * VendasCabecalhos.sql and the filters to VendasCabecalhosDal. NovoCabecalho and NovoCabecalhoV2
 * follow one sequence: find exactly one source header, insert it as a new header, copy the lines
 * of the table chosen by byTipo to the new number, write closing references on the source header,
 * save totals on the new header and sign it. NovoCabecalho copies every line and applies the
 * proposed discount to approved ones, while NovoCabecalhoV2 copies only approved lines unchanged.
 * A failing step returns false with its reason in saiMensagem.
 */
using Dal.PortalGestao;
using Logic.DllGestoc;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.Zensazo;
using Model.PortalGestao;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Model.Zensazo;

namespace Logic.PortalGestao
{
	/// <summary>
	/// State is limited to the connection string, the DAL built from it and the query folder; the
	/// copy methods keep nothing between calls and build their own logic objects each time.
	/// </summary>
	public class VendasCabecalhosLogic
    {
        /// <summary>
        /// Built in both constructors from the connection string; DevolveRegistos is the only
        /// method that goes through it.
        /// </summary>
        VendasCabecalhosDal _vendasCabecalhosDal;
        /// <summary>
        /// Resolved while the object is being built, so an instance can only be created while
        /// HttpContext.Current is set, that is inside an ASP.NET request; otherwise the initializer
        /// throws before either constructor body runs.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/PortalGestao/");
        /// <summary>
        /// Passed to the DAL in both constructors and read nowhere else in this class.
        /// </summary>
        string con = "";

        public VendasCabecalhosLogic()
        {
            // Taken from the Valor of the single configuration record named
            // Global_ConnectionGestoc.
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            _vendasCabecalhosDal = new VendasCabecalhosDal(con);
        }

        /// <summary>
        /// Lets a caller supply the connection string directly instead of reading it from
        /// configuration.
        /// </summary>
        public VendasCabecalhosLogic(string con)
        {
            this.con = con;
            _vendasCabecalhosDal = new VendasCabecalhosDal(con);
        }

        /// <summary>
        /// Returns the headers matching the filters for the page given by idPagina and nRegistos,
        /// with totalRegistos set to the count the DAL reports.
        /// </summary>
        public List<VendasCabecalhosModel> DevolveRegistos(int inDocumentoNumero, List<string> tipoDocumento,
            string matricula, int filial, int estado, out int totalRegistos,
            DateTime dataDe, DateTime dataAte, DateTime dataInicio, DateTime dataFim, int inCanalVenda, bool? fechado,
            int idPagina, int nRegistos)
        {
            // The DAL receives the full path of VendasCabecalhos.sql under the query folder
            // resolved at construction, not the query text.
            string caminhoSql = pastaFicheirosSql + "VendasCabecalhos.sql";
            // An out parameter must be definitely assigned before it can be passed by ref, so it
            // starts at zero and the DAL overwrites it.
            totalRegistos = 0;
            // ToList copies whatever sequence the DAL returns into a new list, so any deferred
            // work in it is done before this method returns.
            return _vendasCabecalhosDal.DevolveRegistos(inDocumentoNumero, tipoDocumento, matricula,
                filial, estado, ref totalRegistos, dataDe, dataAte, dataInicio, dataFim,
                inCanalVenda, fechado, idPagina, nRegistos, caminhoSql).ToList();
        }

        /// <summary>
        /// Copies the single source header identified by inDocumentoNumero and teDocumentoTipo into
        /// a new header with all its lines, giving lines whose inCodigo appears in
        /// idLinhasAprovadas their proposed discount, then links and signs the new document.
        /// Returns true with an empty saiMensagem on success; on failure returns false with the
        /// reason, after whatever steps already ran.
        /// </summary>
        public bool NovoCabecalho(int inDocumentoNumero, string teDocumentoTipo, string idLinhasAprovadas,
            out string saiMensagem)
        {
            // Turns a semicolon list such as "4;9;;12;" into [4, 9, 12]; empty pieces are dropped,
            // int.Parse throws on any other non-numeric piece, and a null string throws on Split.
            var idLinhasRetorno = idLinhasAprovadas.Split(';').Where(x => !string.IsNullOrEmpty(x)).Select(x => int.Parse(x)).ToList();
            // Looks up headers of the given type and number; the result must hold exactly one
            // header for the copy to go on.
            var documentosCabecalho = new tbVendas_Cabecalhos_Logic().DevolveRegistos(new List<int>(), false, new List<string>() { teDocumentoTipo }, DateTime.MinValue, DateTime.MinValue,
                DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, inDocumentoNumero, string.Empty, 1, 1, out _, string.Empty, string.Empty, 0, 0, null,
                null, null, string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, string.Empty);
            // Receives the SQL error of whichever call last failed, to be appended to saiMensagem.
            var saiStringSQLError = "";
            var result = false;
            var logicGestoc = new tbVendas_Cabecalhos_Logic();
            // Only the list matching byTipo gets filled; the other two stay empty.
            var linhas = new List<tbVendas_Linhas_Model>();
            var linhaGuias = new List<tbVendas_Guias_Linhas_Model>();
            var linhaEncomendas = new List<tbVendas_Encomendas_Linhas_Model>();
            // Zero matches and several matches both stop here with the same message.
            if (documentosCabecalho.Count == 0 || documentosCabecalho.Count > 1)
            {
                saiMensagem = "Encontrado mais que um documento!";
                return false;
            }
            // Both variables take the first element of the same list, so when the header model is
            // a class they name one object; each later save therefore sets the number, channel and
            // closing fields explicitly for the header it is writing.
            var documentoEncontrado = documentosCabecalho.FirstOrDefault();
            var novoDocumento = documentosCabecalho.FirstOrDefault();
            var idDocumentoNovo = 0;
            // The source's sales channel is kept so it can be written back to the source header
            // later, while the new header is inserted with channel 0.
            var canalVenda = novoDocumento.inCanal_Venda;
            novoDocumento.inCanal_Venda = 0;
            // AdicionaRegisto returns the new header's number, with 0 meaning the insert failed
            // and saiStringSQLError holding the reason.
            idDocumentoNovo = logicGestoc.AdicionaRegisto(novoDocumento, out saiStringSQLError, new List<Tuple<int, decimal>>());
            if (idDocumentoNovo == 0)
            {
                saiMensagem = "Erro ao adicionar novo documento. Erro: " + saiStringSQLError;
                return false;
            }
            else
            {
                // byTipo picks the line table that is copied: 0 reads tbVendas_Linhas, 1
                // tbVendas_Guias_Linhas and 2 tbVendas_Encomendas_Linhas; each branch repeats the
                // same steps on its own line model.
                if (documentoEncontrado.byTipo == 0)
                {
                    var logicLinhasGestoc = new tbVendas_Linhas_Logic();
                    // All lines of the source document are read, and every one is copied, approved
                    // or not.
                    linhas.AddRange(logicLinhasGestoc.DevolveRegistos(0, inDocumentoNumero, teDocumentoTipo, string.Empty, string.Empty, 0, string.Empty));
                    foreach (var tbVendasLinhasModel in linhas)
                    {
                        // tePosicao records the line's origin as byTipo;type;number;code;quantity
                        // and must be built before the number is replaced; byTipo 0, type X,
                        // number 120, code 7 and quantity 2 give "0;X;120;7;2", with the quantity
                        // formatted in the current culture.
                        tbVendasLinhasModel.tePosicao = string.Format("{0};{1};{2};{3};{4}", documentoEncontrado.byTipo, tbVendasLinhasModel.teDocumento_Tipo, tbVendasLinhasModel.inDocumento_Numero, tbVendasLinhasModel.inCodigo, tbVendasLinhasModel.nuQuantidade);
                        // The line is moved by changing its number in place, so the insert below
                        // writes the lines under idDocumentoNovo.
                        tbVendasLinhasModel.inDocumento_Numero = idDocumentoNovo;
                        // Only approved lines get new values; the rest keep the source's discount
                        // and totals.
                        if (idLinhasRetorno.Contains(tbVendasLinhasModel.inCodigo))
                        {
                            // The proposed percentage becomes the first discount, and the amounts
                            // below follow from it and from the stored gross totals, which are not
                            // recomputed. With unit gross 50, 10 percent, quantity 3, gross total
                            // 150 and VAT rate 23: unit discount 5, total discount 15, discounted
                            // 135, VAT 31.05 and 166.05 with VAT.
                            tbVendasLinhasModel.nuDesconto_Linha_Primeiro_Percentagem = (decimal)tbVendasLinhasModel.nuDesconto_Linha_Proposta_Percentagem;
                        tbVendasLinhasModel.moDesconto_Unitario_Valor = tbVendasLinhasModel.moPreco_Unitario_Bruto * ((decimal)tbVendasLinhasModel.nuDesconto_Linha_Proposta_Percentagem / 100);
                        tbVendasLinhasModel.moDesconto_Total_Valor = tbVendasLinhasModel.moDesconto_Unitario_Valor * (decimal)tbVendasLinhasModel.nuQuantidade;
                        tbVendasLinhasModel.moPreco_Total_Descontado = tbVendasLinhasModel.moPreco_Total_Bruto - tbVendasLinhasModel.moDesconto_Total_Valor;
                        tbVendasLinhasModel.moPreco_Total_Descontado_Com_Iva = tbVendasLinhasModel.moPreco_Total_Descontado * (decimal.One + (tbVendasLinhasModel.nuIva_Taxa / 100));
                        tbVendasLinhasModel.moIva_Total_Valor = tbVendasLinhasModel.moPreco_Total_Descontado * (tbVendasLinhasModel.nuIva_Taxa / 100);
                        }
                    }

                    // A 0 anywhere in the results of AdicionaLinha is treated as a failed insert
                    // and ends the method with the SQL error text.
                    var resultadoInsert = logicLinhasGestoc.AdicionaLinha(linhas, out saiStringSQLError);
                    if (resultadoInsert.Contains(0))
                    {
                        saiMensagem = "Erro ao registar as novas linhas. Erro:" + saiStringSQLError;
                        return false;
                    }
                }
                else if (documentoEncontrado.byTipo == 1)
                {
                    // Same steps for guide lines, using teGuia_Tipo and inGuia_Numero in place of
                    // the document fields.
                    var logicLinhasGestoc = new tbVendas_Guias_Linhas_Logic();
                    linhaGuias.AddRange(logicLinhasGestoc.DevolveRegistos(0, inDocumentoNumero, teDocumentoTipo, string.Empty, string.Empty, 0));
                    foreach (var tbVendasLinhasModel in linhaGuias)
                    {
                        tbVendasLinhasModel.tePosicao = string.Format("{0};{1};{2};{3};{4}", documentoEncontrado.byTipo, tbVendasLinhasModel.teGuia_Tipo, tbVendasLinhasModel.inGuia_Numero, tbVendasLinhasModel.inCodigo, tbVendasLinhasModel.nuQuantidade);
                        tbVendasLinhasModel.inGuia_Numero = idDocumentoNovo;
                        if (idLinhasRetorno.Contains(tbVendasLinhasModel.inCodigo))
                        {
                            tbVendasLinhasModel.nuDesconto_Linha_Primeiro_Percentagem = (decimal)tbVendasLinhasModel.nuDesconto_Linha_Proposta_Percentagem;
                        tbVendasLinhasModel.moDesconto_Unitario_Valor = (decimal)(tbVendasLinhasModel.moPreco_Unitario_Bruto * (tbVendasLinhasModel.nuDesconto_Linha_Proposta_Percentagem / 100));
                        tbVendasLinhasModel.moDesconto_Total_Valor = tbVendasLinhasModel.moDesconto_Unitario_Valor * (decimal)tbVendasLinhasModel.nuQuantidade;
                        tbVendasLinhasModel.moPreco_Total_Descontado = tbVendasLinhasModel.moPreco_Total_Bruto - tbVendasLinhasModel.moDesconto_Total_Valor;
                        tbVendasLinhasModel.moPreco_Total_Descontado_Com_Iva = tbVendasLinhasModel.moPreco_Total_Descontado * (decimal.One + (tbVendasLinhasModel.nuIva_Taxa / 100));
                        tbVendasLinhasModel.moIva_Total_Valor = tbVendasLinhasModel.moPreco_Total_Descontado * (tbVendasLinhasModel.nuIva_Taxa / 100);

                        }
                    }

                    var resultadoInsert = logicLinhasGestoc.AdicionaLinha(linhaGuias, out saiStringSQLError);
                    if (resultadoInsert.Contains(0))
                    {
                        saiMensagem = "Erro ao registar as novas linhas. Erro:" + saiStringSQLError;
                        return false;
                    }
                }
                else if (documentoEncontrado.byTipo == 2)
                {
                    // Same steps for order lines, using teEncomenda_Tipo and inEncomenda_Numero in
                    // place of the document fields.
                    var logicLinhasGestoc = new tbVendas_Encomendas_Linhas_Logic();
                    linhaEncomendas.AddRange(logicLinhasGestoc.DevolveRegistos(0, inDocumentoNumero, teDocumentoTipo, string.Empty, string.Empty, 0));
                    foreach (var tbVendasLinhasModel in linhaEncomendas)
                    {
                        tbVendasLinhasModel.tePosicao = string.Format("{0};{1};{2};{3};{4}", documentoEncontrado.byTipo, tbVendasLinhasModel.teEncomenda_Tipo, tbVendasLinhasModel.inEncomenda_Numero, tbVendasLinhasModel.inCodigo, tbVendasLinhasModel.nuQuantidade);
                        tbVendasLinhasModel.inEncomenda_Numero = idDocumentoNovo;
                        if (idLinhasRetorno.Contains(tbVendasLinhasModel.inCodigo))
                        {
                            tbVendasLinhasModel.nuDesconto_Linha_Primeiro_Percentagem = (decimal)tbVendasLinhasModel.nuDesconto_Linha_Proposta_Percentagem;
                        tbVendasLinhasModel.moDesconto_Unitario_Valor = tbVendasLinhasModel.moPreco_Unitario_Bruto * ((decimal)tbVendasLinhasModel.nuDesconto_Linha_Proposta_Percentagem / 100);
                        tbVendasLinhasModel.moDesconto_Total_Valor = tbVendasLinhasModel.moDesconto_Unitario_Valor * (decimal)tbVendasLinhasModel.nuQuantidade;
                        tbVendasLinhasModel.moPreco_Total_Descontado = tbVendasLinhasModel.moPreco_Total_Bruto - tbVendasLinhasModel.moDesconto_Total_Valor;
                        tbVendasLinhasModel.moPreco_Total_Descontado_Com_Iva = tbVendasLinhasModel.moPreco_Total_Descontado * (decimal.One + (tbVendasLinhasModel.nuIva_Taxa / 100));
                        tbVendasLinhasModel.moIva_Total_Valor = tbVendasLinhasModel.moPreco_Total_Descontado * (tbVendasLinhasModel.nuIva_Taxa / 100);
                        }
                    }

                    var resultadoInsert = logicLinhasGestoc.AdicionaLinha(linhaEncomendas, out saiStringSQLError);
                    if (resultadoInsert.Contains(0))
                    {
                        saiMensagem = "Erro ao registar as novas linhas. Erro:" + saiStringSQLError;
                        return false;
                    }
                }
                else
                {
                    // Any byTipo other than 0, 1 or 2 stops here, after the new header has already
                    // been inserted.
                    saiMensagem = "Erro Grave! Tipo do documento Invalido!";
                    return false;
                }

                //Atualizar os valores do doc original
                documentoEncontrado.teFecho_Tipo = teDocumentoTipo ?? "";
                // Marks the source as closed by the new document; teRequisicao joins type and
                // number with a space, so type X and new number 500 give "X 500".
                documentoEncontrado.teRequisicao = string.Format("{0} {1}", teDocumentoTipo, idDocumentoNovo);
                documentoEncontrado.inFecho_Numero = idDocumentoNovo;
                // The number is set to the source's own so the update addresses the source header,
                // and the channel kept before the insert is restored.
                documentoEncontrado.inDocumento_Numero = inDocumentoNumero;
                documentoEncontrado.inCanal_Venda = canalVenda;
                // AlteraRegistoZensazo reports failure as false with the reason in
                // saiStringSQLError.
                result = logicGestoc.AlteraRegistoZensazo(documentoEncontrado, out saiStringSQLError);
                if (!result)
                {
                    saiMensagem = "Erro ao alterar o documento inicial. Erro:" + saiStringSQLError;
                    return false;
                }


                //Atualizar os valores pois pode ser skip
                switch (documentoEncontrado.byTipo)
                {
                    // Totals come from the list filled above, so here they include every copied
                    // line, approved or not; the net total is the discounted total plus VAT, for
                    // example 135 + 31.05 = 166.05.
                    case 0:
                        novoDocumento.moTotal_Desconto = linhas.Sum(x => x.moDesconto_Total_Valor);
                        novoDocumento.moTotal_Descontado = linhas.Sum(x => x.moPreco_Total_Descontado);
                        novoDocumento.moTotal_Iva = linhas.Sum(x => x.moIva_Total_Valor);
                        novoDocumento.moTotal_Liquido = novoDocumento.moTotal_Descontado + novoDocumento.moTotal_Iva;
                        break;
                    case 1:
                        novoDocumento.moTotal_Desconto = linhaGuias.Sum(x => x.moDesconto_Total_Valor);
                        novoDocumento.moTotal_Descontado = linhaGuias.Sum(x => x.moPreco_Total_Descontado);
                        novoDocumento.moTotal_Iva = linhaGuias.Sum(x => x.moIva_Total_Valor);
                        novoDocumento.moTotal_Liquido = novoDocumento.moTotal_Descontado + novoDocumento.moTotal_Iva;
                        break;
                    case 2:
                        novoDocumento.moTotal_Desconto = linhaEncomendas.Sum(x => x.moDesconto_Total_Valor);
                        novoDocumento.moTotal_Descontado = linhaEncomendas.Sum(x => x.moPreco_Total_Descontado);
                        novoDocumento.moTotal_Iva = linhaEncomendas.Sum(x => x.moIva_Total_Valor);
                        novoDocumento.moTotal_Liquido = novoDocumento.moTotal_Descontado + novoDocumento.moTotal_Iva;
                        break;
                }
                // When both variables name one object, the closing references just written for the
                // source would otherwise be saved on the new header, making it name itself as its
                // closing document; so its number, channel and closing fields are reset first.
                novoDocumento.inDocumento_Numero = idDocumentoNovo;
                novoDocumento.inCanal_Venda = 0;
                documentoEncontrado.teFecho_Tipo = "";
                documentoEncontrado.teRequisicao = "";
                documentoEncontrado.inFecho_Numero = 0;
                // This second update writes the summed totals onto the new header.
                result = logicGestoc.AlteraRegistoZensazo(novoDocumento, out saiStringSQLError);
                if (!result)
                {
                    saiMensagem = "Erro ao alterar o documento final com os totais. Erro:" + saiStringSQLError;
                    return false;
                }
                // Assinar docs na 0047501
                var logic = new Codice_0047501();
                // Signing runs last, once both headers have been saved, using the new number and
                // the requested type.
                result = logic.AssinaDocumento(idDocumentoNovo, teDocumentoTipo, out saiStringSQLError);
                if (!result)
                {
                    saiMensagem = "Erro ao assinar o documento. Erro:" + saiStringSQLError;
                    return false;
                }

                // Success is the only path that leaves saiMensagem empty.
                saiMensagem = "";
                return true;
            }
        }
        
        /// <summary>
        /// Same sequence as NovoCabecalho, but only approved lines are copied, with their stored
        /// prices and discounts unchanged, and the new header also gets goods and service totals.
        /// </summary>
        public bool NovoCabecalhoV2(int inDocumentoNumero, string teDocumentoTipo, string idLinhasAprovadas,
            out string saiMensagem)
        {
            // Parsed the same way, so "4;9;;12;" gives [4, 9, 12]; a line is copied only if its
            // code is in this list.
            var idLinhasRetorno = idLinhasAprovadas.Split(';').Where(x => !string.IsNullOrEmpty(x)).Select(x => int.Parse(x)).ToList();
            var documentosCabecalho = new tbVendas_Cabecalhos_Logic().DevolveRegistos(new List<int>(), false, new List<string>() { teDocumentoTipo }, DateTime.MinValue, DateTime.MinValue,
                DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, inDocumentoNumero, string.Empty, 1, 1, out _, string.Empty, string.Empty, 0, 0, null,
                null, null, string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, string.Empty);
            var saiStringSQLError = "";
            var result = false;
            var logicGestoc = new tbVendas_Cabecalhos_Logic();
            var linhas = new List<tbVendas_Linhas_Model>();
            var linhaGuias = new List<tbVendas_Guias_Linhas_Model>();
            var linhaEncomendas = new List<tbVendas_Encomendas_Linhas_Model>();
            if (documentosCabecalho.Count == 0 || documentosCabecalho.Count > 1)
            {
                saiMensagem = "Encontrado mais que um documento!";
                return false;
            }
            var documentoEncontrado = documentosCabecalho.FirstOrDefault();
            var novoDocumento = documentosCabecalho.FirstOrDefault();
            var idDocumentoNovo = 0;
            var canalVenda = novoDocumento.inCanal_Venda;
            novoDocumento.inCanal_Venda = 0;
            idDocumentoNovo = logicGestoc.AdicionaRegisto(novoDocumento, out saiStringSQLError, new List<Tuple<int, decimal>>());
            if (idDocumentoNovo == 0)
            {
                saiMensagem = "Erro ao adicionar novo documento. Erro: " + saiStringSQLError;
                return false;
            }
            else
            {
                if (documentoEncontrado.byTipo == 0)
                {
                    //Filtra as linhas do documento consoante os ids especificados
                    var logicLinhasGestoc = new tbVendas_Linhas_Logic();
                    // Reads every line of the source and keeps only those whose inCodigo is
                    // approved; the others stay on the source and are not copied.
                    var linhasEncontradas =logicLinhasGestoc.DevolveRegistos(0, inDocumentoNumero, teDocumentoTipo, string.Empty, string.Empty, 0, string.Empty);
                    foreach (var tbVendasLinhasModel in linhasEncontradas)
                    {
                        if (idLinhasRetorno.Contains(tbVendasLinhasModel.inCodigo))
                        {
                            // Position and new number are set only on kept lines, with tePosicao
                            // formed before the number changes, as in NovoCabecalho.
                            tbVendasLinhasModel.tePosicao = string.Format("{0};{1};{2};{3};{4}", documentoEncontrado.byTipo, tbVendasLinhasModel.teDocumento_Tipo, tbVendasLinhasModel.inDocumento_Numero, tbVendasLinhasModel.inCodigo, tbVendasLinhasModel.nuQuantidade);
                            tbVendasLinhasModel.inDocumento_Numero = idDocumentoNovo;
                            linhas.Add(tbVendasLinhasModel);
                        }
                    }

                    var resultadoInsert = logicLinhasGestoc.AdicionaLinha(linhas, out saiStringSQLError);
                    if (resultadoInsert.Contains(0))
                    {
                        saiMensagem = "Erro ao registar as novas linhas. Erro:" + saiStringSQLError;
                        return false;
                    }
                }
                else if (documentoEncontrado.byTipo == 1)
                {
                    //Filtra as linhas do documento consoante os ids especificados
                    var logicLinhasGestoc = new tbVendas_Guias_Linhas_Logic();
                    // Guide lines are filtered the same way, keyed by teGuia_Tipo and
                    // inGuia_Numero.
                    var linhasEncontradas = logicLinhasGestoc.DevolveRegistos(0, inDocumentoNumero, teDocumentoTipo, string.Empty, string.Empty, 0);
                    foreach (var tbVendasLinhasModel in linhasEncontradas)
                    {
                        if (idLinhasRetorno.Contains(tbVendasLinhasModel.inCodigo))
                        {
                            tbVendasLinhasModel.tePosicao = string.Format("{0};{1};{2};{3};{4}", documentoEncontrado.byTipo, tbVendasLinhasModel.teGuia_Tipo, tbVendasLinhasModel.inGuia_Numero, tbVendasLinhasModel.inCodigo, tbVendasLinhasModel.nuQuantidade);
                            tbVendasLinhasModel.inGuia_Numero = idDocumentoNovo;
                            linhaGuias.Add(tbVendasLinhasModel);
                        }
                    }

                    var resultadoInsert = logicLinhasGestoc.AdicionaLinha(linhaGuias, out saiStringSQLError);
                    if (resultadoInsert.Contains(0))
                    {
                        saiMensagem = "Erro ao registar as novas linhas. Erro:" + saiStringSQLError;
                        return false;
                    }
                }
                else if (documentoEncontrado.byTipo == 2)
                {
                    //Filtra as linhas do documento consoante os ids especificados
                    var logicLinhasGestoc = new tbVendas_Encomendas_Linhas_Logic();
                    // Order lines are filtered the same way, keyed by teEncomenda_Tipo and
                    // inEncomenda_Numero.
                    var linhasEncontradas = logicLinhasGestoc.DevolveRegistos(0, inDocumentoNumero, teDocumentoTipo, string.Empty, string.Empty, 0);
                    foreach (var tbVendasLinhasModel in linhasEncontradas)
                    {
                        if (idLinhasRetorno.Contains(tbVendasLinhasModel.inCodigo))
                        {
                            tbVendasLinhasModel.tePosicao = string.Format("{0};{1};{2};{3};{4}", documentoEncontrado.byTipo, tbVendasLinhasModel.teEncomenda_Tipo, tbVendasLinhasModel.inEncomenda_Numero, tbVendasLinhasModel.inCodigo, tbVendasLinhasModel.nuQuantidade);
                            tbVendasLinhasModel.inEncomenda_Numero = idDocumentoNovo;
                            linhaEncomendas.Add(tbVendasLinhasModel);
                        }
                    }

                    var resultadoInsert = logicLinhasGestoc.AdicionaLinha(linhaEncomendas, out saiStringSQLError);
                    if (resultadoInsert.Contains(0))
                    {
                        saiMensagem = "Erro ao registar as novas linhas. Erro:" + saiStringSQLError;
                        return false;
                    }
                }
                else
                {
                    saiMensagem = "Erro Grave! Tipo do documento Invalido!";
                    return false;
                }

                //Atualizar os valores do doc original
                documentoEncontrado.teFecho_Tipo = teDocumentoTipo ?? "";
                // Closing references on the source are written as in NovoCabecalho, with its
                // original number and channel restored before the update.
                documentoEncontrado.teRequisicao = string.Format("{0} {1}", teDocumentoTipo, idDocumentoNovo);
                documentoEncontrado.inFecho_Numero = idDocumentoNovo;
                documentoEncontrado.inDocumento_Numero = inDocumentoNumero;
                documentoEncontrado.inCanal_Venda = canalVenda;
                result = logicGestoc.AlteraRegistoZensazo(documentoEncontrado, out saiStringSQLError);
                if (!result)
                {
                    saiMensagem = "Erro ao alterar o documento inicial. Erro:" + saiStringSQLError;
                    return false;
                }


                //Atualizar os valores pois pode ser skip
                switch (documentoEncontrado.byTipo)
                {
                    // Besides discount, VAT and net totals, this version sums gross totals into
                    // goods, external services and internal services, over the copied approved
                    // lines only. A line flagged both external and internal counts in both sums;
                    // for gross totals 100 (external) and 40 (internal), goods is 140, external
                    // 100 and internal 40.
                    case 0:
                        novoDocumento.moTotal_Desconto = linhas.Sum(x => x.moDesconto_Total_Valor);
                        novoDocumento.moTotal_Descontado = linhas.Sum(x => x.moPreco_Total_Descontado);
                        novoDocumento.moTotal_Iva = linhas.Sum(x => x.moIva_Total_Valor);
                        novoDocumento.moTotal_Liquido = novoDocumento.moTotal_Descontado + novoDocumento.moTotal_Iva;
                        novoDocumento.moTotal_Mercadoria = linhas.Sum(x => x.moPreco_Total_Bruto);
                        novoDocumento.moTotal_Servicos_Externos = linhas.Where(x => x.loServico_Externo).Sum(x => x.moPreco_Total_Bruto);
                        novoDocumento.moTotal_Servicos_Internos = linhas.Where(x => x.loServico_Interno).Sum(x => x.moPreco_Total_Bruto);
                        break;
                    case 1:
                        novoDocumento.moTotal_Desconto = linhaGuias.Sum(x => x.moDesconto_Total_Valor);
                        novoDocumento.moTotal_Descontado = linhaGuias.Sum(x => x.moPreco_Total_Descontado);
                        novoDocumento.moTotal_Iva = linhaGuias.Sum(x => x.moIva_Total_Valor);
                        novoDocumento.moTotal_Liquido = novoDocumento.moTotal_Descontado + novoDocumento.moTotal_Iva;
                        novoDocumento.moTotal_Mercadoria = linhaGuias.Sum(x => x.moPreco_Total_Bruto);
                        novoDocumento.moTotal_Servicos_Externos = linhaGuias.Where(x=> x.loServico_Externo).Sum(x => x.moPreco_Total_Bruto);
                        novoDocumento.moTotal_Servicos_Internos = linhaGuias.Where(x => x.loServico_Interno).Sum(x => x.moPreco_Total_Bruto);
                        break;
                    case 2:
                        novoDocumento.moTotal_Desconto = linhaEncomendas.Sum(x => x.moDesconto_Total_Valor);
                        novoDocumento.moTotal_Descontado = linhaEncomendas.Sum(x => x.moPreco_Total_Descontado);
                        novoDocumento.moTotal_Iva = linhaEncomendas.Sum(x => x.moIva_Total_Valor);
                        novoDocumento.moTotal_Liquido = novoDocumento.moTotal_Descontado + novoDocumento.moTotal_Iva;
                        novoDocumento.moTotal_Mercadoria = linhaEncomendas.Sum(x => x.moPreco_Total_Bruto);
                        novoDocumento.moTotal_Servicos_Externos = linhaEncomendas.Where(x => x.loServico_Externo).Sum(x => x.moPreco_Total_Bruto);
                        novoDocumento.moTotal_Servicos_Internos = linhaEncomendas.Where(x => x.loServico_Interno).Sum(x => x.moPreco_Total_Bruto);
                        break;
                }
                // Resets as in NovoCabecalho so the new header carries its own number, channel 0
                // and no closing reference.
                novoDocumento.inDocumento_Numero = idDocumentoNovo;
                novoDocumento.inCanal_Venda = 0;
                documentoEncontrado.teFecho_Tipo = "";
                documentoEncontrado.teRequisicao = "";
                documentoEncontrado.inFecho_Numero = 0;
                result = logicGestoc.AlteraRegistoZensazo(novoDocumento, out saiStringSQLError);
                if (!result)
                {
                    saiMensagem = "Erro ao alterar o documento final com os totais. Erro:" + saiStringSQLError;
                    return false;
                }
                // Assinar docs na 0047501
                var logic = new Codice_0047501();
                // Signs the new document only after both header updates have succeeded.
                result = logic.AssinaDocumento(idDocumentoNovo, teDocumentoTipo, out saiStringSQLError);
                if (!result)
                {
                    saiMensagem = "Erro ao assinar o documento. Erro:" + saiStringSQLError;
                    return false;
                }

                saiMensagem = "";
                return true;
            }
        }
    }
}
