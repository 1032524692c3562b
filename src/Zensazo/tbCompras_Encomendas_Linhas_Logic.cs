/*
 * Records purchase order lines and, depending on how the order's document type is configured,
 * updates stock and requisition counters for the articles on those lines. Most members pass
 * straight through to a data-access object built on a single connection string. AdicionaLinha is
 * the exception. It first inserts the lines and collects their generated codes. It then looks up
 * the document definition and may run two passes that adjust warehouse stock rows and article
 * records. The first pass also writes each line's entry or exit flag back through
 * AlteraCamposStock.
 */
namespace Logic.Zensazo
{
    using Dal.Zensazo;
    using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
    using Model.Zensazo;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;

    public class tbCompras_Encomendas_Linhas_Logic
    {
        private tbCompras_Encomendas_Linhas_Dal tbCompras_Encomendas_LinhasDal;
        /// <summary>
        /// Resolves to the physical folder of the SQL query files only while an HTTP request is
        /// active; outside a request it is empty, so DevolveRegistos passes just the bare file name
        /// to the data layer.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current == null ? "" : HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");
        private readonly Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic configuracoesLogic = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();


        /// <summary>
        /// Kept so that the other logic classes created inside AdicionaLinha (documents, articles,
        /// stocks) work on the same database as the line data-access object.
        /// </summary>
        private string con = "";

        /// <summary>
        /// Reads the connection string from the "Global_ConnectionZensazo" configuration entry; the
        /// entry is looked up twice, once for the field and once for the data-access object.
        /// </summary>
        public tbCompras_Encomendas_Linhas_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;

            tbCompras_Encomendas_LinhasDal = new tbCompras_Encomendas_Linhas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        /// <summary>
        /// Lets callers supply the connection string directly, so no configuration lookup happens
        /// for the connection.
        /// </summary>
        public tbCompras_Encomendas_Linhas_Logic(string con)
        {
            this.con = con;

            tbCompras_Encomendas_LinhasDal = new tbCompras_Encomendas_Linhas_Dal(con);
        }

