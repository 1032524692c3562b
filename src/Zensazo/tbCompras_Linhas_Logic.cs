/*
 * Registers purchase document lines and then applies their stock effects; the other methods pass
 * queries and edits straight to tbCompras_Linhas_Dal. AdicionaLinha inserts all lines through the
 * Dal and looks up the document type of the first line in tbCCForDocumentos_Logic. It then walks
 * the lines once to move stock quantities and link guide and order lines, and a second time to
 * move requisition counts. The first pass matches the codes returned by the insert to lines by
 * position. Any failed step returns an empty list and sets saiMensagem, and no step here undoes
 * writes made before the failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Gestoc;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbCompras_Linhas_Logic
    {
        private tbCompras_Linhas_Dal tbCompras_LinhasDal;
        /// <summary>
        /// Folder holding the SQL files handed to the Dal. Outside a web request
        /// HttpContext.Current is null, so it falls back to the application's base directory and
        /// the class also works from non-web hosts.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current != null ? System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/") : AppDomain.CurrentDomain.BaseDirectory + @"Querys/Gestoc/";
        /// <summary>
        /// Used by AdicionaLinha to read the Global_TabelasLinhas_ExecutaProcedureNULL setting.
        /// </summary>
        private readonly GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();

        /// <summary>
        /// Connection string kept so AdicionaLinha can build the other logic classes it calls
        /// against the same database as the Dal.
        /// </summary>
        private string con = "";

        /// <summary>
        /// Reads the connection string from the Global_ConnectionGestoc configuration entry, once
        /// for the field and once more for the Dal.
        /// </summary>
        public tbCompras_Linhas_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbCompras_LinhasDal = new tbCompras_Linhas_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        }

        /// <summary>
        /// The given connection string is used for the Dal and for every logic class AdicionaLinha
        /// creates.
        /// </summary>
        public tbCompras_Linhas_Logic(string con)
        {
            this.con = con;
            tbCompras_LinhasDal = new tbCompras_Linhas_Dal(con);
        }

        /// <summary>
        /// Returns the inserted line codes in input order, or an empty list on any failure, with
        /// saiMensagem set by the Dal or by the step that failed. The input items are mutated:
        /// inCodigo and the entry, exit, order and guide flags are written onto each processed
        /// line.
        /// </summary>
        public List<int> AdicionaLinha(List<tbCompras_Linhas_Model> modelo, out string saiMensagem)
        {
            // An empty input returns before any configuration is read; a null list throws here.
            if (!modelo.Any())
            {
                saiMensagem = "Sem linhas a registar";
                return new List<int>();
            }

            var devolve = new List<int>();
            // bool.Parse accepts only true or false, ignoring case and surrounding whitespace, and
            // throws on anything else, including null.
            var executaProcedures = bool.Parse(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor);
            var numeradoresAtualizados = Convert.ToBoolean(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("global_NumeradoresAtualizados").Valor);

            // The setting picks which Dal insert routine runs; both get the same lines and
            // procedure flag, and the code below reads each result as one code per line, by
            // position.
            if (numeradoresAtualizados)
            {
                devolve = tbCompras_LinhasDal.AdicionaLinhaNumeradoresAtualizados(modelo, executaProcedures, out saiMensagem);
            }
            else
            {
                devolve = tbCompras_LinhasDal.AdicionaLinha(modelo, executaProcedures, out saiMensagem);
            }

            // Fewer codes than lines stops the method before any stock work, and saiMensagem keeps
            // whatever the Dal set; with 3 lines and 2 codes an empty list is returned here.
            if (devolve == null || devolve.Count < modelo.Count)
            {
                return new List<int>();
            }

            // Only the first line's document type is looked up, so the movement rules for the
            // whole batch come from that one type.
            var primeiraLinha = modelo.First();

            var documentosLogic = new tbCCForDocumentos_Logic(con);
            var documento = documentosLogic.DevolveRegistos(primeiraLinha.teDocumento_Tipo).FirstOrDefault();

            // The lines were already inserted by this point; the empty list only reports the
            // failure to the caller.
            if (documento == null)
            {
                saiMensagem = "Documento nao identificado!";
                return new List<int>();
            }
            // Stock pass, run only when the document type moves stock; the requisition pass below
            // is independent and may run as well.
            if (documento.loStock_Movimenta)
            {
                var artigosLogic = new tbArtigos_Logic(con);
                var stockLogic = new tbStocks_Logic(con);
                var guiasLogic = new tbCompras_Guias_Linhas_Logic(con);
                var encomendasLogic = new tbCompras_Encomendas_Linhas_Logic(con);
                bool operacaoEfectuada = false;

                // Index into the returned codes, one per input line. It advances for every line,
                // including skipped lines (inArtigo <= 0), so the mapping stays aligned.
                int indiceLinha = 0;

                foreach (var item in modelo)
                {
                    if (item.inArtigo <= 0)
                    {
                        indiceLinha++;
                        continue;
                    }

                    tbArtigoStock_Model artigoLinha = artigosLogic.DevolveStokcArtigo(item.inArtigo);


                    // The default model keeps all order flags false when the line has no order
                    // number, so the condition below treats the line as unlinked; the guide model
                    // works the same way.
                    tbCompras_Encomendas_Simplificado_Model encomendaLinha = new tbCompras_Encomendas_Simplificado_Model();
                    if (item.inEncomenda_Numero > 0)
                    {
                        encomendaLinha = encomendasLogic.DevolveRegistos_Simplificado(item.inEncomenda_Numero, item.teEncomenda_Tipo).FirstOrDefault();
                    }

                    tbCompras_Guias_Simplificado_Model guiaLinha = new tbCompras_Guias_Simplificado_Model();
                    if (item.inGuia_Numero > 0)
                    {
                        guiaLinha = guiasLogic.DevolveRegistos_Simplificado(item.inGuia_Numero, item.teGuia_Tipo).FirstOrDefault();
                    }


                    // Quantities move only when the article's loStock flag is false and neither
                    // the linked order nor the guide is flagged as entry or exit; otherwise the
                    // else branch just copies those flags onto the line.
                    if (!artigoLinha.loStock && !encomendaLinha.loEncomenda_Entrada && !encomendaLinha.loEncomenda_Saida && !guiaLinha.loGuia_Entrada && !guiaLinha.loGuia_Saida)
                    {
                        List<tbStocks_Model> stock = stockLogic.DevolveRegistos(item.inArtigo, item.byArmazem);

                        tbStocks_Model stockLinha;
                        // With no stock row yet for this article and warehouse, one is inserted
                        // with zero counts and then updated below like an existing row.
                        if (!stock.Any())
                        {
                            // decimal.Parse uses the current culture for "0,001": a comma decimal
                            // separator gives 0.001, while a comma group separator, as in en-US,
                            // gives 1.
                            var novaLinhaStock = new tbStocks_Model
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
                            string saiMensagemStock;
                            operacaoEfectuada = stockLogic.NovoRegisto(novaLinhaStock, out saiMensagemStock);
                            if (!operacaoEfectuada)
                            {
                                saiMensagem = "Erro ao adicionar linha stock! Erro;" + saiMensagemStock;
                                return new List<int>();
                            }
                            // The inserted object itself becomes the row to update, so
                            // AtualizaRegisto writes the quantity change below.
                            stockLinha = novaLinhaStock;
                        }
                        else
                        {
                            // When several rows match, only the first is moved.
                            stockLinha = stock.FirstOrDefault();
                        }

                        // Example: quantity 5 on a row with nuStock 12 gives 17 for an entry
                        // document and 7 for an exit one. The article's real stock moves by the
                        // same amount, and the line is marked as entry or exit for
                        // AlteraCamposStock.
                        if (documento.loStock_Entrada)
                        {
                            stockLinha.nuStock += (decimal)item.nuQuantidade;
                            artigoLinha.nuStock_Real += item.nuQuantidade;
                            item.loDocumento_Entrada = true;
                        }
                        else
                        {
                            stockLinha.nuStock -= (decimal)item.nuQuantidade;
                            artigoLinha.nuStock_Real -= item.nuQuantidade;
                            item.loDocumento_Saida = true;
                        }

                        string saiMensagemStockAtualiza;
                        // The stock row is written before the article, so if the article write
                        // fails the stock row already holds the new count.
                        operacaoEfectuada = stockLogic.AtualizaRegisto(stockLinha, out saiMensagemStockAtualiza);
                        if (!operacaoEfectuada)
                        {
                            saiMensagem = "Erro ao atualizar linha stock! Erro;" + saiMensagemStockAtualiza;
                            return new List<int>();
                        }

                        string saiMensagemArtigoAtualiza;
                        operacaoEfectuada = artigosLogic.AlteraStockArtigo(artigoLinha, out saiMensagemArtigoAtualiza);
                        if (!operacaoEfectuada)
                        {
                            saiMensagem = "Erro ao atualizar linha artigo! Erro;" + saiMensagemArtigoAtualiza;
                            return new List<int>();
                        }

                        // The generated code must be set before AlteraCamposStock and the guide
                        // and order updates, which identify the line by inCodigo.
                        item.inCodigo = devolve[indiceLinha];

                        string saiMensagemCamposStock;
                        bool camposAlterados = AlteraCamposStock(item, out saiMensagemCamposStock);
                        if (!camposAlterados)
                        {
                            saiMensagem = "Erro ao atualizar linha! Erro;" + saiMensagemCamposStock;
                            return new List<int>();
                        }

                        // Guide linkage is keyed on inGuia_Codigo, while the guide lookup above
                        // used inGuia_Numero. The order linkage below is keyed on
                        // inEncomenda_Numero and passes inEncomenda_Codigo.
                        if (item.inGuia_Codigo > 0)
                        {
                            string saiMensagemCamposLinhaGuia;
                            var operacao = guiasLogic.AlteraCamposLinha(item.inDocumento_Numero, item.teDocumento_Tipo, item.inCodigo,
                                item.inGuia_Codigo, out saiMensagemCamposLinhaGuia);
                            if (!operacao)
                            {
                                saiMensagem = "Erro ao atualizar linha! Erro;" + saiMensagemCamposLinhaGuia;
                                return new List<int>();
                            }
                        }

                        if (item.inEncomenda_Numero > 0)
                        {
                            string saiMensagemCamposLinhaEncomenda;
                            var operacao = encomendasLogic.AlteraCamposLinha(item.inDocumento_Numero, item.teDocumento_Tipo, item.inCodigo,
                                item.inEncomenda_Codigo, out saiMensagemCamposLinhaEncomenda);
                            if (!operacao)
                            {
                                saiMensagem = "Erro ao atualizar linha! Erro;" + saiMensagemCamposLinhaEncomenda;
                                return new List<int>();
                            }
                        }

                    }
                    else
                    {
                        // This branch covers an article with loStock set or a linked order or
                        // guide carrying its own entry or exit flag. No quantity moves; the flags
                        // are copied onto the line, which is still saved and linked as in the
                        // branch above.
                        item.loEncomenda_Entrada = encomendaLinha.loEncomenda_Entrada;
                        item.loEncomenda_Saida = encomendaLinha.loEncomenda_Saida;
                        item.loGuia_Entrada = guiaLinha.loGuia_Entrada;
                        item.loGuia_Saida = guiaLinha.loGuia_Saida;
                        item.inCodigo = devolve[indiceLinha];

                        string saiMensagemCamposStock;
                        bool camposAlterados = AlteraCamposStock(item, out saiMensagemCamposStock);
                        if (!camposAlterados)
                        {
                            saiMensagem = "Erro ao atualizar linha! Erro;" + saiMensagemCamposStock;
                            return new List<int>();
                        }

                        if (item.inGuia_Codigo > 0)
                        {
                            string saiMensagemCamposLinhaGuia;
                            var operacao = guiasLogic.AlteraCamposLinha(item.inDocumento_Numero, item.teDocumento_Tipo, item.inCodigo,
                                item.inGuia_Codigo, out saiMensagemCamposLinhaGuia);
                            if (!operacao)
                            {
                                saiMensagem = "Erro ao atualizar linha! Erro;" + saiMensagemCamposLinhaGuia;
                                return new List<int>();
                            }
                        }

                        if (item.inEncomenda_Numero > 0)
                        {
                            string saiMensagemCamposLinhaEncomenda;
                            var operacao = encomendasLogic.AlteraCamposLinha(item.inDocumento_Numero, item.teDocumento_Tipo, item.inCodigo,
                                item.inEncomenda_Codigo, out saiMensagemCamposLinhaEncomenda);
                            if (!operacao)
                            {
                                saiMensagem = "Erro ao atualizar linha! Erro;" + saiMensagemCamposLinhaEncomenda;
                                return new List<int>();
                            }
                        }
                    }
                    // Advanced once per processed line so the next item reads the next returned
                    // code.
                    indiceLinha++;
                }
            }

            // Requisition pass: walks every line again and moves nuRequisicoes instead of nuStock,
            // checking only the article's loStock flag. Guide and order flags play no part, and
            // the lines themselves are not updated here.
            if (documento.loPedidos_Movimenta)
            {
                var artigosLogic = new tbArtigos_Logic(con);
                var stockLogic = new tbStocks_Logic(con);

                bool operacaoEfectuada = false;

                foreach (var item in modelo)
                {
                    if (item.inArtigo <= 0)
                        continue;

                    tbArtigoStock_Model artigoLinha = artigosLogic.DevolveStokcArtigo(item.inArtigo);

                    if (!artigoLinha.loStock)
                    {
                        List<tbStocks_Model> stock = stockLogic.DevolveRegistos(item.inArtigo, item.byArmazem);

                        tbStocks_Model stockLinha;
                        if (!stock.Any())
                        {
                            var novaLinhaStock = new tbStocks_Model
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
                            string saiMensagemStock;
                            operacaoEfectuada = stockLogic.NovoRegisto(novaLinhaStock, out saiMensagemStock);
                            if (!operacaoEfectuada)
                            {
                                saiMensagem = "Erro ao adicionar linha stock! Erro;" + saiMensagemStock;
                                return new List<int>();
                            }
                            stockLinha = novaLinhaStock;
                        }
                        else
                        {
                            stockLinha = stock.FirstOrDefault();
                        }


                        // Example: quantity 4 raises both the row's and the article's
                        // nuRequisicoes by 4 when the document type has loPedidos_Entrada set, and
                        // lowers them by 4 otherwise.
                        if (documento.loPedidos_Entrada)
                        {
                            stockLinha.nuRequisicoes += (decimal)item.nuQuantidade;
                            artigoLinha.nuRequisicoes += item.nuQuantidade;
                        }
                        else
                        {
                            stockLinha.nuRequisicoes -= (decimal)item.nuQuantidade;
                            artigoLinha.nuRequisicoes -= item.nuQuantidade;
                        }

                        string saiMensagemStockAtualiza;
                        operacaoEfectuada = stockLogic.AtualizaRegisto(stockLinha, out saiMensagemStockAtualiza);
                        if (!operacaoEfectuada)
                        {
                            saiMensagem = "Erro ao atualizar linha stock! Erro;" + saiMensagemStockAtualiza;
                            return new List<int>();
                        }

                        string saiMensagemArtigoAtualiza;
                        operacaoEfectuada = artigosLogic.AlteraStockArtigo(artigoLinha, out saiMensagemArtigoAtualiza);
                        if (!operacaoEfectuada)
                        {
                            saiMensagem = "Erro ao atualizar linha artigo! Erro;" + saiMensagemArtigoAtualiza;
                            return new List<int>();
                        }
                    }
                }
            }
            // Also reached when the document type moves neither stock nor requisitions, giving
            // just the inserted codes.
            return devolve;
        }

        /// <summary>
        /// Hands the filters and the path of tbCompras_Linhas.sql to the Dal and returns its result
        /// unchanged.
        /// </summary>
        public List<tbCompras_Linhas_Model> DevolveRegistos(int inCodigo, int inDocumento_Numero, string teDocumento_Tipo,
            string teReferencia, string teDescricao, int inEntidade, string tePosicao)
        {
            var ficheiroSql = pastaFicheirosSql + "tbCompras_Linhas.sql";
            return tbCompras_LinhasDal.DevolveRegistos(inCodigo, inDocumento_Numero, teDocumento_Tipo, teReferencia, teDescricao, inEntidade, tePosicao, ficheiroSql);
        }

        /// <summary>
        /// Direct pass-through to the Dal; unlike AdicionaLinha, no stock, requisition, guide or
        /// order update is made here.
        /// </summary>
        public bool AlteraLinha(tbCompras_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return tbCompras_LinhasDal.AlteraLinha(modelo, apagaSeQuantidadeZero, out saiMensagem);
        }

        /// <summary>
        /// Same signature as AlteraLinha but calls the Dal's AlteraLinhaGestoc routine.
        /// </summary>
        public bool AlteraLinhaGestoc(tbCompras_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return tbCompras_LinhasDal.AlteraLinhaGestoc(modelo, apagaSeQuantidadeZero, out saiMensagem);
        }

        /// <summary>
        /// Also called by AdicionaLinha once a line has its code, to save the flags set on it.
        /// </summary>
        public bool AlteraCamposStock(tbCompras_Linhas_Model modelo, out string saiMensagem)
        {
            return tbCompras_LinhasDal.AlteraCamposStock(modelo, out saiMensagem);
        }

        /// <summary>
        /// Goes to the Dal only; this class reverses no stock or requisition counts on delete.
        /// </summary>
        public bool ApagaLinha(tbCompras_Linhas_Model modelo, out string saiMensagem)
        {
            return tbCompras_LinhasDal.ApagaLinha(modelo, out saiMensagem);
        }

        /// <summary>
        /// Forwards the sale link values to the Dal for the line given by type and number.
        /// </summary>
        public bool AlteraCamposVenda(string teLinha_Tipo, int inLinha_Numero, string teVenda_Tipo, int inVenda_Numero, int byVenda_Tipo, out string saiMensagem)
        {
            return tbCompras_LinhasDal.AlteraCamposVenda(teLinha_Tipo, inLinha_Numero, teVenda_Tipo, inVenda_Numero, byVenda_Tipo, out saiMensagem);
        }
    }
}
