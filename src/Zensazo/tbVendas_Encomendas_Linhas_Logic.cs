/*
 * Adds, reads, changes and deletes sales order lines through tbVendas_Encomendas_Linhas_Dal, and
 * keeps warehouse stock rows and article totals in step when lines are added or deleted. The two
 * add methods insert the lines first. They then look up the document type of the first line
 * through tbCCCliDocumentos_Logic. When that document moves stock, each line's quantity is added
 * to or subtracted from its tbStocks row (one is created if the warehouse has none) and from its
 * article, and the entry or exit flag is written back to the line through AlteraCamposStock; when
 * the document moves requisitions, the requisition counters get the same treatment. ApagaLinha
 * reverses the stock movement of a line before deleting it, and the connection string in con is
 * shared with every helper logic object created here.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace Logic.Zensazo
{
    /// <summary>
    /// The multi-step methods report failure by returning an empty list or false, with the reason
    /// in the out message; the simple ones return whatever the DAL returns.
    /// </summary>
    public class tbVendas_Encomendas_Linhas_Logic
    {
        /// <summary>
        /// Set in both constructors and not reassigned afterwards; every database call of this
        /// class goes through it.
        /// </summary>
        private tbVendas_Encomendas_Linhas_Dal tbVendas_Encomendas_LinhasDal;
        /// <summary>
        /// Resolved once, at construction; outside a web request it is empty, so DevolveRegistos
        /// hands the DAL only the bare file name.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current == null ? "" : HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");
        /// <summary>
        /// Used for the per-call flag reads; AdicionaLinha and the default constructor build their
        /// own Configuracoes_Logic instances instead of using this one.
        /// </summary>
        private readonly Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic configuracoesLogic = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();
        /// <summary>
        /// Handed to tbCCCliDocumentos_Logic, tbArtigos_Logic and tbStocks_Logic so they work
        /// against the same database as the DAL.
        /// </summary>
        private string con = "";

        public tbVendas_Encomendas_Linhas_Logic()
        {
            // Both the connection string and the data layer come from the Global_ConnectionZensazo
            // setting, read once for each.
            con = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbVendas_Encomendas_LinhasDal = new tbVendas_Encomendas_Linhas_Dal(new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        /// <param name="con"></param>
        public tbVendas_Encomendas_Linhas_Logic(string con)
        {
            // The caller's connection serves both the DAL and the helper logic objects, and no
            // configuration is read here.
            this.con = con;
            tbVendas_Encomendas_LinhasDal = new tbVendas_Encomendas_Linhas_Dal(con);
        }

        /// <summary>
        /// identityLinhas chooses the DAL insert method. The list returned holds the DAL's codes in
        /// line order, and the stock pass relies on that order to match each code to its line.
        /// </summary>
        public List<int> AdicionaLinhaWebshopSinc(List<tbVendas_Encomendas_Linhas_Model> modelo, bool identityLinhas, out string saiMensagem)
        {
            // Checked first because modelo.First() further down needs at least one line.
            if (!modelo.Any())
            {
                saiMensagem = "Sem linhas a registar";
                return new List<int>();
            }
            // Outside a web request this is false and the setting is not read; inside one,
            // bool.Parse throws unless the value is "True" or "False" (case and surrounding spaces
            // ignored).
            bool executaProcedureNULL = HttpContext.Current != null && bool.Parse(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor);
            List<int> inCodigo = new List<int>();
            // The out message from whichever insert runs stays as the result unless a later step
            // overwrites it; the number of codes returned is not checked here.
            if (identityLinhas)
            {
                inCodigo = tbVendas_Encomendas_LinhasDal.AdicionaLinhaNumeradoresAtualizados(modelo, executaProcedureNULL, out saiMensagem);
            }
            else
            {
                inCodigo = tbVendas_Encomendas_LinhasDal.AdicionaLinha(modelo, executaProcedureNULL, out saiMensagem);
            }

            // Only the first line's teEncomenda_Tipo is used, so every line in the batch is
            // handled by that one document's rules.
            var modelo1 = modelo.First();
            var logicaDocumento = new tbCCCliDocumentos_Logic(con);
            var documento = logicaDocumento.DevolveRegistos(modelo1.teEncomenda_Tipo).FirstOrDefault();
            // Reached after the insert has run; the empty list returned here does not carry the
            // codes of the inserted lines.
            if (documento is null)
            {
                saiMensagem = "Documento nao identificado!";
                return new List<int>();
            }

            // The stock pass and the requisition pass further down are independent, so a document
            // can trigger either, both or neither.
            if (documento.loStock_Movimenta)
            {
                var logicaArtigos = new tbArtigos_Logic(con);
                var logicaStock = new tbStocks_Logic(con);
                bool atualizado = false;

                // Advanced on every path through the loop, skipped lines included, so line k of
                // modelo always reads code k. Example: lines [no article, B, C] with codes [101,
                // 102, 103]: the first is skipped (index becomes 1), B gets 102 and C gets 103.
                int inCodigoIndex = 0;
                foreach (var item in modelo)
                {
                    // Lines with no positive article number move no stock.
                    if (item.inArtigo <= 0)
                    {
                        inCodigoIndex++;
                        continue;
                    }
                    var artigo = logicaArtigos.DevolveArtigoGenerico(item.inArtigo);
                    // Going by the code, articles whose loStock is true are skipped and move no
                    // stock.
                    if (artigo.loStock)
                    {
                        inCodigoIndex++;
                        continue;
                    }
                    // Rows are keyed by article and warehouse; when several come back, only the
                    // first is changed.
                    var stocksArmazem = logicaStock.DevolveRegistos(item.inArtigo, item.byArmazem);
                    tbStocks_Model itemStock;
                    // A missing row is inserted at zero and then updated with this line's
                    // movement, so it takes two writes. Example: an entry of 5 with no row inserts
                    // nuStock 0, and the update below sets it to 5.
                    if (!stocksArmazem.Any())
                    {
                        // decimal.Parse here uses the current thread culture: where the comma is
                        // the decimal separator, nuAcerto_Stock_Real is 0.001; where it is a group
                        // separator, the text parses as 1.
                        var stock = new tbStocks_Model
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
                        // The object that was just inserted becomes itemStock, so the movement
                        // below is applied to it through AtualizaRegisto.
                        atualizado = logicaStock.NovoRegisto(stock, out string saiMensagemLinha);
                        if (!atualizado)
                        {
                            saiMensagem = "Erro ao adicionar linha stock! Erro;" + saiMensagemLinha;
                            return new List<int>();
                        }
                        itemStock = stock;
                    }
                    else
                    {
                        itemStock = stocksArmazem.FirstOrDefault();
                    }

                    // An entry document adds the quantity and an exit subtracts it. Example: stock
                    // 10 and quantity 3 give 13 on entry and 7 on exit. The flag is set only on
                    // the model in memory here, and AlteraCamposStock saves it.
                    if (documento.loStock_Entrada)
                    {
                        // The quantity is cast to decimal for the stock row; the article's
                        // nuStock_Real takes it as it is.
                        itemStock.nuStock += (decimal)item.nuQuantidade;
                        artigo.nuStock_Real += item.nuQuantidade;
                        item.loEncomenda_Entrada = true;
                    }
                    else
                    {
                        itemStock.nuStock -= (decimal)item.nuQuantidade;
                        artigo.nuStock_Real -= item.nuQuantidade;
                        item.loEncomenda_Saida = true;
                    }

                    // The writes happen in a fixed order (stock row, then article, then line
                    // flags), and a failure at any step ends the method with that step's message.
                    atualizado = logicaStock.AtualizaRegisto(itemStock, out string saiMensagemLinhaStk);
                    if (!atualizado)
                    {
                        saiMensagem = "Erro ao atualizar linha stock! Erro;" + saiMensagemLinhaStk;
                        return new List<int>();
                    }

                    atualizado = logicaArtigos.AtualizaRegisto(artigo, out string saiMensagemLinhaArt);
                    if (!atualizado)
                    {
                        saiMensagem = "Erro ao atualizar linha artigo! Erro;" + saiMensagemLinhaArt;
                        return new List<int>();
                    }

                    // The code must be set before AlteraCamposStock so that the update hits the
                    // inserted row. If the DAL returned fewer codes than lines, for example none,
                    // indexing throws ArgumentOutOfRangeException.
                    item.inCodigo = inCodigo[inCodigoIndex];

                    // Saves the loEncomenda_Entrada or loEncomenda_Saida flag set above onto the
                    // stored line.
                    var linhaAtualizada = AlteraCamposStock(item, out var saiMensagemLinhaEnc);
                    if (!linhaAtualizada)
                    {
                        saiMensagem = "Erro ao atualizar linha! Erro;" + saiMensagemLinhaEnc;
                        return new List<int>();
                    }

                    inCodigoIndex++;
                }
            }

            // This pass re-reads the article and the stock rows, so it sees what the stock pass
            // wrote. It changes only nuRequisicoes and leaves the line's code and flags alone, so
            // it needs no code index.
            if (documento.loRequisicoes_Movimenta)
            {
                var logicaArtigosGestao = new tbArtigos_Logic(con);
                var logicaStockGestao = new tbStocks_Logic(con);
                bool atualizado = false;

                foreach (var item in modelo)
                {
                    if (item.inArtigo <= 0)
                    {
                        continue;
                    }
                    // The article comes from DevolveStokcArtigo and is saved with
                    // AlteraStockArtigo, not through the DevolveArtigoGenerico/AtualizaRegisto
                    // pair that the stock pass uses.
                    var artigo = logicaArtigosGestao.DevolveStokcArtigo(item.inArtigo);
                    // Same loStock skip as in the stock pass.
                    if (artigo.loStock)
                    {
                        continue;
                    }
                    var stocksArmazem = logicaStockGestao.DevolveRegistos(item.inArtigo, item.byArmazem);
                    tbStocks_Model itemStock;
                    // If the stock pass already created the row for this article and warehouse, it
                    // is found here and not created again.
                    if (!stocksArmazem.Any())
                    {
                        var stock = new tbStocks_Model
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
                        atualizado = logicaStockGestao.NovoRegisto(stock, out string saiMensagemLinha);
                        if (!atualizado)
                        {
                            saiMensagem = "Erro ao adicionar linha stock! Erro;" + saiMensagemLinha;
                            return new List<int>();
                        }
                        itemStock = stock;
                    }
                    else
                    {
                        itemStock = stocksArmazem.FirstOrDefault();
                    }

                    // loRequisicoes_Entrada adds the quantity to both requisition counters, and
                    // otherwise it is subtracted. Example: 2 requisitions and a quantity of 4 give
                    // 6 or -2.
                    if (documento.loRequisicoes_Entrada)
                    {
                        itemStock.nuRequisicoes += (decimal)item.nuQuantidade;
                        artigo.nuRequisicoes += item.nuQuantidade;
                    }
                    else
                    {
                        itemStock.nuRequisicoes -= (decimal)item.nuQuantidade;
                        artigo.nuRequisicoes -= item.nuQuantidade;
                    }

                    atualizado = logicaStockGestao.AtualizaRegisto(itemStock, out string saiMensagemLinhaStk);
                    if (!atualizado)
                    {
                        saiMensagem = "Erro ao atualizar linha stock! Erro;" + saiMensagemLinhaStk;
                        return new List<int>();
                    }

                    atualizado = logicaArtigosGestao.AlteraStockArtigo(artigo, out string saiMensagemLinhaArt);
                    if (!atualizado)
                    {
                        saiMensagem = "Erro ao atualizar linha artigo! Erro;" + saiMensagemLinhaArt;
                        return new List<int>();
                    }
                }
            }

            // Lines skipped by the stock pass still have their codes in this list, but
            // item.inCodigo is set only on lines that moved stock, so callers that want every code
            // must read the returned list.
            return inCodigo;
        }

        /// <summary>
        /// Works like AdicionaLinhaWebshopSinc, except that the global_NumeradoresAtualizados
        /// setting, not a parameter, chooses the DAL insert.
        /// </summary>
        public List<int> AdicionaLinha(List<tbVendas_Encomendas_Linhas_Model> modelo, out string saiMensagem)
        {
            if (!modelo.Any())
            {
                saiMensagem = "Sem linhas a registar";
                return new List<int>();
            }

            // Gated on HttpContext in the same way as the webshop variant.
            bool executaProcedureNULL = HttpContext.Current != null && bool.Parse(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor);
            List<int> inCodigo = new List<int>();
            // This read is not gated on HttpContext. Convert.ToBoolean returns false for a null
            // value and throws FormatException for any text other than true or false.
            var numeradoresAT = Convert.ToBoolean(new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("global_NumeradoresAtualizados").Valor);
            if (numeradoresAT)
            {
               inCodigo = tbVendas_Encomendas_LinhasDal.AdicionaLinhaNumeradoresAtualizados(modelo, executaProcedureNULL, out saiMensagem);
            }
            else
            {
                inCodigo = tbVendas_Encomendas_LinhasDal.AdicionaLinha(modelo, executaProcedureNULL, out saiMensagem);
            }

            // The document rules come from the first line's order type only.
            var modelo1 = modelo.First();
            var logicaDocumento = new tbCCCliDocumentos_Logic(con);
            var documento = logicaDocumento.DevolveRegistos(modelo1.teEncomenda_Tipo).FirstOrDefault();
            if (documento is null)
            {
                saiMensagem = "Documento nao identificado!";
                return new List<int>();
            }

            if (documento.loStock_Movimenta)
            {
                var logicaArtigos = new tbArtigos_Logic(con);
                var logicaStock = new tbStocks_Logic(con);
                bool atualizado = false;

                // Kept in step with modelo on every path, as in the webshop variant, so that line
                // k gets code k.
                int inCodigoIndex = 0;
                foreach (var item in modelo)
                {
                    if (item.inArtigo <= 0)
                    {
                        inCodigoIndex++;
                        continue;
                    }
                    var artigo = logicaArtigos.DevolveArtigoGenerico(item.inArtigo);
                    if (artigo.loStock)
                    {
                        inCodigoIndex++;
                        continue;
                    }
                    // Creates a zero row when the warehouse has none, then applies the movement to
                    // it below.
                    var stocksArmazem = logicaStock.DevolveRegistos(item.inArtigo, item.byArmazem);
                    tbStocks_Model itemStock;
                    if (!stocksArmazem.Any())
                    {
                        var stock = new tbStocks_Model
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
                        atualizado = logicaStock.NovoRegisto(stock, out string saiMensagemLinha);
                        if (!atualizado)
                        {
                            saiMensagem = "Erro ao adicionar linha stock! Erro;" + saiMensagemLinha;
                            return new List<int>();
                        }
                        itemStock = stock;
                    }
                    else
                    {
                        itemStock = stocksArmazem.FirstOrDefault();
                    }

                    // An entry adds to nuStock and nuStock_Real and flags the line as an entry,
                    // and an exit subtracts and flags it as an exit.
                    if (documento.loStock_Entrada)
                    {
                        itemStock.nuStock += (decimal)item.nuQuantidade;
                        artigo.nuStock_Real += item.nuQuantidade;
                        item.loEncomenda_Entrada = true;
                    }
                    else
                    {
                        itemStock.nuStock -= (decimal)item.nuQuantidade;
                        artigo.nuStock_Real -= item.nuQuantidade;
                        item.loEncomenda_Saida = true;
                    }

                    atualizado = logicaStock.AtualizaRegisto(itemStock, out string saiMensagemLinhaStk);
                    if (!atualizado)
                    {
                        saiMensagem = "Erro ao atualizar linha stock! Erro;" + saiMensagemLinhaStk;
                        return new List<int>();
                    }

                    atualizado = logicaArtigos.AtualizaRegisto(artigo, out string saiMensagemLinhaArt);
                    if (!atualizado)
                    {
                        saiMensagem = "Erro ao atualizar linha artigo! Erro;" + saiMensagemLinhaArt;
                        return new List<int>();
                    }

                    // Throws if the DAL returned fewer codes than there are lines.
                    item.inCodigo = inCodigo[inCodigoIndex];

                    var linhaAtualizada = AlteraCamposStock(item, out var saiMensagemLinhaEnc);
                    if (!linhaAtualizada)
                    {
                        saiMensagem = "Erro ao atualizar linha! Erro;" + saiMensagemLinhaEnc;
                        return new List<int>();
                    }

                    inCodigoIndex++;
                }
            }

            // The requisition pass re-reads the article and stock rows after the stock pass and
            // adjusts only nuRequisicoes.
            if (documento.loRequisicoes_Movimenta)
            {
                var logicaArtigosGestao = new tbArtigos_Logic(con);
                var logicaStockGestao = new tbStocks_Logic(con);
                bool atualizado = false;

                foreach (var item in modelo)
                {
                    if (item.inArtigo <= 0)
                    {
                        continue;
                    }
                    var artigo = logicaArtigosGestao.DevolveStokcArtigo(item.inArtigo);
                    if (artigo.loStock)
                    {
                        continue;
                    }
                    var stocksArmazem = logicaStockGestao.DevolveRegistos(item.inArtigo, item.byArmazem);
                    tbStocks_Model itemStock;
                    if (!stocksArmazem.Any())
                    {
                        var stock = new tbStocks_Model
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
                        atualizado = logicaStockGestao.NovoRegisto(stock, out string saiMensagemLinha);
                        if (!atualizado)
                        {
                            saiMensagem = "Erro ao adicionar linha stock! Erro;" + saiMensagemLinha;
                            return new List<int>();
                        }
                        itemStock = stock;
                    }
                    else
                    {
                        itemStock = stocksArmazem.FirstOrDefault();
                    }

                    // The direction of the movement comes from loRequisicoes_Entrada, not from
                    // loStock_Entrada.
                    if (documento.loRequisicoes_Entrada)
                    {
                        itemStock.nuRequisicoes += (decimal)item.nuQuantidade;
                        artigo.nuRequisicoes += item.nuQuantidade;
                    }
                    else
                    {
                        itemStock.nuRequisicoes -= (decimal)item.nuQuantidade;
                        artigo.nuRequisicoes -= item.nuQuantidade;
                    }

                    atualizado = logicaStockGestao.AtualizaRegisto(itemStock, out string saiMensagemLinhaStk);
                    if (!atualizado)
                    {
                        saiMensagem = "Erro ao atualizar linha stock! Erro;" + saiMensagemLinhaStk;
                        return new List<int>();
                    }

                    atualizado = logicaArtigosGestao.AlteraStockArtigo(artigo, out string saiMensagemLinhaArt);
                    if (!atualizado)
                    {
                        saiMensagem = "Erro ao atualizar linha artigo! Erro;" + saiMensagemLinhaArt;
                        return new List<int>();
                    }
                }
            }

            // These are the DAL codes in line order, including those of lines that moved no stock.
            return inCodigo;
        }

        /// <summary>
        /// ApagaLinha calls this with only inCodigo set and zero or empty values for the other
        /// filters; the filtering itself happens in the DAL.
        /// </summary>
        public List<tbVendas_Encomendas_Linhas_Model> DevolveRegistos(int inCodigo, int inDocumento_Numero, string teDocumento_Tipo, string teReferencia, string teDescricao, int inEntidade)
        {
            // Outside a web request pastaFicheirosSql is empty, so this is just the file name.
            var filePath = pastaFicheirosSql + "tbVendas_Encomendas_Linhas.sql";

            return tbVendas_Encomendas_LinhasDal.DevolveRegistos(inCodigo, inDocumento_Numero, teDocumento_Tipo, teReferencia, teDescricao, inEntidade, filePath);
        }

        /// <summary>
        /// Straight pass-through to the DAL; no stock or document logic runs.
        /// </summary>
        public List<tbVendas_Encomendas_Linhas_Simples_Model> DevolveRegistosMatricula(int inEncomenda_Numero, string teEncomenda_Tipo, string matricula)
        {
            return tbVendas_Encomendas_LinhasDal.DevolveRegistosMatricula(inEncomenda_Numero, teEncomenda_Tipo, matricula);
        }
        /// <summary>
        /// apagaSeQuantidadeZero is handed to the DAL unchanged. Stock and article totals are not
        /// adjusted on this path.
        /// </summary>
        public bool AlteraLinha(tbVendas_Encomendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {

            return tbVendas_Encomendas_LinhasDal.AlteraLinha(modelo,apagaSeQuantidadeZero, out saiMensagem);

        }

        /// <summary>
        /// Same arguments as AlteraLinha but goes to the DAL's AlteraLinhaZensazo.
        /// </summary>
        public bool AlteraLinhaZensazo(tbVendas_Encomendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return tbVendas_Encomendas_LinhasDal.AlteraLinhaZensazo(modelo, apagaSeQuantidadeZero, out saiMensagem);

        }

        /// <summary>
        /// Called by both add methods once the line's inCodigo and entry or exit flag are set, so
        /// the DAL knows which row to update and with what.
        /// </summary>
        public bool AlteraCamposStock(tbVendas_Encomendas_Linhas_Model modelo, out string saiMensagem)
        {

            return tbVendas_Encomendas_LinhasDal.AlteraCamposStock(modelo, out saiMensagem);

        }

        /// <summary>
        /// There is no empty-list check, no document lookup and no stock movement here. The flag is
        /// read without the HttpContext gate, so the setting must parse even outside a web request.
        /// </summary>
        public List<int> AdicionaLinha_Diversos(List<tbVendas_Encomendas_Linhas_Model> modelo, out string saiMensagem)
        {
            bool executaProcedureNULL = bool.Parse(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor);

            return tbVendas_Encomendas_LinhasDal.AdicionaLinha_Diversos(modelo, executaProcedureNULL, out saiMensagem);
        }
        /// <summary>
        /// Each row is copied into a new instance with only the order number, order type and entry
        /// and exit flags; every other property keeps its default.
        /// </summary>
        public List<tbVendas_Encomendas_Simplificado_Model> DevolveRegistos_Simplificado(int inEncomendaNumero, string teEncomendaTipo)
        {
            List<tbVendas_Encomendas_Simplificado_Model> query = tbVendas_Encomendas_LinhasDal.DevolveRegistos_Simplificado(inEncomendaNumero, teEncomendaTipo);
            List<tbVendas_Encomendas_Simplificado_Model> retorno = query.Select(x => new tbVendas_Encomendas_Simplificado_Model()
            {
                inEncomenda_Numero = x.inEncomenda_Numero,
                teEncomenda_Tipo = x.teEncomenda_Tipo,
                loEncomenda_Entrada = x.loEncomenda_Entrada,
                loEncomenda_Saida = x.loEncomenda_Saida,
            }).ToList();

            return retorno;
        }

        /// <summary>
        /// Pass-through that sends the guia number, type and code for line inCodigo to the DAL.
        /// </summary>
        public bool AlteraCamposGuia(int inGuia_Numero, string teGuia_Tipo, int inGuia_Codigo, int inCodigo, out string saiMensagem)
        {
            return tbVendas_Encomendas_LinhasDal.AlteraCamposGuia(inGuia_Numero, teGuia_Tipo, inGuia_Codigo, inCodigo, out saiMensagem);
        }
        /// <summary>
        /// Pass-through that sends the document number, type and code for line inCodigo to the DAL.
        /// </summary>
        public bool AlteraCamposLinha(int inDocumento_Numero, string teDocumento_Tipo, int inDocumento_Codigo, int inCodigo, out string saiMensagem)
        {
            return tbVendas_Encomendas_LinhasDal.AlteraCamposLinha(inDocumento_Numero, teDocumento_Tipo, inDocumento_Codigo, inCodigo, out saiMensagem);
        }

        /// <summary>
        /// Updates the lines one at a time and stops at the first failure; lines earlier in the
        /// list stay updated. Example: a failure on line number 3 gives "Erro ao atualizar linha 3.
        /// " followed by the DAL's message.
        /// </summary>
        public bool AlteraCamposCompra(List<tbVendas_Encomendas_Linhas_Model> listaLinhas, out string saiMensagem)
        {
            bool atualizado = false;
            // One buffer is passed by ref on every call, so whatever a DAL call leaves in it
            // carries over to the next.
            string saiMensagemLinha = "";

            if (!listaLinhas.Any())
            {
                saiMensagem = "Sem linhas a atualizar!";
                // An empty list counts as failure, not as nothing to do.
                return false;
            }

            foreach (var item in listaLinhas)
            {
                atualizado = tbVendas_Encomendas_LinhasDal.AlteraCamposCompras(item, ref saiMensagemLinha);
                if (!atualizado)
                {
                    saiMensagem = string.Format("Erro ao atualizar linha {0}. ", item.inNumero_Linha) + saiMensagemLinha;
                    return false;
                }
            }

            // On success the message is cleared to an empty string.
            saiMensagem = "";
            return true;
        }

        /// <summary>
        /// Reverses the stock effect of a stored line and then deletes it. The stock rows and the
        /// article are changed only when the document moves stock and the line has a positive
        /// article number.
        /// </summary>
        public bool ApagaLinha(int inCodigo, out string saiMensagem)
        {
            bool removido = false;
            string saiMensagemLinha = "";

            // The line is found by its code alone; if more than one row comes back, only the first
            // is used.
            var linha = DevolveRegistos(inCodigo, 0, string.Empty, string.Empty, string.Empty, 0).FirstOrDefault();
            if (linha is null)
            {
                saiMensagem = "Linha não encontrada!";
                return false;
            }

            var logicaDocumento = new tbCCCliDocumentos_Logic(con);
            // The rules come from the stored line's own teEncomenda_Tipo.
            var documento = logicaDocumento.DevolveRegistos(linha.teEncomenda_Tipo).FirstOrDefault();
            if (documento == null)
            {
                saiMensagem = "Documento nao identificado!";
                return false;
            }

            // The reversal touches only nuStock and nuStock_Real; requisition counters are not
            // changed on delete.
            if (linha.inArtigo > 0 && documento.loStock_Movimenta)
            {
                // These instances use the same connection as the document lookup, the one held
                // by this instance.
                var logicaArtigos = new tbArtigos_Logic(con);
                // Uses the same DevolveArtigoGenerico and AtualizaRegisto pair as the stock pass
                // of the add methods.
                var artigo = logicaArtigos.DevolveArtigoGenerico(linha.inArtigo);
                var logicaStock = new tbStocks_Logic(con);
                var stocksArmazem = logicaStock.DevolveRegistos(linha.inArtigo, linha.byArmazem);
                tbStocks_Model itemStock;

                // A zero row is created when none exists, so the reversal always has a row to
                // change. Example: deleting an entry line of 4 with no row inserts nuStock 0,
                // which the update below turns into -4.
                if (!stocksArmazem.Any())
                {
                    var stock = new tbStocks_Model
                    {
                        inArtigo = linha.inArtigo,
                        byArmazem = linha.byArmazem,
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
                    // removido holds the success of each intermediate step; only the final delete
                    // decides what the method reports.
                    removido = logicaStock.NovoRegisto(stock, out saiMensagemLinha);
                    if (!removido)
                    {
                        saiMensagem = "Erro ao adicionar linha stock! Erro;" + saiMensagemLinha;
                        return false;
                    }
                    itemStock = stock;
                }
                else
                {
                    itemStock = stocksArmazem.FirstOrDefault();
                }

                // The quantity is taken back out for an entry document and added back for an exit.
                if (documento.loStock_Entrada)
                {
                    itemStock.nuStock -= (decimal)linha.nuQuantidade;
                    artigo.nuStock_Real -= linha.nuQuantidade;
                }
                else
                {
                    itemStock.nuStock += (decimal)linha.nuQuantidade;
                    artigo.nuStock_Real += linha.nuQuantidade;
                }

                // The stock row is written before the article, and either failure ends the method
                // before the line is deleted.
                removido = logicaStock.AtualizaRegisto(itemStock, out string saiMensagemLinhaStk);
                if (!removido)
                {
                    saiMensagem = "Erro ao atualizar linha stock! Erro;" + saiMensagemLinhaStk;
                    return false;
                }

                removido = logicaArtigos.AtualizaRegisto(artigo, out string saiMensagemLinhaArt);
                if (!removido)
                {
                    saiMensagem = "Erro ao atualizar linha artigo! Erro;" + saiMensagemLinhaArt;
                    return false;
                }
            }

            // The line is deleted only after the stock row and article updates succeed.
            removido = tbVendas_Encomendas_LinhasDal.ApagaLinha(inCodigo, out saiMensagemLinha);
            if (!removido)
            {
                saiMensagem = "Erro ao apgar linha! " + saiMensagemLinha;
                return false;
            }

            // On success the message is cleared to an empty string.
            saiMensagem = "";
            return true;
        }
    }
}