        /// <summary>
        /// Inserts all lines, then uses the first line's order type to find the document definition
        /// and decide which counters to move. It returns the generated codes, or an empty list with
        /// a message in saiMensagem when any step fails. Writes made before a failure are not
        /// undone here, so an empty result does not mean nothing was stored.
        /// </summary>
        public List<int> AdicionaLinha(List<tbCompras_Encomendas_Linhas_Model> modelo, out string saiMensagem)
        {
            // An empty input returns at once with a message, before any configuration is read or
            // any insert is made.
            if (!modelo.Any())
            {
                saiMensagem = "Sem linhas a registar";
                return new List<int>();
            }

            saiMensagem = string.Empty;

            var inCodigos = new List<int>();

            // The configuration entry is read only when there is an HTTP context, because of the
            // short-circuit; bool.Parse throws if the stored text is not "True" or "False".
            var executaProcedure = System.Web.HttpContext.Current != null && bool.Parse(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor);

            // This flag chooses which insert routine the data layer uses. Both routines receive
            // the same lines, the same procedure flag and the same message reference.
            var novosNumeradores = Convert.ToBoolean(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("global_NumeradoresAtualizados").Valor);

            if (novosNumeradores)
                inCodigos = tbCompras_Encomendas_LinhasDal.AdicionaLinhaNumeradoresAtualizados(modelo, executaProcedure, ref saiMensagem);
            else
                inCodigos = tbCompras_Encomendas_LinhasDal.AdicionaLinha(modelo, executaProcedure, ref saiMensagem);

            // Only the first line's order type is used to pick the document definition, so all
            // lines in one call are treated as belonging to the same document type.
            var linha = modelo.First();

            /* Verifica documento */

            var dLogic = new tbCCForDocumentos_Logic(con);
            var docs = dLogic.DevolveRegistos(linha.teEncomenda_Tipo);

            var doc = docs.FirstOrDefault();

            // Reaching this point means the lines were already inserted, yet the caller still gets
            // an empty list.
            if (doc == null)
            {
                saiMensagem = "Documento nao identificado!";
                return new List<int>();
            }

            // Stock pass: each article line moves the warehouse stock quantity and the article's
            // real stock, and the line is marked as an entry or an exit.
            if(doc.loStock_Movimenta)
            {
                var artigoLogic = new tbArtigos_Logic(con);
                var stockLogic = new tbStocks_Logic(con);

                var deuCerto = false;

                // i keeps the position in modelo, so it must advance for every line, including
                // skipped ones, to stay aligned with the codes in inCodigos.
                var i = 0;
                foreach (var linhaModel in modelo)
                {
                    // Lines with no article (code zero or negative) still advance i before being
                    // skipped, which keeps later lines paired with their own generated code.
                    if (linhaModel.inArtigo <= 0) { i++; continue; }

                    var artigo = artigoLogic.DevolveArtigoGenerico(linhaModel.inArtigo);
                    
                    // Counters are adjusted only when the article's loStock flag is false; lines
                    // whose article has the flag set are passed over but still advance i.
                    if (!artigo.loStock)
                    {
                        var stocks = stockLogic.DevolveRegistos(linhaModel.inArtigo, linhaModel.byArmazem);

                        var stock = new tbStocks_Model();
                        // When the article has no stock row in this warehouse, one is created with
                        // zeroed counters before being adjusted. The created object is then
                        // updated in memory and saved again.
                        if (!stocks.Any())
                        {
                            stock = new tbStocks_Model
                            {
                                inArtigo = linhaModel.inArtigo,
                                byArmazem = linhaModel.byArmazem,
                                dhData_Saida = DateTime.Now,
                                nuPreEncomendas_Fornecedor_Desconto = 0M,
                                nuPreEncomendas_Cliente_Quantidade = 0M,
                                nuPreEncomendas_Cliente_Desconto = 0M,
                                inPreEncomendas_Cliente_Codigo = 0,
                                inPreEncomendas_Fornecedor_Codigo = 0,
                                moPreEncomendas_Cliente_Preco = 0M,
                                moPreEncomendas_Fornecedor_Preco = 0M,
                                nuAcerto_Stock_Real = decimal.Parse("0,001"),
                                nuEncomendas = 0M,
                                nuFalta = 0M,
                                nuPedidos = 0M,
                                nuPreEncomendas_Fornecedor_Quantidade = 0M,
                                nuRequisicoes = 0M,
                                nuStock = 0M,
                                nuStock_Maximo = 0M,
                                nuStock_Minimo = 0M,
                                nuStock_Transito = 0M,
                                teLocalizacao = string.Empty,
                                tePreEncomendas_Fornecedor_Referencia = string.Empty
                            };

                            deuCerto = stockLogic.NovoRegisto(stock, out string mensagemErro);

                            if (!deuCerto)
                            {
                                saiMensagem = $"Erro ao adicionar linha stock! Erro;{mensagemErro}";
                                return new List<int>();
                            }
                        }
                        else
                        {
                            // If several stock rows match the article and warehouse, only the
                            // first is adjusted.
                            stock = stocks.FirstOrDefault();
                        }

                        // Entry documents add the line quantity and exit documents subtract it.
                        // For example, a quantity of 5 on a stock of 10 gives 15 on entry and 5 on
                        // exit, and the article's real stock moves by the same 5.
                        if (doc.loStock_Entrada)
                        {
                            stock.nuStock += (decimal)linhaModel.nuQuantidade;
                            artigo.nuStock_Real += linhaModel.nuQuantidade;
                            linhaModel.loEncomenda_Entrada = true;
                        }
                        else
                        {
                            stock.nuStock -= (decimal)linhaModel.nuQuantidade;
                            artigo.nuStock_Real -= linhaModel.nuQuantidade;
                            linhaModel.loEncomenda_Saida = true;
                        }

                        // The stock row is saved first, then the article, then the line; a failure
                        // at any step returns before the following saves.
                        deuCerto = stockLogic.AtualizaRegisto(stock, out string mensagemErroStockAtualizado);

                        if (!deuCerto)
                        {
                            saiMensagem = $"Erro ao atualizar linha stock! Erro;{mensagemErroStockAtualizado}";
                            return new List<int>();
                        }

                        deuCerto = artigoLogic.AtualizaRegisto(artigo, out string mensagemErroArtigoAtualizado);

                        if (!deuCerto)
                        {
                            saiMensagem = $"Erro ao atualizar linha artigo! Erro;{mensagemErroArtigoAtualizado}";
                            return new List<int>();
                        }

                        // The line needs its generated code before AlteraCamposStock can locate it
                        // and persist the entry or exit flag set above.
                        linhaModel.inCodigo = inCodigos[i];

                        var atualizaStockLinha = AlteraCamposStock(linhaModel, out string erroLinhaStock);

                        if (!atualizaStockLinha)
                        {
                            saiMensagem = "Erro ao atualizar linha! Erro;" + erroLinhaStock;
                            return new List<int>();
                        }
                    }

                    i++;
                }
            }

            // Requisition pass: runs independently of the stock pass, so a document can move
            // stock, requisitions, both or neither.
            if(doc.loPedidos_Movimenta)
            {
                var artigoLogic = new tbArtigos_Logic(con);
                var stockLogic = new tbStocks_Logic(con);

                var deuCerto = false;

                foreach (var linhaModel in modelo)
                {
                    if (linhaModel.inArtigo <= 0) continue;

                    // This pass loads the article with DevolveStokcArtigo and saves it with
                    // AlteraStockArtigo, not the generic load and save used in the stock pass. It
                    // also writes nothing back to the lines.
                    var artigo = artigoLogic.DevolveStokcArtigo(linhaModel.inArtigo); 
                    
                    if (!artigo.loStock)
                    {
                        var stocks = stockLogic.DevolveRegistos(linhaModel.inArtigo, linhaModel.byArmazem);

                        var stock = new tbStocks_Model();
                        if (!stocks.Any())
                        {
                            stock = new tbStocks_Model
                            {
                                inArtigo = linhaModel.inArtigo,
                                byArmazem = linhaModel.byArmazem,
                                dhData_Saida = DateTime.Now,
                                nuPreEncomendas_Fornecedor_Desconto = 0M,
                                nuPreEncomendas_Cliente_Quantidade = 0M,
                                nuPreEncomendas_Cliente_Desconto = 0M,
                                inPreEncomendas_Cliente_Codigo = 0,
                                inPreEncomendas_Fornecedor_Codigo = 0,
                                moPreEncomendas_Cliente_Preco = 0M,
                                moPreEncomendas_Fornecedor_Preco = 0M,
                                nuAcerto_Stock_Real = decimal.Parse("0,001"),
                                nuEncomendas = 0M,
                                nuFalta = 0M,
                                nuPedidos = 0M,
                                nuPreEncomendas_Fornecedor_Quantidade = 0M,
                                nuRequisicoes = 0M,
                                nuStock = 0M,
                                nuStock_Maximo = 0M,
                                nuStock_Minimo = 0M,
                                nuStock_Transito = 0M,
                                teLocalizacao = string.Empty,
                                tePreEncomendas_Fornecedor_Referencia = string.Empty
                            };

                            deuCerto = stockLogic.NovoRegisto(stock, out string mensagemErro);

                            if (!deuCerto)
                            {
                                saiMensagem = $"Erro ao adicionar linha stock! Erro;{mensagemErro}";
                                return new List<int>();
                            }
                        }
                        else
                        {
                            stock = stocks.FirstOrDefault();
                        }

                        // Entry documents raise the requisition counter on both the stock row and
                        // the article by the line quantity; other documents lower it by the same
                        // amount.
                        if (doc.loPedidos_Entrada)
                        {
                            stock.nuRequisicoes += (decimal)linhaModel.nuQuantidade;
                            artigo.nuRequisicoes += linhaModel.nuQuantidade;
                        }
                        else
                        {
                            stock.nuRequisicoes -= (decimal)linhaModel.nuQuantidade;
                            artigo.nuRequisicoes -= linhaModel.nuQuantidade;
                        }

                        deuCerto = stockLogic.AtualizaRegisto(stock, out string mensagemErroStockAtualizado);

                        if (!deuCerto)
                        {
                            saiMensagem = $"Erro ao atualizar linha stock! Erro;{mensagemErroStockAtualizado}";
                            return new List<int>();
                        }

                        deuCerto = artigoLogic.AlteraStockArtigo(artigo, out string mensagemErroArtigoAtualizado);

                        if (!deuCerto)
                        {
                            saiMensagem = $"Erro ao atualizar linha artigo! Erro;{mensagemErroArtigoAtualizado}";
                            return new List<int>();
                        }
                    }
                }
            }

            // The codes come straight from the insert routine, in the order it returned them.
            return inCodigos;
        }


