/*
 * Publishes an article to a publication, or removes it from one, choosing StandVirtual, CustoJusto
 * or Ebay logic by the publication's inProtocolo value (1, 2 or 3). AdicionaRegisto first requires
 * images, catalog applications, stock and price, and stops at the first one missing. It then calls
 * the protocol class and, for protocols 2 and 3, stores the returned external code in the
 * publication-article table. RemoveRegisto calls the protocol's delete and then deletes the local
 * link for all three protocols. Every protocol outcome writes a row to the article history table,
 * and that insert's result is assigned to saida without changing the returned value.
 */
using System;

namespace Logic.Sucata
{
    public class tbWebS_PublicacoesArtigosLogic
    {
        /// <summary>
        /// Connection string read from configuration when the instance is built, and shared by
        /// every data-access object this instance creates.
        /// </summary>
        private string _con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
       
        /// <summary>
        /// Returns true only when the protocol call succeeds and, for CustoJusto and Ebay, the
        /// local link row is also saved. Validation failures return false with a specific
        /// saiMensagem, while protocol-branch outcomes leave saiMensagem empty and record their
        /// details only in history.
        /// </summary>
        public bool AdicionaRegisto(int idArtigo, int idPublicacao, string user, out string saiMensagem)
        {
            Dal.Gestoc.tbWebS_Publicacoes_Dal dal = new Dal.Gestoc.tbWebS_Publicacoes_Dal(_con);
            // The publication record is fetched up front, but its inProtocolo value is read only
            // after the four checks below pass.
            Model.Gestoc.tbWebS_Publicacoes_Model modelPublicacao = dal.DevolveRegisto(idPublicacao);


            Dal.Gestoc.tbWebS_ArtigosImagens_Dal daImagem = new Dal.Gestoc.tbWebS_ArtigosImagens_Dal(_con);
            // The checks run in the order images, applications, stock, price. The first one
            // missing sets saiMensagem and returns false, so later queries are skipped; e.g. an
            // article with images but no catalog rows returns "Artigo sem aplicacões." without
            // stock or price being queried.
            bool existeImagem = daImagem.ExisteRegisto(idArtigo);


            if (!existeImagem)
            {
                saiMensagem = "Artigo sem imagens.";
                return false;
            }

            Dal.Gestoc.tbWebS_CatalogosArtigos_Dal dalCatl = new Dal.Gestoc.tbWebS_CatalogosArtigos_Dal(_con);
            // ExisteRegisto is called with the article id, so any catalog row for that article
            // counts as having applications.
            bool existeAplicacao = dalCatl.ExisteRegisto(idArtigo);

            if (!existeAplicacao)
            {
                saiMensagem = "Artigo sem aplicacões.";
                return false;
            }

            Dal.Sucata.ArtigosDal dalArt = new Dal.Sucata.ArtigosDal(_con);
            bool existeStock = dalArt.ExisteStock(idArtigo);

            if (!existeStock)
            {
                saiMensagem = "Artigo sem stock.";
                return false;
            }

            // Reuses the same ArtigosDal instance as the stock check.
            bool existePreco = dalArt.ExistePreco(idArtigo);
            if (!existePreco)
            {
                saiMensagem = "Artigo sem preço.";
                return false;
            }






            bool saida = false;
            // An out parameter must be assigned before any return. The protocol branches below
            // never change it again, so callers get an empty message on both success and failure
            // there.
            saiMensagem = "";
            // Protocol 1 is StandVirtual. Unlike the other two branches, this one inserts no
            // publication-article row here, only a history row, and it is the only protocol call
            // that receives the user.
            if (modelPublicacao.inProtocolo == 1)
            {
                Logic.Sucata.Protocolos.StandVirtualLogic logicSt = new Protocolos.StandVirtualLogic();
                // Both out values come back from the protocol call and are used only in the
                // history text.
                saida = logicSt.AdicionRegisto(idArtigo, idPublicacao, user, out string saiCodExt, out string saiCodInt);
                if (saida)
                {
                    Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                    // The publication id and external code are interpolated and saiCodInt is
                    // appended with no separator; e.g. publication 7 with code AB gives
                    // "...publicacao 7 (StandVirtual) com o codigo Externo AB" immediately
                    // followed by saiCodInt.
                    Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                    {
                        inArtigo = idArtigo,
                         teResultado = $"Artigo Publicado com sucesso na publicacao { idPublicacao} (StandVirtual) com o codigo Externo {saiCodExt}" + saiCodInt,
                         teUtilizador = user,
                         dhData = DateTime.Now
                    };
                    string saiMsg = "";
                    // The history insert's result overwrites saida, but the method still returns
                    // true, so a failed history write does not turn a successful publication into
                    // a failure.
                    saida = daTteg.AdiconarRegisto(modelHistt, ref saiMsg);
                    return true;
                }
                else
                {
                    // The protocol call failed; only a history row is written, with saiCodInt as
                    // the detail.
                    Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                    Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                    {
                        inArtigo = idArtigo,
                        teResultado = $"Erro ao publicar (StandVirtual) o artigo" + saiCodInt,
                        teUtilizador = user,
                        dhData = DateTime.Now
                    };
                    string saiMsg = "";
                    saida = daTteg.AdiconarRegisto(modelHistt, ref saiMsg);

                    return false;
                }

            }
            else if (modelPublicacao.inProtocolo == 2)
            {

                // Protocol 2 is CustoJusto; its call receives no user.
                Protocolos.CustoJustoLogic logicCJ = new Protocolos.CustoJustoLogic();
                // The external code becomes teCodigo of the local link row; the internal value is
                // appended to every history text in this branch.
                saida = logicCJ.AdicionRegisto(idArtigo, idPublicacao, out string saiCodExterno, out string saiCodInterno);

                if (saida)
                {

                    // Links the article to the publication together with the external code;
                    // RemoveRegisto later deletes by the same article and publication pair.
                    Dal.Gestoc.tbWebS_PublicacoesArtigos_Dal da = new Dal.Gestoc.tbWebS_PublicacoesArtigos_Dal(_con);
                    Model.Gestoc.tbWebS_PublicacoesArtigos_Model modelPub = new Model.Gestoc.tbWebS_PublicacoesArtigos_Model()
                    {
                        inArtigo = idArtigo,
                        inPublicacao = idPublicacao,
                        teCodigo = saiCodExterno,
                        teUtilizador = user,
                        dhData = DateTime.Now
                    };

                    // saiCodInterno is passed by ref, so the history texts below use whatever it
                    // holds after this insert, not necessarily the value returned by the API call.
                    saida = da.AdiconarRegisto(modelPub, ref saiCodInterno);

                    // The remote listing succeeded but the local row was not saved. Only a failure
                    // history row is written and false is returned; nothing here withdraws the
                    // remote listing.
                    if (!saida)
                    {
                        Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                        Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                        {
                            inArtigo = idArtigo,
                             teResultado = $"Erro ao registar o codigo da API (CustoJusto) na BD" + saiCodInterno,
                             teUtilizador = user,
                             dhData = DateTime.Now
                        };
                        string saiMsg = "";
                        saida = daTteg.AdiconarRegisto(modelHistt, ref saiMsg);
                        return false;
                    }


                    Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg1 = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                    Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt1 = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                    {
                        inArtigo = idArtigo,
                        teResultado = $"Artigo Publicado com sucesso na publicacao { idPublicacao} (CustoJusto) com o codigo Externo {saiCodExterno}" + saiCodInterno,
                        teUtilizador = user,
                        dhData = DateTime.Now
                    };
                    string saiMsg1 = "";
                    // The history insert's result is discarded in effect, because the return value
                    // is fixed at true.
                    saida = daTteg1.AdiconarRegisto(modelHistt1, ref saiMsg1);

                    return true;

                }
                else
                {
                    // API publication failed, so no local link row is created.
                    Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                    Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                    {
                        inArtigo = idArtigo,
                        teResultado = $"Erro ao publicar (CustoJusto) o artigo" + saiCodInterno,
                        teUtilizador = user,
                        dhData = DateTime.Now
                    };


                    string saiMsg = "";
                    saida = daTteg.AdiconarRegisto(modelHistt, ref saiMsg);

                    return false;
                }
            }
            else if (modelPublicacao.inProtocolo == 3)
            {
                // Protocol 3 is Ebay, handled in the same way as CustoJusto.
                Protocolos.EbayLogic ebayLogc = new Protocolos.EbayLogic();


                // saiIdOferta is stored as teCodigo. saiMensagemSucesso is appended to the history
                // texts in both outcomes, including the failure text.
                saida = ebayLogc.AdicionRegisto(idArtigo, idPublicacao, out string saiIdOferta, out string saiMensagemSucesso);

                if (saida)
                {



                    Dal.Gestoc.tbWebS_PublicacoesArtigos_Dal da = new Dal.Gestoc.tbWebS_PublicacoesArtigos_Dal(_con);
                    Model.Gestoc.tbWebS_PublicacoesArtigos_Model modelPub = new Model.Gestoc.tbWebS_PublicacoesArtigos_Model()
                    {
                        inArtigo = idArtigo,
                        inPublicacao = idPublicacao,
                        teCodigo = saiIdOferta,
                        teUtilizador = user,
                        dhData = DateTime.Now
                    };


                    // saiMensagemSucesso serves as the ref message buffer for this insert, so the
                    // history rows below show its contents after this call.
                    saida = da.AdiconarRegisto(modelPub, ref saiMensagemSucesso);

                    // Same partial-success case as CustoJusto: the remote offer exists, the local
                    // row does not, and false is returned after logging.
                    if (!saida)
                    {
                        Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                        Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                        {
                            inArtigo = idArtigo,
                             teResultado = $"Erro ao registar o codigo da API (Ebay) na BD" + saiMensagemSucesso,
                             teUtilizador = user,
                             dhData = DateTime.Now
                        };
                        string saiMsg = "";
                        saida = daTteg.AdiconarRegisto(modelHistt, ref saiMsg);
                        return false;
                        
                    }




                    Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg2 = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                    Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt2 = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                    {
                        inArtigo = idArtigo,
                        teResultado = $"Artigo Publicado com sucesso na publicacao { idPublicacao} (Ebay) com o codigo Externo {saiIdOferta}" + saiMensagemSucesso,
                        teUtilizador = user,
                        dhData = DateTime.Now
                    };
                    string saiMsg2 = "";
                    // The return stays true whatever the history insert reports.
                    saida = daTteg2.AdiconarRegisto(modelHistt2, ref saiMsg2);

                    return true;

                }
                else
                {
                    // The Ebay call failed; no local row is written.
                    Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                    Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                    {
                        inArtigo = idArtigo,
                        teResultado = $"Erro ao publicar (Ebay) o artigo" + saiMensagemSucesso,
                        teUtilizador = user,
                        dhData = DateTime.Now
                    };
                    string saiMsg = "";
                    saida = daTteg.AdiconarRegisto(modelHistt, ref saiMsg);
                    return false;
                }
            }
            else
            {

                // Any other inProtocolo value, such as 0 or 4, returns false with this message
                // after all validations have passed, and writes no history.
                saiMensagem = "Sem Protocolo Definido";
                return false;
            }
        }
        /// <summary>
        /// Removes the remote listing first and deletes the local publication-article row only
        /// after that succeeds. It runs no article checks and treats all three protocols alike. On
        /// every protocol outcome it sets saiMensagem to the same text written to history.
        /// </summary>
        public bool RemoveRegisto(int idArtigo, int idPublicacao, string user, out string saiMensagem)
        {
            Dal.Gestoc.tbWebS_Publicacoes_Dal dal = new Dal.Gestoc.tbWebS_Publicacoes_Dal(_con);
            Model.Gestoc.tbWebS_Publicacoes_Model modelPublicacao = dal.DevolveRegisto(idPublicacao);

            bool saida = false;
            saiMensagem = "";
            // Protocol numbering matches AdicionaRegisto: 1 StandVirtual, 2 CustoJusto, 3 Ebay.
            if (modelPublicacao.inProtocolo == 1)
            {

                Protocolos.StandVirtualLogic logicSt = new Protocolos.StandVirtualLogic();
                // The API message lands in saiMensagemApagar, which is then reused by ref for the
                // local delete, so later texts reflect its value after both calls.
                saida = logicSt.ApagaRegisto(idArtigo, idPublicacao, out string saiMensagemApagar);

                if (saida)
                {

                    Dal.Gestoc.tbWebS_PublicacoesArtigos_Dal daAr = new Dal.Gestoc.tbWebS_PublicacoesArtigos_Dal(_con);
                    // The delete model carries an empty teCodigo, so the article and publication
                    // ids, with user and timestamp, are the data it supplies.
                    saida = daAr.ApagaRegisto(new Model.Gestoc.tbWebS_PublicacoesArtigos_Model()
                    {
                        inArtigo = idArtigo,
                        inPublicacao = idPublicacao,
                        teCodigo = "",
                        teUtilizador = user,
                        dhData = DateTime.Now
                    }, ref saiMensagemApagar);

                    // The API removal has already happened but the local row remains; the method
                    // logs, reports and returns false without restoring the listing.
                    if (!saida)
                    {
                        Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                        Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                        {
                            inArtigo = idArtigo,
                             teResultado = $"Erro ao apagar o codigo da API (StandVirtual)  na BD" + saiMensagemApagar,
                             teUtilizador = user,
                             dhData = DateTime.Now
                        };
                        string saiMsg = "";
                        saida = daTteg.AdiconarRegisto(modelHistt, ref saiMsg);
                        // The caller receives the same text that was written to history.
                        saiMensagem = "Erro ao apagar o codigo da API (StandVirtual)  na BD" + saiMensagemApagar;
                        return false;
                    }


                    Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg1 = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                    Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt1 = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                    {
                        inArtigo = idArtigo,
                         teResultado = $"Artigo removido com sucesso na publicacao { idPublicacao} (StandVirtual) " + saiMensagemApagar,
                         teUtilizador = user,
                         dhData = DateTime.Now
                    };
                    string saiMsg1 = "";
                    saida = daTteg1.AdiconarRegisto(modelHistt1, ref saiMsg1);


                    // The success message repeats the history text, so caller and log agree.
                    saiMensagem = $"Artigo removido com sucesso na publicacao { idPublicacao} (StandVirtual) " + saiMensagemApagar;
                    return true;
                }
                else
                {
                    // The API removal failed, so the local row is left untouched.
                    Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                    Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                    {
                        inArtigo = idArtigo,
                         teResultado = $"Erro ao remover o artigo da AP (StandVirtual) I" + saiMensagemApagar,
                         teUtilizador = user,
                         dhData = DateTime.Now
                    };
                    string saiMsg = "";
                    saida = daTteg.AdiconarRegisto(modelHistt, ref saiMsg);
                    saiMensagem = "Erro ao remover o artigo da AP (StandVirtual) I" + saiMensagemApagar; ;
                    return false;
                }
                
            }
            else if (modelPublicacao.inProtocolo == 2)
            {

                Protocolos.CustoJustoLogic logicCJ = new Protocolos.CustoJustoLogic();
                // The CustoJusto delete message goes into saiMensagemRemover, which is then shared
                // by ref with the local delete below.
                saida = logicCJ.ApagaRegisto(idArtigo, idPublicacao, out string saiMensagemRemover);

                if (saida)
                {

                    Dal.Gestoc.tbWebS_PublicacoesArtigos_Dal daAr = new Dal.Gestoc.tbWebS_PublicacoesArtigos_Dal(_con);
                    saida = daAr.ApagaRegisto(new Model.Gestoc.tbWebS_PublicacoesArtigos_Model()
                    {
                        inArtigo = idArtigo,
                         inPublicacao = idPublicacao,
                         teCodigo = "",
                         teUtilizador = user,
                         dhData = DateTime.Now
                    }, ref saiMensagemRemover);

                    // Same partial state as StandVirtual: removed remotely, still linked locally.
                    if (!saida)
                    {
                        Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                        Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                        {
                            inArtigo = idArtigo,
                             teResultado = $"Erro ao apagar o codigo da API (CustoJusto)  na BD" + saiMensagemRemover,
                             teUtilizador = user,
                             dhData = DateTime.Now
                        };
                        string saiMsg = "";
                        saida = daTteg.AdiconarRegisto(modelHistt, ref saiMsg);
                        saiMensagem = "Erro ao apagar o codigo da API (CustoJusto)  na BD" + saiMensagemRemover;
                        return false;
                    }


                    Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg1 = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                    Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt1 = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                    {
                        inArtigo = idArtigo,
                         teResultado = $"Artigo removido com sucesso na publicacao { idPublicacao} (CustoJusto)" + saiMensagemRemover,
                         teUtilizador = user,
                         dhData = DateTime.Now
                    };
                    string saiMsg1 = "";
                    saida = daTteg1.AdiconarRegisto(modelHistt1, ref saiMsg1);

                    // The returned message ignores the history insert's outcome.
                    saiMensagem = $"Artigo removido com sucesso na publicacao { idPublicacao} (CustoJusto)" + saiMensagemRemover;
                    return true;

                }
                else
                {
                    // The API removal failed, so no local delete is attempted.
                    Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                    Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                    {
                        inArtigo = idArtigo,
                         teResultado = $"Erro ao remover o artigo (CustoJusto) da API" + saiMensagemRemover,
                         teUtilizador = user,
                         dhData = DateTime.Now
                    };
                    string saiMsg = "";
                    saida = daTteg.AdiconarRegisto(modelHistt, ref saiMsg);
                    saiMensagem = "Erro ao remover o artigo (CustoJusto) da API" + saiMensagemRemover;
                    return false;
                }
            }
            else if (modelPublicacao.inProtocolo == 3)
            {

                Protocolos.EbayLogic ebayLogc = new Protocolos.EbayLogic();
                // The Ebay removal follows the same two-step order: API first, local row second.
                saida = ebayLogc.ApagaRegisto(idArtigo, idPublicacao, out string saiMensagemRemover);

                if (saida)
                {


                    Dal.Gestoc.tbWebS_PublicacoesArtigos_Dal da = new Dal.Gestoc.tbWebS_PublicacoesArtigos_Dal(_con);

                    saida = da.ApagaRegisto(new Model.Gestoc.tbWebS_PublicacoesArtigos_Model()
                    {
                        inArtigo = idArtigo,
                        inPublicacao = idPublicacao,
                        teCodigo = "",
                        teUtilizador = user,
                        dhData = DateTime.Now
                    }, ref saiMensagemRemover);


                    // A false here leaves the local row in place after the offer was removed
                    // remotely.
                    if (!saida)
                    {
                        Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                        Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                        {
                            inArtigo = idArtigo,
                            teResultado = $"Erro ao apagar o codigo da API (Ebay) na BD" + saiMensagemRemover,
                            teUtilizador = user,
                            dhData = DateTime.Now
                        };
                        string saiMsg = "";
                        saida = daTteg.AdiconarRegisto(modelHistt, ref saiMsg);
                        saiMensagem = "Erro ao apagar o codigo da API (Ebay) na BD" + saiMensagemRemover;
                        return false;
                    }


                    Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg1 = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                    Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt1 = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                    {
                        inArtigo = idArtigo,
                        teResultado = $"Artigo removido com sucesso na publicacao { idPublicacao} (Ebay)" + saiMensagemRemover,
                        teUtilizador = user,
                        dhData = DateTime.Now
                    };
                    string saiMsg1 = "";
                    saida = daTteg1.AdiconarRegisto(modelHistt1, ref saiMsg1);

                    // The message and the true result are both independent of the history insert.
                    saiMensagem = $"Artigo removido com sucesso na publicacao { idPublicacao} (Ebay)" + saiMensagemRemover;
                    return true;

                }
                else
                {
                    // The remote removal failed; the local link is kept and the API message is
                    // reported.
                    Dal.Gestoc.tbWebS_ArtigosHistorico_Dal daTteg = new Dal.Gestoc.tbWebS_ArtigosHistorico_Dal(_con);
                    Model.Gestoc.tbWebS_ArtigosHistorico_Model modelHistt = new Model.Gestoc.tbWebS_ArtigosHistorico_Model()
                    {
                        inArtigo = idArtigo,
                         teResultado = $"Erro ao remover o artigo (Ebay) da API" + saiMensagemRemover,
                         teUtilizador = user,
                         dhData = DateTime.Now
                    };
                    string saiMsg = "";
                    saida = daTteg.AdiconarRegisto(modelHistt, ref saiMsg);
                    saiMensagem = "Erro ao remover o artigo (Ebay) da API" + saiMensagemRemover;
                    return false;
                }
            }
            else
            {

                // An unrecognised protocol returns false with no API call, no local delete and no
                // history row.
                saiMensagem = "Sem Protocolo Definido";
                return false;
            }
        }
    }
}
