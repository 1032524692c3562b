/*
 * Lists a stock article on eBay France as a fixed-price item and ends such listings.
 * AdicionRegisto reads the eBay keys, article, subfamily definition, catalogue text rows,
 * publication fee and image paths through the connection string in _con. It then derives the
 * price, a title-cased text (ToPascalCase) and per-country shipping costs (CalculaPesos), submits
 * the item through the eBay SDK and returns the new item id. ApagaRegisto reads the same keys plus
 * the stored listing id and ends that listing. Both report their outcome through a bool and an out
 * message, turning exceptions inside their try blocks into false plus the exception text.
 */
using Dal.Gestoc;
using Dal.Sucata;
using eBay.Service.Call;
using eBay.Service.Core.Sdk;
using eBay.Service.Core.Soap;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Model.Sucata;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace Logic.Sucata.Protocolos
{
    public class EbayLogic
    {
        /// <summary>
        /// Connection string read from the Global_ConnectionGestoc setting when the instance is
        /// created; every data-access object in both public methods is built with it.
        /// </summary>
        private string _con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;

        /// <summary>
        /// Returns true with the eBay item id in codigo when the listing is created. Returns false
        /// with a message when the subfamily is not enabled for eBay, or when building or
        /// submitting the item throws. The lookups and key reads before the try block are not
        /// caught, so a missing article, subfamily definition or key reaches the caller as an
        /// exception.
        /// </summary>
        public bool AdicionRegisto(int inArtigo, int inPublicacao, out string codigo, out string saiMensagem)
        {
            codigo = "";
            saiMensagem = "";

            //***Vai buscar as chaves da publicacao***//
            tbWebS_PublicacoesChaves_Dal pchaves = new tbWebS_PublicacoesChaves_Dal(_con);
            List<tbWebS_PublicacoesChaves_Model> lstChaves = pchaves.DevolveRegisto(inPublicacao, string.Empty);

            //*** Vai buscar os dados do artigo ***//
            ArtigosDal adal = new ArtigosDal(_con);
            ArtigosModel amodel = adal.DevolveRegisto(inArtigo);

            //*** Vai buscar os dados da subfamilia ***//
            tbWebS_CatalogosDefinicoes_Dal catdef = new tbWebS_CatalogosDefinicoes_Dal(_con);
            // The subfamily definition supplies the French label, the eBay enable flag, the
            // shipping weight and the extra eBay description text.
            tbWebS_CatalogosDefinicoes_Model catmodel = catdef.DevolveRegisto(amodel.IdFamilia, amodel.IdSubFamilia);

            //***Vai buscar a descriçao do artigo comercial***//
            tbWebS_CatalogosArtigos_Dal carigos = new tbWebS_CatalogosArtigos_Dal(_con);
            List<tbWebS_CatalogosArtigos_Model> lstCatalogosArtigos = carigos.DevolveRegisto(inArtigo);

            //***Vai buscar a taxa que a publicacao cobra***//
            tbWebS_Publicacoes_Dal publidal = new tbWebS_Publicacoes_Dal(_con);
            // Its moPercentagem is the percentage surcharge applied to the price below.
            tbWebS_Publicacoes_Model pubmod = publidal.DevolveRegisto(inPublicacao);

            //***Vai buscar as imagens da publicacao***//
            tbWebS_ArtigosImagens_Dal aiDal = new tbWebS_ArtigosImagens_Dal(_con);
            List<tbWebS_ArtigosImagens_Model> lstImg = aiDal.DevolveRegisto(inArtigo);

            //***Vai buscar as chaves de link ***//
            Configuracoes_Logic pcfg = new Configuracoes_Logic();
            // Base address that is put in front of each stored image path.
            string linkImagem = pcfg.DevolveRegistoUnico("PortalSucata_LinkDossiersImagens").Valor;

            //*** Chaves ***//
            string devid = (lstChaves.Where(u => u.teChave == "devId").FirstOrDefault()).teValor;
            string appid = (lstChaves.Where(u => u.teChave == "appId").FirstOrDefault()).teValor;
            string certid = (lstChaves.Where(u => u.teChave == "certId").FirstOrDefault()).teValor;
            string token = (lstChaves.Where(u => u.teChave == "token").FirstOrDefault()).teValor;
            string link = (lstChaves.Where(u => u.teChave == "link").FirstOrDefault()).teValor;
            string postCode = (lstChaves.Where(u => u.teChave == "codigoPostal").FirstOrDefault()).teValor;
            string emailPaypal = (lstChaves.Where(u => u.teChave == "emailPaypal").FirstOrDefault()).teValor;
            string cidade = (lstChaves.Where(u => u.teChave == "cidade").FirstOrDefault()).teValor;

            //*** Envios ***//
            string europa = "FR_AuteModeDenvoiDeColis";
            string outrospaises = "FR_OtherInternational";

            //***Valida da sub familia***//
            if (!catmodel.loEbay)
            {
                // This check runs only after all the lookups above, so it cannot prevent their
                // exceptions, but it does stop before any eBay call is made.
                saiMensagem = "SubFamilia nao parametrizada para publicação";
                return false;
            }

            #region PREÇO DE ENVIO
            // Weight comes from the subfamily definition, not the article, so every article in a
            // subfamily gets the same shipping costs. The int is widened to decimal for
            // CalculaPesos, whose bool result is ignored.
            int pesoArtigo = catmodel.inPeso;
            double portesES = 0, portesFR = 0, portesDE = 0, portesIT = 0, portesUE = 0;
            CalculaPesos(pesoArtigo, out portesES, out portesFR, out portesDE, out portesIT, out portesUE);
            #endregion
            #region PRECO DO PRODUTO
            decimal preco = 0;
            // A zero fee skips the surcharge. Otherwise the fee is applied first and the tax on
            // top, both as multipliers, and only the final product is rounded to two places.
            // Math.Round on a decimal sends a midpoint to the even digit, so 14.145 becomes 14.14
            // and 14.155 becomes 14.16.
            if (pubmod.moPercentagem == 0)
                preco = Math.Round(amodel.Preco * (1 + (amodel.TaxaIva / 100)), 2);
            else
                preco = Math.Round(amodel.Preco * (1 + (pubmod.moPercentagem / 100)) * (1 + (amodel.TaxaIva / 100)), 2);
            #endregion
            #region DESCRICAO / TITULO
            string descricao;
            // The text starts with the subfamily's French label and the article reference. It then
            // appends every non-empty teCampo1 to teCampo20 of every catalogue row in order, each
            // followed by one space, so the result always ends in a space. Null or empty fields
            // are skipped without leaving a gap.
            descricao = catmodel.teDescricaoFrances + " " + amodel.Referencia1 + " ";

            foreach (tbWebS_CatalogosArtigos_Model item in lstCatalogosArtigos)
            {
                if (!string.IsNullOrEmpty(item.teCampo1))
                    descricao += item.teCampo1 + " ";
                if (!string.IsNullOrEmpty(item.teCampo2))
                    descricao += item.teCampo2 + " ";
                if (!string.IsNullOrEmpty(item.teCampo3))
                    descricao += item.teCampo3 + " ";
                if (!string.IsNullOrEmpty(item.teCampo4))
                    descricao += item.teCampo4 + " ";
                if (!string.IsNullOrEmpty(item.teCampo5))
                    descricao += item.teCampo5 + " ";
                if (!string.IsNullOrEmpty(item.teCampo6))
                    descricao += item.teCampo6 + " ";
                if (!string.IsNullOrEmpty(item.teCampo7))
                    descricao += item.teCampo7 + " ";
                if (!string.IsNullOrEmpty(item.teCampo8))
                    descricao += item.teCampo8 + " ";
                if (!string.IsNullOrEmpty(item.teCampo9))
                    descricao += item.teCampo9 + " ";
                if (!string.IsNullOrEmpty(item.teCampo10))
                    descricao += item.teCampo10 + " ";
                if (!string.IsNullOrEmpty(item.teCampo11))
                    descricao += item.teCampo11 + " ";
                if (!string.IsNullOrEmpty(item.teCampo12))
                    descricao += item.teCampo12 + " ";
                if (!string.IsNullOrEmpty(item.teCampo13))
                    descricao += item.teCampo13 + " ";
                if (!string.IsNullOrEmpty(item.teCampo14))
                    descricao += item.teCampo14 + " ";
                if (!string.IsNullOrEmpty(item.teCampo15))
                    descricao += item.teCampo15 + " ";
                if (!string.IsNullOrEmpty(item.teCampo16))
                    descricao += item.teCampo16 + " ";
                if (!string.IsNullOrEmpty(item.teCampo17))
                    descricao += item.teCampo17 + " ";
                if (!string.IsNullOrEmpty(item.teCampo18))
                    descricao += item.teCampo18 + " ";
                if (!string.IsNullOrEmpty(item.teCampo19))
                    descricao += item.teCampo19 + " ";
                if (!string.IsNullOrEmpty(item.teCampo20))
                    descricao += item.teCampo20 + " ";
            }

            // Title-casing is applied to the whole combined text before it serves as both title
            // and description.
            descricao = ToPascalCase(descricao);
            #endregion

            // Any exception from building the item or from the eBay call is turned into a false
            // return with its message.
            try
            {
                // The listing targets the France site in euros, while the item's country is
                // Portugal.
                SiteCodeType siteCodeType = SiteCodeType.France;
                CurrencyCodeType currency = CurrencyCodeType.EUR;
                CountryCodeType pais = CountryCodeType.PT;

                //Cria ligaçao ao ebay
                ApiContext apiContext = new ApiContext()
                {
                    ApiCredential =
                    {
                        ApiAccount =
                        {
                            Developer = devid,
                            Application = appid,
                            Certificate = certid
                        },

                        eBayToken = token
                    },
                    SoapApiServerUrl = link,
                    Version = "817",
                    Site = siteCodeType
                };
                // The call object carries the credentials and site; nothing is sent until
                // AddFixedPriceItem is invoked further down.
                AddFixedPriceItemCall apiCall = new AddFixedPriceItemCall(apiContext);
                AddItemCall apic = new AddItemCall(apiContext);

                //*** Vai buscar as imagens da publicacao***//
                var picture = new PictureDetailsType();
                picture.PictureURL = new StringCollection();
                // Picture URLs are the base link joined directly to each image's teCaminho, in the
                // order the rows were returned. No separator is inserted, so the base link or the
                // paths must supply any slash.
                picture.PictureURL.AddRange(lstImg.Select(x => linkImagem + x.teCaminho).ToArray());
                // A text over 80 characters is cut to its first 79 for the title, while one of
                // exactly 80 is kept whole. The description repeats the full text, then a space
                // and the subfamily's eBay description. The int cast drops any fractional part of
                // Stock. Duration, category id, condition id, dispatch time, PayPal-only payment
                // and automatic payment are fixed for every listing.
                ItemType item = new ItemType()
                {
                    PictureDetails = picture,
                    Currency = currency,
                    Country = pais,
                    PaymentMethods = new BuyerPaymentMethodCodeTypeCollection(new BuyerPaymentMethodCodeType[] { BuyerPaymentMethodCodeType.PayPal }),
                    PayPalEmailAddress = emailPaypal,
                    Title = descricao.Length > 80 ? descricao.Substring(0, 79) : descricao,
                    Quantity = (int)amodel.Stock,
                    PostalCode = postCode,
                    Location = cidade,
                    ListingDuration = "GTC",
                    PrimaryCategory = new CategoryType() { CategoryID = "36631" },
                    ConditionID = 3000,
                    StartPrice = new AmountType() { currencyID = currency, Value = (double)preco },
                    Description = descricao + " " + catmodel.teDescricaoEbay,
                    DispatchTimeMax = 3,
                    AutoPay = true,
                };

                #region CREATE ITEM
                // Flat-rate shipping with one domestic option priced at the France cost from
                // CalculaPesos.
                item.ShippingDetails = new ShippingDetailsType()
                {
                    ShippingType = ShippingTypeCodeType.Flat,
                    ShippingServiceOptions = new ShippingServiceOptionsTypeCollection(),
                };
                ShippingServiceOptionsType[] domesticShippingServiceOptionsType = new ShippingServiceOptionsType[1];
                domesticShippingServiceOptionsType[0] = new ShippingServiceOptionsType();
                domesticShippingServiceOptionsType[0].ShippingServiceCost = new AmountType();
                domesticShippingServiceOptionsType[0].ShippingServiceCost.currencyID = currency;
                domesticShippingServiceOptionsType[0].ShippingServiceCost.Value = portesFR;
                domesticShippingServiceOptionsType[0].ShippingService = europa;
                domesticShippingServiceOptionsType[0].ShippingServicePriority = 1;
                item.ShippingDetails.ShippingServiceOptions.Add(domesticShippingServiceOptionsType[0]);

                item.ShippingDetails.InternationalShippingServiceOption = new InternationalShippingServiceOptionsTypeCollection();

                // Four international options share the same service code and priority and differ
                // only by destination and cost. Spain, Germany, Italy and the European Union each
                // take their own weight-based rate, and a cost of 0 means no weight band in the
                // table covered the article.
                InternationalShippingServiceOptionsType[] internationalShippingServiceOptionsType = new InternationalShippingServiceOptionsType[5];
                internationalShippingServiceOptionsType[0] = new InternationalShippingServiceOptionsType();
                internationalShippingServiceOptionsType[0].ShippingService = outrospaises;
                internationalShippingServiceOptionsType[0].ShippingServicePriority = 1;
                internationalShippingServiceOptionsType[0].ShippingServiceCost = new AmountType();
                internationalShippingServiceOptionsType[0].ShippingServiceCost.currencyID = currency;
                internationalShippingServiceOptionsType[0].ShippingServiceCost.Value = portesES;
                internationalShippingServiceOptionsType[0].ShipToLocation = new StringCollection();
                internationalShippingServiceOptionsType[0].ShipToLocation.Add("ES");

                internationalShippingServiceOptionsType[1] = new InternationalShippingServiceOptionsType();
                internationalShippingServiceOptionsType[1].ShippingService = outrospaises;
                internationalShippingServiceOptionsType[1].ShippingServicePriority = 1;
                internationalShippingServiceOptionsType[1].ShippingServiceCost = new AmountType();
                internationalShippingServiceOptionsType[1].ShippingServiceCost.currencyID = currency;
                internationalShippingServiceOptionsType[1].ShippingServiceCost.Value = portesDE;
                internationalShippingServiceOptionsType[1].ShipToLocation = new StringCollection();
                internationalShippingServiceOptionsType[1].ShipToLocation.Add("DE");

                internationalShippingServiceOptionsType[2] = new InternationalShippingServiceOptionsType();
                internationalShippingServiceOptionsType[2].ShippingService = outrospaises;
                internationalShippingServiceOptionsType[2].ShippingServicePriority = 1;
                internationalShippingServiceOptionsType[2].ShippingServiceCost = new AmountType();
                internationalShippingServiceOptionsType[2].ShippingServiceCost.currencyID = currency;
                internationalShippingServiceOptionsType[2].ShippingServiceCost.Value = portesIT;
                internationalShippingServiceOptionsType[2].ShipToLocation = new StringCollection();
                internationalShippingServiceOptionsType[2].ShipToLocation.Add("IT");

                internationalShippingServiceOptionsType[3] = new InternationalShippingServiceOptionsType();
                internationalShippingServiceOptionsType[3].ShippingService = outrospaises;
                internationalShippingServiceOptionsType[3].ShippingServicePriority = 1;
                internationalShippingServiceOptionsType[3].ShippingServiceCost = new AmountType();
                internationalShippingServiceOptionsType[3].ShippingServiceCost.currencyID = currency;
                internationalShippingServiceOptionsType[3].ShippingServiceCost.Value = portesUE;
                internationalShippingServiceOptionsType[3].ShipToLocation = new StringCollection();
                internationalShippingServiceOptionsType[3].ShipToLocation.Add("EuropeanUnion");

                item.ShippingDetails.InternationalShippingServiceOption.Add(internationalShippingServiceOptionsType[0]);
                item.ShippingDetails.InternationalShippingServiceOption.Add(internationalShippingServiceOptionsType[1]);
                item.ShippingDetails.InternationalShippingServiceOption.Add(internationalShippingServiceOptionsType[2]);
                item.ShippingDetails.InternationalShippingServiceOption.Add(internationalShippingServiceOptionsType[3]);

                // Returns are declared as accepted, with no further return terms set.
                item.ReturnPolicy = new ReturnPolicyType();
                item.ReturnPolicy.ReturnsAcceptedOption = "ReturnsAccepted";

                string res = JsonConvert.SerializeObject(item);

                // Submits the listing; on success the SDK exposes the new item's id, which goes
                // back through codigo. ApagaRegisto later ends a listing by such an id, read from
                // teCodigo of the article's publication record.
                apiCall.AddFixedPriceItem(item);
                codigo = apiCall.ItemID;
                #endregion
            }
            catch (Exception ex)
            {
                // The exception message follows the fixed text with no separator. codigo stays
                // empty because the assignment after the call was not reached.
                saiMensagem = "Erro ao adiconar o artigo ao Ebay" + ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ends the eBay listing recorded for this article and publication. Unlike in
        /// AdicionRegisto, all lookups run inside the try, so a missing record or key also yields
        /// false with a message.
        /// </summary>
        public bool ApagaRegisto(int inArtigo, int inPublicacao, out string saiMensagem)
        {
            saiMensagem = "";
            try
            {
                //***Vai buscar as chaves da publicacao***//
                tbWebS_PublicacoesChaves_Dal pchaves = new tbWebS_PublicacoesChaves_Dal(_con);
                List<tbWebS_PublicacoesChaves_Model> lstChaves = pchaves.DevolveRegisto(inPublicacao, string.Empty);

                //***Vai buscar os artigos da publicaçao***//
                tbWebS_PublicacoesArtigos_Dal publArtigos = new tbWebS_PublicacoesArtigos_Dal(_con);
                // teCodigo of this record is the eBay item id that gets ended.
                tbWebS_PublicacoesArtigos_Model model = publArtigos.DevolveRegisto(inArtigo, inPublicacao);

                //*** Chaves ***//
                string devid = (lstChaves.Where(u => u.teChave == "devId").FirstOrDefault()).teValor;
                string appid = (lstChaves.Where(u => u.teChave == "appId").FirstOrDefault()).teValor;
                string certid = (lstChaves.Where(u => u.teChave == "certId").FirstOrDefault()).teValor;
                string token = (lstChaves.Where(u => u.teChave == "token").FirstOrDefault()).teValor;
                // Only the five connection keys are needed here. They come from the same
                // publication keys as in AdicionRegisto, but this context names the US site.
                string link = (lstChaves.Where(u => u.teChave == "link").FirstOrDefault()).teValor;

                //Cria ligaçao ao ebay
                ApiContext apiContext = new ApiContext()
                {
                    ApiCredential =
                    {
                        ApiAccount =
                        {
                            Developer = devid,
                            Application = appid,
                            Certificate = certid
                        },

                        eBayToken = token
                    },
                    SoapApiServerUrl = link,
                    Version = "817",
                    Site = SiteCodeType.US
                };

                EndFixedPriceItemCall ebyApi = new EndFixedPriceItemCall(apiContext);
                ebyApi.ItemID = model.teCodigo;
                ebyApi.EndingReason = EndReasonCodeType.NotAvailable; //The item is no longer available, such as when an out-of-stock item is ended

                // Sends the end request; an eBay error surfaces as an exception, handled below.
                ebyApi.Execute();
            }
            catch (Exception e)
            {
                // These two eBay error texts mean the listing is already gone, so they are
                // reported as success with an empty message, and calling again for an ended or
                // deleted listing still returns true. The first text must match exactly; the
                // second only has to appear within the message.
                if (e.Message == "The auction has already been closed." || e.Message.Contains("This item cannot be accessed because the listing has been deleted"))
                {
                    saiMensagem = "";
                    return true;
                }
                else
                {
                    // Any other failure returns false with the eBay message appended.
                    saiMensagem = "Erro ao retirar do ebay " + e.Message;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Capitalises each word under the current thread culture's rules, so results can differ
        /// between cultures. TextInfo.ToTitleCase also lowercases the rest of each word, except
        /// words written entirely in capitals, which are kept as they are.
        /// </summary>
        public string ToPascalCase(String texto)
        {
            // make first char of all words toupper
            TextInfo textInfo = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo;
            texto = textInfo.ToTitleCase(texto);
          
            // An empty separator array makes Split break on any whitespace character. With
            // StringSplitOptions.None, consecutive separators give empty entries, so joining with
            // single spaces turns each tab or newline into a space while keeping runs of spaces
            // and the trailing space.
            string[] palavras = texto.Split(new string[] { }, StringSplitOptions.None);
            string retorno = string.Join(" ", palavras);
            return retorno;
        }

        /// <summary>
        /// For each of ES, FR, DE, IT and UE, finds the first row of that country whose Peso is at
        /// least the given weight, in the order the table returns the rows, and outputs its Valor.
        /// The pick therefore relies on rows being listed by ascending weight. If no row fits, that
        /// cost stays 0, and the method always returns true.
        /// </summary>
        private bool CalculaPesos(decimal peso, out double portesES, out double portesFR, out double portesDE, out double portesIT, out double portesUE)
        {
            #region buscar valores da tabela
            // All shipping rows are loaded once and then filtered per country below.
            EbayPortes ws = new EbayPortes();
            List<EbayPortes> portes = ws.DevolveRegistos();

            //option-1
            int contador = 0;
            portesES = 0;
            // contador counts the rows already passed, so Skip(contador).Take(1) on the same
            // filtered list lands on the row that matched. Example: ES rows with Peso 1, 5 and 10
            // and a weight of 3; the 1 row fails and contador becomes 1, the 5 row matches and
            // Skip(1) returns its Valor. A weight of 12 matches none and the cost stays 0.
            foreach (EbayPortes item in portes.Where(x => x.CodigoPais == "ES").ToList())
            {
                // A weight equal to a row's Peso falls in that row, so a weight of exactly 5 takes
                // the 5 band.
                if (peso <= item.Peso)
                {
                    portesES = (double)portes.Where(x => x.CodigoPais == "ES").ToList().Skip(contador).Take(1).Select(x => x.Valor).FirstOrDefault();
                    break;
                }
                else
                    contador = contador + 1;
            }

            //option-2
            contador = 0;
            portesFR = 0;
            // Same first-fitting-band search for the France rows, which price the domestic option.
            foreach (EbayPortes item in portes.Where(x => x.CodigoPais == "FR").ToList())
            {
                if (peso <= item.Peso)
                {
                    portesFR = (double)portes.Where(x => x.CodigoPais == "FR").ToList().Skip(contador).Take(1).Select(x => x.Valor).FirstOrDefault();
                    break;
                }
                else
                    contador = contador + 1;
            }

            //option-3
            contador = 0;
            portesDE = 0;
            // Same search for the Germany rows.
            foreach (EbayPortes item in portes.Where(x => x.CodigoPais == "DE").ToList())
            {
                if (peso <= item.Peso)
                {
                    portesDE = (double)portes.Where(x => x.CodigoPais == "DE").ToList().Skip(contador).Take(1).Select(x => x.Valor).FirstOrDefault();
                    break;
                }
                else
                    contador = contador + 1;
            }

            //option-4
            contador = 0;
            portesIT = 0;
            // Same search for the Italy rows.
            foreach (EbayPortes item in portes.Where(x => x.CodigoPais == "IT").ToList())
            {
                if (peso <= item.Peso)
                {
                    portesIT = (double)portes.Where(x => x.CodigoPais == "IT").ToList().Skip(contador).Take(1).Select(x => x.Valor).FirstOrDefault();
                    break;
                }
                else
                    contador = contador + 1;
            }

            //option-5
            contador = 0;
            portesUE = 0;
            // Same search for the rows coded UE, which price the European Union option.
            foreach (EbayPortes item in portes.Where(x => x.CodigoPais == "UE").ToList())
            {
                if (peso <= item.Peso)
                {
                    portesUE = (double)portes.Where(x => x.CodigoPais == "UE").ToList().Skip(contador).Take(1).Select(x => x.Valor).FirstOrDefault();
                    break;
                }
                else
                    contador = contador + 1;
            }
            #endregion

            return true;
        }

    }
}