        /// <summary>
        /// Builds the path of the query file from the SQL folder and hands it to the data layer
        /// together with all the filter values.
        /// </summary>
        public List<tbCompras_Encomendas_Linhas_Model> DevolveRegistos(int inCodigo, int inDocumento_Numero, string teDocumento_Tipo, string teReferencia, string teDescricao, int inEntidade)
        {
            var pathSql = pastaFicheirosSql + "tbCompras_Encomendas_Linhas.sql";
            List<tbCompras_Encomendas_Linhas_Model> models = tbCompras_Encomendas_LinhasDal.DevolveRegistos(inCodigo, inDocumento_Numero, teDocumento_Tipo, teReferencia, teDescricao, inEntidade, pathSql);

            return models;
        }

        /// <summary>
        /// Passes straight to the data layer; apagaSeQuantidadeZero is forwarded unchanged, and its
        /// effect is decided there.
        /// </summary>
        public bool AlteraLinha(tbCompras_Encomendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return tbCompras_Encomendas_LinhasDal.AlteraLinha(modelo, apagaSeQuantidadeZero, out saiMensagem);
        }

        public bool AlteraLinhaZensazo(tbCompras_Encomendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return tbCompras_Encomendas_LinhasDal.AlteraLinhaZensazo(modelo, apagaSeQuantidadeZero, out saiMensagem);
        }

