/*
 * Registers purchase guide lines, then applies their side effects on warehouse stock, article
 * totals and linked orders; the remaining methods pass reads and field updates straight to the
 * data layer. AdicionaLinha first inserts all lines through the data layer and then looks up the
 * document type of the first line. That type's flags decide, for each article line, whether stock
 * moves and whether requisition counts move. Stock can move as an entry, an exit, or, for type MA,
 * a transfer between two warehouses. Each update is a separate call, and on the first failure the
 * method returns an empty list with a message; updates already made for earlier lines are not
 * undone by this method. Every helper logic object is built on the connection string held in con.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbCompras_Guias_Linhas_Logic
    {
        /// <summary>
        /// Data-layer object that receives every call; the pass-through methods at the end return
        /// its results unchanged.
        /// </summary>
        private Dal.Zensazo.tbCompras_Guias_Linhas_Dal tbCompras_Guias_LinhasDal;

        /// <summary>
        /// Folder of SQL query files. Outside a web request (HttpContext.Current null) it is built
        /// from the application base directory; inside one it is mapped from the site root.
        /// DevolveRegistos appends a bare file name to it, so the path must end with a slash.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current == null
            ? AppDomain.CurrentDomain.BaseDirectory + "Querys/Zensazo/"
            : HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        /// <summary>
        /// Used only to read the insert-procedure flag in AdicionaLinha; the other configuration
        /// reads create their own Configuracoes_Logic.
        /// </summary>
        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();

        /// <summary>
        /// Connection string handed to every helper logic class that AdicionaLinha creates, so both
        /// constructors must set it.
        /// </summary>
        private string con = "";

        public tbCompras_Guias_Linhas_Logic()
        {
            // The setting is read by key twice: once for con and once more for the data layer,
            // which does not use con.
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbCompras_Guias_LinhasDal = new Dal.Zensazo.tbCompras_Guias_Linhas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        /// <summary>
        /// Takes the connection string directly and skips the configuration lookup; con and the
        /// data layer share this value.
        /// </summary>
        public tbCompras_Guias_Linhas_Logic(string con)
        {
            this.con = con;
            tbCompras_Guias_LinhasDal = new Dal.Zensazo.tbCompras_Guias_Linhas_Dal(con);
        }

        /// <summary>
        /// Returns the ids of the inserted lines in modelo's order, or an empty list on any
        /// failure, with the reason in saiMensagem. The whole list is treated as one document,
        /// because only the first line's teGuia_Tipo selects the document type. An empty modelo
        /// returns at once, before any configuration or database access.
        /// </summary>
        public List<int> AdicionaLinha(List<tbCompras_Guias_Linhas_Model> modelo, out string saiMensagem)
        {
            if (!modelo.Any())
            {
                saiMensagem = "Sem linhas a registar";
                return new List<int>();
            }

            var linhasId = new List<int>();
            string mensagemErro;
            // bool.Parse accepts only "true" or "false" (any case, surrounding spaces allowed) and
            // throws on anything else, including an empty or null value. The flag is passed to the
            // data layer unchanged.
            var insereProceduteNull =
                bool.Parse(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor);
            // Selects which data-layer insert runs. Convert.ToBoolean on a string parses the same
            // words as bool.Parse but returns false for null.
            var numerosAtualizados = Convert.ToBoolean(new Configuracoes_Logic().DevolveRegistoUnico("global_NumeradoresAtualizados").Valor);

            saiMensagem = string.Empty;
            // Both data-layer inserts fill saiMensagem by reference. An insert that returns fewer
            // ids than lines stops here, before any stock step.
            if (numerosAtualizados)
            {
                linhasId = tbCompras_Guias_LinhasDal.AdicionaLinhaNumeradoresAtualizados(modelo, insereProceduteNull, ref saiMensagem);
            }
            else
            {
                linhasId = tbCompras_Guias_LinhasDal.AdicionaLinha(modelo, insereProceduteNull, ref saiMensagem);
            }

            // A null result is handled like a short one, and saiMensagem keeps whatever text the
            // data layer left in it.
            if (linhasId == null || linhasId.Count < modelo.Count)
            {
                return new List<int>();
            }

            // The document type is read once. Its flags (loStock_Movimenta, loPedidos_Movimenta,
            // loStock_Entrada, loPedidos_Entrada) and its teCodigo then apply to every line.
            var primeiraLinha = modelo.First();
            var tbCcFormaDocumento = new tbCCForDocumentos_Logic(con).DevolveRegistos(primeiraLinha.teGuia_Tipo)
                .FirstOrDefault();
            if (tbCcFormaDocumento == null)
            {
                // The lines are already inserted when this returns; only the stock, requisition
                // and line-field steps are skipped.
                saiMensagem = "Documento nao identificado!";
                return new List<int>();
            }

            // Only lines with inArtigo above zero are processed; others get neither stock changes
            // nor an inCodigo or field update here.
            if (tbCcFormaDocumento.loStock_Movimenta)
            {
                var artigoLogic = new tbArtigos_Logic(con);
                var stockLogic = new tbStocks_Logic(con);
                var comprasCabecalhosLogic = new tbCompras_Cabecalhos_Logic(con);
                var encomendasLogic = new tbCompras_Encomendas_Linhas_Logic(con);
                var sucesso = false;
                // Position into linhasId. It is taken from the line's position in modelo, since
                // one id is returned for each inserted line.
                var indiceLinha = 0;
                foreach (var tbCompras_Guias_Linhas in modelo.Where(_tbCompras_Guias_Linhas =>
                    _tbCompras_Guias_Linhas.inArtigo > 0))
                {
                    // IndexOf returns the first element equal to this line, so if one object
                    // appears twice in modelo, both passes use the id at its first position.
                    indiceLinha = modelo.IndexOf(tbCompras_Guias_Linhas);
                    var tbArtigo = artigoLogic.DevolveArtigoGenerico(tbCompras_Guias_Linhas.inArtigo);
                    // The guide header is read for its warehouse, which the MA transfer uses as
                    // the receiving side.
                    var tbCabec = comprasCabecalhosLogic.DevolveRegistos_Simplificado(tbCompras_Guias_Linhas.inGuia_Numero,
                        tbCompras_Guias_Linhas.teGuia_Tipo).FirstOrDefault();
                    // Starts from an empty order model, so the flag checks below have an object
                    // when the line has no order number or the lookup finds nothing.
                    var tbEncomendas = new tbCompras_Encomendas_Simplificado_Model();
                    if (tbCompras_Guias_Linhas.inEncomenda_Numero > 0)
                    {
                        tbEncomendas = encomendasLogic.DevolveRegistos_Simplificado(
                            tbCompras_Guias_Linhas.inEncomenda_Numero,
                            tbCompras_Guias_Linhas.teEncomenda_Tipo).FirstOrDefault()
                            ?? new tbCompras_Encomendas_Simplificado_Model();
                    }


                    // Stock moves only when the article's loStock is false and the linked order is
                    // marked neither as entry nor as exit. Otherwise the line takes over the
                    // order's flags and gets its id and order link without any stock change.
                    if (!tbArtigo.loStock && !tbEncomendas.loEncomenda_Entrada && !tbEncomendas.loEncomenda_Saida)
                    {
                        // Type MA moves the quantity out of the line's byArmazem and into the
                        // header's byArmazem. Example: with quantity 5, a line warehouse at 20 and
                        // a header warehouse at 3 end at 15 and 8. This branch changes neither the
                        // article's nuStock_Real nor the line's own fields.
                        if (tbCcFormaDocumento.teCodigo == "MA")
                        {
                            var tbMovimentosDeStock = stockLogic.DevolveRegistos(tbCompras_Guias_Linhas.inArtigo,
                                tbCompras_Guias_Linhas.byArmazem);
                            Model.Zensazo.tbStocks_Model tbStock;
                            if (!tbMovimentosDeStock.Any())
                            {
                                // With no stock row for this article and warehouse, one is created
                                // with zero counts and inserted, then updated below with the
                                // movement as an existing row would be. decimal.Parse uses the
                                // current culture, so the value stored in nuAcerto_Stock_Real
                                // depends on that culture's separators.
                                var novoStock = new tbStocks_Model
                                {
                                    inArtigo = tbCompras_Guias_Linhas.inArtigo,
                                    byArmazem = tbCompras_Guias_Linhas.byArmazem,
                                    dhData_Saida = DateTime.Now,
                                    nuPreEncomendas_Fornecedor_Desconto = 0,
                                    nuPreEncomendas_Cliente_Quantidade = 0,
                                    nuPreEncomendas_Cliente_Desconto = 0,
                                    inPreEncomendas_Cliente_Codigo = 0,
                                    inPreEncomendas_Fornecedor_Codigo = 0,
                                    moPreEncomendas_Cliente_Preco = 0,
                                    moPreEncomendas_Fornecedor_Preco = 0,
                                    nuAcerto_Stock_Real = decimal.Parse("0,001"),
                                    nuEncomendas = 0,
                                    nuFalta = 0,
                                    nuPedidos = 0,
                                    nuPreEncomendas_Fornecedor_Quantidade = 0,
                                    nuRequisicoes = 0,
                                    nuStock = 0,
                                    nuStock_Maximo = 0,
                                    nuStock_Minimo = 0,
                                    nuStock_Transito = 0,
                                    teLocalizacao = string.Empty,
                                    tePreEncomendas_Fornecedor_Referencia = string.Empty
                                };

                                sucesso = stockLogic.NovoRegisto(novoStock, out mensagemErro);

                                if (!sucesso)
                                {
                                    saiMensagem = "Erro ao adicionar linha stock! Erro;" + mensagemErro;
                                    return new List<int>();
                                }

                                tbStock = novoStock;
                            }
                            else
                            {
                                // When several rows match the article and warehouse, only the
                                // first is changed.
                                tbStock = tbMovimentosDeStock.FirstOrDefault();
                            }

                            // The quantity is cast to decimal for the stock row, while the article
                            // totals below take it without a cast.
                            tbStock.nuStock -= (decimal)tbCompras_Guias_Linhas.nuQuantidade;
                            sucesso = stockLogic.AtualizaRegisto(tbStock, out mensagemErro);
                            if (!sucesso)
                            {
                                saiMensagem = "Erro ao atualizar linha stock! Erro;" + mensagemErro;
                                return new List<int>();
                            }

                            // The warehouse is read straight from tbCabec, so the header lookup
                            // must have found a row for this line's guide.
                            var tbArmazemIn = stockLogic.DevolveRegistos(tbCompras_Guias_Linhas.inArtigo, tbCabec.byArmazem);
                            Model.Zensazo.tbStocks_Model tbStockIn;

                            if (!tbArmazemIn.Any())
                            {
                                var novoStock = new tbStocks_Model
                                {
                                    inArtigo = tbCompras_Guias_Linhas.inArtigo,
                                    byArmazem = tbCabec.byArmazem,
                                    dhData_Saida = DateTime.Now,
                                    nuPreEncomendas_Fornecedor_Desconto = 0,
                                    nuPreEncomendas_Cliente_Quantidade = 0,
                                    nuPreEncomendas_Cliente_Desconto = 0,
                                    inPreEncomendas_Cliente_Codigo = 0,
                                    inPreEncomendas_Fornecedor_Codigo = 0,
                                    moPreEncomendas_Cliente_Preco = 0,
                                    moPreEncomendas_Fornecedor_Preco = 0,
                                    nuAcerto_Stock_Real = decimal.Parse("0,001"),
                                    nuEncomendas = 0,
                                    nuFalta = 0,
                                    nuPedidos = 0,
                                    nuPreEncomendas_Fornecedor_Quantidade = 0,
                                    nuRequisicoes = 0,
                                    nuStock = 0,
                                    nuStock_Maximo = 0,
                                    nuStock_Minimo = 0,
                                    nuStock_Transito = 0,
                                    teLocalizacao = string.Empty,
                                    tePreEncomendas_Fornecedor_Referencia = string.Empty
                                };
                                sucesso = stockLogic.NovoRegisto(novoStock, out mensagemErro);

                                if (!sucesso)
                                {
                                    saiMensagem = "Erro ao adicionar linha stock! Erro;" + mensagemErro;
                                    return new List<int>();
                                }

                                tbStockIn = novoStock;
                            }
                            else
                            {
                                tbStockIn = tbArmazemIn.FirstOrDefault();
                            }

                            // The receiving row gets the same quantity that was taken from the
                            // line's warehouse, so the total across both rows is unchanged.
                            tbStockIn.nuStock += (decimal)tbCompras_Guias_Linhas.nuQuantidade;
                            sucesso = stockLogic.AtualizaRegisto(tbStockIn, out mensagemErro);
                            if (!sucesso)
                            {
                                saiMensagem = "Erro ao atualizar linha stock! Erro;" + mensagemErro;
                                return new List<int>();
                            }
                        }
                        else
                        {
                            // Any other type moves stock in the line's own warehouse only, in the
                            // direction set by the document type.
                            var tbMovimentosDeStock = stockLogic.DevolveRegistos(tbCompras_Guias_Linhas.inArtigo,
                                tbCompras_Guias_Linhas.byArmazem);
                            Model.Zensazo.tbStocks_Model tbStock;
                            if (!tbMovimentosDeStock.Any())
                            {
                                var novoStock = new tbStocks_Model
                                {
                                    inArtigo = tbCompras_Guias_Linhas.inArtigo,
                                    byArmazem = tbCompras_Guias_Linhas.byArmazem,
                                    dhData_Saida = DateTime.Now,
                                    nuPreEncomendas_Fornecedor_Desconto = 0,
                                    nuPreEncomendas_Cliente_Quantidade = 0,
                                    nuPreEncomendas_Cliente_Desconto = 0,
                                    inPreEncomendas_Cliente_Codigo = 0,
                                    inPreEncomendas_Fornecedor_Codigo = 0,
                                    moPreEncomendas_Cliente_Preco = 0,
                                    moPreEncomendas_Fornecedor_Preco = 0,
                                    nuAcerto_Stock_Real = decimal.Parse("0,001"),
                                    nuEncomendas = 0,
                                    nuFalta = 0,
                                    nuPedidos = 0,
                                    nuPreEncomendas_Fornecedor_Quantidade = 0,
                                    nuRequisicoes = 0,
                                    nuStock = 0,
                                    nuStock_Maximo = 0,
                                    nuStock_Minimo = 0,
                                    nuStock_Transito = 0,
                                    teLocalizacao = string.Empty,
                                    tePreEncomendas_Fornecedor_Referencia = string.Empty
                                };

                                sucesso = stockLogic.NovoRegisto(novoStock, out mensagemErro);

                                if (!sucesso)
                                {
                                    saiMensagem = "Erro ao adicionar linha stock! Erro;" + mensagemErro;
                                    return new List<int>();
                                }

                                tbStock = novoStock;
                            }
                            else
                            {
                                tbStock = tbMovimentosDeStock.FirstOrDefault();
                            }

                            // loStock_Entrada picks the direction. An entry adds the quantity to
                            // the warehouse row and to the article's nuStock_Real and flags the
                            // line loGuia_Entrada; an exit subtracts and flags loGuia_Saida.
                            // Example: quantity 2, with the warehouse at 10 and the article at 30,
                            // gives 12 and 32 on entry, 8 and 28 on exit.
                            if (tbCcFormaDocumento.loStock_Entrada)
                            {
                                tbStock.nuStock += (decimal)tbCompras_Guias_Linhas.nuQuantidade;
                                tbArtigo.nuStock_Real += tbCompras_Guias_Linhas.nuQuantidade;
                                tbCompras_Guias_Linhas.loGuia_Entrada = true;
                            }
                            else
                            {
                                tbStock.nuStock -= (decimal)tbCompras_Guias_Linhas.nuQuantidade;
                                tbArtigo.nuStock_Real -= tbCompras_Guias_Linhas.nuQuantidade;
                                tbCompras_Guias_Linhas.loGuia_Saida = true;
                            }

                            // The warehouse row is saved before the article. If the article save
                            // then fails, the warehouse change stays.
                            sucesso = stockLogic.AtualizaRegisto(tbStock, out mensagemErro);
                            if (!sucesso)
                            {
                                saiMensagem = "Erro ao atualizar linha stock! Erro;" + mensagemErro;
                                return new List<int>();
                            }

                            sucesso = artigoLogic.AtualizaRegisto(tbArtigo, out mensagemErro);
                            if (!sucesso)
                            {
                                saiMensagem = "Erro ao atualizar linha artigo! Erro;" + mensagemErro;
                                return new List<int>();
                            }

                            // The inserted id is copied onto the line before AlteraCamposStock
                            // receives it, together with the entry or exit flag set above.
                            tbCompras_Guias_Linhas.inCodigo = linhasId[indiceLinha];
                            var camposAlterados = AlteraCamposStock(tbCompras_Guias_Linhas, out mensagemErro);
                            if (!camposAlterados)
                            {
                                saiMensagem = "Erro ao atualizar linha! Erro;" + mensagemErro;
                                return new List<int>();
                            }

                            // Lines linked to an order line (inEncomenda_Codigo above zero) are
                            // recorded on it; this branch passes the guide's number and type.
                            if (tbCompras_Guias_Linhas.inEncomenda_Codigo > 0)
                            {
                                var guiaAlterada = encomendasLogic.AlteraCamposGuia(tbCompras_Guias_Linhas.inGuia_Numero, tbCompras_Guias_Linhas.teGuia_Tipo,
                                    tbCompras_Guias_Linhas.inCodigo,
                                    tbCompras_Guias_Linhas.inEncomenda_Codigo, out mensagemErro);

                                if (!guiaAlterada)
                                {
                                    saiMensagem = "Erro ao atualizar linha! Erro;" + mensagemErro;
                                    return new List<int>();
                                }
                            }
                        }
                    }
                    else
                    {
                        // The order's entry and exit flags are copied onto the line, which
                        // AlteraCamposStock then receives along with its inserted id.
                        tbCompras_Guias_Linhas.loEncomenda_Entrada = tbEncomendas.loEncomenda_Entrada;
                        tbCompras_Guias_Linhas.loEncomenda_Saida = tbEncomendas.loEncomenda_Saida;
                        tbCompras_Guias_Linhas.inCodigo = linhasId[indiceLinha];
                        var camposAlterados = AlteraCamposStock(tbCompras_Guias_Linhas, out mensagemErro);
                        if (!camposAlterados)
                        {
                            saiMensagem = "Erro ao atualizar linha! Erro;" + mensagemErro;
                            return new List<int>();
                        }

                        // Here AlteraCamposGuia receives the order's number and type, whereas the
                        // stock branch passes the guide's.
                        if (tbCompras_Guias_Linhas.inEncomenda_Codigo > 0)
                        {
                            var guiaAlterada = encomendasLogic.AlteraCamposGuia(tbCompras_Guias_Linhas.inEncomenda_Numero,
                                tbCompras_Guias_Linhas.teEncomenda_Tipo,
                                tbCompras_Guias_Linhas.inCodigo,
                                tbCompras_Guias_Linhas.inEncomenda_Codigo, out mensagemErro);

                            if (!guiaAlterada)
                            {
                                saiMensagem = "Erro ao atualizar linha! Erro;" + mensagemErro;
                                return new List<int>();
                            }
                        }
                    }
                }
            }

            // Requisition counts move in a second pass over the same article lines, separate from
            // the stock pass; both run when both flags are set.
            if (tbCcFormaDocumento.loPedidos_Movimenta)
            {
                var stockArtigoLogic = new tbArtigos_Logic(con);
                var stockLogic = new tbStocks_Logic(con);
                var sucesso = false;
                foreach (var tbCompras_Guias_Linhas in modelo.Where(_tbCompras_Guias_Linhas =>
                    _tbCompras_Guias_Linhas.inArtigo > 0))
                {
                    // The article is read through DevolveStokcArtigo and saved through
                    // AlteraStockArtigo, not the methods used in the stock pass.
                    var tbArtigoStock = stockArtigoLogic.DevolveStokcArtigo(tbCompras_Guias_Linhas.inArtigo);

                    // Only articles whose loStock is false have their requisitions changed; the
                    // order flags play no part here.
                    if (!tbArtigoStock.loStock)
                    {
                        var tbMovimentosDeStock = stockLogic.DevolveRegistos(tbCompras_Guias_Linhas.inArtigo,
                            tbCompras_Guias_Linhas.byArmazem);
                        Model.Zensazo.tbStocks_Model linhaArmazem;
                        if (!tbMovimentosDeStock.Any())
                        {
                            var novoStock = new tbStocks_Model
                            {
                                inArtigo = tbCompras_Guias_Linhas.inArtigo,
                                byArmazem = tbCompras_Guias_Linhas.byArmazem,
                                dhData_Saida = DateTime.Now,
                                nuPreEncomendas_Fornecedor_Desconto = 0,
                                nuPreEncomendas_Cliente_Quantidade = 0,
                                nuPreEncomendas_Cliente_Desconto = 0,
                                inPreEncomendas_Cliente_Codigo = 0,
                                inPreEncomendas_Fornecedor_Codigo = 0,
                                moPreEncomendas_Cliente_Preco = 0,
                                moPreEncomendas_Fornecedor_Preco = 0,
                                nuAcerto_Stock_Real = decimal.Parse("0,001"),
                                nuEncomendas = 0,
                                nuFalta = 0,
                                nuPedidos = 0,
                                nuPreEncomendas_Fornecedor_Quantidade = 0,
                                nuRequisicoes = 0,
                                nuStock = 0,
                                nuStock_Maximo = 0,
                                nuStock_Minimo = 0,
                                nuStock_Transito = 0,
                                teLocalizacao = string.Empty,
                                tePreEncomendas_Fornecedor_Referencia = string.Empty
                            };

                            sucesso = stockLogic.NovoRegisto(novoStock, out mensagemErro);

                            if (!sucesso)
                            {
                                saiMensagem = "Erro ao adicionar linha stock! Erro;" + mensagemErro;
                                return new List<int>();
                            }

                            linhaArmazem = novoStock;
                        }
                        else
                        {
                            linhaArmazem = tbMovimentosDeStock.FirstOrDefault();
                        }

                        // Example: quantity 4 with 10 requisitions on the warehouse row gives 14
                        // when loPedidos_Entrada is true and 6 otherwise. The article's
                        // nuRequisicoes moves by the same amount.
                        if (tbCcFormaDocumento.loPedidos_Entrada)
                        {
                            linhaArmazem.nuRequisicoes += (decimal)tbCompras_Guias_Linhas.nuQuantidade;
                            tbArtigoStock.nuRequisicoes += tbCompras_Guias_Linhas.nuQuantidade;
                        }
                        else
                        {
                            linhaArmazem.nuRequisicoes -= (decimal)tbCompras_Guias_Linhas.nuQuantidade;
                            tbArtigoStock.nuRequisicoes -= tbCompras_Guias_Linhas.nuQuantidade;
                        }

                        sucesso = stockLogic.AtualizaRegisto(linhaArmazem, out mensagemErro);
                        if (!sucesso)
                        {
                            saiMensagem = "Erro ao atualizar linha stock! Erro;" + mensagemErro;
                            return new List<int>();
                        }

                        sucesso = stockArtigoLogic.AlteraStockArtigo(tbArtigoStock, out mensagemErro);
                        if (!sucesso)
                        {
                            saiMensagem = "Erro ao atualizar linha artigo! Erro;" + mensagemErro;
                            return new List<int>();
                        }
                    }
                }
            }


            // Reached only when every step for every line succeeded; the ids keep modelo's order.
            return linhasId;
        }

        /// <summary>
        /// Builds the full path of tbCompras_Guias_Linhas.sql from the query folder and passes it
        /// with all filters to the data layer, which decides how each filter applies.
        /// </summary>
        public List<tbCompras_Guias_Linhas_Model> DevolveRegistos(int inCodigo, int inGuia_Numero,
    string teGuia_Tipo, string teReferencia, string teDescricao, int inEntidade)
        {
            var ficheiroSql = pastaFicheirosSql + "tbCompras_Guias_Linhas.sql";
            return tbCompras_Guias_LinhasDal.DevolveRegistos(inCodigo, inGuia_Numero, teGuia_Tipo, teReferencia, teDescricao, inEntidade, ficheiroSql);
        }

        /// <summary>
        /// Delegates unchanged; the result, the handling of apagaSeQuantidadeZero and the message
        /// all come from the data layer.
        /// </summary>
        public bool AlteraLinha(tbCompras_Guias_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return tbCompras_Guias_LinhasDal.AlteraLinha(modelo, apagaSeQuantidadeZero, out saiMensagem);
        }

        /// <summary>
        /// Same inputs as AlteraLinha but calls the data layer's AlteraLinhaZensazo.
        /// </summary>
        public bool AlteraLinhaZensazo(tbCompras_Guias_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return tbCompras_Guias_LinhasDal.AlteraLinhaZensazo(modelo, apagaSeQuantidadeZero, out saiMensagem);
        }

        /// <summary>
        /// Also called by AdicionaLinha after each line has received its inserted id.
        /// </summary>
        public bool AlteraCamposStock(tbCompras_Guias_Linhas_Model modelo, out string saiMensagem)
        {
            return tbCompras_Guias_LinhasDal.AlteraCamposStock(modelo, out saiMensagem);
        }

        /// <summary>
        /// Passes the document reference and line code straight to the data layer.
        /// </summary>
        public bool AlteraCamposLinha(int inDocumento_Numero, string teDocumento_Tipo, int inDocumento_Codigo, int inCodigo, out string saiMensagem)
        {
            return tbCompras_Guias_LinhasDal.AlteraCamposLinha(inDocumento_Numero, teDocumento_Tipo, inDocumento_Codigo, inCodigo, out saiMensagem);
        }

        /// <summary>
        /// Reduces each data-layer row to the guide number, the type and the entry and exit flags.
        /// Rows are neither merged nor filtered, so a guide with several matching rows appears
        /// several times, and ToList builds the list at once.
        /// </summary>
        public List<tbCompras_Guias_Simplificado_Model> DevolveRegistos_Simplificado(int inEncomendaNumero, string teEncomendaTipo)
        {
            var listado = tbCompras_Guias_LinhasDal.DevolveRegistos_Simplificado(inEncomendaNumero, teEncomendaTipo);

            var listadoSimplificado =
                listado.Select(
                    x =>
                        new tbCompras_Guias_Simplificado_Model
                        {
                            inGuia_Numero = x.inGuia_Numero,
                            teGuia_Tipo = x.teGuia_Tipo,
                            loGuia_Entrada = x.loGuia_Entrada,
                            loGuia_Saida = x.loGuia_Saida
                        }).ToList();

            return listadoSimplificado;
        }

        /// <summary>
        /// Passes the guide and sale identifiers straight to the data layer; byVenda_Tipo is
        /// forwarded as given.
        /// </summary>
        public bool AlteraCamposVenda(string teGuia_Tipo, int inGuia_Numero, string teVenda_Tipo, int inVenda_Numero, int byVenda_Tipo, out string saiMensagem)
        {
            return tbCompras_Guias_LinhasDal.AlteraCamposVenda(teGuia_Tipo, inGuia_Numero, teVenda_Tipo, inVenda_Numero, byVenda_Tipo, out saiMensagem);
        }

    }
}
