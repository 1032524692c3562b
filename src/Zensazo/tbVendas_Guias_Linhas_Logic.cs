/*
 * Adds, reads, changes and deletes sales guide lines through one data-access object, and keeps
 * stock rows, item records and order links in step when lines are inserted or deleted.
 * AdicionaLinha first inserts every line through the data layer. It then uses the document type of
 * the first line to decide, for each line, whether the quantity moves between two warehouses, is
 * booked as an entry or exit in one warehouse, or only copies order flags, and afterwards adjusts
 * requisition counts. The new line ids returned by the insert are written back through
 * AlteraCamposStock. ApagaLinha reverses the stock move of one line before deleting it. The
 * stock-changing methods stop at the first failed write with a message, and writes made before
 * that point remain.
 */
using Dal.Gestoc;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace Logic.Zensazo
{
    /// <summary>
    /// Keeps one connection string and a data-access object built from it; every Logic object this
    /// class creates for documents, items, stocks, headers and order lines receives the same
    /// connection string.
    /// </summary>
    public class tbVendas_Guias_Linhas_Logic
    {

        /// <summary>
        /// Every line query and write goes through this object; both constructors set it.
        /// </summary>
        Dal.Gestoc.tbVendas_Guias_Linhas_Dal tbVendas_Guias_LinhasDal;

        /// <summary>
        /// Resolved as soon as an instance is created, so construction needs HttpContext.Current to
        /// be set; DevolveRegistos appends its SQL file name to this folder.
        /// </summary>
        readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        /// <summary>
        /// Supplies the insert-procedure flag read by AdicionaLinha and AdicionaLinha_Diversos.
        /// </summary>
        readonly Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic configuracoesLogic = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();

        /// <summary>
        /// Passed to every Logic object created below, so those objects work on the same database
        /// as the data-access object.
        /// </summary>
        string con = "";

        /// <summary>
        /// Reads the connection string from configuration key Global_ConnectionGestoc twice, once
        /// for con and once for the data-access object.
        /// </summary>
        public tbVendas_Guias_Linhas_Logic()
        {
            con = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;

            tbVendas_Guias_LinhasDal = new Dal.Gestoc.tbVendas_Guias_Linhas_Dal(new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        }

        /// <summary>
        /// Uses the given connection string for both con and the data-access object without reading
        /// it from configuration.
        /// </summary>
        public tbVendas_Guias_Linhas_Logic(string con)
        {
            this.con = con;
            tbVendas_Guias_LinhasDal = new Dal.Gestoc.tbVendas_Guias_Linhas_Dal(con);
        }

        /// <summary>
        /// Inserts all lines, then applies their stock, order-link and requisition effects. On
        /// success it returns the new ids with id i paired to line i. Any failure returns an empty
        /// list and sets saiMensagem. The inserts and any stock writes made before the failure are
        /// kept.
        /// </summary>
        public List<int> AdicionaLinha(List<tbVendas_Guias_Linhas_Model> modelo, out string saiMensagem)
        {
            // An empty input stops before any configuration read or insert.
            if (!modelo.Any())
            {
                saiMensagem = "Sem linhas a registar";
                return new List<int>();
            }

            // Boolean.Parse accepts only true or false, in any letter case; any other stored value
            // throws FormatException here.
            bool gestocExecutaProcedureInsert = Boolean.Parse(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor);

            List<int> ultimoInsert = new List<int>();


            // Chooses which of the two data-layer insert methods runs; Convert.ToBoolean gives
            // false for a null value.
            bool numeradoresAtualizado = Convert.ToBoolean(new Configuracoes_Logic().DevolveRegistoUnico("global_NumeradoresAtualizados").Valor);

            if (numeradoresAtualizado == true)
            {
                ultimoInsert = tbVendas_Guias_LinhasDal.AdicionaLinhaNumeradoresAtualizados(modelo, gestocExecutaProcedureInsert, out saiMensagem);
            }
            else
            {
                ultimoInsert = tbVendas_Guias_LinhasDal.AdicionaLinha(modelo, gestocExecutaProcedureInsert, out saiMensagem);
            }

            // Fewer ids than lines counts as a failed insert, and saiMensagem keeps what the data
            // layer wrote. Example: 3 lines and 2 ids return an empty list.
            if (ultimoInsert.Count < modelo.Count)
            {
                return new List<int>();
            }

            //Verifica se vai atualizar o stock

            //reutilizar o model das linhas de guia
            tbVendas_Guias_Linhas_Model guiaModel = modelo.First();

            // Busca se o documento movimenta

            tbCCCliDocumentos_Logic docLogic = new tbCCCliDocumentos_Logic(con);

            // Only the first line's guide type is looked up, and the rules of that document are
            // applied to every line in the call. Only the first matching document record is used.
            tbCCCliDocumentos_Model docModel = docLogic.DevolveRegistos(guiaModel.teGuia_Tipo).FirstOrDefault();

            // When the type is unknown, the method returns an empty list, but the lines are
            // already inserted.
            if (docModel == null)
            {
                saiMensagem = "Documento nao identificado!";
                return new List<int>();
            }

            // The stock block runs before the requisition block, and both can run for the same
            // document.
            if (docModel.loStock_Movimenta)
            {
                //Logic Necessárias
                tbArtigos_Logic artigoLogic = new tbArtigos_Logic(con);
                tbStocks_Logic stockLogic = new tbStocks_Logic(con);
                tbVendas_Cabecalhos_Logic vendaCabecalhoLogic = new tbVendas_Cabecalhos_Logic(con);
                tbVendas_Encomendas_Linhas_Logic vendaEncomendaLinhasLogic = new tbVendas_Encomendas_Linhas_Logic(con);
                // Holds the result of the latest save; each write in the loop stores its result
                // here, and it is checked right after that write.
                bool guardaRegisto = false;

                // Position of the current line in modelo, used to take that line's id from
                // ultimoInsert.
                int linhaIndex = 0;

                foreach (tbVendas_Guias_Linhas_Model item in modelo)
                {

                    // Lines with an item code of zero or less get no stock change and no flags.
                    // They still advance the index, so later lines keep the right ids.
                    if (item.inArtigo <= 0)
                    {
                        linhaIndex += 1;
                        continue;
                    }

                    // The item's loStock chooses the branch below, and its nuStock_Real is changed
                    // only in the second branch.
                    tbArtigos_Model artigoModel = artigoLogic.DevolveArtigoGenerico(item.inArtigo);

                    tbVendas_Encomendas_Simplificado_Model encomendaModel = new tbVendas_Encomendas_Simplificado_Model();
                    // When the line has an order number, FirstOrDefault can return null if the
                    // order has no lines, and an empty model is used instead.
                    if (item.inEncomenda_Numero > 0)
                        encomendaModel = vendaEncomendaLinhasLogic.DevolveRegistos_Simplificado(item.inEncomenda_Numero, item.teEncomenda_Tipo).FirstOrDefault() ?? new tbVendas_Encomendas_Simplificado_Model();

                    // The right-hand test only adds the case where loStock is false, so this
                    // branch runs when the item keeps stock, or when the document is an invoice or
                    // an order, for any item. It moves the quantity from the line's warehouse to
                    // the warehouse of the sale header found by guide number and type. Example: 5
                    // units take the line warehouse from 20 to 15 and the header warehouse from 3
                    // to 8.
                    if ((artigoModel.loStock || docModel.byProcesso == (int)Constantes.PROCESSO.CLIENTE_FATURAS) || (artigoModel.loStock == false && docModel.byProcesso == (int)Constantes.PROCESSO.CLIENTE_ENCOMENDAS))
                    {

                        //Stock vendido ou encomendado
                        VendasCabecalhos_Simplificado_Model vendaModel = vendaCabecalhoLogic.DevolveRegistos_Simplificado(item.inGuia_Numero, item.teGuia_Tipo).FirstOrDefault();

                        //Modelo de stock e acerto
                        List<tbStocks_Model> listaStock = stockLogic.DevolveRegistos(item.inArtigo, item.byArmazem);

                        //reutilizar o model de stock no tbStocks_Model
                        tbStocks_Model stockModel;

                        //Verifica se o stock existe, se não cria linha para essa localização
                        if (!listaStock.Any())
                        {
                            // A missing row for this item and the line's warehouse is created with
                            // zero counts, so that the subtraction below has a record to update.
                            stockModel = new tbStocks_Model()
                            {
                                inArtigo = item.inArtigo,
                                byArmazem = item.byArmazem,
                                dhData_Saida = DateTime.Now,
                                nuPreEncomendas_Fornecedor_Desconto = 0,
                                nuPreEncomendas_Cliente_Quantidade = 0,
                                nuPreEncomendas_Cliente_Desconto = 0,
                                inPreEncomendas_Cliente_Codigo = 0,
                                inPreEncomendas_Fornecedor_Codigo = 0,
                                moPreEncomendas_Cliente_Preco = 0,
                                moPreEncomendas_Fornecedor_Preco = 0,
                                nuAcerto_Stock_Real = Convert.ToDecimal("0,001"),
                                nuEncomendas = 0,
                                nuFalta = 0,
                                nuPedidos = 0,
                                nuPreEncomendas_Fornecedor_Quantidade = 0,
                                nuRequisicoes = 0,
                                nuStock = 0,
                                nuStock_Maximo = 0,
                                nuStock_Minimo = 0,
                                nuStock_Transito = 0,
                                teLocalizacao = "",
                                tePreEncomendas_Fornecedor_Referencia = ""


                            };

                            string erro;

                            guardaRegisto = stockLogic.NovoRegisto(stockModel, out erro);

                            if (guardaRegisto == false)
                            {
                                // Stopping here leaves the stock of earlier lines in this call
                                // already changed.
                                saiMensagem = "Erro ao adicionar linha stock! Erro;" + erro;
                                return new List<int>();
                            }
                        }
                        else
                        {
                            stockModel = listaStock.FirstOrDefault();
                        }

                        // The double quantity is cast to decimal, and no lower bound is applied,
                        // so the row can go below zero.
                        stockModel.nuStock -= (decimal)item.nuQuantidade;


                        //Atualiza os stocks da tabela stock
                        guardaRegisto = stockLogic.AtualizaRegisto(stockModel, out string erroStockAtualizacao);

                        if (guardaRegisto == false)
                        {
                            saiMensagem = "Erro ao atualizar linha stock! Erro;" + erroStockAtualizacao;
                            return new List<int>();
                        }

                        //Verifica se o artigo existe noutro armazem
                        List<tbStocks_Model> listaStockArmazemVenda = stockLogic.DevolveRegistos(item.inArtigo, vendaModel.byArmazem);

                        //reutilizar o model de stock no tbStocks_Model
                        tbStocks_Model stockModelArmazemVenda;

                        //Verifica se o stock existe, se não cria linha para essa localização
                        if (!listaStockArmazemVenda.Any())
                        {
                            // The header's warehouse gets the same create-if-missing step as the
                            // line's warehouse.
                            stockModelArmazemVenda = new tbStocks_Model()
                            {
                                inArtigo = item.inArtigo,
                                byArmazem = (int)vendaModel.byArmazem,
                                dhData_Saida = DateTime.Now,
                                nuPreEncomendas_Fornecedor_Desconto = 0,
                                nuPreEncomendas_Cliente_Quantidade = 0,
                                nuPreEncomendas_Cliente_Desconto = 0,
                                inPreEncomendas_Cliente_Codigo = 0,
                                inPreEncomendas_Fornecedor_Codigo = 0,
                                moPreEncomendas_Cliente_Preco = 0,
                                moPreEncomendas_Fornecedor_Preco = 0,
                                nuAcerto_Stock_Real = Convert.ToDecimal("0,001"),
                                nuEncomendas = 0,
                                nuFalta = 0,
                                nuPedidos = 0,
                                nuPreEncomendas_Fornecedor_Quantidade = 0,
                                nuRequisicoes = 0,
                                nuStock = 0,
                                nuStock_Maximo = 0,
                                nuStock_Minimo = 0,
                                nuStock_Transito = 0,
                                teLocalizacao = "",
                                tePreEncomendas_Fornecedor_Referencia = ""


                            };

                            string erro;

                            guardaRegisto = stockLogic.NovoRegisto(stockModelArmazemVenda, out erro);

                            if (guardaRegisto == false)
                            {
                                saiMensagem = "Erro ao adicionar linha stock! Erro;" + erro;
                                return new List<int>();
                            }
                        }
                        else
                        {
                            stockModelArmazemVenda = listaStockArmazemVenda.FirstOrDefault();
                        }

                        // Adds back the quantity taken from the line's warehouse. The item's
                        // nuStock_Real is left unchanged in this branch, so the total stock across
                        // warehouses stays the same.
                        stockModelArmazemVenda.nuStock += (decimal)item.nuQuantidade;

                        guardaRegisto = stockLogic.AtualizaRegisto(stockModelArmazemVenda, out string erroStockArmazemVenda);

                        if (guardaRegisto == false)
                        {
                            saiMensagem = "Erro ao atualizar linha stock! Erro;" + erroStockArmazemVenda;
                            return new List<int>();
                        }

                        // Only invoice documents get loGuia_Saida set and saved; for other
                        // documents this branch stores no flags or ids on the line.
                        if (docModel.byProcesso == (int)Constantes.PROCESSO.CLIENTE_FATURAS)
                        {
                            item.loGuia_Saida = true;

                            // inCodigo is taken from the insert result at this line's index, so
                            // AlteraCamposStock updates the row just inserted.
                            item.inCodigo = ultimoInsert[linhaIndex];

                            bool alterouCampos;
                            string alteraCamposMensagem;
                            alterouCampos = AlteraCamposStock(item, out alteraCamposMensagem);

                            if (!alterouCampos)
                            {
                                saiMensagem = "Erro ao atualizar linha! Erro;" + alteraCamposMensagem;
                                return new List<int>();
                            }
                        }
                    }
                    else if (artigoModel.loStock == false && encomendaModel.loEncomenda_Entrada == false && encomendaModel.loEncomenda_Saida == false) //Não movimenta stock mas é criado uma Stock_Transito
                    {
                        //Verifica se o artigo existe noutro armazem
                        List<tbStocks_Model> listaStockArmazemVenda = stockLogic.DevolveRegistos(item.inArtigo, item.byArmazem);

                        //reutilizar o model de stock no tbStocks_Model
                        tbStocks_Model stockModelArmazemVenda;

                        //Verifica se o stock existe, se não cria linha para essa localização
                        if (!listaStockArmazemVenda.Any())
                        {
                            // Reached when the item keeps no stock, the document is neither an
                            // invoice nor an order, and the linked order has neither an entry nor
                            // an exit flag. A line without an order uses the empty model, whose
                            // flags count as neither. The quantity is booked in the line's
                            // warehouse only, and a missing row is first created there.
                            stockModelArmazemVenda = new tbStocks_Model()
                            {
                                inArtigo = item.inArtigo,
                                byArmazem = item.byArmazem,
                                dhData_Saida = DateTime.Now,
                                nuPreEncomendas_Fornecedor_Desconto = 0,
                                nuPreEncomendas_Cliente_Quantidade = 0,
                                nuPreEncomendas_Cliente_Desconto = 0,
                                inPreEncomendas_Cliente_Codigo = 0,
                                inPreEncomendas_Fornecedor_Codigo = 0,
                                moPreEncomendas_Cliente_Preco = 0,
                                moPreEncomendas_Fornecedor_Preco = 0,
                                nuAcerto_Stock_Real = Convert.ToDecimal("0,001"),
                                nuEncomendas = 0,
                                nuFalta = 0,
                                nuPedidos = 0,
                                nuPreEncomendas_Fornecedor_Quantidade = 0,
                                nuRequisicoes = 0,
                                nuStock = 0,
                                nuStock_Maximo = 0,
                                nuStock_Minimo = 0,
                                nuStock_Transito = 0,
                                teLocalizacao = "",
                                tePreEncomendas_Fornecedor_Referencia = ""


                            };

                            string erro;

                            guardaRegisto = stockLogic.NovoRegisto(stockModelArmazemVenda, out erro);

                            if (guardaRegisto == false)
                            {
                                saiMensagem = "Erro ao adicionar linha stock! Erro;" + erro;
                                return new List<int>();
                            }
                        }
                        else
                        {
                            stockModelArmazemVenda = listaStockArmazemVenda.FirstOrDefault();
                        }

                        // The document's entry flag sets the direction for both the stock row and
                        // the item's nuStock_Real, and sets the matching guide flag. Example: 2
                        // units on a row at 7 give 9 for an entry and 5 for an exit.
                        if (docModel.loStock_Entrada)
                        {
                            stockModelArmazemVenda.nuStock += (decimal)item.nuQuantidade;
                            artigoModel.nuStock_Real += item.nuQuantidade;
                            item.loGuia_Entrada = true;
                        }
                        else
                        {
                            stockModelArmazemVenda.nuStock -= (decimal)item.nuQuantidade;
                            artigoModel.nuStock_Real -= item.nuQuantidade;
                            item.loGuia_Saida = true;
                        }

                        // The stock row is written before the item, so if the item write fails,
                        // the row keeps its new count.
                        guardaRegisto = stockLogic.AtualizaRegisto(stockModelArmazemVenda, out string erroStockArmazemVenda);

                        if (guardaRegisto == false)
                        {
                            saiMensagem = "Erro ao atualizar linha stock! Erro;" + erroStockArmazemVenda;
                            return new List<int>();
                        }

                        guardaRegisto = artigoLogic.AtualizaRegisto(artigoModel, out string erroArtigoArmazemVenda);

                        if (guardaRegisto == false)
                        {
                            saiMensagem = "Erro ao atualizar linha artigo! Erro;" + erroArtigoArmazemVenda;
                            return new List<int>();
                        }

                        // The guide flag set above reaches the database only through this call,
                        // which uses the inserted id.
                        item.inCodigo = ultimoInsert[linhaIndex];

                        bool alterouCampos;
                        string alteraCamposMensagem;
                        alterouCampos = AlteraCamposStock(item, out alteraCamposMensagem);

                        if (!alterouCampos)
                        {
                            saiMensagem = "Erro ao atualizar linha! Erro;" + alteraCamposMensagem;
                            return new List<int>();
                        }

                        // When the line is linked to an order line, the guide number, type and new
                        // id are stored on that order line.
                        if (item.inEncomenda_Codigo > 0)
                        {
                            bool alteraCamposGuia;
                            string alteraCamposGuiaMensagem;
                            alteraCamposGuia = vendaEncomendaLinhasLogic.AlteraCamposGuia(item.inGuia_Numero, item.teGuia_Tipo, item.inCodigo, item.inEncomenda_Codigo, out alteraCamposGuiaMensagem);

                            if (!alteraCamposGuia)
                            {
                                saiMensagem = "Erro ao atualizar linha! Erro;" + alteraCamposGuiaMensagem;
                                return new List<int>();
                            }
                        }
                    }
                    else
                    {
                        // Reached when the item keeps no stock and the order has an entry or exit
                        // flag. No stock moves; the order's flags are copied onto the line and
                        // saved with its id.
                        item.loEncomenda_Entrada = encomendaModel.loEncomenda_Entrada;
                        item.loEncomenda_Saida = encomendaModel.loEncomenda_Saida;

                        item.inCodigo = ultimoInsert[linhaIndex];

                        bool alterouCampos;
                        string alteraCamposMensagem;
                        alterouCampos = AlteraCamposStock(item, out alteraCamposMensagem);

                        if (!alterouCampos)
                        {
                            saiMensagem = "Erro ao atualizar linha! Erro;" + alteraCamposMensagem;
                            return new List<int>();
                        }

                        if (item.inEncomenda_Codigo > 0)
                        {
                            bool alteraCamposGuia;
                            string alteraCamposGuiaMensagem;
                            // Like the branch above, this passes the guide number and type.
                            alteraCamposGuia = vendaEncomendaLinhasLogic.AlteraCamposGuia(item.inGuia_Numero, item.teGuia_Tipo, item.inCodigo, item.inEncomenda_Codigo, out alteraCamposGuiaMensagem);

                            if (!alteraCamposGuia)
                            {
                                saiMensagem = "Erro ao atualizar linha! Erro;" + alteraCamposGuiaMensagem;
                                return new List<int>();
                            }
                        }
                    }

                    // linhaIndex is advanced for every line, skipped ones included, so it follows
                    // the input order.
                    linhaIndex += 1;
                }

            }

            // Requisition counts are adjusted in a second pass over all lines, whether or not the
            // document moves stock. This pass writes nothing back to the lines, so it keeps no
            // index.
            if (docModel.loRequisicoes_Movimenta)
            {

                tbArtigos_Logic artigoLogic = new tbArtigos_Logic(con);
                tbStocks_Logic stockLogic = new tbStocks_Logic(con);

                bool guardaRegisto = false;


                foreach (tbVendas_Guias_Linhas_Model item in modelo)
                {

                    if (item.inArtigo <= 0)
                        continue;

                    // This read returns a tbArtigoStock_Model rather than the generic item model,
                    // and it is saved below through AlteraStockArtigo.
                    tbArtigoStock_Model artigoModel = artigoLogic.DevolveStokcArtigo(item.inArtigo);


                    // Requisition counts change only for items that keep no stock.
                    if (!artigoModel.loStock)
                    {

                        List<tbStocks_Model> listaStock = stockLogic.DevolveRegistos(item.inArtigo, item.byArmazem);

                        tbStocks_Model stockModel;

                        //Verifica se o stock existe, se não cria linha para essa localização
                        if (!listaStock.Any())
                        {
                            // A missing row for this item and the line's warehouse is created with
                            // zero counts before the requisition change.
                            stockModel = new tbStocks_Model()
                            {
                                inArtigo = item.inArtigo,
                                byArmazem = item.byArmazem,
                                dhData_Saida = DateTime.Now,
                                nuPreEncomendas_Fornecedor_Desconto = 0,
                                nuPreEncomendas_Cliente_Quantidade = 0,
                                nuPreEncomendas_Cliente_Desconto = 0,
                                inPreEncomendas_Cliente_Codigo = 0,
                                inPreEncomendas_Fornecedor_Codigo = 0,
                                moPreEncomendas_Cliente_Preco = 0,
                                moPreEncomendas_Fornecedor_Preco = 0,
                                nuAcerto_Stock_Real = Convert.ToDecimal("0,001"),
                                nuEncomendas = 0,
                                nuFalta = 0,
                                nuPedidos = 0,
                                nuPreEncomendas_Fornecedor_Quantidade = 0,
                                nuRequisicoes = 0,
                                nuStock = 0,
                                nuStock_Maximo = 0,
                                nuStock_Minimo = 0,
                                nuStock_Transito = 0,
                                teLocalizacao = "",
                                tePreEncomendas_Fornecedor_Referencia = ""


                            };

                            string erro;

                            guardaRegisto = stockLogic.NovoRegisto(stockModel, out erro);

                            if (guardaRegisto == false)
                            {
                                saiMensagem = "Erro ao adicionar linha stock! Erro;" + erro;
                                return new List<int>();
                            }

                        }
                        else
                        {
                            stockModel = listaStock.FirstOrDefault();
                        }

                        // loRequisicoes_Entrada decides between adding and subtracting on both the
                        // stock row and the item. Example: 3 units on a row at 10 give 13 for an
                        // entry and 7 otherwise.
                        if (docModel.loRequisicoes_Entrada)
                        {
                            stockModel.nuRequisicoes += (decimal)item.nuQuantidade;
                            artigoModel.nuRequisicoes += item.nuQuantidade;
                        }
                        else
                        {
                            stockModel.nuRequisicoes -= (decimal)item.nuQuantidade;
                            artigoModel.nuRequisicoes -= item.nuQuantidade;
                        }

                        //Atualiza as requisiçoes da tabela stock
                        guardaRegisto = stockLogic.AtualizaRegisto(stockModel, out string erroStockAtualizacao);

                        // The stock row is saved before the item, so a failure in the item save
                        // leaves the row changed.
                        if (guardaRegisto == false)
                        {
                            saiMensagem = "Erro ao atualizar linha stock! Erro;" + erroStockAtualizacao;
                            return new List<int>();
                        }

                        //Atualiza as requisiçoes da tabela artigo
                        guardaRegisto = artigoLogic.AlteraStockArtigo(artigoModel, out string erroArtigo);

                        if (guardaRegisto == false)
                        {
                            saiMensagem = "Erro ao atualizar linha artigo! Erro;" + erroArtigo;
                            return new List<int>();
                        }
                    }

                }
            }

            // Returned when no step failed, including for documents that move neither stock nor
            // requisitions.
            return ultimoInsert;
        }

        /// <summary>
        /// Builds the path of tbVendas_Guias_Linhas.sql in the query folder and lets the data layer
        /// run it with these filters; ApagaLinha sets only the code and passes zero or empty for
        /// the rest.
        /// </summary>
        public List<tbVendas_Guias_Linhas_Model> DevolveRegistos(int inCodigo, int inGuia_Numero, string teGuia_Tipo, string teReferencia, string teDescricao, int inEntidade)
        {
            string ficheiroSql = pastaFicheirosSql + "tbVendas_Guias_Linhas.sql";

            return tbVendas_Guias_LinhasDal.DevolveRegistos(inCodigo, inGuia_Numero, teGuia_Tipo, teReferencia, teDescricao, inEntidade, ficheiroSql);
        }

        /// <summary>
        /// Returns lines of one guide filtered by matricula; unlike DevolveRegistos, this call
        /// passes no SQL file path.
        /// </summary>
        public List<tbVendas_Guias_Linhas_Simples_Model> DevolveRegistosMatricula(int inGuia_Numero, string teGuia_Tipo, string matricula)
        {
            return tbVendas_Guias_LinhasDal.DevolveRegistosMatricula(inGuia_Numero, teGuia_Tipo, matricula);
        }

        /// <summary>
        /// Passes apagaSeQuantidadeZero on to the data layer and changes no stock, unlike
        /// AdicionaLinha and ApagaLinha.
        /// </summary>
        public bool AlteraLinha(tbVendas_Guias_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return tbVendas_Guias_LinhasDal.AlteraLinha(modelo, apagaSeQuantidadeZero, out saiMensagem);
        }

        /// <summary>
        /// Writes the stock-related fields of a line that is already inserted; AdicionaLinha calls
        /// it after setting inCodigo and the guide or order flags.
        /// </summary>
        public bool AlteraCamposStock(tbVendas_Guias_Linhas_Model modelo, out string saiMensagem)
        {
            return tbVendas_Guias_LinhasDal.AlteraCamposStock(modelo, out saiMensagem);
        }
        /// <summary>
        /// Takes the same arguments as AlteraLinha but sends them to a separate data-layer method.
        /// </summary>
        public bool AlteraLinhaGestoc(tbVendas_Guias_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return tbVendas_Guias_LinhasDal.AlteraLinhaGestoc(modelo, apagaSeQuantidadeZero, out saiMensagem);
        }


        /// <summary>
        /// Uses the same procedure flag as AdicionaLinha, but has no empty-list check and no
        /// id-count check, and makes no stock, order or requisition changes; the data layer's list
        /// is returned as is.
        /// </summary>
        public List<int> AdicionaLinha_Diversos(List<tbVendas_Guias_Linhas_Model> modelo, out string saiMensagem)
        {
            bool gestocExecutaProcedureInsert = Boolean.Parse(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor);

            List<int> ultimoInsert = new List<int>();

            ultimoInsert = tbVendas_Guias_LinhasDal.AdicionaLinha_Diversos(modelo, gestocExecutaProcedureInsert, out saiMensagem);


            return ultimoInsert;
        }


        /// <summary>
        /// Passes the document number, type and code with the line code straight to the data layer.
        /// </summary>
        public bool AlteraCamposLinha(int inDocumento_Numero, string teDocumento_Tipo, int inDocumento_Codigo, int inCodigo, out string saiMensagem)
        {
            return tbVendas_Guias_LinhasDal.AlteraCamposLinha(inDocumento_Numero, teDocumento_Tipo, inDocumento_Codigo, inCodigo, out saiMensagem);
        }

        /// <summary>
        /// Reads the guides for an order number and type, then copies each result into a new model
        /// that holds only the guide number, the type and the entry and exit flags; all other
        /// properties stay at their defaults.
        /// </summary>
        public List<tbVendas_Guias_Simplificado_Model> DevolveRegistos_Simplificado(int inEncomendaNumero, string teEncomendaTipo)
        {
            List<tbVendas_Guias_Simplificado_Model> lista = tbVendas_Guias_LinhasDal.DevolveRegistos_Simplificado(inEncomendaNumero, teEncomendaTipo);

            List<tbVendas_Guias_Simplificado_Model> listaSimplificada = lista.Select(x => new tbVendas_Guias_Simplificado_Model()
            {
                inGuia_Numero = x.inGuia_Numero,
                teGuia_Tipo = x.teGuia_Tipo,
                loGuia_Entrada = x.loGuia_Entrada,
                loGuia_Saida = x.loGuia_Saida,
            }).ToList();

            return listaSimplificada;
        }

        /// <summary>
        /// Updates lines one at a time and stops at the first failure; lines before it stay
        /// updated. An empty list returns false without calling the data layer.
        /// </summary>
        public bool AlteraCamposCompra(List<tbVendas_Guias_Linhas_Model> listaLinhas, out string saiMensagem)
        {
            bool guardado = false;
            string mensagem = "";

            if (!listaLinhas.Any())
            {
                saiMensagem = "Sem linhas a atualizar!";
                return false;
            }

            foreach (tbVendas_Guias_Linhas_Model item in listaLinhas)
            {
                guardado = tbVendas_Guias_LinhasDal.AlteraCamposCompra(item, ref mensagem);

                if (!guardado)
                {
                    // Example: a failure on line number 3 gives "Erro ao atualizar linha 3. "
                    // followed by the data layer's text.
                    saiMensagem = string.Format("Erro ao atualizar linha {0}. ", item.inNumero_Linha) + mensagem;
                    return false;
                }
            }

            saiMensagem = "";
            return true;
        }

        /// <summary>
        /// Deletes one line by code. When the line has an item and its document moves stock, the
        /// method first reverses the line's stock effect. Stock and item writes come before the
        /// delete, so a failed delete leaves them applied.
        /// </summary>
        public bool ApagaLinha(int inCodigo, out string saiMensagem)
        {
            bool sucesso = false;
            string mensagem = "";

            // Only the first match for the code is used.
            tbVendas_Guias_Linhas_Model modelo = DevolveRegistos(inCodigo, 0, "", "", "", 0).FirstOrDefault();

            if (modelo == null)
            {
                saiMensagem = "Linha não encontrada!";
                return false;
            }

            // Busca se o documento movimenta

            tbCCCliDocumentos_Logic docLogic = new tbCCCliDocumentos_Logic(con);

            // The stock rules come from this line's own guide type.
            tbCCCliDocumentos_Model docModel = docLogic.DevolveRegistos(modelo.teGuia_Tipo).FirstOrDefault();

            if (docModel == null)
            {
                saiMensagem = "Documento nao identificado!";
                return false;
            }

            // Lines without an item, or whose document does not move stock, go straight to the
            // delete with no other write.
            if (modelo.inArtigo > 0 && docModel.loStock_Movimenta)
            {
                // These use the con given to this instance.
                tbArtigos_Logic artigoLogic = new tbArtigos_Logic(con);
                tbArtigos_Model artigoModel = artigoLogic.DevolveArtigoGenerico(modelo.inArtigo);


                tbStocks_Logic stockLogic = new tbStocks_Logic(con);

                List<tbStocks_Model> listaStock = stockLogic.DevolveRegistos(modelo.inArtigo, modelo.byArmazem);

                tbStocks_Model stockModel;

                //Verifica se o stock existe, se não cria linha para essa localização
                if (!listaStock.Any())
                {
                    // A missing row for the line's warehouse is created with zero counts so the
                    // reversal has a record to update.
                    stockModel = new tbStocks_Model()
                    {
                        inArtigo = modelo.inArtigo,
                        byArmazem = modelo.byArmazem,
                        dhData_Saida = DateTime.Now,
                        nuPreEncomendas_Fornecedor_Desconto = 0,
                        nuPreEncomendas_Cliente_Quantidade = 0,
                        nuPreEncomendas_Cliente_Desconto = 0,
                        inPreEncomendas_Cliente_Codigo = 0,
                        inPreEncomendas_Fornecedor_Codigo = 0,
                        moPreEncomendas_Cliente_Preco = 0,
                        moPreEncomendas_Fornecedor_Preco = 0,
                        nuAcerto_Stock_Real = Convert.ToDecimal("0,001"),
                        nuEncomendas = 0,
                        nuFalta = 0,
                        nuPedidos = 0,
                        nuPreEncomendas_Fornecedor_Quantidade = 0,
                        nuRequisicoes = 0,
                        nuStock = 0,
                        nuStock_Maximo = 0,
                        nuStock_Minimo = 0,
                        nuStock_Transito = 0,
                        teLocalizacao = "",
                        tePreEncomendas_Fornecedor_Referencia = ""


                    };

                    sucesso = stockLogic.NovoRegisto(stockModel, out mensagem);

                    if (sucesso == false)
                    {
                        saiMensagem = "Erro ao adicionar linha stock! Erro;" + mensagem;
                        return false;
                    }
                }
                else
                {
                    stockModel = listaStock.FirstOrDefault();
                }

                // The delete undoes what AdicionaLinha moved. A line that took the quantity from
                // its warehouse to the header's gives it back from the header's warehouse, and the
                // item's real stock stays; any other line reverses its document's direction in its
                // warehouse and in the item's real stock. Example: 4 units that left bring 6 up to 10.
                bool transferiu = artigoModel.loStock || docModel.byProcesso == (int)Constantes.PROCESSO.CLIENTE_FATURAS || docModel.byProcesso == (int)Constantes.PROCESSO.CLIENTE_ENCOMENDAS;
                // Example: a non-transfer entry of 4 units on a row at 10 gives a quantidade of
                // -4, so the row drops to 6 and nuStock_Real drops by 4.
                double quantidade = transferiu || !docModel.loStock_Entrada ? modelo.nuQuantidade : -modelo.nuQuantidade;
                stockModel.nuStock += (decimal)quantidade;
                if (!transferiu)
                    artigoModel.nuStock_Real += quantidade;

                //Atualiza os stocks da tabela stock
                sucesso = stockLogic.AtualizaRegisto(stockModel, out mensagem);

                if (sucesso == false)
                {
                    saiMensagem = "Erro ao atualizar linha stock! Erro;" + mensagem;
                    return false;
                }

                // For a transfer, the quantity also leaves the header's warehouse. The header and
                // its stock row are read with First, which throws InvalidOperationException when
                // either is missing, instead of returning a message.
                if (transferiu)
                {
                    tbStocks_Model stockArmazemVenda = stockLogic.DevolveRegistos(modelo.inArtigo, new tbVendas_Cabecalhos_Logic(con).DevolveRegistos_Simplificado(modelo.inGuia_Numero, modelo.teGuia_Tipo).First().byArmazem).First();
                    stockArmazemVenda.nuStock -= (decimal)modelo.nuQuantidade;
                    sucesso = stockLogic.AtualizaRegisto(stockArmazemVenda, out mensagem);

                    if (sucesso == false)
                    {
                        saiMensagem = "Erro ao atualizar linha stock! Erro;" + mensagem;
                        return false;
                    }
                }

                //Atualiza os stocks da tabela artigo
                sucesso = artigoLogic.AtualizaRegisto(artigoModel, out mensagem);

                // The item save above runs on both paths; after a transfer it saves nuStock_Real
                // unchanged.
                if (sucesso == false)
                {
                    saiMensagem = "Erro ao atualizar linha artigo! Erro;" + mensagem;
                    return false;
                }
            }

            // The line is removed only after every stock and item write has succeeded.
            sucesso = tbVendas_Guias_LinhasDal.ApagaLinha(inCodigo, ref mensagem);

            if (sucesso == false)
            {
                saiMensagem = "Erro ao apgar linha! " + mensagem;
                return sucesso;
            }

            // Success returns an empty message.
            saiMensagem = "";
            return true;
        }


    }
}