        /// <summary>
        /// Also called by AdicionaLinha once per stock-moving line, after the line's inCodigo has
        /// been set.
        /// </summary>
        public bool AlteraCamposStock(tbCompras_Encomendas_Linhas_Model modelo, out string saiMensagem)
        {
            return tbCompras_Encomendas_LinhasDal.AlteraCamposStock(modelo, out saiMensagem);
        }

        /// <summary>
        /// Copies only the order number, order type and the entry and exit flags into new objects,
        /// so any other fields filled by the data layer come back at their defaults.
        /// </summary>
        public List<tbCompras_Encomendas_Simplificado_Model> DevolveRegistos_Simplificado(int inEncomendaNumero, string teEncomendaTipo)
        {
            var lstTb_Compras_Encomendas_Simplificado_Models = tbCompras_Encomendas_LinhasDal.DevolveRegistos_Simplificado(inEncomendaNumero, teEncomendaTipo);

            /* Filtra só os campos necessários */
            var lstTb_Compras_Encomendas_Simplificado_ModelsFinal = lstTb_Compras_Encomendas_Simplificado_Models.Select(x => new tbCompras_Encomendas_Simplificado_Model
            {
                inEncomenda_Numero = x.inEncomenda_Numero,
                teEncomenda_Tipo = x.teEncomenda_Tipo,
                loEncomenda_Entrada = x.loEncomenda_Entrada,
                loEncomenda_Saida = x.loEncomenda_Saida
            }).ToList();

            return lstTb_Compras_Encomendas_Simplificado_ModelsFinal;
        }


        /// <summary>
        /// Forwards the document number, type and code with the line code to the data layer and
        /// returns its result and message.
        /// </summary>
        public bool AlteraCamposLinha(int inDocumento_Numero, string teDocumento_Tipo, int inDocumento_Codigo, int inCodigo, out string saiMensagem)
        {
            return tbCompras_Encomendas_LinhasDal.AlteraCamposLinha(inDocumento_Numero, teDocumento_Tipo, inDocumento_Codigo, inCodigo, out saiMensagem);
        }


        /// <summary>
        /// Forwards the guide number, type and code with the line code to the data layer.
        /// </summary>
        public bool AlteraCamposGuia(int inGuia_Numero, string teGuia_Tipo, int inGuia_Codigo, int inCodigo, out string saiMensagem)
        {
            return tbCompras_Encomendas_LinhasDal.AlteraCamposGuia(inGuia_Numero, teGuia_Tipo, inGuia_Codigo, inCodigo, out saiMensagem);
        }

        /// <summary>
        /// The order type and number come first, then the sale type, number and byVenda_Tipo; all
        /// are forwarded in that order.
        /// </summary>
        public bool AlteraCamposVenda(string teEncomenda_Tipo, int inEncomenda_Numero, string teVenda_Tipo, int inVenda_Numero, int byVenda_Tipo, out string saiMensagem)
        {
            return tbCompras_Encomendas_LinhasDal.AlteraCamposVenda(teEncomenda_Tipo, inEncomenda_Numero, teVenda_Tipo, inVenda_Numero, byVenda_Tipo, out saiMensagem);
        }
    }
}
