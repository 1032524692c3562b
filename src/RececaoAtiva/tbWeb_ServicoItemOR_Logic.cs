/*
 * Keeps the service records attached to a sales document in step with that document's lines.
 * AdicionaRegisto inserts a record, counts the records now held for the same document and
 * reference, then either sets the matching sale, guia or order line to that count or creates a
 * one-unit line. ApagaServicoOR deletes a record and lowers the matching line by one. The line
 * table touched depends on the level returned for the document type code. Lines are matched on
 * document number, type, reference and a description taken from the article or, failing that, from
 * the service item.
 */
using Dal.RececaoAtiva;
using Logic.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using Model.RececaoAtiva;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Logic.RececaoAtiva
{
    public class tbWeb_ServicoItemOR_Logic
    {
        /// <summary>
        /// Both fields are set when the instance is built, so construction reads the
        /// Global_ConnectionGestoc configuration entry and needs HttpContext.Current, that is, a
        /// live web request.
        /// </summary>
        private readonly tbWeb_ServicoItemOR_Dal tbWeb_ServicoItemORDal = new tbWeb_ServicoItemOR_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RececaoAtiva/");

        /// <summary>
        /// Devolve registos na tabela tbWeb_ServicoItemOR
        /// </summary>
        /// <param name="id">Id do servicoItemOr</param>
        /// <param name="docTipo">Tipo de documento</param>
        /// <param name="docNum">Numero do documento</param>
        /// <param name="referencia">Referencia do artigo</param>
        /// <returns>Lista de serviços do documento</returns>
        public List<tbWeb_ServicoItemOR_Model> DevolveRegistos(int id, string docTipo, int docNum, string referencia)
        {
            // Only this query passes a SQL file path; GetServicosOR below calls the DAL without
            // one.
            string pathFicheiroSql = pastaFicheirosSql + "tbWeb_ServicoItemOR.sql";
            return tbWeb_ServicoItemORDal.DevolveRegistos(id, docTipo, docNum, referencia, pathFicheiroSql);
        }

        public List<tbWeb_ServicoItemOR_Model> GetServicosOR(string docTipo, int docNum)
        {
            return tbWeb_ServicoItemORDal.GetServicosOR(docTipo, docNum);
        }

        /// <summary>
        /// Returns false with the DAL's message when the delete fails. Otherwise it returns the
        /// result of the line update, or true for document levels other than 0, 1 and 2, which get
        /// no line change.
        /// </summary>
        public bool ApagaServicoOR(int Id, string tipoDoc, int numeroDoc, string referencia, out string saiMensagem)
        {
            bool res = false;
            string descricao = string.Empty;
            res = tbWeb_ServicoItemORDal.ApagaRegisto(Id, out saiMensagem);
            if (!res)
                return false;
            // The record is already deleted when the steps below run, and a false from them is
            // returned without restoring it.
            int nivelDoc = new tbCCCliDocumentos_Logic().DevolveNivelDocumento_PorCodigo(tipoDoc);

            // The article is looked up by reference alone; its designation must match the
            // teDescricao that AdicionaRegisto wrote, or the line lookup below finds nothing.
            List<tbArtigos_Model> artigos = new tbArtigos_Logic().DevolveRegistos(0, referencia, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, string.Empty, true, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, out int nRegT);
            // When no article matches, the description falls back to the service item's
            // Referencia, as in AdicionaRegisto. First throws InvalidOperationException if no
            // service item has that reference either.
            if (artigos.Any())
                descricao = artigos.First().teDesignacao;
            else
                descricao = new tbWeb_ServicoItem_Logic().DevolveRegistos(0, 0, new List<string> { referencia }).First().Referencia;
            switch (nivelDoc)
            {
                case 0: //Venda
                    tbVendas_Linhas_Logic vendas_Linhas_Logic = new tbVendas_Linhas_Logic();
                    // Index [0] throws ArgumentOutOfRangeException when no line matches.
                    // Subtracting 1 undoes one record: a line at 3 after three additions drops to
                    // 2. With one record left the quantity becomes 0 and the line is passed to
                    // AlteraLinha, not removed here.
                    tbVendas_Linhas_Model linhasModel = vendas_Linhas_Logic.DevolveRegistos(0, numeroDoc, tipoDoc, referencia, descricao, 0, string.Empty)[0];
                    linhasModel.nuQuantidade -= 1;
                    res = new tbVendas_Linhas_Logic().AlteraLinha(linhasModel, true, out saiMensagem);
                    break;
                case 1: //Guia
                    tbVendas_Guias_Linhas_Logic tbVendas_Guias_Linhas_Logic = new tbVendas_Guias_Linhas_Logic();
                    // This is the same decrement on the guia line, matched the same way.
                    tbVendas_Guias_Linhas_Model linhasGuiaModel = tbVendas_Guias_Linhas_Logic.DevolveRegistos(0, numeroDoc, tipoDoc, referencia, descricao, 0)[0];
                    linhasGuiaModel.nuQuantidade -= 1;
                    res = new tbVendas_Guias_Linhas_Logic().AlteraLinha(linhasGuiaModel, true, out saiMensagem);
                    break;
                case 2: //Encomenda
                    tbVendas_Encomendas_Linhas_Logic encomendas_Linhas_Logic = new tbVendas_Encomendas_Linhas_Logic();
                    // This is the same decrement on the order line, matched the same way.
                    tbVendas_Encomendas_Linhas_Model linhasEncomendaModel = encomendas_Linhas_Logic.DevolveRegistos(0, numeroDoc, tipoDoc, referencia, descricao, 0)[0];
                    linhasEncomendaModel.nuQuantidade -= 1;
                    res = new tbVendas_Encomendas_Linhas_Logic().AlteraLinha(linhasEncomendaModel, true, out saiMensagem);
                    break;
                default:
                    break;
            }
            return res;
        }

        public int AdicionaRegisto(tbWeb_ServicoItemOR_Model modelo, out string saiMensagem)
        {
            // saiMensagem is passed by ref, so it needs a value before the DAL call; "0" is what
            // callers see if the DAL leaves it unchanged.
            saiMensagem = "0";
            int idRegisto = tbWeb_ServicoItemORDal.AdicionaRegisto(modelo, ref saiMensagem);
            // A zero id maps to -1, the failure code used by every early return in this method.
            if (idRegisto == 0) //Ocorreu um erro ao adicionar o registo
                return -1;
            // The count is taken after the insert, so it includes the new record: two earlier
            // records for the same document and reference give qtd = 3.
            int qtd = DevolveRegistos(0, modelo.DocTipo, modelo.DocNum, modelo.Referencia).Count;

            int nivelDoc = new tbCCCliDocumentos_Logic().DevolveNivelDocumento_PorCodigo(modelo.DocTipo);
            // The header is found by document type and number only. When none exists,
            // FirstOrDefault gives null and the next line throws NullReferenceException. Entity
            // and process from the header are copied onto any new line.
            tbVendas_Cabecalhos_Model cabecalhoModel = new tbVendas_Cabecalhos_Logic().DevolveRegistos(new List<int> { },false, new List<string> { modelo.DocTipo }, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, modelo.DocNum, string.Empty, 0, 0, out int nRegTView, string.Empty, string.Empty, 0, 0, null, null, null, null, null, null, null, null, null, null, null).FirstOrDefault();            
            int inEntidade = cabecalhoModel.inEntidade;
            string teProcesso = cabecalhoModel.teProcesso;

            string descricao = string.Empty;
            int inNumero = 0;
            string teCodigo = string.Empty;
            // This is the same article lookup as ApagaServicoOR; the description chosen here
            // decides which line is matched.
            List<tbArtigos_Model> artigos = new tbArtigos_Logic().DevolveRegistos(0, modelo.Referencia, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, string.Empty, true, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, out int nRegT);
            if (artigos.Any())
            {
                descricao = artigos.First().teDesignacao;
                inNumero = artigos.First().inNumero;
                teCodigo = artigos.First().teCodigo;
            }
            else
            {
                // Without an article, First throws when no service item matches either; inNumero
                // becomes -2 and teCodigo stays empty.
                descricao = new tbWeb_ServicoItem_Logic().DevolveRegistos(0, 0, new List<string> { modelo.Referencia }).First().Referencia;
                inNumero = -2;
            }

            // Levels outside 0 to 2 touch no line, and the new id is still returned.
            switch (nivelDoc)
            {
                case 0: //Venda
                    tbVendas_Linhas_Logic vendas_Linhas_Logic = new tbVendas_Linhas_Logic();
                    // The query runs twice, once for Any and once to fetch the line to update.
                    if (vendas_Linhas_Logic.DevolveRegistos(0,modelo.DocNum,modelo.DocTipo,modelo.Referencia,descricao,0, string.Empty).Any()) //Já existe o registo -> Faz update
                    {
                        tbVendas_Linhas_Model linhaModel = vendas_Linhas_Logic.DevolveRegistos(0,modelo.DocNum,modelo.DocTipo,modelo.Referencia,descricao,0,string.Empty).FirstOrDefault();
                        // The quantity is set to the record count, not incremented, so it ends up
                        // equal to the number of stored records.
                        linhaModel.nuQuantidade = qtd;
                        if (!vendas_Linhas_Logic.AlteraLinha(linhaModel, false, out saiMensagem))
                            return -1;
                    }
                    else
                    {
                        // A new line starts at quantity 1 with fixed defaults for warehouse, unit,
                        // dimensions, discounts, VAT rate 23, branch and centre, and is flagged as
                        // an internal service with stock.
                        tbVendas_Linhas_Model linhaModel = new tbVendas_Linhas_Model()
                        {
                            inEntidade = inEntidade,
                            dhData = DateTime.Now,
                            teDocumento_Tipo = modelo.DocTipo,
                            inDocumento_Numero = modelo.DocNum,
                            inArtigo = inNumero,
                            teArtigo_Codigo = teCodigo,
                            teReferencia = modelo.Referencia,
                            teDescricao = descricao,

                            byArmazem = 1,
                            teUnidade = "UNI",
                            nuQuantidade = 1,
                            nuLargura = 1,
                            nuAltura = 1,
                            nuDesconto_Comercial_Percentagem = 0.01F,
                            nuDesconto_Linha_Percentagem = 0.01M,
                            nuDesconto_Percentagem = 0.01M,
                            nuIva_Taxa = 23,

                            loServico_Interno = true,
                            loStock = true,
                            teProcesso = teProcesso,
                            byFilial = 1,
                            inCentro = 1
                        };
                        try
                        {
                            // Success is recognised only by saiMensagem equal to "OK". Any other
                            // message or an exception gives -1, and the service record inserted
                            // above stays in place.
                            vendas_Linhas_Logic.AdicionaLinha(new List<tbVendas_Linhas_Model> { linhaModel }, out saiMensagem);
                            if(saiMensagem!="OK")
                                return -1;
                        }
                        catch
                        {
                            return -1;
                        }
                    }
                    break;
                case 1: //Guia
                    tbVendas_Guias_Linhas_Logic tbVendas_Guias_Linhas_Logic = new tbVendas_Guias_Linhas_Logic();
                    // This follows the same match, update or insert steps as the sale branch, with
                    // the type and number written to teGuia_Tipo and inGuia_Numero.
                    if (tbVendas_Guias_Linhas_Logic.DevolveRegistos(0, modelo.DocNum, modelo.DocTipo, modelo.Referencia, descricao, 0).Any()) //Já existe o registo -> Faz update
                    {
                        tbVendas_Guias_Linhas_Model linhaModel = tbVendas_Guias_Linhas_Logic.DevolveRegistos(0, modelo.DocNum, modelo.DocTipo, modelo.Referencia, descricao, 0).FirstOrDefault();
                        linhaModel.nuQuantidade = qtd;
                        if (!tbVendas_Guias_Linhas_Logic.AlteraLinha(linhaModel, false, out saiMensagem))
                            return -1;
                    }
                    else
                    {
                        tbVendas_Guias_Linhas_Model linhaModel = new tbVendas_Guias_Linhas_Model()
                        {
                            inEntidade = inEntidade,
                            dhData = DateTime.Now,
                            teGuia_Tipo = modelo.DocTipo,
                            inGuia_Numero = modelo.DocNum,
                            inArtigo = inNumero,
                            teArtigo_Codigo = teCodigo,
                            teReferencia = modelo.Referencia,
                            teDescricao = descricao,

                            byArmazem = 1,
                            teUnidade = "UNI",
                            nuQuantidade = 1,
                            nuLargura = 1,
                            nuAltura = 1,
                            nuDesconto_Comercial_Percentagem = 0.01F,
                            nuDesconto_Linha_Percentagem = 0.01M,
                            nuDesconto_Percentagem = 0.01M,
                            nuIva_Taxa = 23,

                            loServico_Interno = true,
                            loStock = true,
                            teProcesso = teProcesso,
                            byFilial = 1,
                            inCentro = 1
                        };
                        try
                        {
                            tbVendas_Guias_Linhas_Logic.AdicionaLinha(new List<tbVendas_Guias_Linhas_Model> { linhaModel }, out saiMensagem);
                            if (saiMensagem != "OK")
                                return -1;
                        }
                        catch(Exception)
                        {
                            return -1;
                        }
                    }
                    break;
                case 2: //Encomenda
                    tbVendas_Encomendas_Linhas_Logic encomendas_Linhas_Logic = new tbVendas_Encomendas_Linhas_Logic();
                    // This follows the same match, update or insert steps as the sale branch, with
                    // the type and number written to teEncomenda_Tipo and inEncomenda_Numero.
                    if (encomendas_Linhas_Logic.DevolveRegistos(0, modelo.DocNum, modelo.DocTipo, modelo.Referencia, descricao, 0).Any()) //Já existe o registo -> Faz update
                    {
                        tbVendas_Encomendas_Linhas_Model linhaModel = encomendas_Linhas_Logic.DevolveRegistos(0, modelo.DocNum, modelo.DocTipo, modelo.Referencia, descricao, 0).FirstOrDefault();
                        linhaModel.nuQuantidade = qtd;
                        if (!encomendas_Linhas_Logic.AlteraLinha(linhaModel, false, out saiMensagem))
                            return -1;
                    }
                    else
                    {
                        tbVendas_Encomendas_Linhas_Model linhaModel = new tbVendas_Encomendas_Linhas_Model()
                        {
                            inEntidade = inEntidade,
                            dhData = DateTime.Now,
                            teEncomenda_Tipo = modelo.DocTipo,
                            inEncomenda_Numero = modelo.DocNum,
                            inArtigo = inNumero,
                            teArtigo_Codigo = teCodigo,
                            teReferencia = modelo.Referencia,
                            teDescricao = descricao,

                            byArmazem = 1,
                            teUnidade = "UNI",
                            nuQuantidade = 1,
                            nuLargura = 1,
                            nuAltura = 1,
                            nuDesconto_Comercial_Percentagem = 0.01F,
                            nuDesconto_Linha_Percentagem = 0.01M,
                            nuDesconto_Percentagem = 0.01M,
                            nuIva_Taxa = 23,

                            loServico_Interno = true,
                            loStock = true,
                            teProcesso = teProcesso,
                            byFilial = 1,
                            inCentro = 1
                        };
                        try
                        {
                            encomendas_Linhas_Logic.AdicionaLinha(new List<tbVendas_Encomendas_Linhas_Model> { linhaModel }, out saiMensagem);
                            if (saiMensagem != "OK")
                                return -1;
                        }
                        catch(Exception)
                        {
                            return -1;
                        }
                    }
                    break;
            }


            return idRegisto;
        }

        /// <summary>
        /// Unlike AdicionaRegisto and ApagaServicoOR, this updates only the service record and
        /// touches no document line.
        /// </summary>
        public bool AtualizaRegisto(tbWeb_ServicoItemOR_Model modelo, out string saiMensagem)
        {
            return tbWeb_ServicoItemORDal.AtualizaRegisto(modelo, out saiMensagem);
        }
    }
}
