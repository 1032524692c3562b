/*
 * Keeps a per-user cart, made of a header plus numbered lines, and turns it into a final sales
 * document, then emails a summary. AdicionaCarrinho finds or creates the cart header through
 * DevolveRegistos and NovoRegisto, prices one article and appends it as the next line, and
 * DevolveValorEncomenda sums the cart's line totals. FinalizaEncomenda reads the cart and builds a
 * sales header. It writes the lines to one of three line tables chosen by the header's IdTipo (0,
 * 1 or 2), adding optional shipping and observation lines. It then deletes the cart through
 * ApagaRegisto and sends an HTML email built by ConstroiHtmlEncomenda or ConstroiHtmlOrcamento.
 * Header reads and writes share the DAL field and the SQL folder resolved from the current HTTP
 * request, and the lower layers signal success with the message "OK", which the methods here check
 * before going on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.ZensazoOnline.Data.Encomendas.Classes;
using System.Web.Configuration;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.Zensazo;
using Logic.GestocOnline.Model.Encomendas;
using Logic.GestocOnline.ValdaZo.Utilizadores.Classes;
using Logic.GestocOnline.ValdaZo.Encomendas.Classes;
using System.Web;

namespace Logic.ZensazoOnline.DateTme.Encomendas.Classes
{
    /// <summary>
    /// Implements IEncomendasTemp_Cab_Logic. The only state kept between calls is the two fields
    /// below, and every helper logic object is created fresh inside each method, so calls do not
    /// depend on one another through this instance.
    /// </summary>
    public class EncomendasTemp_Cab_Logic : GestocOnline.ValdaZo.Encomendas.Interfaces.IEncomendasTemp_Cab_Logic
    {
        /// <summary>
        /// Built once per instance from the configuration value "Global_ConnectionZensazoOnline".
        /// Because the lookup runs in a field initializer, simply constructing this class already
        /// performs that configuration read.
        /// </summary>
        private tbEncomendasTemp_Cab_Dal tbEncomendasTempCabDal = new tbEncomendasTemp_Cab_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazoOnline").Valor);

        /// <summary>
        /// Resolved through HttpContext.Current, so the class can only be constructed while an
        /// ASP.NET request is in progress, because outside a request HttpContext.Current is null
        /// and the initializer throws. The trailing slash matters because file names are appended
        /// by plain string concatenation in DevolveRegistos.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo_Online/");

        /// <summary>
        /// Reads cart headers with the query kept in tbEncomendasTemp_Cab.sql and maps the DAL rows
        /// to EncomendasTemp_Cab_Model through the Translate layer. Callers in this class pass 0 or
        /// an empty string for the criteria they do not use: FinalizaEncomenda passes only
        /// idCabecalho, while AdicionaCarrinho and DevolveValorEncomenda pass idCabecalho 0 with
        /// the other four values.
        /// </summary>
        public List<EncomendasTemp_Cab_Model> DevolveRegistos(int idCabecalho,int idCliente, int idArmazem, string tipoDocumento, string utilizador)
        {
            // The SQL text lives in a file under the mapped folder rather than in code, so
            // renaming or moving that file breaks every header lookup in this class.
            string pesquisaSql = pastaFicheirosSql + "tbEncomendasTemp_Cab.sql";

            // The DAL takes utilizador before tipoDocumento, the reverse of this method's
            // parameter order, so keep that swap in mind when editing either signature.
            return Translate.Encomendas.Translates.ToLogicObject(tbEncomendasTempCabDal.DevolveRegistos(idCabecalho, idCliente, idArmazem, utilizador, tipoDocumento, pesquisaSql));
        }

        /// <summary>
        /// Returns the value with IVA of the user's current cart for a client and document type,
        /// and that cart's header id through idCabecalho. The warehouse is not a parameter. It is
        /// the user's IdUltimoArmazem, passed to DevolveRegistos as the warehouse criterion.
        /// </summary>
        public decimal DevolveValorEncomenda(string utilizador, int idCliente, string tipoDocumento, out int idCabecalho)
        {
            Logic.GestocOnline.ValdaZo.Utilizadores.Classes.tbUtilizadores_Logic tbUtilizadoresLogic=new tbUtilizadores_Logic();
            // Looks up the user by name only to obtain the last warehouse recorded for them.
            int idArmazem = tbUtilizadoresLogic.DevolveRegistoPorId(utilizador).IdUltimoArmazem;
            // Takes the first matching header's Id. FirstOrDefault over an empty sequence of ints
            // yields 0, which serves as the "no cart" signal on the next line.
            idCabecalho = DevolveRegistos(0, idCliente, idArmazem, tipoDocumento, utilizador).Select(x => x.Id).FirstOrDefault();
            // With no cart, both the out id and the returned value are 0, so callers can test
            // either one.
            if (idCabecalho == 0) return 0;

            Logic.GestocOnline.ValdaZo.Encomendas.Classes.EncomendasTemp_Lin_Logic linhasLogic = new EncomendasTemp_Lin_Logic();
            // Sums each line's Total, the net amount plus IVA stored by AdicionaCarrinho: lines of
            // 29.52 and 12.30 give 41.82. A header with no lines returns 0.
            decimal b = linhasLogic.DevolveRegistos(idCabecalho, null).Sum(x => x.Total);
            return b;
        }
        /// <summary>
        /// Deletes a cart. First every line is removed through
        /// EncomendasTemp_Lin_Logic.RemoveLinha, one call per line, and then the header is removed
        /// through the DAL. The bool result and saiMensagem come only from the header deletion, and
        /// the results of the individual line removals are not inspected.
        /// </summary>
        public bool ApagaRegisto(int idCabecalho, out string saiMensagem)
        {
            EncomendasTemp_Lin_Logic encomendasTemp_Lin_Logic = new EncomendasTemp_Lin_Logic();
            // Lines are read once up front. Each removal uses the header id together with the
            // line's IdLinha, matching how AdicionaCarrinho numbers lines separately within each
            // header.
            List<EncomendasTemp_Lin_Model> linhasEncomenda = encomendasTemp_Lin_Logic.DevolveRegistos(idCabecalho, null);

            foreach (EncomendasTemp_Lin_Model linha in linhasEncomenda)
            {
                encomendasTemp_Lin_Logic.RemoveLinha(idCabecalho, linha.IdLinha);
            }
            // saiMensagem is the DAL's text. FinalizaEncomenda treats anything other than "OK" as
            // a failure.
            return tbEncomendasTempCabDal.ApagaRegisto(idCabecalho, out saiMensagem);
        }

        /// <summary>
        /// Adds one article to the cart identified by (utilizador, idCliente, idArmazem,
        /// tipoDocumento), creating the cart header on first use. Prices are computed here from the
        /// supplied gross unit price and a single discount percentage, and the line is stored with
        /// its totals already worked out. The out value total is the new line's amount with IVA,
        /// not the cart's total. When diversos is true the line is a free-text item tied to the
        /// generic article configured under "Global_ArtigoDiversos", using the caller's referencia,
        /// descricao and referencia2.
        /// </summary>
        public bool AdicionaCarrinho(
            string utilizador, int idCliente, string tipoDocumento, int idVendedor, decimal precoIliquido, decimal precoLiquido, decimal precoCompra, decimal descCompra, decimal desconto, int idArmazem, int idArtigo, int quantidade, out decimal total, out string saiMensagemFora, bool diversos, string referencia, string descricao, string referencia2)
        {
            // Both start at 0. The header id is filled either by NovoRegisto or from the existing
            // header, and idProximaLinha ends up one above the highest existing IdLinha.
            int idCabecalho = 0;
            int idProximaLinha = 0;
            total = 0;
            // Set before any early return, so the message stays "OK" unless a failure branch
            // overwrites it.
            saiMensagemFora = "OK";
            Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic configuracoes_Logic=new Configuracoes_Logic();
            Logic.GestocOnline.ValdaZo.Encomendas.Classes.EncomendasTemp_Lin_Logic linhasLogic = new EncomendasTemp_Lin_Logic();
            tbArtigos_Logic tbArtigosLogic = new tbArtigos_Logic();

            // idCabecalho is passed as 0 because the cart is located here by client, warehouse,
            // document type and user.
            List<Logic.GestocOnline.Model.Encomendas.EncomendasTemp_Cab_Model> registos = DevolveRegistos(0, idCliente, idArmazem, tipoDocumento, utilizador);
            if (registos.Count == 0)
            {
                // This is the first article for this combination, so the header is created.
                // NovoRegisto copies the client's name, address and tax number into it and returns
                // the new id.
                bool adicionaCabecalho = NovoRegisto(utilizador, idCliente, tipoDocumento, idVendedor, idArmazem, out idCabecalho);
                if (!adicionaCabecalho)
                {
                    saiMensagemFora = "Erro ao criar cabecalho!";
                    return false;
                }
            }
            else
            {
                // When several headers match, the first one returned is used.
                idCabecalho = registos.First().Id;
                // Lines are sorted by IdLinha in descending order, so the first one carries the
                // highest number. An empty cart leaves idProximaLinha at 0.
                var linhasOrdenadas = linhasLogic.DevolveRegistos(idCabecalho, null).OrderByDescending(x => x.IdLinha);
                if (linhasOrdenadas.Any())
                    idProximaLinha = linhasOrdenadas.FirstOrDefault().IdLinha;
            }
            idProximaLinha++;
            int totalArtigos;
            // Fetches the article by idArtigo, with every other argument null or empty and the
            // boolean argument true. totalArtigos is an out value required by the signature and is
            // not read afterwards.
            List<global::Model.Zensazo.tbArtigos_Model> lc1 = tbArtigosLogic.DevolveRegistos(idArtigo, string.Empty, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, string.Empty, true, null, "", "", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, out totalArtigos);
            // An unknown idArtigo is rejected only for catalog lines. A diversos line is accepted
            // without a matching article because its data comes from the generic article and from
            // the caller's text.
            if (!lc1.Any() && !diversos)
            {
                saiMensagemFora = "Artigo Inexistente!";
                return false;
            }
            // The generic article is loaded on every call, whether the line is diversos or not.
            // int.Parse throws if the configured value is not a whole number.
            global::Model.Zensazo.tbArtigos_Model artigoGenerico = tbArtigosLogic.DevolveArtigoGenerico(int.Parse(configuracoes_Logic.DevolveRegistoUnico("Global_ArtigoDiversos").Valor));
            // Unit price after the single percentage discount. For example, precoIliquido 10.00
            // with desconto 20 gives 10.00 - 10.00 * 0.20 = 8.00, and desconto 0 leaves the price
            // unchanged.
            decimal precoUni = precoIliquido - (precoIliquido * (desconto / 100));
            // The IVA rate as a fraction, taken from the generic article for diversos lines and
            // from the catalog article otherwise: an nmTaxaIva of 23 gives 0.23.
            decimal taxaIvaRate = diversos == true ? artigoGenerico.nmTaxaIva / 100 :  lc1.First().nmTaxaIva / 100;
            // Unit weight from the same source as the rate. Peso below multiplies it by the
            // quantity.
            decimal pesoRate = diversos == true ? (decimal)artigoGenerico.nuPeso : (decimal)lc1.First().nuPeso;
            // A purchase price of 0 is treated as not supplied, so the article's moPreco_Custo is
            // used instead.
            if (precoCompra == 0) precoCompra = lc1.FirstOrDefault().moPreco_Custo;

            // Every amount is derived from precoIliquido, desconto, taxaIvaRate and quantidade.
            // With 10.00, 20, 0.23 and 3 this gives PrecoUniDescontado 8.00, TotalIvaUn 1.84,
            // PrecoUniComIva 9.84, TotalPrimeiroDscUni 2.00, TotalDescontos 6.00, TotalIliquido
            // 30.00, TotalLiquido 24.00, TotalIva 5.52 and Total 29.52. Only the first discount
            // level is used. The second to fifth levels and the client discount are stored as 0,
            // while DscPrimeiro, PercentagemDescontosLin and PercentagemDescontosTot all hold the
            // same percentage.
            Logic.GestocOnline.Model.Encomendas.EncomendasTemp_Lin_Model linha = new EncomendasTemp_Lin_Model
            {
                IdProduto = diversos == true ? artigoGenerico.inNumero : lc1.First().inNumero,
                Designacao = diversos == true ? descricao : lc1.First().teDesignacao,
                Referencia = diversos == true ? referencia : lc1.First().teReferencia,
                Referencia2 = diversos == true ? referencia2 : "",
                IdLinha = idProximaLinha,
                IdArmazem = idArmazem,
                IdEncomendasTemp_Cab = idCabecalho,
                Quantidade = quantidade,
                Diversos = diversos,
                IdProdutoAssociado = 0,
                Matricula = "",
                DscCliente = 0,
                DscQuarto = 0,
                DscQuinto = 0,
                DscSegundo = 0,
                DscTerceiro = 0,
                TotalDscQuarto = 0,
                TotalDscQuartoUni = 0,
                TotalDscQuinto = 0,
                TotalDscSegundo = 0,
                TotalDscTerceiro = 0,
                TotalDscClienteUni = 0,
                TotalDscCliente = 0,
                TotalDscQuintoUni = 0,
                TotalDscSegundoUni = 0,
                TotalDscTerceiroUni = 0,
                TaxaIva = diversos == true ? DevolveIvaPadrao() : lc1.First().nmTaxaIva,
                DscPrimeiro = desconto,
                PercentagemDescontosLin = desconto,
                PercentagemDescontosTot = desconto,
                PrecoUni = precoIliquido,
                PrecoUniDescontado = precoUni,
                PrecoUniComIva = precoUni + (precoUni * taxaIvaRate),
                TotalIvaUn = (precoUni * taxaIvaRate),
                TotalPrimeiroDscUni = precoIliquido - precoUni,
                TotalPrimeiroDsc = (precoIliquido - precoUni) * quantidade,
                TotalDescontos = (precoIliquido - precoUni) * quantidade,
                TotalIliquido = precoIliquido * quantidade,  //cada linha
                TotalLiquido = precoUni * quantidade,        //cada linha
                TotalIva = (precoUni * quantidade) * taxaIvaRate,
                Total = (precoUni * quantidade) + (precoUni * quantidade) * taxaIvaRate,
                Peso = pesoRate *quantidade,
                PrecoCompra = precoCompra,
                DescCompra = descCompra,
                Preco_Revenda = diversos == true ? 0 : lc1.First().moPreco_Revenda
            };

            // NovoRegisto on the lines logic reports the outcome both through its return value and
            // through linhaMensagem.
            bool adicionaLinha = linhasLogic.NovoRegisto(linha, out string linhaMensagem);
            if (linhaMensagem != "OK" || !adicionaLinha)
            {
                saiMensagemFora = "Erro ao adicionar linha! " + linhaMensagem;
                return false;
            }
            // Uses the same formula as the line's Total, so in the example above total is 29.52.
            total = (precoUni * quantidade) + (precoUni * quantidade) * taxaIvaRate;

            return true;
        }

        /// <summary>
        /// Creates an empty cart header for the client and returns the new id through saiId. The
        /// name, address and tax number are copied from the client record at this moment. IdTipo,
        /// the document level looked up from the document type code, later decides in
        /// FinalizaEncomenda which line table the final document uses.
        /// </summary>
        public bool NovoRegisto(string utilizador, int idCliente, string tipoDocumento, int idVendedor, int idArmazem, out int saiId)
        {
            Logic.Zensazo.tbClientes_Logic clientesLogic = new tbClientes_Logic();
            // Looks up the client by id, with every other argument empty or null, and takes the
            // first match, whose fields fill the header below.
            global::Model.Zensazo.tbClientes_Model clientesModel = clientesLogic.DevolveRegistos(string.Empty, idCliente, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, null, null).FirstOrDefault();
            Logic.Zensazo.tbCCCliDocumentos_Logic cCCliDocumentos_Logic = new Logic.Zensazo.tbCCCliDocumentos_Logic();
            // The level returned here is stored as IdTipo. FinalizaEncomenda continues only for 0,
            // 1 and 2 and fails for any other value.
            int idTipo = cCCliDocumentos_Logic.DevolveNivelDocumento_PorCodigo(tipoDocumento);
            // Id is left at 0, and the stored id comes back from NovoCabecalho through saiId.
            Logic.GestocOnline.Model.Encomendas.EncomendasTemp_Cab_Model cabecalho = new EncomendasTemp_Cab_Model
            {
                Id = 0,
                Utilizador = utilizador,
                IdVendedor = idVendedor,
                IdCliente = idCliente,
                LocalidadePostal = clientesModel.nmLocalidadeDescricao,
                Morada = clientesModel.teMorada,
                CodigoPostal = clientesModel.nmCodigosPostaisDescricao,
                Nome = clientesModel.teNome,
                TipoDocumento = tipoDocumento,
                Nif = clientesModel.teContribuinte,
                IdTipo = idTipo,
                IdArmazem= idArmazem
            };

            string mensagem;
            // The model is translated to the DAL type before the insert.
            tbEncomendasTempCabDal.NovoCabecalho(Translate.Encomendas.Translates.ToDalObject(cabecalho), out saiId, out mensagem);
            // Only the message decides success. saiId keeps whatever the DAL wrote, even when
            // false is returned.
            if (mensagem != "OK") return false;

            return true;
        }

        /// <summary>
        /// Converts a cart into a final sales document. It loads the cart header, client, payment
        /// condition, shipping method, document settings, user and warehouse, and then computes the
        /// totals. Next it creates the sales header, whose number comes back from AdicionaRegisto,
        /// and writes the lines to the table matching IdTipo, with optional PORTES and observation
        /// lines. Finally it deletes the cart and emails a summary. Each failure returns false with
        /// a message, but steps already completed, such as the sales header, are not reversed. On
        /// success saiMensagemFinalizar is an empty string rather than "OK".
        /// </summary>
        public bool FinalizaEncomenda(int idCabecalho, string utilizadorLogado, string textoEncomenda, string requisicao
                                      , string observacoes, string entidadeRefereciaAtivo, string entidade, string referencia, string valor
                                      , decimal valorPortes, int metodoEnvio, decimal taxaIvaPortes
                                      ,out string saiMensagemFinalizar)
        {
            // All helper logic objects are created up front, even though a single run writes
            // through only one of the three line-writing objects.
            Logic.Zensazo.tbArtigos_Logic tbArtigosLogic = new Zensazo.tbArtigos_Logic();
            Logic.Zensazo.tbClientes_Logic tbClientesLogic = new Zensazo.tbClientes_Logic();
            Logic.Zensazo.tbRestricoes_Logic tbRestricoesLogic = new Zensazo.tbRestricoes_Logic();
            Logic.Zensazo.tbCondicoes_Pagamento_Logic tbCondicoes_PagamentoLogic = new Zensazo.tbCondicoes_Pagamento_Logic();
            Logic.Zensazo.tbExpedicoes_Logic tbExpedicoesLogic = new Zensazo.tbExpedicoes_Logic();
            Logic.Zensazo.tbCCCliDocumentos_Logic tbCCCliDocumentosLogic = new Zensazo.tbCCCliDocumentos_Logic();
            Logic.GestocOnline.ValdaZo.Utilizadores.Classes.tbUtilizadores_Logic tbUtilizadoresLogic = new tbUtilizadores_Logic();
            Logic.GestocSistema.tbArmazens_Logic tbArmazensLogic = new Logic.GestocSistema.tbArmazens_Logic();
            Logic.Zensazo.tbVendas_Cabecalhos_Logic cabecalhosLogic = new Logic.Zensazo.tbVendas_Cabecalhos_Logic();
            EncomendasTemp_Lin_Logic tmpLinLogic = new EncomendasTemp_Lin_Logic();
            Logic.Zensazo.tbVendas_Linhas_Logic zensazoLinhasLogic = new Logic.Zensazo.tbVendas_Linhas_Logic();
            Logic.Zensazo.tbVendas_Guias_Linhas_Logic zensazoGuiasLinhasLogic = new Logic.Zensazo.tbVendas_Guias_Linhas_Logic();
            Logic.Zensazo.tbVendas_Encomendas_Linhas_Logic zensazoEncomendasLinhastLogic = new Logic.Zensazo.tbVendas_Encomendas_Linhas_Logic();
            Logic.Zensazo.tbGlobais_Logic tbGlobaisLogic=new Logic.Zensazo.tbGlobais_Logic();
            // The cart is loaded by its id alone, with the other criteria passed as 0 or empty.
            Logic.GestocOnline.Model.Encomendas.EncomendasTemp_Cab_Model cabecalho = DevolveRegistos(idCabecalho, 0, 0, string.Empty, string.Empty).FirstOrDefault();

            // A missing cart stops the method before anything is written.
            if(cabecalho==null)
            {
                saiMensagemFinalizar = "Cabeçalho não encontrado";
                return false;
            }

            // The client is looked up by the IdCliente stored on the cart header, not by a value
            // supplied by the caller.
            global::Model.Zensazo.tbClientes_Model clientesModel = tbClientesLogic.DevolveRegistos(string.Empty, cabecalho.IdCliente, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, null, null).FirstOrDefault(); 
            if (clientesModel == null)
            {
                saiMensagemFinalizar = "Clinte não encontrado";
                return false;
            }

            // Takes the client's first restriction record for the arguments 0, the client code, 1
            // and an empty string. Its byCondicao_Pagamento selects the payment condition on the
            // next line.
            global::Model.Zensazo.tbRestricoes_Model restricao = tbRestricoesLogic.DevolveRegistos(0, clientesModel.inCodigo, 1, "").FirstOrDefault();
            // The payment condition supplies byCodigo for the header and byValor, the number of
            // days added to today to give dhData_Liquidacao.
            global::Model.Zensazo.tbCondicoes_Pagamento_Model condicoesPagamentoModel = tbCondicoes_PagamentoLogic.DevolveRegistos(restricao.byCondicao_Pagamento).FirstOrDefault();
            // A metodoEnvio of 0 selects the client's own expedition code byExpedicao, and any
            // other value is used as the expedition code directly.
            global::Model.Zensazo.tbExpedicoes_Model expedicaoModel = tbExpedicoesLogic.DevolveRegistos(metodoEnvio != 0 ? metodoEnvio : clientesModel.byExpedicao, null, string.Empty, null, null).FirstOrDefault();
            // The settings for the cart's document type code provide the load and unload places,
            // the messages and the print flags copied into the sales header.
            global::Model.Zensazo.tbCCCliDocumentos_Model ccCliDocumentosModel = tbCCCliDocumentosLogic.DevolveRegistos(cabecalho.TipoDocumento).FirstOrDefault();
            // The logged-in user supplies IdOperador and IdVendedor for the header and lines, and
            // the Email address that the summary is sent to.
            var utilizador = tbUtilizadoresLogic.DevolveRegistos(0, utilizadorLogado).FirstOrDefault();
            // All warehouses are read and then filtered in memory by byCodigo against the cart's
            // IdArmazem. The match's byFilial and byCodigo go on the header and on every line.
            var armazem = tbArmazensLogic.DevolveTodos().Where(x => x.byCodigo == cabecalho.IdArmazem).FirstOrDefault();


            // This list feeds the totals, every written line and the email. Each item's
            // nmMarcaDescricao is filled in during the line loops below, so the email builders can
            // show brands.
            List<Logic.GestocOnline.Model.Encomendas.EncomendasTemp_Lin_Model> linhasEncomenda = tmpLinLogic.DevolveRegistos(cabecalho.Id, null);

            // The global "Zensazo_1004_Predefinida" is read as text. First throws when the record
            // is absent, and decimal.Parse later throws when the text is not a number. The value
            // only sets nuIva_Taxa on PORTES lines.
            string taxaIva = tbGlobaisLogic.DevolveRegistos("Zensazo_1004_Predefinida").First().teValor;
            decimal totalLiquido = 0 ;
            decimal totalIva = 0;
            decimal totalIvaPortes = 0;
            // Shipping adds its own IVA at taxaIvaPortes percent. Line Totals summing 29.52 with
            // TotalIva 5.52, valorPortes 5.00 and taxaIvaPortes 23 give portes IVA 1.15,
            // totalLiquido 29.52 + 5.00 + 1.15 = 35.67 and totalIva 6.67. A zero or negative
            // valorPortes adds nothing.
            if (valorPortes>0)
            {
                totalLiquido = linhasEncomenda.Sum(x => x.Total) + valorPortes + (valorPortes * (taxaIvaPortes / 100));
                totalIva = linhasEncomenda.Sum(x => x.TotalIva) + (valorPortes * (taxaIvaPortes / 100));
                totalIvaPortes = (valorPortes * (taxaIvaPortes / 100));
            }
            else
            {
                totalLiquido = linhasEncomenda.Sum(x => x.Total);
                totalIva = linhasEncomenda.Sum(x => x.TotalIva);
                totalIvaPortes = 0;
            }


            // The sales header. moTotal_Liquido is the amount with IVA and portes computed above.
            // moTotal_Mercadoria sums TotalIliquido, moTotal_Desconto sums TotalDescontos, and
            // moTotal_Descontado is their difference, for example 30.00 - 6.00 = 24.00. Most text
            // fields are blank and most counters 0, and the dates are DateTime.Now except
            // dhData_Liquidacao, which is now plus the payment condition's byValor days.
            // inDocumento_Numero is 0 here, and the real number comes back from AdicionaRegisto.
            global::Model.Zensazo.tbVendas_Cabecalhos_Model cab = new global::Model.Zensazo.tbVendas_Cabecalhos_Model
            {
                // The client code is cast to short for both entity and client. Further down,
                // byOperador falls back to 1 when the user's IdOperador is 0, teRequisicao falls
                // back to "ENCOMENDAS ONLINE" for an empty requisicao, and teContacto is cut to
                // its first 99 characters.
                inEntidade = (short)clientesModel.inCodigo,
                inCliente = (short)clientesModel.inCodigo,
                teNome = cabecalho.Nome,
                teMorada = cabecalho.Morada,
                teLocalidade = cabecalho.LocalidadePostal,
                teCodigo_Postal = cabecalho.CodigoPostal,
                byVendedor = (short)cabecalho.IdVendedor,
                byCondicao_Pagamento = condicoesPagamentoModel.byCodigo,
                byOperador = utilizador.IdOperador == 0 ? (short)1 : (short)utilizador.IdOperador,
                byMoeda = (short)1,
                byTipo = (short)cabecalho.IdTipo,
                teEncomenda = textoEncomenda,
                teRequisicao = requisicao == "" ? "ENCOMENDAS ONLINE" : requisicao,
                nuDesconto_Comercial = (float)clientesModel.nuDesconto,
                moTotal_Liquido = totalLiquido,
                moTotal_Mercadoria = linhasEncomenda.Sum(x => x.TotalIliquido),
                moTotal_Desconto = linhasEncomenda.Sum(x => x.TotalDescontos),
                moTotal_Descontado = linhasEncomenda.Sum(x => x.TotalIliquido) - linhasEncomenda.Sum(x => x.TotalDescontos),
                moTotal_Iva = totalIva,
                moTotal_Portes = valorPortes,
                moTotal_Iva_Portes = totalIvaPortes,
                moTotal_Servicos_Internos = 0,
                moTotal_Servicos_Externos = 0,
                meObservacoes = observacoes,
                byExpedicao = (short)expedicaoModel.byCodigo,
                teLocal_Carga = ccCliDocumentosModel.teLocal_Carga,
                dhData_Carga = DateTime.Now,
                dhHora_Carga = DateTime.Now,
                teLocal_Descarga = ccCliDocumentosModel.teLocal_Descarga,
                dhData_Descarga = DateTime.Now,
                dhHora_Descarga = DateTime.Now,
                meMensagem = ccCliDocumentosModel.meMensagem,
                loImprime = ccCliDocumentosModel.loMensagem_Imprime,
                meRosto = ccCliDocumentosModel.meRosto,
                meGarantia = ccCliDocumentosModel.meGarantia,
                byRubrica = (short)ccCliDocumentosModel.inRubrica_Mercadorias,
                loLiquidado = false,
                dhData_Liquidacao = DateTime.Now.AddDays(condicoesPagamentoModel.byValor),
                inTesouraria_Numero = 0,
                teAlteracoes = "",
                meTrabalhos_Efectuar = "",
                teProcesso = "",
                teQuilometros = "",
                dhData_Inicio = DateTime.Now,
                dhData_Fim = DateTime.Now,
                teContacto = clientesModel.teContacto.Length > 99 ? clientesModel.teContacto.Substring(0, 99) : clientesModel.teContacto,
                teFecho_Tipo = "",
                inFecho_Numero = 0,
                teExpedicao_Descricao = expedicaoModel.teDescricao ,
                loStock_Confirmado = true,
                dhData_Execucao = DateTime.Now,
                inProduzido = 0,
                loProducao_Terminada = false,
                loTransporte_Imprime = ccCliDocumentosModel.loTransporte_Imprime,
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
                teTelefone = clientesModel.teTelefone,
                teTelemovel = "",
                teMail = clientesModel.teMail,
                teAssinatura = "",
                inVersao = 0,
                teEntidade_Facturacao = "E",
                nuCambio = 1,
                loMostrar_Mensagem_Outras_Isencoes = false,
                teAssinatura_Dados = "",
                teCodigo_Identificacao_AT = "",
                inPrecos_Imprimiu = 0,
                inAutorizador = 0,
                teFuncionarios="",
                byFilial = (short)armazem.byFilial,
                byArmazem = (short)armazem.byCodigo,
                teContribuinte = clientesModel.teContribuinte,
                dhData_Emissao = DateTime.Now,
                teDocumento_Tipo = cabecalho.TipoDocumento,
                inDocumento_Numero=0                
            };

            // AdicionaRegisto returns the number given to the new document. That number is written
            // into every line below and appears in the email subject and body. The third argument
            // is passed as null.
            int saiNumeroDocumento = cabecalhosLogic.AdicionaRegisto(cab, out string mensagem, null);
            // idCabecalho is the cart id from the caller. A value of 0 is treated as a failure
            // here too, after the header has already been added.
            if (mensagem != "OK" || idCabecalho==0)
            {
                saiMensagemFinalizar = "Erro ao criar o cabeçalho" + mensagem;
                return false;
            }

            //Criar documento
            if(cabecalho.IdTipo==0)//documento
            {
                // Branch for IdTipo 0. Lines are collected in a list and sent in one call after
                // the list is complete, so an exception inside the loop means none of them is
                // submitted.
                List<global::Model.Zensazo.tbVendas_Linhas_Model> listaLinhas = new List<global::Model.Zensazo.tbVendas_Linhas_Model>();
                // Product lines are counted from 1. PORTES takes numeroLinha + 1, and the
                // observation line takes numeroLinha, the number of the last product line.
                int numeroLinha = 0;
                foreach (EncomendasTemp_Lin_Model linha in linhasEncomenda)
                {
                    // The article is reloaded by the line's IdProduto to get its code, unit,
                    // flags, brand and average cost. For diversos lines IdProduto is the generic
                    // article's number, so these fields come from that article.
                    global::Model.Zensazo.tbArtigos_Model artigo = tbArtigosLogic.DevolveRegistos(linha.IdProduto, string.Empty, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, string.Empty, true, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, out int totalArtigos).FirstOrDefault();
                    // This writes into the cart line object itself, so the email builders later
                    // find the brand for ##DESGMARCA##.
                    linha.nmMarcaDescricao = artigo.teMarca_Descricao;
                    numeroLinha++;
                    #region Criar o model
                    global::Model.Zensazo.tbVendas_Linhas_Model linhasZensazoModel = new global::Model.Zensazo.tbVendas_Linhas_Model();
                    linhasZensazoModel.inEntidade = cab.inEntidade;
                    linhasZensazoModel.inNumero_Linha = numeroLinha;
                    linhasZensazoModel.inDocumento_Numero = saiNumeroDocumento;
                    linhasZensazoModel.teDocumento_Tipo = cabecalho.TipoDocumento;
                    linhasZensazoModel.inGuia_Numero = 0;
                    linhasZensazoModel.teGuia_Tipo = "";
                    linhasZensazoModel.inEncomenda_Numero = 0;
                    linhasZensazoModel.teEncomenda_Tipo = "";
                    linhasZensazoModel.dhData = DateTime.Now;
                    linhasZensazoModel.loEncomenda_Entrada = false;
                    linhasZensazoModel.loEncomenda_Saida = false;
                    linhasZensazoModel.teDocumento_Tipo = "";
                    linhasZensazoModel.inDocumento_Numero = 0;
                    linhasZensazoModel.loDocumento_Entrada = false;
                    linhasZensazoModel.loDocumento_Saida = false;
                    linhasZensazoModel.loGuia_Entrada = false;
                    linhasZensazoModel.loGuia_Saida = false;
                    linhasZensazoModel.inViatura = 0;
                    linhasZensazoModel.moCompra_Preco = 0;
                    linhasZensazoModel.nuCompra_Desconto = 0;
                    linhasZensazoModel.inCompra_Fornecedor = 0;
                    linhasZensazoModel.teCompra_Tipo = "";
                    linhasZensazoModel.inCompra_Numero = 0;
                    linhasZensazoModel.inCompras_Codigo = 0;
                    linhasZensazoModel.byCompras_Tipo = 0;
                    linhasZensazoModel.tePosicao = "";
                    linhasZensazoModel.loIntegrado = false;
                    linhasZensazoModel.byIntegracao_Tipo = 0;
                    linhasZensazoModel.byPosto_Integrador = 0;
                    linhasZensazoModel.loComprado = false;
                    linhasZensazoModel.loMovimentou_Stock = false;
                    linhasZensazoModel.loRequisitar = false;
                    linhasZensazoModel.dhData_Execucao = DateTime.Now;
                    linhasZensazoModel.inProduzido = 0;
                    linhasZensazoModel.loProducao = false;
                    linhasZensazoModel.inEquivalencia_Externa = 0;
                    linhasZensazoModel.loAcumulacao = false;
                    linhasZensazoModel.moRetencao = 0;
                    linhasZensazoModel.nuRetencao_Taxa = 0;
                    linhasZensazoModel.teTempos = "";
                    linhasZensazoModel.nuTempo = 0;
                    linhasZensazoModel.inCentro = 1;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Total_Descontado_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Real = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Unico = 0;
                    linhasZensazoModel.dhData_Hora = DateTime.Now;
                    linhasZensazoModel.teRequisicao = "";
                    linhasZensazoModel.teProcesso = "";
                    linhasZensazoModel.nuLargura = 1;
                    linhasZensazoModel.nuAltura = 1;
                    linhasZensazoModel.teComplementar_Serie = "";
                    // Warehouse and branch come from the warehouse matched earlier, and the
                    // employee and seller come from the logged-in user.
                    linhasZensazoModel.byArmazem = armazem.byCodigo;
                    linhasZensazoModel.byFilial = (byte)armazem.byFilial;
                    linhasZensazoModel.inFuncionario = utilizador.IdOperador;
                    linhasZensazoModel.byVendedor = utilizador.IdVendedor;
                    linhasZensazoModel.inArtigo = artigo.inNumero;
                    linhasZensazoModel.teArtigo_Codigo = artigo.teCodigo;
                    // Diversos lines keep the free-text reference typed when they were added,
                    // while other lines take the catalog reference. The description always comes
                    // from the cart line.
                    linhasZensazoModel.teReferencia = linha.Diversos ? linha.Referencia :  artigo.teReferencia;
                    linhasZensazoModel.teDescricao = linha.Designacao;
                    linhasZensazoModel.teUnidade = artigo.teUnidade;
                    linhasZensazoModel.loGenerico = artigo.loGenerico;
                    // The second reference has all spaces removed and is cut to 20 characters, so
                    // "AB 12 CD" becomes "AB12CD" and a 25-character result keeps its first 20.
                    // Null or empty gives an empty string.
                    linhasZensazoModel.teComplementar_Referencia = string.IsNullOrEmpty(artigo.teReferencia_Segunda) ? "" : artigo.teReferencia_Segunda.Replace(" ", "").Length > 20 ? artigo.teReferencia_Segunda.Replace(" ", "").Substring(0, 20) : artigo.teReferencia_Segunda.Replace(" ", "");
                    linhasZensazoModel.teComplementar_Marca = artigo.teMarca_Descricao;
                    linhasZensazoModel.loServico_Interno = artigo.loServico_Interno;
                    linhasZensazoModel.loServico_Externo = artigo.loServico_Externo;
                    linhasZensazoModel.loStock = artigo.loStock;
                    linhasZensazoModel.loNumero_Serie = artigo.loNumero_Serie;
                    // AdicionaCarrinho fills Referencia2 only for diversos lines, so catalog lines
                    // store an empty string here.
                    linhasZensazoModel.teReferencia_Fornecedor = linha.Referencia2;
                    // For the average price, eco-value articles use the cart line's gross unit
                    // price and all others use the article's moPreco_Custo_Medio. Diversos lines
                    // get 0 in every branch.
                    if (artigo.loEcoValor) linhasZensazoModel.moPreco_Medio = linha.Diversos ? 0 : linha.PrecoUni;
                    else if (!(artigo.loGenerico || artigo.loServico_Externo) || artigo.loServico_Interno)
                        linhasZensazoModel.moPreco_Medio = linha.Diversos ? 0 : artigo.moPreco_Custo_Medio;
                    else
                        linhasZensazoModel.moPreco_Medio = linha.Diversos ? 0 : artigo.moPreco_Custo_Medio;
                    // Bruto is the price before discount, Descontado is the price after it, and
                    // Liquido is the discounted price with IVA. In the earlier example these are
                    // 10.00, 8.00 and 9.84.
                    linhasZensazoModel.moPreco_Unitario_Bruto = linha.PrecoUni;
                    linhasZensazoModel.moPreco_Unitario_Descontado = linha.PrecoUniDescontado;
                    linhasZensazoModel.moPreco_Unitario_Liquido = linha.PrecoUniComIva;
                    // Quantity and the later discount percentages are cast to float where the
                    // target field is a float.
                    linhasZensazoModel.nuQuantidade = (float)linha.Quantidade;
                    linhasZensazoModel.nuDesconto_Linha_Primeiro_Percentagem = linha.DscPrimeiro;
                    linhasZensazoModel.nuDesconto_Linha_Segundo_Percentagem = (float)linha.DscSegundo;
                    linhasZensazoModel.nuDesconto_Linha_Terceiro_Percentagem = (float)linha.DscTerceiro;
                    linhasZensazoModel.nuDesconto_Linha_Quarto_Percentagem = (float)linha.DscQuarto;
                    linhasZensazoModel.nuDesconto_Linha_Quinto_Percentagem = (float)linha.DscQuinto;
                    linhasZensazoModel.nuDesconto_Linha_Percentagem = linha.PercentagemDescontosLin;
                    // The line discount per unit and in total adds up all five levels. For lines
                    // made by AdicionaCarrinho only the first level is non-zero, so these come to
                    // 2.00 and 6.00 in the example.
                    linhasZensazoModel.moDesconto_Linha_Unitario_Valor = linha.TotalPrimeiroDscUni + linha.TotalDscSegundoUni + linha.TotalDscTerceiroUni + linha.TotalDscQuartoUni + linha.TotalDscQuintoUni;
                    linhasZensazoModel.moDesconto_Linha_Total_Valor = linha.TotalPrimeiroDsc + linha.TotalDscSegundo + linha.TotalDscTerceiro + linha.TotalDscQuarto + linha.TotalDscQuinto;
                    // The commercial discount fields come from DscCliente and its totals, which
                    // AdicionaCarrinho sets to 0.
                    linhasZensazoModel.nuDesconto_Comercial_Percentagem = (float)linha.DscCliente;
                    linhasZensazoModel.moDesconto_Comercial_Unitario_Valor = linha.TotalDscClienteUni;
                    linhasZensazoModel.moDesconto_Comercial_Total_Valor = linha.TotalDscCliente;
                    // The overall discount is the line discount plus the commercial discount, read
                    // back from fields already set, so these two assignments must stay after them.
                    linhasZensazoModel.moDesconto_Unitario_Valor = linhasZensazoModel.moDesconto_Linha_Unitario_Valor + linhasZensazoModel.moDesconto_Comercial_Unitario_Valor;
                    linhasZensazoModel.moDesconto_Total_Valor = linhasZensazoModel.moDesconto_Linha_Total_Valor + linhasZensazoModel.moDesconto_Comercial_Total_Valor;
                    linhasZensazoModel.nuDesconto_Percentagem = linha.PercentagemDescontosTot;
                    // The IVA rate is stored as a percentage such as 23, while the IVA amounts
                    // come precomputed from the cart line.
                    linhasZensazoModel.nuIva_Taxa = linha.TaxaIva;
                    linhasZensazoModel.moIva_Unitario_Valor = linha.TotalIvaUn;
                    linhasZensazoModel.moIva_Total_Valor = linha.TotalIva;
                    // The Bruto, Descontado and Liquido totals map to TotalIliquido, TotalLiquido
                    // and Total, which are 30.00, 24.00 and 29.52 in the example.
                    linhasZensazoModel.moPreco_Total_Bruto = linha.TotalIliquido;
                    linhasZensazoModel.moPreco_Total_Descontado = linha.TotalLiquido;
                    linhasZensazoModel.moPreco_Total_Liquido = linha.Total;
                    #endregion
                    listaLinhas.Add(linhasZensazoModel);

                }
                // Shipping becomes its own line with inArtigo -1, description "PORTES", quantity 1
                // and every price field equal to valorPortes. Its IVA amount fields are 0, while
                // nuIva_Taxa carries the default rate parsed from the global value. The header
                // totals already include IVA at taxaIvaPortes.
                if (valorPortes>0)//portes
                {
                    global::Model.Zensazo.tbVendas_Linhas_Model linhasZensazoModel = new global::Model.Zensazo.tbVendas_Linhas_Model();
                    linhasZensazoModel.inEntidade = cab.inEntidade;
                    linhasZensazoModel.inNumero_Linha = numeroLinha + 1;
                    linhasZensazoModel.inDocumento_Numero = saiNumeroDocumento;
                    linhasZensazoModel.teDocumento_Tipo = cabecalho.TipoDocumento;
                    linhasZensazoModel.inGuia_Numero = 0;
                    linhasZensazoModel.teGuia_Tipo = "";
                    linhasZensazoModel.inEncomenda_Numero = 0;
                    linhasZensazoModel.teEncomenda_Tipo = "";
                    linhasZensazoModel.dhData = DateTime.Now;
                    linhasZensazoModel.loEncomenda_Entrada = false;
                    linhasZensazoModel.loEncomenda_Saida = false;
                    linhasZensazoModel.teDocumento_Tipo = "";
                    linhasZensazoModel.inDocumento_Numero = 0;
                    linhasZensazoModel.loDocumento_Entrada = false;
                    linhasZensazoModel.loDocumento_Saida = false;
                    linhasZensazoModel.loGuia_Entrada = false;
                    linhasZensazoModel.loGuia_Saida = false;
                    linhasZensazoModel.inViatura = 0;
                    linhasZensazoModel.moCompra_Preco = 0;
                    linhasZensazoModel.nuCompra_Desconto = 0;
                    linhasZensazoModel.inCompra_Fornecedor = 0;
                    linhasZensazoModel.teCompra_Tipo = "";
                    linhasZensazoModel.inCompra_Numero = 0;
                    linhasZensazoModel.inCompras_Codigo = 0;
                    linhasZensazoModel.byCompras_Tipo = 0;
                    linhasZensazoModel.tePosicao = "";
                    linhasZensazoModel.loIntegrado = false;
                    linhasZensazoModel.byIntegracao_Tipo = 0;
                    linhasZensazoModel.byPosto_Integrador = 0;
                    linhasZensazoModel.loComprado = false;
                    linhasZensazoModel.loMovimentou_Stock = false;
                    linhasZensazoModel.loRequisitar = false;
                    linhasZensazoModel.dhData_Execucao = DateTime.Now;
                    linhasZensazoModel.inProduzido = 0;
                    linhasZensazoModel.loProducao = false;
                    linhasZensazoModel.inEquivalencia_Externa = 0;
                    linhasZensazoModel.loAcumulacao = false;
                    linhasZensazoModel.moRetencao = 0;
                    linhasZensazoModel.nuRetencao_Taxa = 0;
                    linhasZensazoModel.teTempos = "";
                    linhasZensazoModel.nuTempo = 0;
                    linhasZensazoModel.inCentro = 1;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Total_Descontado_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Real = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Unico = 0;
                    linhasZensazoModel.dhData_Hora = DateTime.Now;
                    linhasZensazoModel.teRequisicao = "";
                    linhasZensazoModel.teProcesso = "";
                    linhasZensazoModel.nuLargura = 1;
                    linhasZensazoModel.nuAltura = 1;
                    linhasZensazoModel.teComplementar_Serie = "";
                    linhasZensazoModel.byArmazem = armazem.byCodigo;
                    linhasZensazoModel.byFilial = (byte)armazem.byFilial;
                    linhasZensazoModel.inFuncionario = utilizador.IdOperador;
                    linhasZensazoModel.byVendedor = utilizador.IdVendedor;
                    linhasZensazoModel.inArtigo = -1;
                    linhasZensazoModel.teArtigo_Codigo = "";
                    linhasZensazoModel.teReferencia = "";
                    linhasZensazoModel.teDescricao = "PORTES";
                    linhasZensazoModel.teUnidade = "";
                    linhasZensazoModel.loGenerico = false;
                    linhasZensazoModel.teComplementar_Referencia = "";
                    linhasZensazoModel.teComplementar_Marca = "";
                    linhasZensazoModel.loServico_Interno = false;
                    linhasZensazoModel.loServico_Externo = false;
                    linhasZensazoModel.loStock = false;
                    linhasZensazoModel.loNumero_Serie = false;
                    linhasZensazoModel.teReferencia_Fornecedor = "";
                    linhasZensazoModel.moPreco_Medio = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto = valorPortes;
                    linhasZensazoModel.moPreco_Unitario_Descontado = valorPortes;
                    linhasZensazoModel.moPreco_Unitario_Liquido = valorPortes;
                    linhasZensazoModel.nuQuantidade = 1;
                    linhasZensazoModel.nuDesconto_Linha_Primeiro_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Segundo_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Terceiro_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Quarto_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Quinto_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Percentagem = 0;
                    linhasZensazoModel.moDesconto_Linha_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Linha_Total_Valor = 0;
                    linhasZensazoModel.nuDesconto_Comercial_Percentagem = 0;
                    linhasZensazoModel.moDesconto_Comercial_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Comercial_Total_Valor = 0;
                    linhasZensazoModel.moDesconto_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Total_Valor = 0;
                    linhasZensazoModel.nuDesconto_Percentagem = 0;
                    // decimal.Parse uses the current culture, so the global text must use that
                    // culture's decimal separator.
                    linhasZensazoModel.nuIva_Taxa = decimal.Parse(taxaIva);
                    linhasZensazoModel.moIva_Unitario_Valor = 0;
                    linhasZensazoModel.moIva_Total_Valor = 0;
                    linhasZensazoModel.moPreco_Total_Bruto = valorPortes;
                    linhasZensazoModel.moPreco_Total_Descontado = valorPortes;
                    linhasZensazoModel.moPreco_Total_Liquido = valorPortes;

                    listaLinhas.Add(linhasZensazoModel);
                }
                // Non-empty observacoes also become a text-only line with inArtigo -2, quantity 0
                // and all amounts 0, carrying the text in teDescricao. The same text is also
                // stored in the header's meObservacoes.
                if (!String.IsNullOrEmpty(observacoes))
                {
                    global::Model.Zensazo.tbVendas_Linhas_Model linhasZensazoModel = new global::Model.Zensazo.tbVendas_Linhas_Model();
                    linhasZensazoModel.inEntidade = cab.inEntidade;
                    // Takes numeroLinha, so with three products and a PORTES line this line is 3
                    // while PORTES is 4.
                    linhasZensazoModel.inNumero_Linha = numeroLinha;
                    linhasZensazoModel.inDocumento_Numero = saiNumeroDocumento;
                    linhasZensazoModel.teDocumento_Tipo = cabecalho.TipoDocumento;
                    linhasZensazoModel.inGuia_Numero = 0;
                    linhasZensazoModel.teGuia_Tipo = "";
                    linhasZensazoModel.inEncomenda_Numero = 0;
                    linhasZensazoModel.teEncomenda_Tipo = "";
                    linhasZensazoModel.dhData = DateTime.Now;
                    linhasZensazoModel.loEncomenda_Entrada = false;
                    linhasZensazoModel.loEncomenda_Saida = false;
                    linhasZensazoModel.teDocumento_Tipo = "";
                    linhasZensazoModel.inDocumento_Numero = 0;
                    linhasZensazoModel.loDocumento_Entrada = false;
                    linhasZensazoModel.loDocumento_Saida = false;
                    linhasZensazoModel.loGuia_Entrada = false;
                    linhasZensazoModel.loGuia_Saida = false;
                    linhasZensazoModel.inViatura = 0;
                    linhasZensazoModel.moCompra_Preco = 0;
                    linhasZensazoModel.nuCompra_Desconto = 0;
                    linhasZensazoModel.inCompra_Fornecedor = 0;
                    linhasZensazoModel.teCompra_Tipo = "";
                    linhasZensazoModel.inCompra_Numero = 0;
                    linhasZensazoModel.inCompras_Codigo = 0;
                    linhasZensazoModel.byCompras_Tipo = 0;
                    linhasZensazoModel.tePosicao = "";
                    linhasZensazoModel.loIntegrado = false;
                    linhasZensazoModel.byIntegracao_Tipo = 0;
                    linhasZensazoModel.byPosto_Integrador = 0;
                    linhasZensazoModel.loComprado = false;
                    linhasZensazoModel.loMovimentou_Stock = false;
                    linhasZensazoModel.loRequisitar = false;
                    linhasZensazoModel.dhData_Execucao = DateTime.Now;
                    linhasZensazoModel.inProduzido = 0;
                    linhasZensazoModel.loProducao = false;
                    linhasZensazoModel.inEquivalencia_Externa = 0;
                    linhasZensazoModel.loAcumulacao = false;
                    linhasZensazoModel.moRetencao = 0;
                    linhasZensazoModel.nuRetencao_Taxa = 0;
                    linhasZensazoModel.teTempos = "";
                    linhasZensazoModel.nuTempo = 0;
                    linhasZensazoModel.inCentro = 1;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Total_Descontado_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Real = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Unico = 0;
                    linhasZensazoModel.dhData_Hora = DateTime.Now;
                    linhasZensazoModel.teRequisicao = "";
                    linhasZensazoModel.teProcesso = "";
                    linhasZensazoModel.nuLargura = 1;
                    linhasZensazoModel.nuAltura = 1;
                    linhasZensazoModel.teComplementar_Serie = "";
                    linhasZensazoModel.byArmazem = armazem.byCodigo;
                    linhasZensazoModel.byFilial = (byte)armazem.byFilial;
                    linhasZensazoModel.inFuncionario = utilizador.IdOperador;
                    linhasZensazoModel.byVendedor = utilizador.IdVendedor;
                    linhasZensazoModel.inArtigo = -2;
                    linhasZensazoModel.teArtigo_Codigo = "";
                    linhasZensazoModel.teReferencia = "";
                    linhasZensazoModel.teDescricao = observacoes;
                    linhasZensazoModel.teUnidade = "";
                    linhasZensazoModel.loGenerico = false;
                    linhasZensazoModel.teComplementar_Referencia = "";
                    linhasZensazoModel.teComplementar_Marca = "";
                    linhasZensazoModel.loServico_Interno = false;
                    linhasZensazoModel.loServico_Externo = false;
                    linhasZensazoModel.loStock = false;
                    linhasZensazoModel.loNumero_Serie = false;
                    linhasZensazoModel.teReferencia_Fornecedor = "";
                    linhasZensazoModel.moPreco_Medio = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto = 0;
                    linhasZensazoModel.moPreco_Unitario_Descontado = 0;
                    linhasZensazoModel.moPreco_Unitario_Liquido =0 ;
                    linhasZensazoModel.nuQuantidade = 0;
                    linhasZensazoModel.nuDesconto_Linha_Primeiro_Percentagem =0;
                    linhasZensazoModel.nuDesconto_Linha_Segundo_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Terceiro_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Quarto_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Quinto_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Percentagem =0;
                    linhasZensazoModel.moDesconto_Linha_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Linha_Total_Valor = 0;
                    linhasZensazoModel.nuDesconto_Comercial_Percentagem = 0;
                    linhasZensazoModel.moDesconto_Comercial_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Comercial_Total_Valor = 0;
                    linhasZensazoModel.moDesconto_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Total_Valor = 0;
                    linhasZensazoModel.nuDesconto_Percentagem = 0;
                    linhasZensazoModel.nuIva_Taxa = 0;
                    linhasZensazoModel.moIva_Unitario_Valor = 0;
                    linhasZensazoModel.moIva_Total_Valor = 0;
                    linhasZensazoModel.moPreco_Total_Bruto = 0;
                    linhasZensazoModel.moPreco_Total_Descontado =0;
                    linhasZensazoModel.moPreco_Total_Liquido = 0;

                    listaLinhas.Add(linhasZensazoModel);
                }
                // One call inserts the product, PORTES and observation lines together. mensagem is
                // reused from the header step and overwritten here.
                zensazoLinhasLogic.AdicionaLinha(listaLinhas, out mensagem);

                // On failure both the sales header and the cart remain, because the method returns
                // before the cart is deleted.
                if (mensagem != "OK")
                {
                    saiMensagemFinalizar = "Erro ao criar o Linha" + mensagem;
                    return false;
                }
            }
            else if(cabecalho.IdTipo == 1)//guia
            {
                // Branch for IdTipo 1. The mapping is the same as above, but the lines go to the
                // guide lines table and are linked through inGuia_Numero and teGuia_Tipo, while
                // the document and encomenda number fields stay 0 or empty.
                List<global::Model.Zensazo.tbVendas_Guias_Linhas_Model> listaLinhas = new List<global::Model.Zensazo.tbVendas_Guias_Linhas_Model>();
                int numeroLinha = 0;
                foreach (EncomendasTemp_Lin_Model linha in linhasEncomenda)
                {
                    global::Model.Zensazo.tbArtigos_Model artigo = tbArtigosLogic.DevolveRegistos(linha.IdProduto, string.Empty, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, string.Empty, true, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, out int totalArtigos).FirstOrDefault();
                    linha.nmMarcaDescricao = artigo.teMarca_Descricao;
                    numeroLinha++;
                    #region Criar o model
                    global::Model.Zensazo.tbVendas_Guias_Linhas_Model linhasZensazoModel = new global::Model.Zensazo.tbVendas_Guias_Linhas_Model();
                    linhasZensazoModel.inEntidade = cab.inEntidade;
                    linhasZensazoModel.inNumero_Linha = numeroLinha;
                    linhasZensazoModel.inDocumento_Numero = 0;
                    linhasZensazoModel.teDocumento_Tipo = "";
                    // The guide number is the value AdicionaRegisto returned for the header.
                    linhasZensazoModel.inGuia_Numero = saiNumeroDocumento;
                    linhasZensazoModel.teGuia_Tipo = cabecalho.TipoDocumento;
                    linhasZensazoModel.inEncomenda_Numero = 0;
                    linhasZensazoModel.teEncomenda_Tipo = "";
                    linhasZensazoModel.dhData = DateTime.Now;
                    linhasZensazoModel.loEncomenda_Entrada = false;
                    linhasZensazoModel.loEncomenda_Saida = false;
                    linhasZensazoModel.teDocumento_Tipo = "";
                    linhasZensazoModel.inDocumento_Numero = 0;
                    linhasZensazoModel.loDocumento_Entrada = false;
                    linhasZensazoModel.loDocumento_Saida = false;
                    linhasZensazoModel.loGuia_Entrada = false;
                    linhasZensazoModel.loGuia_Saida = false;
                    linhasZensazoModel.inViatura = 0;
                    linhasZensazoModel.moCompra_Preco = 0;
                    linhasZensazoModel.nuCompra_Desconto = 0;
                    linhasZensazoModel.inCompra_Fornecedor = 0;
                    linhasZensazoModel.teCompra_Tipo = "";
                    linhasZensazoModel.inCompra_Numero = 0;
                    linhasZensazoModel.inCompras_Codigo = 0;
                    linhasZensazoModel.byCompras_Tipo = 0;
                    linhasZensazoModel.tePosicao = "";
                    linhasZensazoModel.loIntegrado = false;
                    linhasZensazoModel.byIntegracao_Tipo = 0;
                    linhasZensazoModel.byPosto_Integrador = 0;
                    linhasZensazoModel.loComprado = false;
                    linhasZensazoModel.loMovimentou_Stock = false;
                    linhasZensazoModel.loRequisitar = false;
                    linhasZensazoModel.dhData_Execucao = DateTime.Now;
                    linhasZensazoModel.inProduzido = 0;
                    linhasZensazoModel.loProducao = false;
                    linhasZensazoModel.inEquivalencia_Externa = 0;
                    linhasZensazoModel.loAcumulacao = false;
                    linhasZensazoModel.moRetencao = 0;
                    linhasZensazoModel.nuRetencao_Taxa = 0;
                    linhasZensazoModel.teTempos = "";
                    linhasZensazoModel.nuTempo = 0;
                    linhasZensazoModel.inCentro = 1;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Total_Descontado_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Real = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Unico = 0;
                    linhasZensazoModel.dhData_Hora = DateTime.Now;
                    linhasZensazoModel.teRequisicao = "";
                    linhasZensazoModel.teProcesso = "";
                    linhasZensazoModel.nuLargura = 1;
                    linhasZensazoModel.nuAltura = 1;
                    linhasZensazoModel.teComplementar_Serie = "";
                    linhasZensazoModel.byArmazem = armazem.byCodigo;
                    linhasZensazoModel.byFilial = (byte)armazem.byFilial;
                    linhasZensazoModel.inFuncionario = utilizador.IdOperador;
                    linhasZensazoModel.byVendedor = utilizador.IdVendedor;
                    linhasZensazoModel.inArtigo = artigo.inNumero;
                    linhasZensazoModel.teArtigo_Codigo = artigo.teCodigo;
                    linhasZensazoModel.teReferencia = linha.Diversos ? linha.Referencia : artigo.teReferencia;
                    linhasZensazoModel.teDescricao = linha.Designacao;
                    linhasZensazoModel.teUnidade = artigo.teUnidade;
                    linhasZensazoModel.loGenerico = artigo.loGenerico;
                    linhasZensazoModel.teComplementar_Referencia = string.IsNullOrEmpty(artigo.teReferencia_Segunda) ? "" : artigo.teReferencia_Segunda.Replace(" ", "").Length > 20 ? artigo.teReferencia_Segunda.Replace(" ", "").Substring(0, 20) : artigo.teReferencia_Segunda.Replace(" ", "");
                    linhasZensazoModel.teComplementar_Marca = artigo.teMarca_Descricao;
                    linhasZensazoModel.loServico_Interno = artigo.loServico_Interno;
                    linhasZensazoModel.loServico_Externo = artigo.loServico_Externo;
                    linhasZensazoModel.loStock = artigo.loStock;
                    linhasZensazoModel.loNumero_Serie = artigo.loNumero_Serie;
                    linhasZensazoModel.teReferencia_Fornecedor = linha.Referencia2;
                    if (artigo.loEcoValor) linhasZensazoModel.moPreco_Medio = linha.Diversos ? 0 : linha.PrecoUni;
                    else if (!(artigo.loGenerico || artigo.loServico_Externo) || artigo.loServico_Interno)
                        linhasZensazoModel.moPreco_Medio = linha.Diversos ? 0 : artigo.moPreco_Custo_Medio;
                    else
                        linhasZensazoModel.moPreco_Medio = linha.Diversos ? 0 : artigo.moPreco_Custo_Medio;
                    // This model's field takes a float, so the gross unit price is rounded to
                    // float precision when stored.
                    linhasZensazoModel.moPreco_Unitario_Bruto = (float)linha.PrecoUni;
                    linhasZensazoModel.moPreco_Unitario_Descontado = linha.PrecoUniDescontado;
                    linhasZensazoModel.moPreco_Unitario_Liquido = linha.PrecoUniComIva;
                    linhasZensazoModel.nuQuantidade = (float)linha.Quantidade;
                    linhasZensazoModel.nuDesconto_Linha_Primeiro_Percentagem = linha.DscPrimeiro;
                    linhasZensazoModel.nuDesconto_Linha_Segundo_Percentagem = (float)linha.DscSegundo;
                    linhasZensazoModel.nuDesconto_Linha_Terceiro_Percentagem = (float)linha.DscTerceiro;
                    linhasZensazoModel.nuDesconto_Linha_Quarto_Percentagem = (float)linha.DscQuarto;
                    linhasZensazoModel.nuDesconto_Linha_Quinto_Percentagem = (float)linha.DscQuinto;
                    linhasZensazoModel.nuDesconto_Linha_Percentagem = linha.PercentagemDescontosLin;
                    linhasZensazoModel.moDesconto_Linha_Unitario_Valor = linha.TotalPrimeiroDscUni + linha.TotalDscSegundoUni + linha.TotalDscTerceiroUni + linha.TotalDscQuartoUni + linha.TotalDscQuintoUni;
                    linhasZensazoModel.moDesconto_Linha_Total_Valor = linha.TotalPrimeiroDsc + linha.TotalDscSegundo + linha.TotalDscTerceiro + linha.TotalDscQuarto + linha.TotalDscQuinto;
                    linhasZensazoModel.nuDesconto_Comercial_Percentagem = (float)linha.DscCliente;
                    linhasZensazoModel.moDesconto_Comercial_Unitario_Valor = linha.TotalDscClienteUni;
                    linhasZensazoModel.moDesconto_Comercial_Total_Valor = linha.TotalDscCliente;
                    linhasZensazoModel.moDesconto_Unitario_Valor = linhasZensazoModel.moDesconto_Linha_Unitario_Valor + linhasZensazoModel.moDesconto_Comercial_Unitario_Valor;
                    linhasZensazoModel.moDesconto_Total_Valor = linhasZensazoModel.moDesconto_Linha_Total_Valor + linhasZensazoModel.moDesconto_Comercial_Total_Valor;
                    linhasZensazoModel.nuDesconto_Percentagem = linha.PercentagemDescontosTot;
                    linhasZensazoModel.nuIva_Taxa = linha.TaxaIva;
                    linhasZensazoModel.moIva_Unitario_Valor = linha.TotalIvaUn;
                    linhasZensazoModel.moIva_Total_Valor = linha.TotalIva;
                    linhasZensazoModel.moPreco_Total_Bruto = linha.TotalIliquido;
                    linhasZensazoModel.moPreco_Total_Descontado = linha.TotalLiquido;
                    linhasZensazoModel.moPreco_Total_Liquido = linha.Total;
                    #endregion
                    listaLinhas.Add(linhasZensazoModel);

                }
                // The PORTES line for a guide takes numeroLinha, the same number as the last
                // product line, whereas the IdTipo 0 branch uses numeroLinha + 1.
                if (valorPortes > 0)//portes
                {
                    global::Model.Zensazo.tbVendas_Guias_Linhas_Model linhasZensazoModel = new global::Model.Zensazo.tbVendas_Guias_Linhas_Model();
                    linhasZensazoModel.inEntidade = cab.inEntidade;
                    linhasZensazoModel.inNumero_Linha = numeroLinha;
                    linhasZensazoModel.inDocumento_Numero = 0;
                    linhasZensazoModel.teDocumento_Tipo = "";
                    linhasZensazoModel.inGuia_Numero = saiNumeroDocumento;
                    linhasZensazoModel.teGuia_Tipo = cabecalho.TipoDocumento;
                    linhasZensazoModel.inEncomenda_Numero = 0;
                    linhasZensazoModel.teEncomenda_Tipo = "";
                    linhasZensazoModel.dhData = DateTime.Now;
                    linhasZensazoModel.loEncomenda_Entrada = false;
                    linhasZensazoModel.loEncomenda_Saida = false;
                    linhasZensazoModel.teDocumento_Tipo = "";
                    linhasZensazoModel.inDocumento_Numero = 0;
                    linhasZensazoModel.loDocumento_Entrada = false;
                    linhasZensazoModel.loDocumento_Saida = false;
                    linhasZensazoModel.loGuia_Entrada = false;
                    linhasZensazoModel.loGuia_Saida = false;
                    linhasZensazoModel.inViatura = 0;
                    linhasZensazoModel.moCompra_Preco = 0;
                    linhasZensazoModel.nuCompra_Desconto = 0;
                    linhasZensazoModel.inCompra_Fornecedor = 0;
                    linhasZensazoModel.teCompra_Tipo = "";
                    linhasZensazoModel.inCompra_Numero = 0;
                    linhasZensazoModel.inCompras_Codigo = 0;
                    linhasZensazoModel.byCompras_Tipo = 0;
                    linhasZensazoModel.tePosicao = "";
                    linhasZensazoModel.loIntegrado = false;
                    linhasZensazoModel.byIntegracao_Tipo = 0;
                    linhasZensazoModel.byPosto_Integrador = 0;
                    linhasZensazoModel.loComprado = false;
                    linhasZensazoModel.loMovimentou_Stock = false;
                    linhasZensazoModel.loRequisitar = false;
                    linhasZensazoModel.dhData_Execucao = DateTime.Now;
                    linhasZensazoModel.inProduzido = 0;
                    linhasZensazoModel.loProducao = false;
                    linhasZensazoModel.inEquivalencia_Externa = 0;
                    linhasZensazoModel.loAcumulacao = false;
                    linhasZensazoModel.moRetencao = 0;
                    linhasZensazoModel.nuRetencao_Taxa = 0;
                    linhasZensazoModel.teTempos = "";
                    linhasZensazoModel.nuTempo = 0;
                    linhasZensazoModel.inCentro = 1;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Total_Descontado_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Real = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Unico = 0;
                    linhasZensazoModel.dhData_Hora = DateTime.Now;
                    linhasZensazoModel.teRequisicao = "";
                    linhasZensazoModel.teProcesso = "";
                    linhasZensazoModel.nuLargura = 1;
                    linhasZensazoModel.nuAltura = 1;
                    linhasZensazoModel.teComplementar_Serie = "";
                    linhasZensazoModel.byArmazem = armazem.byCodigo;
                    linhasZensazoModel.byFilial = (byte)armazem.byFilial;
                    linhasZensazoModel.inFuncionario = utilizador.IdOperador;
                    linhasZensazoModel.byVendedor = utilizador.IdVendedor;
                    linhasZensazoModel.inArtigo = -1;
                    linhasZensazoModel.teArtigo_Codigo = "";
                    linhasZensazoModel.teReferencia = "";
                    linhasZensazoModel.teDescricao = "PORTES";
                    linhasZensazoModel.teUnidade = "";
                    linhasZensazoModel.loGenerico = false;
                    linhasZensazoModel.teComplementar_Referencia = "";
                    linhasZensazoModel.teComplementar_Marca = "";
                    linhasZensazoModel.loServico_Interno = false;
                    linhasZensazoModel.loServico_Externo = false;
                    linhasZensazoModel.loStock = false;
                    linhasZensazoModel.loNumero_Serie = false;
                    linhasZensazoModel.teReferencia_Fornecedor = "";
                    linhasZensazoModel.moPreco_Medio = 0;
                    // A float cast as well, matching the gross unit price of the product lines in
                    // this branch.
                    linhasZensazoModel.moPreco_Unitario_Bruto = (float)valorPortes;
                    linhasZensazoModel.moPreco_Unitario_Descontado = valorPortes;
                    linhasZensazoModel.moPreco_Unitario_Liquido = valorPortes;
                    linhasZensazoModel.nuQuantidade = 1;
                    linhasZensazoModel.nuDesconto_Linha_Primeiro_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Segundo_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Terceiro_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Quarto_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Quinto_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Percentagem = 0;
                    linhasZensazoModel.moDesconto_Linha_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Linha_Total_Valor = 0;
                    linhasZensazoModel.nuDesconto_Comercial_Percentagem = 0;
                    linhasZensazoModel.moDesconto_Comercial_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Comercial_Total_Valor = 0;
                    linhasZensazoModel.moDesconto_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Total_Valor = 0;
                    linhasZensazoModel.nuDesconto_Percentagem = 0;
                    linhasZensazoModel.nuIva_Taxa = decimal.Parse(taxaIva);
                    linhasZensazoModel.moIva_Unitario_Valor = 0;
                    linhasZensazoModel.moIva_Total_Valor = 0;
                    linhasZensazoModel.moPreco_Total_Bruto = valorPortes;
                    linhasZensazoModel.moPreco_Total_Descontado = valorPortes;
                    linhasZensazoModel.moPreco_Total_Liquido = valorPortes;

                    listaLinhas.Add(linhasZensazoModel);
                }
                // The same text-only observation line as in the IdTipo 0 branch, linked by guide
                // number and numbered like the last product line.
                if (!String.IsNullOrEmpty(observacoes))
                {
                    global::Model.Zensazo.tbVendas_Guias_Linhas_Model linhasZensazoModel = new global::Model.Zensazo.tbVendas_Guias_Linhas_Model();
                    linhasZensazoModel.inEntidade = cab.inEntidade;
                    linhasZensazoModel.inNumero_Linha = numeroLinha;
                    linhasZensazoModel.inGuia_Numero = saiNumeroDocumento;
                    linhasZensazoModel.teGuia_Tipo = cabecalho.TipoDocumento;
                    linhasZensazoModel.inEncomenda_Numero = 0;
                    linhasZensazoModel.teEncomenda_Tipo = "";
                    linhasZensazoModel.dhData = DateTime.Now;
                    linhasZensazoModel.loEncomenda_Entrada = false;
                    linhasZensazoModel.loEncomenda_Saida = false;
                    linhasZensazoModel.teDocumento_Tipo = "";
                    linhasZensazoModel.inDocumento_Numero = 0;
                    linhasZensazoModel.loDocumento_Entrada = false;
                    linhasZensazoModel.loDocumento_Saida = false;
                    linhasZensazoModel.loGuia_Entrada = false;
                    linhasZensazoModel.loGuia_Saida = false;
                    linhasZensazoModel.inViatura = 0;
                    linhasZensazoModel.moCompra_Preco = 0;
                    linhasZensazoModel.nuCompra_Desconto = 0;
                    linhasZensazoModel.inCompra_Fornecedor = 0;
                    linhasZensazoModel.teCompra_Tipo = "";
                    linhasZensazoModel.inCompra_Numero = 0;
                    linhasZensazoModel.inCompras_Codigo = 0;
                    linhasZensazoModel.byCompras_Tipo = 0;
                    linhasZensazoModel.tePosicao = "";
                    linhasZensazoModel.loIntegrado = false;
                    linhasZensazoModel.byIntegracao_Tipo = 0;
                    linhasZensazoModel.byPosto_Integrador = 0;
                    linhasZensazoModel.loComprado = false;
                    linhasZensazoModel.loMovimentou_Stock = false;
                    linhasZensazoModel.loRequisitar = false;
                    linhasZensazoModel.dhData_Execucao = DateTime.Now;
                    linhasZensazoModel.inProduzido = 0;
                    linhasZensazoModel.loProducao = false;
                    linhasZensazoModel.inEquivalencia_Externa = 0;
                    linhasZensazoModel.loAcumulacao = false;
                    linhasZensazoModel.moRetencao = 0;
                    linhasZensazoModel.nuRetencao_Taxa = 0;
                    linhasZensazoModel.teTempos = "";
                    linhasZensazoModel.nuTempo = 0;
                    linhasZensazoModel.inCentro = 1;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Total_Descontado_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Real = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Unico = 0;
                    linhasZensazoModel.dhData_Hora = DateTime.Now;
                    linhasZensazoModel.teRequisicao = "";
                    linhasZensazoModel.teProcesso = "";
                    linhasZensazoModel.nuLargura = 1;
                    linhasZensazoModel.nuAltura = 1;
                    linhasZensazoModel.teComplementar_Serie = "";
                    linhasZensazoModel.byArmazem = armazem.byCodigo;
                    linhasZensazoModel.byFilial = (byte)armazem.byFilial;
                    linhasZensazoModel.inFuncionario = utilizador.IdOperador;
                    linhasZensazoModel.byVendedor = utilizador.IdVendedor;
                    linhasZensazoModel.inArtigo = -2;
                    linhasZensazoModel.teArtigo_Codigo = "";
                    linhasZensazoModel.teReferencia = "";
                    linhasZensazoModel.teDescricao = observacoes;
                    linhasZensazoModel.teUnidade = "";
                    linhasZensazoModel.loGenerico = false;
                    linhasZensazoModel.teComplementar_Referencia = "";
                    linhasZensazoModel.teComplementar_Marca = "";
                    linhasZensazoModel.loServico_Interno = false;
                    linhasZensazoModel.loServico_Externo = false;
                    linhasZensazoModel.loStock = false;
                    linhasZensazoModel.loNumero_Serie = false;
                    linhasZensazoModel.teReferencia_Fornecedor = "";
                    linhasZensazoModel.moPreco_Medio = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto = 0;
                    linhasZensazoModel.moPreco_Unitario_Descontado = 0;
                    linhasZensazoModel.moPreco_Unitario_Liquido = 0;
                    linhasZensazoModel.nuQuantidade = 0;
                    linhasZensazoModel.nuDesconto_Linha_Primeiro_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Segundo_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Terceiro_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Quarto_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Quinto_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Percentagem = 0;
                    linhasZensazoModel.moDesconto_Linha_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Linha_Total_Valor = 0;
                    linhasZensazoModel.nuDesconto_Comercial_Percentagem = 0;
                    linhasZensazoModel.moDesconto_Comercial_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Comercial_Total_Valor = 0;
                    linhasZensazoModel.moDesconto_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Total_Valor = 0;
                    linhasZensazoModel.nuDesconto_Percentagem = 0;
                    linhasZensazoModel.nuIva_Taxa = 0;
                    linhasZensazoModel.moIva_Unitario_Valor = 0;
                    linhasZensazoModel.moIva_Total_Valor = 0;
                    linhasZensazoModel.moPreco_Total_Bruto = 0;
                    linhasZensazoModel.moPreco_Total_Descontado = 0;
                    linhasZensazoModel.moPreco_Total_Liquido = 0;

                    listaLinhas.Add(linhasZensazoModel);
                }
                // A batch insert into the guide lines table, where only the message is checked.
                zensazoGuiasLinhasLogic.AdicionaLinha(listaLinhas, out mensagem);

                if (mensagem != "OK")
                {
                    saiMensagemFinalizar = "Erro ao criar o guia" + mensagem;
                    return false;
                }
            }
            else if (cabecalho.IdTipo == 2)//encomenda
            {
                // Branch for IdTipo 2. The lines are linked through inEncomenda_Numero and
                // teEncomenda_Tipo, while the guide and document number fields stay 0 or empty.
                List<global::Model.Zensazo.tbVendas_Encomendas_Linhas_Model> listaLinhas = new List<global::Model.Zensazo.tbVendas_Encomendas_Linhas_Model>();
                int numeroLinha = 0;
                foreach (EncomendasTemp_Lin_Model linha in linhasEncomenda)
                {
                    global::Model.Zensazo.tbArtigos_Model artigo = tbArtigosLogic.DevolveRegistos(linha.IdProduto, string.Empty, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, string.Empty, true, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, out int totalArtigos).FirstOrDefault();
                    linha.nmMarcaDescricao = artigo.teMarca_Descricao;
                    numeroLinha++;
                    #region Criar o model
                    global::Model.Zensazo.tbVendas_Encomendas_Linhas_Model linhasZensazoModel = new global::Model.Zensazo.tbVendas_Encomendas_Linhas_Model();
                    linhasZensazoModel.inEntidade = cab.inEntidade;
                    linhasZensazoModel.inNumero_Linha = numeroLinha;
                    linhasZensazoModel.inDocumento_Numero = 0;
                    linhasZensazoModel.teDocumento_Tipo = "";
                    linhasZensazoModel.inGuia_Numero = 0;
                    linhasZensazoModel.teGuia_Tipo = "";
                    // The encomenda number is the value AdicionaRegisto returned for the header.
                    linhasZensazoModel.inEncomenda_Numero = saiNumeroDocumento;
                    linhasZensazoModel.teEncomenda_Tipo = cabecalho.TipoDocumento;
                    linhasZensazoModel.dhData = DateTime.Now;
                    linhasZensazoModel.loEncomenda_Entrada = false;
                    linhasZensazoModel.loEncomenda_Saida = false;
                    linhasZensazoModel.teDocumento_Tipo = "";
                    linhasZensazoModel.inDocumento_Numero = 0;
                    linhasZensazoModel.loDocumento_Entrada = false;
                    linhasZensazoModel.loDocumento_Saida = false;
                    linhasZensazoModel.loGuia_Entrada = false;
                    linhasZensazoModel.loGuia_Saida = false;
                    linhasZensazoModel.inViatura = 0;
                    linhasZensazoModel.moCompra_Preco = 0;
                    linhasZensazoModel.nuCompra_Desconto = 0;
                    linhasZensazoModel.inCompra_Fornecedor = 0;
                    linhasZensazoModel.teCompra_Tipo = "";
                    linhasZensazoModel.inCompra_Numero = 0;
                    linhasZensazoModel.inCompras_Codigo = 0;
                    linhasZensazoModel.byCompras_Tipo = 0;
                    linhasZensazoModel.tePosicao = "";
                    linhasZensazoModel.loIntegrado = false;
                    linhasZensazoModel.byIntegracao_Tipo = 0;
                    linhasZensazoModel.byPosto_Integrador = 0;
                    linhasZensazoModel.loComprado = false;
                    linhasZensazoModel.loMovimentou_Stock = false;
                    linhasZensazoModel.loRequisitar = false;
                    linhasZensazoModel.dhData_Execucao = DateTime.Now;
                    linhasZensazoModel.inProduzido = 0;
                    linhasZensazoModel.loProducao = false;
                    linhasZensazoModel.inEquivalencia_Externa = 0;
                    linhasZensazoModel.loAcumulacao = false;
                    linhasZensazoModel.moRetencao = 0;
                    linhasZensazoModel.nuRetencao_Taxa = 0;
                    linhasZensazoModel.teTempos = "";
                    linhasZensazoModel.nuTempo = 0;
                    linhasZensazoModel.inCentro = 1;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Total_Descontado_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Real = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Unico = 0;
                    linhasZensazoModel.dhData_Hora = DateTime.Now;
                    linhasZensazoModel.teRequisicao = "";
                    linhasZensazoModel.teProcesso = "";
                    linhasZensazoModel.nuLargura = 1;
                    linhasZensazoModel.nuAltura = 1;
                    linhasZensazoModel.teComplementar_Serie = "";
                    linhasZensazoModel.byArmazem = armazem.byCodigo;
                    linhasZensazoModel.byFilial = (byte)armazem.byFilial;
                    linhasZensazoModel.inFuncionario = utilizador.IdOperador;
                    linhasZensazoModel.byVendedor = utilizador.IdVendedor;
                    linhasZensazoModel.inArtigo = artigo.inNumero;
                    linhasZensazoModel.teArtigo_Codigo = artigo.teCodigo;
                    linhasZensazoModel.teReferencia = linha.Diversos ? linha.Referencia : artigo.teReferencia;
                    linhasZensazoModel.teDescricao = linha.Designacao;
                    linhasZensazoModel.teUnidade = artigo.teUnidade;
                    linhasZensazoModel.loGenerico = artigo.loGenerico;
                    linhasZensazoModel.teComplementar_Referencia = string.IsNullOrEmpty(artigo.teReferencia_Segunda) ? "" : artigo.teReferencia_Segunda.Replace(" ", "").Length > 20 ? artigo.teReferencia_Segunda.Replace(" ", "").Substring(0, 20) : artigo.teReferencia_Segunda.Replace(" ", "");
                    linhasZensazoModel.teComplementar_Marca = artigo.teMarca_Descricao;
                    linhasZensazoModel.loServico_Interno = artigo.loServico_Interno;
                    linhasZensazoModel.loServico_Externo = artigo.loServico_Externo;
                    linhasZensazoModel.loStock = artigo.loStock;
                    linhasZensazoModel.loNumero_Serie = artigo.loNumero_Serie;
                    linhasZensazoModel.teReferencia_Fornecedor = linha.Referencia2;
                    if (artigo.loEcoValor) linhasZensazoModel.moPreco_Medio = linha.Diversos ? 0 : linha.PrecoUni;
                    else if (!(artigo.loGenerico || artigo.loServico_Externo) || artigo.loServico_Interno)
                        linhasZensazoModel.moPreco_Medio = linha.Diversos ? 0 : artigo.moPreco_Custo_Medio;
                    else
                        linhasZensazoModel.moPreco_Medio = linha.Diversos ? 0 : artigo.moPreco_Custo_Medio;
                    linhasZensazoModel.moPreco_Unitario_Bruto = linha.PrecoUni;
                    linhasZensazoModel.moPreco_Unitario_Descontado = linha.PrecoUniDescontado;
                    linhasZensazoModel.moPreco_Unitario_Liquido = linha.PrecoUniComIva;
                    linhasZensazoModel.nuQuantidade = (float)linha.Quantidade;
                    linhasZensazoModel.nuDesconto_Linha_Primeiro_Percentagem = linha.DscPrimeiro;
                    linhasZensazoModel.nuDesconto_Linha_Segundo_Percentagem = (float)linha.DscSegundo;
                    linhasZensazoModel.nuDesconto_Linha_Terceiro_Percentagem = (float)linha.DscTerceiro;
                    linhasZensazoModel.nuDesconto_Linha_Quarto_Percentagem = (float)linha.DscQuarto;
                    linhasZensazoModel.nuDesconto_Linha_Quinto_Percentagem = (float)linha.DscQuinto;
                    linhasZensazoModel.nuDesconto_Linha_Percentagem = linha.PercentagemDescontosLin;
                    linhasZensazoModel.moDesconto_Linha_Unitario_Valor = linha.TotalPrimeiroDscUni + linha.TotalDscSegundoUni + linha.TotalDscTerceiroUni + linha.TotalDscQuartoUni + linha.TotalDscQuintoUni;
                    linhasZensazoModel.moDesconto_Linha_Total_Valor = linha.TotalPrimeiroDsc + linha.TotalDscSegundo + linha.TotalDscTerceiro + linha.TotalDscQuarto + linha.TotalDscQuinto;
                    linhasZensazoModel.nuDesconto_Comercial_Percentagem = (float)linha.DscCliente;
                    linhasZensazoModel.moDesconto_Comercial_Unitario_Valor = linha.TotalDscClienteUni;
                    linhasZensazoModel.moDesconto_Comercial_Total_Valor = linha.TotalDscCliente;
                    linhasZensazoModel.moDesconto_Unitario_Valor = linhasZensazoModel.moDesconto_Linha_Unitario_Valor + linhasZensazoModel.moDesconto_Comercial_Unitario_Valor;
                    linhasZensazoModel.moDesconto_Total_Valor = linhasZensazoModel.moDesconto_Linha_Total_Valor + linhasZensazoModel.moDesconto_Comercial_Total_Valor;
                    linhasZensazoModel.nuDesconto_Percentagem = linha.PercentagemDescontosTot;
                    linhasZensazoModel.nuIva_Taxa = linha.TaxaIva;
                    linhasZensazoModel.moIva_Unitario_Valor = linha.TotalIvaUn;
                    linhasZensazoModel.moIva_Total_Valor = linha.TotalIva;
                    linhasZensazoModel.moPreco_Total_Bruto = linha.TotalIliquido;
                    linhasZensazoModel.moPreco_Total_Descontado = linha.TotalLiquido;
                    linhasZensazoModel.moPreco_Total_Liquido = linha.Total;
                    #endregion
                    listaLinhas.Add(linhasZensazoModel);

                }
                // PORTES for an encomenda also reuses numeroLinha, as in the guide branch.
                if (valorPortes > 0)//portes
                {
                    global::Model.Zensazo.tbVendas_Encomendas_Linhas_Model linhasZensazoModel = new global::Model.Zensazo.tbVendas_Encomendas_Linhas_Model();
                    linhasZensazoModel.inEntidade = cab.inEntidade;
                    linhasZensazoModel.inNumero_Linha = numeroLinha;
                    linhasZensazoModel.inDocumento_Numero = 0;
                    linhasZensazoModel.teDocumento_Tipo = "";
                    linhasZensazoModel.inGuia_Numero = 0;
                    linhasZensazoModel.teGuia_Tipo = "";
                    linhasZensazoModel.inEncomenda_Numero = saiNumeroDocumento;
                    linhasZensazoModel.teEncomenda_Tipo = cabecalho.TipoDocumento;
                    linhasZensazoModel.dhData = DateTime.Now;
                    linhasZensazoModel.loEncomenda_Entrada = false;
                    linhasZensazoModel.loEncomenda_Saida = false;
                    linhasZensazoModel.teDocumento_Tipo = "";
                    linhasZensazoModel.inDocumento_Numero = 0;
                    linhasZensazoModel.loDocumento_Entrada = false;
                    linhasZensazoModel.loDocumento_Saida = false;
                    linhasZensazoModel.loGuia_Entrada = false;
                    linhasZensazoModel.loGuia_Saida = false;
                    linhasZensazoModel.inViatura = 0;
                    linhasZensazoModel.moCompra_Preco = 0;
                    linhasZensazoModel.nuCompra_Desconto = 0;
                    linhasZensazoModel.inCompra_Fornecedor = 0;
                    linhasZensazoModel.teCompra_Tipo = "";
                    linhasZensazoModel.inCompra_Numero = 0;
                    linhasZensazoModel.inCompras_Codigo = 0;
                    linhasZensazoModel.byCompras_Tipo = 0;
                    linhasZensazoModel.tePosicao = "";
                    linhasZensazoModel.loIntegrado = false;
                    linhasZensazoModel.byIntegracao_Tipo = 0;
                    linhasZensazoModel.byPosto_Integrador = 0;
                    linhasZensazoModel.loComprado = false;
                    linhasZensazoModel.loMovimentou_Stock = false;
                    linhasZensazoModel.loRequisitar = false;
                    linhasZensazoModel.dhData_Execucao = DateTime.Now;
                    linhasZensazoModel.inProduzido = 0;
                    linhasZensazoModel.loProducao = false;
                    linhasZensazoModel.inEquivalencia_Externa = 0;
                    linhasZensazoModel.loAcumulacao = false;
                    linhasZensazoModel.moRetencao = 0;
                    linhasZensazoModel.nuRetencao_Taxa = 0;
                    linhasZensazoModel.teTempos = "";
                    linhasZensazoModel.nuTempo = 0;
                    linhasZensazoModel.inCentro = 1;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Total_Descontado_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Real = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Unico = 0;
                    linhasZensazoModel.dhData_Hora = DateTime.Now;
                    linhasZensazoModel.teRequisicao = "";
                    linhasZensazoModel.teProcesso = "";
                    linhasZensazoModel.nuLargura = 1;
                    linhasZensazoModel.nuAltura = 1;
                    linhasZensazoModel.teComplementar_Serie = "";
                    linhasZensazoModel.byArmazem = armazem.byCodigo;
                    linhasZensazoModel.byFilial = (byte)armazem.byFilial;
                    linhasZensazoModel.inFuncionario = utilizador.IdOperador;
                    linhasZensazoModel.byVendedor = utilizador.IdVendedor;
                    linhasZensazoModel.inArtigo = -1;
                    linhasZensazoModel.teArtigo_Codigo = "";
                    linhasZensazoModel.teReferencia = "";
                    linhasZensazoModel.teDescricao = "PORTES";
                    linhasZensazoModel.teUnidade = "";
                    linhasZensazoModel.loGenerico = false;
                    linhasZensazoModel.teComplementar_Referencia = "";
                    linhasZensazoModel.teComplementar_Marca = "";
                    linhasZensazoModel.loServico_Interno = false;
                    linhasZensazoModel.loServico_Externo = false;
                    linhasZensazoModel.loStock = false;
                    linhasZensazoModel.loNumero_Serie = false;
                    linhasZensazoModel.teReferencia_Fornecedor = "";
                    linhasZensazoModel.moPreco_Medio = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto = valorPortes;
                    linhasZensazoModel.moPreco_Unitario_Descontado = valorPortes;
                    linhasZensazoModel.moPreco_Unitario_Liquido = valorPortes;
                    linhasZensazoModel.nuQuantidade = 1;
                    linhasZensazoModel.nuDesconto_Linha_Primeiro_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Segundo_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Terceiro_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Quarto_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Quinto_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Percentagem = 0;
                    linhasZensazoModel.moDesconto_Linha_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Linha_Total_Valor = 0;
                    linhasZensazoModel.nuDesconto_Comercial_Percentagem = 0;
                    linhasZensazoModel.moDesconto_Comercial_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Comercial_Total_Valor = 0;
                    linhasZensazoModel.moDesconto_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Total_Valor = 0;
                    linhasZensazoModel.nuDesconto_Percentagem = 0;
                    linhasZensazoModel.nuIva_Taxa = decimal.Parse(taxaIva);
                    linhasZensazoModel.moIva_Unitario_Valor = 0;
                    linhasZensazoModel.moIva_Total_Valor = 0;
                    linhasZensazoModel.moPreco_Total_Bruto = valorPortes;
                    linhasZensazoModel.moPreco_Total_Descontado = valorPortes;
                    linhasZensazoModel.moPreco_Total_Liquido = valorPortes;

                    listaLinhas.Add(linhasZensazoModel);
                }
                // The observation line for an encomenda, numbered like the last product line, as
                // in the guide branch.
                if (!String.IsNullOrEmpty(observacoes))
                {
                    global::Model.Zensazo.tbVendas_Encomendas_Linhas_Model linhasZensazoModel = new global::Model.Zensazo.tbVendas_Encomendas_Linhas_Model();
                    linhasZensazoModel.inEntidade = cab.inEntidade;
                    linhasZensazoModel.inNumero_Linha = numeroLinha;
                    linhasZensazoModel.inEncomenda_Numero = saiNumeroDocumento;
                    linhasZensazoModel.teEncomenda_Tipo = cabecalho.TipoDocumento;
                    linhasZensazoModel.dhData = DateTime.Now;
                    linhasZensazoModel.loEncomenda_Entrada = false;
                    linhasZensazoModel.loEncomenda_Saida = false;
                    linhasZensazoModel.teDocumento_Tipo = "";
                    linhasZensazoModel.inDocumento_Numero = 0;
                    linhasZensazoModel.loDocumento_Entrada = false;
                    linhasZensazoModel.loDocumento_Saida = false;
                    linhasZensazoModel.loGuia_Entrada = false;
                    linhasZensazoModel.loGuia_Saida = false;
                    linhasZensazoModel.inViatura = 0;
                    linhasZensazoModel.moCompra_Preco = 0;
                    linhasZensazoModel.nuCompra_Desconto = 0;
                    linhasZensazoModel.inCompra_Fornecedor = 0;
                    linhasZensazoModel.teCompra_Tipo = "";
                    linhasZensazoModel.inCompra_Numero = 0;
                    linhasZensazoModel.inCompras_Codigo = 0;
                    linhasZensazoModel.byCompras_Tipo = 0;
                    linhasZensazoModel.tePosicao = "";
                    linhasZensazoModel.loIntegrado = false;
                    linhasZensazoModel.byIntegracao_Tipo = 0;
                    linhasZensazoModel.byPosto_Integrador = 0;
                    linhasZensazoModel.loComprado = false;
                    linhasZensazoModel.loMovimentou_Stock = false;
                    linhasZensazoModel.loRequisitar = false;
                    linhasZensazoModel.dhData_Execucao = DateTime.Now;
                    linhasZensazoModel.inProduzido = 0;
                    linhasZensazoModel.loProducao = false;
                    linhasZensazoModel.inEquivalencia_Externa = 0;
                    linhasZensazoModel.loAcumulacao = false;
                    linhasZensazoModel.moRetencao = 0;
                    linhasZensazoModel.nuRetencao_Taxa = 0;
                    linhasZensazoModel.teTempos = "";
                    linhasZensazoModel.nuTempo = 0;
                    linhasZensazoModel.inCentro = 1;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Total_Descontado_Com_Iva = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Real = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto_Unico = 0;
                    linhasZensazoModel.dhData_Hora = DateTime.Now;
                    linhasZensazoModel.teRequisicao = "";
                    linhasZensazoModel.teProcesso = "";
                    linhasZensazoModel.nuLargura = 1;
                    linhasZensazoModel.nuAltura = 1;
                    linhasZensazoModel.teComplementar_Serie = "";
                    linhasZensazoModel.byArmazem = armazem.byCodigo;
                    linhasZensazoModel.byFilial = (byte)armazem.byFilial;
                    linhasZensazoModel.inFuncionario = utilizador.IdOperador;
                    linhasZensazoModel.byVendedor = utilizador.IdVendedor;
                    linhasZensazoModel.inArtigo = -2;
                    linhasZensazoModel.teArtigo_Codigo = "";
                    linhasZensazoModel.teReferencia = "";
                    linhasZensazoModel.teDescricao = observacoes;
                    linhasZensazoModel.teUnidade = "";
                    linhasZensazoModel.loGenerico = false;
                    linhasZensazoModel.teComplementar_Referencia = "";
                    linhasZensazoModel.teComplementar_Marca = "";
                    linhasZensazoModel.loServico_Interno = false;
                    linhasZensazoModel.loServico_Externo = false;
                    linhasZensazoModel.loStock = false;
                    linhasZensazoModel.loNumero_Serie = false;
                    linhasZensazoModel.teReferencia_Fornecedor = "";
                    linhasZensazoModel.moPreco_Medio = 0;
                    linhasZensazoModel.moPreco_Unitario_Bruto = 0;
                    linhasZensazoModel.moPreco_Unitario_Descontado = 0;
                    linhasZensazoModel.moPreco_Unitario_Liquido = 0;
                    linhasZensazoModel.nuQuantidade = 0;
                    linhasZensazoModel.nuDesconto_Linha_Primeiro_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Segundo_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Terceiro_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Quarto_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Quinto_Percentagem = 0;
                    linhasZensazoModel.nuDesconto_Linha_Percentagem = 0;
                    linhasZensazoModel.moDesconto_Linha_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Linha_Total_Valor = 0;
                    linhasZensazoModel.nuDesconto_Comercial_Percentagem = 0;
                    linhasZensazoModel.moDesconto_Comercial_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Comercial_Total_Valor = 0;
                    linhasZensazoModel.moDesconto_Unitario_Valor = 0;
                    linhasZensazoModel.moDesconto_Total_Valor = 0;
                    linhasZensazoModel.nuDesconto_Percentagem = 0;
                    linhasZensazoModel.nuIva_Taxa = 0;
                    linhasZensazoModel.moIva_Unitario_Valor = 0;
                    linhasZensazoModel.moIva_Total_Valor = 0;
                    linhasZensazoModel.moPreco_Total_Bruto = 0;
                    linhasZensazoModel.moPreco_Total_Descontado = 0;
                    linhasZensazoModel.moPreco_Total_Liquido = 0;

                    listaLinhas.Add(linhasZensazoModel);
                }
                // A batch insert into the encomenda lines table, checked only by its message.
                zensazoEncomendasLinhastLogic.AdicionaLinha(listaLinhas, out mensagem);

                if (mensagem != "OK")
                {
                    saiMensagemFinalizar = "Erro ao criar o Encomenda" + mensagem;
                    return false;
                }
            }
            else
            {
                // Any other IdTipo fails after the sales header has been created. mensagem here
                // still holds the header step's text, which is "OK" at this point.
                saiMensagemFinalizar = "IdTipo inexistente" + mensagem;
                return false;
            }

            // The cart is deleted only after the lines have been written. A false result from
            // ApagaRegisto sets idCabecalho to 0 so the check below fails, and the sales document
            // stays in place either way.
            idCabecalho = ApagaRegisto(idCabecalho, out mensagem) ? idCabecalho : 0;
            if (mensagem != "OK" || idCabecalho == 0)
            {
                saiMensagemFinalizar = "Não foi possível apagar o cabeçalho" + mensagem;
                return false;
            }


            #region enviar emails
            // Email settings are read from configuration one key at a time, each through a new
            // Configuracoes_Logic. nomeLoja is passed to SendEmail together with the body and
            // recipients.
            string nomeLoja = new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_Nome").Valor;
            string emailAdmin = new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_EmailAdministrador").Valor;
            string smtp = new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_ServidorEnvio").Valor;
            string utilizadorEmail = new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_Utilizador").Valor;
            string passwordEmail = new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_Password").Valor;
            string portEmail = new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_Porta").Valor;
            string docGestOrc = new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_DocumentoGerarOrcamentos").Valor;
            string docGestEnc = new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_DocumentoGerarEncomendas").Valor;
            // A cart type code equal to the configured encomenda document gets an encomenda
            // subject, and any other code gets an Orçamento subject. The ## marker is replaced
            // with the document number when sending, giving for example "Encomenda Nr 1234 ".
            string subject = cabecalho.TipoDocumento == docGestEnc ? "Encomenda Nr ## " : "Orçamento Nr ##";
            // This value must read "true" or "false" in any letter case, because bool.Parse below
            // throws on anything else.
            string ssl = new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_UsaSSL").Valor;
            Configuracoes_Logic configLogic = new Configuracoes_Logic();
            // Only the text "true", ignoring case, enables copies to the client, and a missing or
            // null value counts as false.
            bool mandaEmailClientes = new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_EnviaEmailClientes").Valor?.ToLower() == "true";
            // Recipients are joined with a semicolon. The list holds the client address plus the
            // user address when client emails are enabled, and only the user's address otherwise.
            string destino = "";
            if (mandaEmailClientes)
                destino = clientesModel.teMail + ";" + utilizador.Email;
            else
                destino = utilizador.Email;
            // The administrator address from configuration is used as the sender.
            string de = emailAdmin;

            // Encomenda documents use ConstroiHtmlEncomenda and every other type uses
            // ConstroiHtmlOrcamento. Both receive the client's loValor_Liquido flag, which picks
            // the template.
            string bodyAdmin = "";
            if (cabecalho.TipoDocumento == docGestEnc)
                bodyAdmin = ConstroiHtmlEncomenda(cabecalho, linhasEncomenda, saiNumeroDocumento, textoEncomenda, requisicao, observacoes, entidadeRefereciaAtivo, entidade, referencia, valor, valorPortes, expedicaoModel.teDescricao, clientesModel.loValor_Liquido);
            else
                bodyAdmin = ConstroiHtmlOrcamento(cabecalho, linhasEncomenda, saiNumeroDocumento, textoEncomenda, requisicao, observacoes, entidadeRefereciaAtivo, entidade, referencia, valor, valorPortes, expedicaoModel.teDescricao, clientesModel.loValor_Liquido);

            // The port and SSL values are parsed here. The document has already been written and
            // the cart deleted, so an exception from parsing or sending leaves both in that state.
            Email_Logic.SendEmail(nomeLoja, bodyAdmin, subject.Replace("##", saiNumeroDocumento.ToString()), destino, de, utilizadorEmail, smtp, passwordEmail, int.Parse(portEmail), bool.Parse(ssl));

            // Success is reported with an empty message, unlike the "OK" returned by the lower
            // layers.
            saiMensagemFinalizar = "";
            return true;
            #endregion
        }

        /// <summary>
        /// Fills an HTML email template for an encomenda by replacing ## placeholders with cart
        /// data and totals, then repeats the template's product row once per cart line. Template 1
        /// is used when loValorLiquido is false, and template 7 is used otherwise, including when
        /// it is null. idCabecalhoZensazo is the sales document number shown as
        /// ##NUMEROENCOMENDA##.
        /// </summary>
        private string ConstroiHtmlEncomenda(EncomendasTemp_Cab_Model cabecalho, 
            List<EncomendasTemp_Lin_Model> linhasEncomenda,
            int idCabecalhoZensazo,
            string textoEncomenda,
            string requisicao,
            string observacoes,
            string entidadeRefereciaAtivo,
            string entidade,
            string referencia,
            string valor,
            decimal valorPortes, string descricaoTrasnporte, bool? loValorLiquido)
        {
            string dadosEnvio;
            // Totals are recomputed from the lines and exclude shipping. Only ##TOTAL## adds
            // valorPortes.
            decimal totalIliquido = linhasEncomenda.Sum(x => x.TotalIliquido);
            decimal totalLiquido = linhasEncomenda.Sum(x => x.TotalLiquido);
            decimal totalIva = linhasEncomenda.Sum(x => x.TotalIva); 
            decimal total = linhasEncomenda.Sum(x => x.Total);
            // When "true", product rows show the catalog sale price instead of the line's gross
            // unit price.
            bool paramMostraPvp = new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_EmailMostraPvp").Valor?.ToLower() == "true";
            // The payment block lists entity, reference and amount separated by <br/>. It is kept
            // only when entidadeRefereciaAtivo parses as true, and bool.Parse throws if that text
            // is neither "true" nor "false" in any letter case.
            string metodoPag = "<br/>Entidade:" + entidade + " <br/> Referencia: " + referencia + " <br/> Montante: " + valor;
            if (!bool.Parse(entidadeRefereciaAtivo)) metodoPag = "";
            string body = "";
            // The comparison with false holds only for false, so null and true both select
            // template 7.
            if (loValorLiquido == false) 
                body = Email_Logic.ConstoiCorpoEmail(1);
            else
                body = Email_Logic.ConstoiCorpoEmail(7);
            
            // The shipping block holds the name, address and tax number from the cart header, each
            // followed by <br/>.
            dadosEnvio = cabecalho.Nome + "<br/>";
            dadosEnvio = dadosEnvio + cabecalho.Morada + "<br/>";
            dadosEnvio = dadosEnvio + cabecalho.Nif + "<br/>";

            #region constroi string da encomenda
            // Each Replace swaps every occurrence of its placeholder, and a placeholder missing
            // from the template simply has nothing replaced.
            body = body.Replace("##DADOSENVIO##", dadosEnvio);
            body = body.Replace("##NUMEROENCOMENDA##", idCabecalhoZensazo.ToString());
            body = body.Replace("##MATRICULA##", "");
            body = body.Replace("##REQUISICAO##", requisicao);
            // The "f" format gives two decimals in the current culture, so 5 becomes 5.00 or 5,00.
            body = body.Replace("##TOTALPORTES##", valorPortes.ToString("f"));
            // The gross total and discount are filled only for template 1. In template 7 those
            // placeholders, if present, stay unreplaced.
            if (loValorLiquido == false)
            {
                body = body.Replace("##TOTALILIQUIDO##", totalIliquido.ToString("f"));
                // The discount is gross minus net, which is 30.00 - 24.00 = 6.00 in the earlier
                // example.
                body = body.Replace("##TOTALDESCONTO##", (totalIliquido - totalLiquido).ToString("f"));
            }
            body = body.Replace("##TOTALLIQUIDO##", totalLiquido.ToString("f"));
            body = body.Replace("##TOTALIVA##", totalIva.ToString("f"));
            // The grand total is the lines' Total plus valorPortes, for example 29.52 + 5.00 =
            // 34.52.
            body = body.Replace("##TOTAL##", (total + valorPortes).ToString("f"));
            // The payment and shipping texts are upper-cased, including the <br/> tags, which HTML
            // reads the same way.
            body = body.Replace("##METODOPAGAMENTO##", metodoPag.ToUpper());
            body = body.Replace("##METODOENVIO##", descricaoTrasnporte.ToUpper());
            body = body.Replace("##OBSERVACOES##", observacoes);
            // Stamps the moment the email is built, as day/month/year hours:minutes.
            body = body.Replace("##DATAHORA##", DateTime.Now.ToString("dd/MM/yyyy HH:mm"));


            // Locates the template's product row by the text "LinhasProdutos". The copied fragment
            // starts 8 characters before that text and ends just after the first "</tr>" that
            // follows. If the text is missing, i stays -1, both row steps are skipped, and the
            // email has no product rows.
            int i = body.IndexOf("LinhasProdutos");
            int j = -1;
            string htmlLinha = "";
            if (i > -1)
            {
                i -= 8;
                // The search window starts at 170 characters and grows by 20 on each pass. With
                // "</tr>" starting 200 characters after i, the windows of 170 and 190 miss it, 210
                // finds it at 200, and j becomes 205.
                int inc = 150;
                do
                {
                    inc += 20;
                    // The template must contain "</tr>" after the marker, because the window only
                    // grows and Substring throws once it runs past the end of the body.
                    string temp = body.Substring(i, inc);
                    j = temp.IndexOf("</tr>");
                }
                while (j < 0);
                // Adds the five characters of "</tr>" so the closing tag is part of the copied
                // row.
                j += 5;

                // htmlLinha is the row template, copied once before the body is changed.
                htmlLinha = body.Substring(i, j);

                // The row is cut out and a marker is put in its place, which the loop's output
                // later replaces.
                body = body.Remove(i, j);

                body = body.Insert(i, "####LINHASPRODUTOS####");
            }

            if (i > -1)
            {
                string htmlLinhas = "";
                string trLinha = "";
                // Each line gets its own copy of the row template, with reference, description,
                // quantity, discounted unit price, net total and brand filled in.
                foreach (EncomendasTemp_Lin_Model item in linhasEncomenda)
                {
                    trLinha = htmlLinha;
                    trLinha = trLinha.Replace("##REFPRODUTO##", item.Referencia);
                    trLinha = trLinha.Replace("##DESPRODUTO##", item.Designacao);
                    // The quantity is also shown with two decimals, so 3 appears as 3.00.
                    trLinha = trLinha.Replace("##QTDPRODUTO##", item.Quantidade.ToString("f"));
                    trLinha = trLinha.Replace("##PRECOPRODUTO##", item.PrecoUniDescontado.ToString("f"));
                    trLinha = trLinha.Replace("##TOTALPRODUTO##", item.TotalLiquido.ToString("f"));
                    // The brand appears only when IdProduto is positive and is empty otherwise.
                    // nmMarcaDescricao was set during FinalizaEncomenda's line loop.
                    trLinha = trLinha.Replace("##DESGMARCA##", item.IdProduto>0 ? item.nmMarcaDescricao : "");
                    trLinha = trLinha.Replace("##TOTALPRODUTO##", item.TotalLiquido.ToString("f"));
                        // With the PVP option on, the catalog sale price is fetched for each line.
                        // For the generic diversos article, the line's own gross unit price
                        // replaces it.
                        if (paramMostraPvp && item.IdProduto > 0)
                        {
                            var appSettings = new Configuracoes_Logic();
                            // The generic article is reloaded for every line, and int.Parse throws
                            // when "Global_ArtigoDiversos" is not a whole number.
                            global::Model.Zensazo.tbArtigos_Model artigoGenerico = new Zensazo.tbArtigos_Logic().DevolveArtigoGenerico(int.Parse(appSettings.DevolveRegistoUnico("Global_ArtigoDiversos").Valor));
                            // DevolvePvpOriginal returns 0 when its lookup does not yield exactly
                            // one article.
                            decimal pvpOriginal = DevolvePvpOriginal(item.IdProduto);
                            if (artigoGenerico != null)
                            {
                                if (item.IdProduto == artigoGenerico.inNumero)
                                {
                                    pvpOriginal = item.PrecoUni;
                                }
                            }

                            trLinha = trLinha.Replace("##PVPPRODUTO##", pvpOriginal.ToString("f"));
                        }
                        else
                        {
                            // With the option off, or for an IdProduto of 0 or below, the row
                            // shows the line's gross unit price.
                            trLinha = trLinha.Replace("##PVPPRODUTO##", item.PrecoUni.ToString("f"));
                        }
                    // Rows are concatenated in the cart's line order.
                    htmlLinhas += trLinha;
                }
                // The marker is replaced by all the rows, and an empty cart leaves an empty string
                // in its place.
                body = body.Replace("####LINHASPRODUTOS####", htmlLinhas);
            }

            return body;

            #endregion
        }


        /// <summary>
        /// Builds the Orçamento email the same way ConstroiHtmlEncomenda builds the encomenda
        /// email, with three differences. Templates 2 and 9 are used in place of 1 and 7, and the
        /// gross total and discount placeholders are filled for both templates. Rows always show
        /// nmMarcaDescricao and, with the PVP option on, always the catalog price, with no special
        /// case for the generic article.
        /// </summary>
        private string ConstroiHtmlOrcamento(EncomendasTemp_Cab_Model cabecalho,
            List<EncomendasTemp_Lin_Model> linhasEncomenda,
            int idCabecalhoZensazo,
            string textoEncomenda,
            string requisicao,
            string observacoes,
            string entidadeRefereciaAtivo,
            string entidade,
            string referencia,
            string valor,
            decimal valorPortes, string descricaoTrasnporte, bool? loValorLiquido)
        {
            string dadosEnvio;
            decimal totalIliquido = linhasEncomenda.Sum(x => x.TotalIliquido);
            decimal totalLiquido = linhasEncomenda.Sum(x => x.TotalLiquido);
            decimal totalIva = linhasEncomenda.Sum(x => x.TotalIva);
            decimal total = linhasEncomenda.Sum(x => x.Total);
            bool paramMostraPvp = new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_EmailMostraPvp").Valor?.ToLower() == "true";
            string metodoPag = "<br/>Entidade:" + entidade + " <br/> Referencia: " + referencia + " <br/> Montante: " + valor;
            // Same rule as in the encomenda email: bool.Parse on entidadeRefereciaAtivo must
            // succeed, and false blanks the payment block.
            if (!bool.Parse(entidadeRefereciaAtivo)) metodoPag = "";
            string body = "";
            // Template 2 is used when loValorLiquido is false, and null or true select template 9.
            if (loValorLiquido == false) 
                body = Email_Logic.ConstoiCorpoEmail(2);
            else
                body = Email_Logic.ConstoiCorpoEmail(9);
            
            dadosEnvio = cabecalho.Nome + "<br/>";
            dadosEnvio = dadosEnvio + cabecalho.Morada + "<br/>";
            dadosEnvio = dadosEnvio + cabecalho.Nif + "<br/>";

            #region constroi string da encomenda
            body = body.Replace("##DADOSENVIO##", dadosEnvio);
            body = body.Replace("##NUMEROENCOMENDA##", idCabecalhoZensazo.ToString());
            body = body.Replace("##MATRICULA##", "");
            body = body.Replace("##REQUISICAO##", requisicao);
            body = body.Replace("##TOTALPORTES##", valorPortes.ToString("f"));

            // These are filled whatever loValorLiquido is, unlike in the encomenda email.
            body = body.Replace("##TOTALILIQUIDO##", totalIliquido.ToString("f"));
            body = body.Replace("##TOTALDESCONTO##", (totalIliquido - totalLiquido).ToString("f"));


            body = body.Replace("##TOTALLIQUIDO##", totalLiquido.ToString("f"));
            body = body.Replace("##TOTALIVA##", totalIva.ToString("f"));
            // Shipping is added only here, on top of the lines' Total.
            body = body.Replace("##TOTAL##", (total + valorPortes).ToString("f"));
            body = body.Replace("##METODOPAGAMENTO##", metodoPag.ToUpper());
            body = body.Replace("##METODOENVIO##", descricaoTrasnporte.ToUpper());
            body = body.Replace("##OBSERVACOES##", observacoes);
            body = body.Replace("##DATAHORA##", DateTime.Now.ToString("dd/MM/yyyy HH:mm"));


            // Uses the same row extraction as the encomenda builder. The fragment begins 8
            // characters before "LinhasProdutos" and ends after the first "</tr>" found by a
            // window growing from 170 characters in steps of 20.
            int i = body.IndexOf("LinhasProdutos");
            int j = -1;
            string htmlLinha = "";
            if (i > -1)
            {
                i -= 8;
                int inc = 150;
                do
                {
                    inc += 20;
                    string temp = body.Substring(i, inc);
                    j = temp.IndexOf("</tr>");
                }
                while (j < 0);
                j += 5;

                htmlLinha = body.Substring(i, j);

                body = body.Remove(i, j);

                body = body.Insert(i, "####LINHASPRODUTOS####");
            }

            if (i > -1)
            {
                string htmlLinhas = "";
                string trLinha = "";
                foreach (EncomendasTemp_Lin_Model item in linhasEncomenda)
                {
                    trLinha = htmlLinha;
                    trLinha = trLinha.Replace("##REFPRODUTO##", item.Referencia);
                    trLinha = trLinha.Replace("##DESPRODUTO##", item.Designacao);
                    trLinha = trLinha.Replace("##QTDPRODUTO##", item.Quantidade.ToString("f"));
                    trLinha = trLinha.Replace("##PRECOPRODUTO##", item.PrecoUniDescontado.ToString("f"));
                    trLinha = trLinha.Replace("##TOTALPRODUTO##", item.TotalLiquido.ToString("f"));
                    // The brand is copied without the IdProduto check. String.Replace with a null
                    // replacement removes the placeholder.
                    trLinha = trLinha.Replace("##DESGMARCA##", item.nmMarcaDescricao);
                    // A product id below 1, or the option being off, falls back to the line's
                    // gross unit price.
                    if (paramMostraPvp && item.IdProduto > 0)
                    {
                        // The catalog sale price, or 0 when DevolvePvpOriginal does not find
                        // exactly one article.
                        trLinha = trLinha.Replace("##PVPPRODUTO##", DevolvePvpOriginal(item.IdProduto).ToString("f"));
                    }
                    else
                    {
                        trLinha = trLinha.Replace("##PVPPRODUTO##", item.PrecoUni.ToString("f"));
                    }
                    htmlLinhas += trLinha;
                }
                // The marker is replaced by the concatenated rows, in cart line order.
                body = body.Replace("####LINHASPRODUTOS####", htmlLinhas);
            }

            return body;

            #endregion
        }

        /// <summary>
        /// Returns the default IVA rate as a percentage, read from the global
        /// "Zensazo_1004_Predefinida". A missing record gives 0, and so does text that does not
        /// parse, because TryParse sets iva to 0 on failure. AdicionaCarrinho stores this value as
        /// TaxaIva on diversos lines.
        /// </summary>
        private decimal DevolveIvaPadrao()
        {
            Logic.Zensazo.tbGlobais_Logic tbGlobaisLogic = new Logic.Zensazo.tbGlobais_Logic();
            global::Model.Zensazo.tbGlobais_Model tbGlobaisModel = tbGlobaisLogic.DevolveRegistos("Zensazo_1004_Predefinida").FirstOrDefault();
            if (tbGlobaisModel == null) return 0;

            decimal iva;
            // TryParse uses the current culture, so the stored text must use that culture's
            // decimal separator to parse.
            decimal.TryParse(tbGlobaisModel.teValor, out iva);

            return iva;
        }
        /// <summary>
        /// Returns the catalog sale price moPreco_Venda of one article by number. Single throws
        /// when there is no match or more than one, and the catch swallows that or any exception
        /// from the lookup, so the result is 0 in those cases. It is only used for the PVP column
        /// of the emails.
        /// </summary>
        private decimal DevolvePvpOriginal(int inArtigo)
        {
            decimal result = 0;
            try
            {
                int totalArtigos;
                // The arguments differ from the article lookups in FinalizaEncomenda: several are
                // empty strings instead of null, and the boolean argument is false.
                result = new Zensazo.tbArtigos_Logic().DevolveRegistos(inArtigo, "", null, null, null, null, null, null, null, null, "", "", "", null, null, null, null, null, "", null, null, null, "", false, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, out totalArtigos).Single().moPreco_Venda;
            }
            catch 
            {

            }
            return result;
        }
    }
}
