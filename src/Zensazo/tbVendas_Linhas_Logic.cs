/*
 * Adds, reads, changes and deletes sales document lines through the data layer. When lines are
 * added or deleted it also keeps the stock table and the article's stock figures in step with the
 * document type. AdicionaLinha inserts every line first, then reads the document type of the first
 * line. For each article line it then moves stock or requisition counts and writes the stock
 * fields back onto the inserted row. ApagaLinha(int) reads one line, reverses its stock movement
 * and then deletes it. The connection string in con is handed to the document, article, stock,
 * guide and order logic objects made here, so they work on the same database as the lines.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Logic.Zensazo
{
    /// <summary>
    /// Description: tbVendas_Linhas_Logic
    /// </summary>
    public class tbVendas_Linhas_Logic
    {
        /// <summary>
        /// Data layer for the line table, built in each constructor from the same connection string
        /// that is kept in con.
        /// </summary>
        private tbVendas_Linhas_Dal tbVendas_LinhasDal;
        /// <summary>
        /// Folder holding the SQL query files. With no current web request (HttpContext.Current is
        /// null) it is built under the application base directory; otherwise the site-relative path
        /// is mapped to disk.
        /// </summary>
        private readonly string pastaFicheirosSql = (HttpContext.Current == null ? System.AppDomain.CurrentDomain.BaseDirectory + @"Querys/Zensazo/" : HttpContext.Current.Server.MapPath("~/Querys/Zensazo/"));
        /// <summary>
        /// Used to read the Global_TabelasLinhas_ExecutaProcedureNULL setting before lines are
        /// inserted.
        /// </summary>
        private readonly Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic configuracoesLogic = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();
        /// <summary>
        /// Connection string passed to the other logic classes that AdicionaLinha and ApagaLinha
        /// create.
        /// </summary>
        private string con = "";
        public tbVendas_Linhas_Logic()
        {
            // Both con and the data layer come from the Global_ConnectionZensazo setting, so the
            // helper logic classes point at the same database as the lines.
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbVendas_LinhasDal = new tbVendas_Linhas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbVendas_Linhas_Logic(string con)
        {
            // The caller's connection string is used for the data layer and for every helper logic
            // class created later.
            this.con = con;
            tbVendas_LinhasDal = new tbVendas_Linhas_Dal(con);
        }

        /// <summary>
        /// Inserts the lines and returns their new ids. ids[j] is paired with the j-th line of
        /// modelo, so the data layer has to return one id per line in list order. Any failure after
        /// the insert returns an empty list, and saiMensagem holds the reason.
        /// </summary>
        public List<int> AdicionaLinha(List<tbVendas_Linhas_Model> modelo, out string saiMensagem)
        {
            // With an empty list, nothing is inserted and the data layer is not called.
            if (!modelo.Any())
            {
                saiMensagem = "Sem linhas a registar";
                return new List<int>();
            }
            // Short-circuit evaluation means the setting is only read inside a web request;
            // outside one the flag is false. bool.Parse throws if the stored value is not "True"
            // or "False".
            var executaProcedureNULL = (HttpContext.Current != null && bool.Parse(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor));
            var ids = new List<int>();
            // The global_NumeradoresAtualizados setting chooses which data-layer insert method is
            // used. Both methods take the same arguments and return ids.
            bool numeradoresAtualizados = System.Convert.ToBoolean(new Configuracoes_Logic().DevolveRegistoUnico("global_NumeradoresAtualizados").Valor);
            if (numeradoresAtualizados)
            { ids = tbVendas_LinhasDal.AdicionaLinhaNumeradoresAtualizados(modelo, executaProcedureNULL, out saiMensagem); }
            else
            {
                ids = tbVendas_LinhasDal.AdicionaLinha(modelo, executaProcedureNULL, out saiMensagem);
            }
            // The whole list is treated as one document, typed by its first line. The list is
            // known to be non-empty here because of the check above.
            var i = modelo.First();
            var logicaDoc = new Logic.Zensazo.tbCCCliDocumentos_Logic(con);
            var doc = logicaDoc.DevolveRegistos(i.teDocumento_Tipo).FirstOrDefault();
            // The lines are already inserted at this point; the caller only gets the message and
            // an empty list.
            if (doc == null)
            {
                saiMensagem = "Documento nao identificado!";
                return new List<int>();
            }
            // Stock moves only for document types flagged to move stock. Requisitions are handled
            // separately below, and both blocks run when both flags are set.
            if (doc.loStock_Movimenta)
            {
                var logicaArtigos = new tbArtigos_Logic(con);
                var logicaStock = new tbStocks_Logic(con);
                var logicaLinhasGuia = new tbVendas_Guias_Linhas_Logic(con);
                var logicaLinhasEncomenda = new tbVendas_Encomendas_Linhas_Logic(con);
                var adicionado = false;
                // Index into ids. It advances once for every line, including skipped ones, so it
                // stays aligned with the insert order.
                int j = 0;
                foreach (var l in modelo)
                {
                    // A line with no article is skipped, and j still moves on so the lines after
                    // it keep their own id.
                    if (l.inArtigo <= 0)
                    {
                        j++;
                        continue;
                    }
                    // When the article's loStock is set, it is kept out of stock counting.
                    var a = logicaArtigos.DevolveStokcArtigo(l.inArtigo);
                    string msg;
                    var encomenda = new tbVendas_Encomendas_Simplificado_Model();
                    // Without an order number, an empty model with all flags clear is used.
                    if (l.inEncomenda_Numero > 0)
                    {
                        // When no order line is found, an empty model with all flags clear is used.
                        encomenda = logicaLinhasEncomenda.DevolveRegistos_Simplificado(l.inEncomenda_Numero, l.teEncomenda_Tipo).FirstOrDefault() ?? new tbVendas_Encomendas_Simplificado_Model();
                    }
                    var guia = new tbVendas_Guias_Simplificado_Model();
                    if (l.inGuia_Numero > 0)
                    {
                        guia = logicaLinhasGuia.DevolveRegistos_Simplificado(l.inGuia_Numero, l.teGuia_Tipo).FirstOrDefault() ?? new tbVendas_Guias_Simplificado_Model();
                    }
                    // Stock is changed only when all five flags are clear. For example, a line
                    // whose guide has loGuia_Saida set goes to the else branch: stock is left
                    // alone and the guide flag is copied onto the line.
                    if (!a.loStock &&
                        !encomenda.loEncomenda_Entrada &&
                        !encomenda.loEncomenda_Saida &&
                        !guia.loGuia_Entrada &&
                        !guia.loGuia_Saida ) //o artigo nao e serviço, a encomenda nao é da loja, a guia tb nao é da loja, entao adicionamos o artigo ao stock da loja
                    {
                        // Only the first stock record for this article and warehouse is used.
                        var listaStock = logicaStock.DevolveRegistos(l.inArtigo, l.byArmazem);
                        var linhaStock = new tbStocks_Model();
                        if (!listaStock.Any())//o artigo nao existe na tabela de stock
                        {
                            // A missing stock record is created with zero quantities. The same
                            // object is then changed by this line's quantity and saved again
                            // below.
                            var stockNovo = new tbStocks_Model
                            {
                                inArtigo = l.inArtigo,
                                byArmazem = l.byArmazem,
                                dhData_Saida = System.DateTime.Now,
                                nuPreEncomendas_Fornecedor_Desconto = 0m,
                                nuPreEncomendas_Cliente_Quantidade = 0m,
                                nuPreEncomendas_Cliente_Desconto = 0m,
                                inPreEncomendas_Cliente_Codigo = 0,
                                inPreEncomendas_Fornecedor_Codigo = 0,
                                moPreEncomendas_Cliente_Preco = 0m,
                                moPreEncomendas_Fornecedor_Preco = 0m,
                                nuAcerto_Stock_Real = 0.001m,
                                nuEncomendas = 0m,
                                nuFalta = 0m,
                                nuPedidos = 0m,
                                nuPreEncomendas_Fornecedor_Quantidade = 0m,
                                nuRequisicoes = 0m,
                                nuStock = 0m,
                                nuStock_Maximo = 0m,
                                nuStock_Minimo = 0m,
                                nuStock_Transito = 0m,
                                teLocalizacao = string.Empty,
                                tePreEncomendas_Fornecedor_Referencia = string.Empty,
                            };
                            // On failure, every line stays inserted and any stock changes made for
                            // earlier lines stay as they are.
                            adicionado = logicaStock.NovoRegisto(stockNovo, out msg);
                            if (!adicionado)
                            {
                                saiMensagem = "Erro ao adicionar linha stock! Erro;" + msg;
                                return new List<int>();
                            }
                            // The inserted object itself becomes the record to update. For
                            // example, an entry of 5 inserts nuStock 0 and then updates it to 5.
                            linhaStock = stockNovo;
                        }
                        else
                        {
                            linhaStock = listaStock.FirstOrDefault();
                        }
                        // Entry documents add the quantity and all other documents subtract it,
                        // both in the stock record and in the article's real stock. For example,
                        // an exit of 3 against nuStock 10 leaves 7. The line is marked with
                        // loDocumento_Entrada or loDocumento_Saida to match.
                        if (doc.loStock_Entrada)
                        {
                            linhaStock.nuStock += (decimal)l.nuQuantidade;
                            a.nuStock_Real += l.nuQuantidade;
                            l.loDocumento_Entrada = true;
                        }
                        else
                        {
                            linhaStock.nuStock -= (decimal)l.nuQuantidade;
                            a.nuStock_Real -= l.nuQuantidade;
                            l.loDocumento_Saida = true;
                        }

                        // Saved in this order: stock record, then article, then the line's own
                        // stock fields.
                        adicionado = logicaStock.AtualizaRegisto(linhaStock, out msg);
                        if (!adicionado)
                        {
                            saiMensagem = "Erro ao atualizar linha stock! Erro;" + msg;
                            return new List<int>();
                        }

                        adicionado = logicaArtigos.AlteraStockArtigo(a, out msg);
                        if (!adicionado)
                        {
                            saiMensagem = "Erro ao atualizar linha artigo! Erro;" + msg;
                            return new List<int>();
                        }

                        // The inserted row's id is set so that AlteraCamposStock updates that row
                        // with the entry/exit flags set above.
                        l.inCodigo = ids[j];
                        var linhaAlterada = AlteraCamposStock(l, out msg);
                        if (!linhaAlterada)
                        {
                            saiMensagem = "Erro ao atualizar linha! Erro;" + msg;
                            return new List<int>();
                        }

                        // The guide line is linked using inGuia_Codigo, but the order line is
                        // gated on inEncomenda_Numero and linked with inEncomenda_Codigo.
                        if (l.inGuia_Codigo > 0)
                        {
                            var guiaAlterada = logicaLinhasGuia.AlteraCamposLinha(l.inDocumento_Numero, l.teDocumento_Tipo, l.inCodigo, l.inGuia_Codigo, out msg);
                            if (!guiaAlterada)
                            {
                                saiMensagem = "Erro ao atualizar linha! Erro;" + msg;
                                return new List<int>();
                            }
                        }
                        if (l.inEncomenda_Numero > 0)
                        {
                            var encomendaAlterada = logicaLinhasEncomenda.AlteraCamposLinha(l.inDocumento_Numero, l.teDocumento_Tipo, l.inCodigo, l.inEncomenda_Codigo, out msg);
                            if (!encomendaAlterada)
                            {
                                saiMensagem = "Erro ao atualizar linha! Erro;" + msg;
                                return new List<int>();
                            }
                        }
                    }
                    else
                    {
                        // No stock change. The order and guide flags found above are copied onto
                        // the line and saved with its id.
                        l.loEncomenda_Entrada = encomenda.loEncomenda_Entrada;
                        l.loEncomenda_Saida = encomenda.loEncomenda_Saida;
                        l.loGuia_Entrada = guia.loGuia_Entrada;
                        l.loGuia_Saida = guia.loGuia_Saida;
                        l.inCodigo = ids[j];
                        var linhaAlterada = AlteraCamposStock(l, out msg);
                        if (!linhaAlterada)
                        {
                            saiMensagem = "Erro ao atualizar linha! Erro;" + msg;
                            return new List<int>();
                        }
                        if (l.inGuia_Codigo > 0)
                        {
                            var guiaAlterada = logicaLinhasGuia.AlteraCamposLinha(l.inDocumento_Numero, l.teDocumento_Tipo, l.inCodigo, l.inGuia_Codigo, out msg);
                            if (!guiaAlterada)
                            {
                                saiMensagem = "Erro ao atualizar linha! Erro;" + msg;
                                return new List<int>();
                            }
                        }
                        if (l.inEncomenda_Numero > 0)
                        {
                            var encomendaAlterada = logicaLinhasEncomenda.AlteraCamposLinha(l.inDocumento_Numero, l.teDocumento_Tipo, l.inCodigo, l.inEncomenda_Codigo, out msg);
                            if (!encomendaAlterada)
                            {
                                saiMensagem = "Erro ao atualizar linha! Erro;" + msg;
                                return new List<int>();
                            }
                        }
                    }
                    // Reached only when the line was fully processed; every failure above has
                    // already returned.
                    j++;
                }
            }
            // Requisition counts move for every article line whose loStock is clear. Order and
            // guide flags are ignored here, and the lines themselves are not updated.
            if (doc.loRequisicoes_Movimenta)
            {
                var logicaArtigos = new tbArtigos_Logic(con);
                var logicaStock = new tbStocks_Logic(con);
                var adicionado = false;
                foreach (var l in modelo)
                {
                    if (l.inArtigo <= 0)
                    {
                        continue;
                    }
                    var a = logicaArtigos.DevolveStokcArtigo(l.inArtigo);
                    // Lines with no article were skipped above. Here, articles with loStock set
                    // are skipped as well.
                    if (!a.loStock)//o artigo nao e serviço
                    {
                        var listaStock = logicaStock.DevolveRegistos(l.inArtigo, l.byArmazem);
                        var linhaStock = new tbStocks_Model();
                        if (!listaStock.Any())//o artigo nao existe na tabela de stock
                        {
                            var stockNovo = new tbStocks_Model
                            {
                                inArtigo = l.inArtigo,
                                byArmazem = l.byArmazem,
                                dhData_Saida = System.DateTime.Now,
                                nuPreEncomendas_Fornecedor_Desconto = 0m,
                                nuPreEncomendas_Cliente_Quantidade = 0m,
                                nuPreEncomendas_Cliente_Desconto = 0m,
                                inPreEncomendas_Cliente_Codigo = 0,
                                inPreEncomendas_Fornecedor_Codigo = 0,
                                moPreEncomendas_Cliente_Preco = 0m,
                                moPreEncomendas_Fornecedor_Preco = 0m,
                                nuAcerto_Stock_Real = 0.001m,
                                nuEncomendas = 0m,
                                nuFalta = 0m,
                                nuPedidos = 0m,
                                nuPreEncomendas_Fornecedor_Quantidade = 0m,
                                nuRequisicoes = 0m,
                                nuStock = 0m,
                                nuStock_Maximo = 0m,
                                nuStock_Minimo = 0m,
                                nuStock_Transito = 0m,
                                teLocalizacao = string.Empty,
                                tePreEncomendas_Fornecedor_Referencia = string.Empty,
                            };
                            string msg;
                            adicionado = logicaStock.NovoRegisto(stockNovo, out msg);
                            if (!adicionado)
                            {
                                saiMensagem = "Erro ao adicionar linha stock! Erro;" + msg;
                                return new List<int>();
                            }
                            linhaStock = stockNovo;
                        }
                        else
                        {
                            linhaStock = listaStock.FirstOrDefault();
                        }
                        // Entry documents add the quantity to nuRequisicoes and others subtract
                        // it, in both the stock record and the article.
                        if (doc.loRequisicoes_Entrada)
                        {
                            linhaStock.nuRequisicoes += (decimal)l.nuQuantidade;
                            a.nuRequisicoes += l.nuQuantidade;

                        }
                        else
                        {
                            linhaStock.nuRequisicoes -= (decimal)l.nuQuantidade;
                            a.nuRequisicoes -= l.nuQuantidade;
                        }

                        adicionado = logicaStock.AtualizaRegisto(linhaStock, out string msg3);
                        if (!adicionado)
                        {
                            saiMensagem = "Erro ao atualizar linha stock! Erro;" + msg3;
                            return new List<int>();
                        }

                        adicionado = logicaArtigos.AlteraStockArtigo(a, out string msg2);
                        if (!adicionado)
                        {
                            saiMensagem = "Erro ao atualizar linha artigo! Erro;" + msg2;
                            return new List<int>();
                        }
                    }
                }
            }
            // Holds one id per input line, in insert order.
            return ids;
        }

        /// <summary>
        /// Passes every filter on to the data layer together with the path of the
        /// tbVendas_Linhas.sql query file.
        /// </summary>
        public List<tbVendas_Linhas_Model> DevolveRegistos(int inCodigo, int inDocumento_Numero, string teDocumento_Tipo, string teReferencia, string teDescricao, int inEntidade, string tePosicao)
        {
            string caminhoSql = pastaFicheirosSql + "tbVendas_Linhas.sql";
            return tbVendas_LinhasDal.DevolveRegistos(inCodigo, inDocumento_Numero, teDocumento_Tipo, teReferencia, teDescricao, inEntidade, tePosicao, caminhoSql);
        }
        /// <summary>
        /// Direct pass-through to the data layer. No SQL file path is passed here.
        /// </summary>
        public List<tbVendas_Linhas_Simples_Model> DevolveRegistosMatricula(int inDocumento_Numero, string teDocumento_Tipo, string matricula)
        {
            return tbVendas_LinhasDal.DevolveRegistosMatricula(inDocumento_Numero, teDocumento_Tipo, matricula);
        }

        /// <summary>
        /// Direct pass-through. apagaSeQuantidadeZero is handed on to the data layer unchanged.
        /// </summary>
        public bool AlteraLinha(tbVendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return tbVendas_LinhasDal.AlteraLinha(modelo, apagaSeQuantidadeZero, out saiMensagem);
        }


        /// <summary>
        /// Writes the stock-related fields of an existing line. AdicionaLinha calls it after
        /// setting inCodigo to the inserted id.
        /// </summary>
        public bool AlteraCamposStock(tbVendas_Linhas_Model modelo, out string saiMensagem)
        {
            return tbVendas_LinhasDal.AlteraCamposStock(modelo, out saiMensagem);
        }
        public bool AlteraLinhaZensazo(tbVendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return tbVendas_LinhasDal.AlteraLinhaZensazo(modelo, apagaSeQuantidadeZero, out saiMensagem);
        }

        /// <summary>
        /// Inserts lines without any stock or requisition handling. Unlike AdicionaLinha, the
        /// setting is read even outside a web request, and bool.Parse throws on a value it cannot
        /// parse.
        /// </summary>
        public List<int> AdicionaLinha_Diversos(List<tbVendas_Linhas_Model> modelo, out string saiMensagem)
        {
            var executaProcedureNULL = (bool.Parse(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor));
            return tbVendas_LinhasDal.AdicionaLinha_Diversos(modelo, executaProcedureNULL, out saiMensagem);
        }

        /// <summary>
        /// Updates the lines one by one and stops at the first failure. Lines updated before it
        /// keep their changes. An empty list returns false.
        /// </summary>
        public bool AlteraCamposCompra(List<tbVendas_Linhas_Model> listaLinhas, out string saiMensagem)
        {
            var resultado = false;
            var msg = "";
            if (!listaLinhas.Any())
            {
                saiMensagem = "Sem linhas a atualizar!";
                return false;
            }
            foreach (var item in listaLinhas)
            {
                // msg is passed by ref and shared across iterations, so the data layer can read or
                // overwrite the previous line's text.
                resultado = tbVendas_LinhasDal.AlteraCamposCompra(item, ref msg);
                if (!resultado)
                {
                    saiMensagem = string.Format("Erro ao atualizar linha {0}. ", item.inNumero_Linha) + msg;
                    return false;
                }
            }
            saiMensagem = "";
            return true;
        }

        /// <summary>
        /// Deletes the line row only; stock is not touched. ApagaLinha(int) calls this after it
        /// restores stock.
        /// </summary>
        public bool ApagaLinha(tbVendas_Linhas_Model modelo, out string saiMensagem)
        {
            return tbVendas_LinhasDal.ApagaLinha(modelo, out saiMensagem);
        }

        /// <summary>
        /// Deletes a line by id after undoing the stock movement its document type caused. Returns
        /// false with a message when the line or the document type is not found, or when any save
        /// fails.
        /// </summary>
        public bool ApagaLinha(int inCodigo, out string saiMensagem)
        {
            var adicionado = false;
            var msg = "";

            var l = DevolveRegistos(inCodigo, 0, string.Empty, string.Empty, string.Empty, 0, string.Empty).FirstOrDefault();
            if (l == null)
            {
                saiMensagem = "Linha não encontrada!";
                return false;
            }

            var logicaDoc = new tbCCCliDocumentos_Logic(con);
            var doc = logicaDoc.DevolveRegistos(l.teDocumento_Tipo).FirstOrDefault();
            if (doc == null)
            {
                saiMensagem = "Documento nao identificado!";
                return false;
            }
            // Reverses the stock movement of the document type; articles with loStock set are not
            // changed. Requisition totals are not reversed.
            if (l.inArtigo > 0 && doc.loStock_Movimenta)
            {
                // These use con, so they connect to the same database as the line.
                var logicaArtigos = new tbArtigos_Logic(con);
                // Loaded with DevolveArtigoGenerico and saved below with AtualizaRegisto, whereas
                // AdicionaLinha uses DevolveStokcArtigo and AlteraStockArtigo.
                var a = logicaArtigos.DevolveArtigoGenerico(l.inArtigo);
                var logicaStock = new tbStocks_Logic(con);
                var listaStock = logicaStock.DevolveRegistos(l.inArtigo, l.byArmazem);
                var linhaStock = new tbStocks_Model();
                // The stock record is created and saved even when the article's loStock is set. In
                // that case it is saved with its quantities unchanged.
                if (!listaStock.Any())//o artigo nao existe na tabela de stock
                {
                    var stockNovo = new tbStocks_Model
                    {
                        inArtigo = l.inArtigo,
                        byArmazem = l.byArmazem,
                        dhData_Saida = System.DateTime.Now,
                        nuPreEncomendas_Fornecedor_Desconto = 0m,
                        nuPreEncomendas_Cliente_Quantidade = 0m,
                        nuPreEncomendas_Cliente_Desconto = 0m,
                        inPreEncomendas_Cliente_Codigo = 0,
                        inPreEncomendas_Fornecedor_Codigo = 0,
                        moPreEncomendas_Cliente_Preco = 0m,
                        moPreEncomendas_Fornecedor_Preco = 0m,
                        nuAcerto_Stock_Real = 0.001m,
                        nuEncomendas = 0m,
                        nuFalta = 0m,
                        nuPedidos = 0m,
                        nuPreEncomendas_Fornecedor_Quantidade = 0m,
                        nuRequisicoes = 0m,
                        nuStock = 0m,
                        nuStock_Maximo = 0m,
                        nuStock_Minimo = 0m,
                        nuStock_Transito = 0m,
                        teLocalizacao = string.Empty,
                        tePreEncomendas_Fornecedor_Referencia = string.Empty,
                    };
                    adicionado = logicaStock.NovoRegisto(stockNovo, out msg);
                    if (!adicionado)
                    {
                        saiMensagem = "Erro ao adicionar linha stock! Erro;" + msg;
                        return false;
                    }
                    linhaStock = stockNovo;
                }
                else
                {
                    linhaStock = listaStock.FirstOrDefault();
                }
                if (!a.loStock)
                {
                    // The signs are the reverse of AdicionaLinha. For example, deleting an entry
                    // line of 4 against nuStock 10 leaves 6.
                    if (doc.loStock_Entrada)
                    {
                        linhaStock.nuStock -= (decimal)l.nuQuantidade;
                        a.nuStock_Real -= l.nuQuantidade;
                    }
                    else
                    {
                        linhaStock.nuStock += (decimal)l.nuQuantidade;
                        a.nuStock_Real += l.nuQuantidade;
                    }
                }

                adicionado = logicaStock.AtualizaRegisto(linhaStock, out msg);
                if (!adicionado)
                {
                    saiMensagem = "Erro ao atualizar linha stock! Erro;" + msg;
                    return false;
                }

                adicionado = logicaArtigos.AtualizaRegisto(a, out msg);
                if (!adicionado)
                {
                    saiMensagem = "Erro ao atualizar linha artigo! Erro;" + msg;
                    return false;
                }
            }

            // The line is deleted only after the stock and article are restored. If the delete
            // fails, the stock has already been changed.
            adicionado = ApagaLinha(new tbVendas_Linhas_Model() { inCodigo = inCodigo }, out msg);
            if (!adicionado)
            {
                saiMensagem = "Erro ao apgar linha! " + msg;
                return false;
            }
            // Success is reported with an empty message.
            saiMensagem = "";
            return true;
        }
    }
}
