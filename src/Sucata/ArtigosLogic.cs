/*
 * Lists articles with filters and adds publication, catalog and application data to them, and
 * creates or edits articles together with their related records. Creating and editing run in the
 * same order. First they read the default VAT setting and the subfamily, find or create the
 * location named by the article's location text, and write the article row. Then, for each
 * application, they write a catalog row, find or create a location from its plate text, and add or
 * update a warehouse-1 storage row. After that they save the uploaded images to the configured
 * folder and record them, write the vehicle-part links, and add a history entry. The connection
 * string is the only state shared by the methods. Failures come back as false with a message in
 * saiMensagem, and rows written before the failure are not undone here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Sucata;
using Dal.Sucata;
using Logic.Zensazo;
using Model.Gestoc;
using Model.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using System.IO;
using Dal.Gestoc;
using System.Threading;
using System.Globalization;

namespace Logic.Sucata
{
    /// <summary>
    /// Each method builds its own DAL and logic objects. No call depends on an earlier call on the
    /// same instance, apart from the connection string read at construction.
    /// </summary>
    public class ArtigosLogic
    {
        /// <summary>
        /// Read once per instance, when the instance is built, from the configuration entry
        /// Global_ConnectionGestoc. It is passed to every ArtigosDal and other DAL created here;
        /// the *_Logic helpers are created without it.
        /// </summary>
        private String _con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;

        /// <summary>
        /// Devolve a lista de artigos
        /// </summary>
        /// <returns></returns>
        public List<ArtigosListagemModel> DevolveListagemArtigos(int id, string referencia, string referenciaSegunda, int? idFamilia, int? idSubFamilia, String marca, String modelo, int? pagina, int? nRecords, int? qtdMin, int? qtdMax, int? precoMin, int? precoMax, int? inLocalizacao, Boolean? mostraInativos, String livre, out int totalRegistos, out int nrViaturas)
        {
            // Passes null for the published and unpublished filters, so this listing does not
            // filter by publication state. totalRegistos and nrViaturas are the values the DAL
            // sets.
            ArtigosDal dal = new ArtigosDal(_con);
            return dal.DevolveListagemArtigos(id, referencia, referenciaSegunda, idFamilia, idSubFamilia, marca, modelo, pagina, nRecords, qtdMin, qtdMax, precoMin, precoMax, inLocalizacao, default(int?), default(int?), mostraInativos, livre, out totalRegistos, out nrViaturas);
        }


		public List<ArtigosListagemExcelModel> DevolveListagemArtigosExcel()
		{ArtigosDal dal = new ArtigosDal(_con);
			// Hands back the DAL's export list with no filters and no extra data attached.
			return dal.DevolveListagemArtigosExcel();
		}

		/// <summary>
		/// Devolve a lista de artigos
		/// </summary>
		/// <returns></returns>
		public List<ArtigosMilAnunciosModel> DevolveListagemMilAnuncios()
        {
            // The MilAnuncios list is returned exactly as the DAL builds it. Nothing is looked up
            // or attached afterwards.
            ArtigosDal dal = new ArtigosDal(_con);

            List<ArtigosMilAnunciosModel> lista = dal.DevolveListagemArtigosMilAnuncios();

            return lista;
        }

        /// <summary>
        /// Devolve a lista de artigos
        /// </summary>
        /// <returns></returns>
        public List<ArtigosListagemModel> DevolveListagemPubicacoes(int id, string referencia, string referenciaSegunda, int? idFamilia, int? idSubFamilia, String marca, String modelo, int? pagina, int? nRecords, int? qtdMin, int? qtdMax, int? precoMin, int? precoMax, int? inLocalizacao, int? idPublicado, int? idNaoPublicado, String livre, out int totalRegistos, out int nrViaturas)
        {
            // Same DAL query as the general listing, but the published and unpublished filters
            // come from the caller and mostraInativos is fixed to false.
            ArtigosDal dal = new ArtigosDal(_con);
            List<ArtigosListagemModel> lista = dal.DevolveListagemArtigos(id, referencia, referenciaSegunda, idFamilia, idSubFamilia, marca, modelo, pagina, nRecords, qtdMin, qtdMax, precoMin, precoMax, inLocalizacao,idPublicado
                ,idNaoPublicado, false, livre, out totalRegistos, out nrViaturas);

            // An empty page returns a new empty list and skips the publication lookup. The out
            // counts still hold what the DAL set.
            if (!lista.Any())
                return new List<ArtigosListagemModel>();


            
            tbWebS_PublicacoesArtigos_Logic log = new tbWebS_PublicacoesArtigos_Logic();
            // One batched lookup fetches the publication rows for every article id on the page,
            // instead of one query per article.
            List<tbWebS_PublicacoesArtigos_Model> restigos = log.DevolveRestigos(lista.Select(x => x.Id).ToList());

            foreach (var item in lista)
            {
                // Each article gets only the rows whose inArtigo equals its Id. An article with no
                // publications gets an empty list, not null.
                item.PublicacoesArtigos = restigos.Where(x => x.inArtigo == item.Id).ToList();
            }

            return lista;
        }

        /// <summary>
        /// Devolve a lista de artigos
        /// </summary>
        /// <returns></returns>
        public List<ArtigosListagemModel> DevolveListagemVendas(int id, string referencia, string referenciaSegunda, int? idFamilia, int? idSubFamilia, String marca, String modelo, int? pagina, int? nRecords, int? qtdMin, int? qtdMax, int? precoMin, int? precoMax, int? inLocalizacao,String livre,Boolean? mostraInativos, out int totalRegistos, out int nrViaturas)
        {
            // Same query as the general listing, with no publication filters and the caller's
            // mostraInativos. The catalog definition and the applications are then attached to
            // each article.
            ArtigosDal dal = new ArtigosDal(_con);
            List<ArtigosListagemModel> lista = dal.DevolveListagemArtigos(id, referencia, referenciaSegunda, idFamilia, idSubFamilia, marca, modelo, pagina, nRecords, qtdMin, qtdMax, precoMin, precoMax, inLocalizacao,default(int?)
                ,default(int?),mostraInativos, livre, out totalRegistos, out nrViaturas);

            // Nothing to enrich on an empty page, so the two batched lookups below are skipped.
            if (!lista.Any())
                return new List<ArtigosListagemModel>();

            tbWebS_CatalogosArtigos_Logic log = new tbWebS_CatalogosArtigos_Logic();
            tbWebS_CatalogosDefinicoes_Logic logD = new tbWebS_CatalogosDefinicoes_Logic();
            // Catalog definitions are fetched in one call for all (family, subfamily) pairs on the
            // page. Pairs that repeat across articles are passed as they are, without removing
            // duplicates.
            List<tbWebS_CatalogosDefinicoes_Model> lCatalogos = logD.DevolveRegistos(lista.Select(x => new Tuple<int, int>(x.IdFamilia, x.IdSubFamilia)).ToList());
            List<tbWebS_CatalogosArtigos_Model> lAplicacoes = log.DevolveRegistos(lista.Select(x => x.Id).ToList());

            foreach (var item in lista)
            {
                // Takes the first definition matching both family and subfamily. Catalogo stays
                // null when no definition matches that pair.
                item.Catalogo = lCatalogos.Where(x => x.inFamilia == item.IdFamilia && x.inSubFamilia==item.IdSubFamilia).FirstOrDefault();
                // Applications are matched to the article by id. An article with no applications
                // gets an empty list.
                item.ListaAplicacoes = lAplicacoes.Where(x => x.inArtigo == item.Id).ToList();
            }

            return lista;
        }

        /// <summary>
        /// Makes the total stock spread over an article's applications equal the article's own
        /// stock, by trimming applications from the point where the running total passes the
        /// article stock, or by adding any shortfall to the first application.
        /// </summary>
        public bool AjustaStockAplicacoes(int idArtigo)
        {
            tbWebS_CatalogosArtigos_Dal dal = new tbWebS_CatalogosArtigos_Dal(_con);
            List<tbWebS_CatalogosArtigos_Model> lista = dal.DevolveRegisto(idArtigo);

            // An article with no applications has nothing to balance and counts as done.
            if (!lista.Any())
                return true;

            // Reads the article through the general listing with only the id set and
            // mostraInativos true, so inactive articles are found as well. First throws if the
            // listing returns no row for the id.
            ArtigosListagemModel artigo = DevolveListagemArtigos(idArtigo, string.Empty, string.Empty, default(int?), default(int?)
                , string.Empty, string.Empty, default(int?), default(int?), default(int?), default(int?), default(int?), default(int?), default(int?)
                ,true,String.Empty, out int totalRegistos, out int nrViaturas).First();

            // The excess of the application total over the article stock. For stock 5 and
            // applications [3, 4], it is 7 - 5 = 2. This value is only used in the trim branch;
            // the raise branch recomputes it.
            int quantityDifference = (int)lista.Sum(x => x.nuStock) - (int)artigo.Stock;
            int accumulationVariable = 0;

            // Trim case. Applications are kept in list order until their running total passes the
            // article stock, and excess is removed from that point on.
            if (artigo.Stock < lista.Sum(x => x.nuStock))
            {
                foreach (var item in lista)
                {
                    accumulationVariable += (int)item.nuStock;
                    // For stock 5 over [3, 4], the running total is 3 (kept), then 7. That passes
                    // 5, so the second application is the first to be reduced.
                    if (accumulationVariable > artigo.Stock)
                    {
                        // dif is the amount actually removed from this application: all of it when
                        // it holds less than the remaining excess, otherwise the whole remaining
                        // excess.
                        int dif = (int)((item.nuStock - quantityDifference) < 0 ? item.nuStock : quantityDifference);

                        // Clamped at 0. For stock 1 over [3, 4], the excess is 6: the first
                        // application drops to 0 and the excess falls to 3, then the second drops
                        // from 4 to 1, so the totals match.
                        item.nuStock = item.nuStock - quantityDifference < 0 ? 0 : item.nuStock - quantityDifference;

                        quantityDifference -= dif;

                        // Every application past the threshold is written back, including those
                        // left unchanged once the excess has reached 0. The out message is not
                        // read, and true is still returned.
                        dal.AtualizaRegisto(item, out string saiMens);
                    }
                }
            }
            else if (artigo.Stock > lista.Sum(x => x.nuStock))
            {
                // Raise case. The whole shortfall goes to the first application. For stock 10 over
                // [3, 4], 3 is added to the first, giving [6, 4].
                quantityDifference = (int)artigo.Stock - (int)lista.Sum(x => x.nuStock);
                tbWebS_CatalogosArtigos_Model catalog = lista.First();

                catalog.nuStock = ( catalog.nuStock + quantityDifference);
                dal.AtualizaRegisto(catalog, out string saiMens);
            }

            // When the totals are already equal, neither branch runs and nothing is written.
            return true;
        }
        /// <summary>
        /// Adicinar um novo artigo
        /// </summary>
        /// <param name="artigo"></param>
        /// <param name="listaAplicacoes"></param>
        /// <param name="listaImagens"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="idArtigo"></param>
        /// <returns></returns>
        public bool AdicionaArtigo(tbArtigos_Model artigo, List<tbWebS_CatalogosArtigos_Model> listaAplicacoes, List<Tuple<String, Byte[]>> listaImagens, out string saiMensagem, out int idArtigo)
        {
            // Stays 0 when the method fails before the article row is created. Failures after that
            // point return false with the new id already set.
            idArtigo = 0;
            /*
             * Vai buscar o iva predefinido do sistema
             */
            tbGlobais_Logic logGlobais = new tbGlobais_Logic();
            // The default VAT setting is parsed with decimal.Parse under the current culture. If
            // the setting is missing, FirstOrDefault returns null and reading teValor throws.
            decimal idIva = decimal.Parse(logGlobais.DevolveRegistos("Gestoc_1004_Predefinida").FirstOrDefault().teValor);

            tbIva_Logic logIva = new tbIva_Logic();
            // The parsed value also selects the VAT table row whose code is stored on the article.
            // The lookup must return a row, or reading byCodigo throws.
            Int16 byIva = logIva.DevolveRegistos(idIva, String.Empty, 1, 1).FirstOrDefault().byCodigo;

            /*
             * Vai buscar a subfamilia do artigo, para associar a desiganco 
             */
            tbSubFamilias_Logic logSubFamilia = new tbSubFamilias_Logic();
            // Only the first match is used, and only for the designation. The subfamily must
            // exist, because teDescricao is read from it without a null check.
            tbSubFamilias_Model subFamilia = logSubFamilia.DevolveRegistos(artigo.inSubFamilia, "", artigo.inFamilia, 1, 1, out int nrNumero).FirstOrDefault();



            /*
             * Vai buscar a localização isntruida na sucata
             * Se esta não existir na localziação adicionada
             */
            tbLocalizacao_Logic logLocalizacao = new tbLocalizacao_Logic();
            // The article's location is found by its text. The first match supplies the code; with
            // no match, a location is created and its code comes back through the out parameter.
            List<tbLocalizacao_Model> lLocaliz = logLocalizacao.DevolveRegistos(artigo.teLocalizacao);
            bool resultado = false;
            int inCodigo = 0;
            string teMensagem = "";
            if (!lLocaliz.Any())
            {
                // The location is created with only its description set. A failure here stops the
                // method before anything else is written.
                resultado = logLocalizacao.AdicionaRegisto(new tbLocalizacao_Model { teDescricao = artigo.teLocalizacao }, out inCodigo, out teMensagem);

                if (!resultado)
                {
                    saiMensagem = "Erro ao criar  a lcoalizacao artigo. " + teMensagem;
                    return false;
                }
            }
            else
            {
                inCodigo = lLocaliz.FirstOrDefault().inCodigo;
            }
            String Referencia4 = "";
            //Verifica se a lista de aplicacoes possui itens
            // Se possuir associa a referencia 4
            if (listaAplicacoes.Any())
	        {
                // The fourth reference is the first application's teCampo1 and teCampo2 joined by
                // a space. With no applications it stays empty.
                Referencia4 = listaAplicacoes.First().teCampo1 + " " + listaAplicacoes.First().teCampo2;
	        }  

            // A new model replaces the incoming one, so only the fields set here reach the insert.
            // The price is turned into a net value: with a VAT setting of 23, 123 becomes 12300 /
            // 123 = 100.00, rounded to two decimals with Math.Round's default to-even rule. Real
            // stock is the sum of the application stocks, so an empty list gives 0.
            artigo = new tbArtigos_Model
            {
                moPreco_Venda = Math.Round((artigo.moPreco_Venda*100)/((100)+ idIva),2), 
                teReferencia = artigo.teReferencia,
                teReferencia_Segunda = artigo.teReferencia_Primeira,
                inFamilia = artigo.inFamilia,
                inSubFamilia = artigo.inSubFamilia,
                nuStock_Real = (float)listaAplicacoes.Sum(x=>x.nuStock),   
                teLocalizacao = artigo.teLocalizacao,
                teReferencia_Primeira = artigo.teLocalizacao,
                teAlteracao_Dados = artigo.teAlteracao_Dados,
                inLocalizacao = inCodigo,
                loStock = false,
                byArtigo_Stock_Tipo = 1,
                byIva = byIva,
                teUnidade = "UNI",
                teDesignacao=(!String.IsNullOrEmpty( subFamilia.teDescricao ))? subFamilia.teDescricao:"",
                meObservacoes=artigo.meObservacoes,
                teReferencia_Quarta = Referencia4
            };

            tbArtigos_Logic log = new tbArtigos_Logic();
            // The insert returns the new article id. 0 means it failed, with the reason in
            // teMensagem.
            idArtigo = log.NovoRegisto(artigo, out teMensagem);

            if (idArtigo==0)
            {
                saiMensagem = "Erro ao criar o artigo. " + teMensagem;
                return false;
            }
            # region DadosAplicacao
            tbWebS_CatalogosArtigos_Logic logCatalogo = new tbWebS_CatalogosArtigos_Logic();
            tbArtigos_Arrumo_Logic logArrumo = new tbArtigos_Arrumo_Logic();
            tbLocalizacao_Logic logLoc = new tbLocalizacao_Logic();
            // Reset because the loop reuses inCodigo for each application's own location.
            inCodigo = 0;

            //Loop que percorre todas as localizações para incorporaros dados na base de dados
            foreach (var item in listaAplicacoes)
            {
                // Each application is copied field by field into a new catalog row. The row is
                // bound to the new article id and stamped with the current time and the editing
                // user.
                tbWebS_CatalogosArtigos_Model AplicaoAdd = new tbWebS_CatalogosArtigos_Model
                {
                    inArtigo = idArtigo,
                    teCampo1 = item.teCampo1,
                    teCampo2 = item.teCampo2,
                    teCampo3 = item.teCampo3,
                    teCampo4 = item.teCampo4,
                    teCampo5 = item.teCampo5,

                    teCampo6 = item.teCampo6,
                    teCampo7 = item.teCampo7,
                    teCampo8 = item.teCampo8,
                    teCampo9 = item.teCampo9,
                    teCampo10 = item.teCampo10,

                    teCampo11 = item.teCampo11,
                    teCampo12 = item.teCampo12,
                    teCampo13 = item.teCampo13,
                    teCampo14 = item.teCampo14,
                    teCampo15 = item.teCampo15,

                    teCampo16 = item.teCampo16,
                    teCampo17 = item.teCampo17,
                    teCampo18 = item.teCampo18,
                    teCampo19 = item.teCampo19,
                    teCampo20 = item.teCampo20,

                    teMatricula = item.teMatricula,
                    nuStock = item.nuStock,
                    dhData = DateTime.Now,
                    teUtilizador = artigo.teAlteracao_Dados
                };
                // A failed catalog insert stops the loop. Catalog rows and storage rows written
                // for earlier applications stay in place.
                resultado = logCatalogo.AdicionaRegisto(AplicaoAdd, out teMensagem);

                if (!resultado)
                {
                    saiMensagem = "Erro ao criar o aplicacoes do artigo. " + teMensagem;
                    return false;
                }

                                /// Associar o artigo criado na localização que for 
                /// introduzida na criação do artigo da sucata
                /// a referencia e a localizacao respetiva
                

                // Vai buscar a localização que foi introduzida na aplicação
                List<tbLocalizacao_Model> loc = logLoc.DevolveRegistos(AplicaoAdd.teMatricula);

                // Se não existir na localização na aplicação 
                //cria a localização na mesma
                //caso contrario usa-se essa localização
                if (!loc.Any())
                {
                    // The application's plate text is used as a location name. A plate that no
                    // location matches gets a new location, and its code is then used for the
                    // storage row.
                    resultado = logLoc.AdicionaRegisto(new tbLocalizacao_Model { teDescricao = AplicaoAdd.teMatricula }, out inCodigo, out teMensagem);

                    if (!resultado)
                    {
                        saiMensagem = "Erro ao registar a localizacao do artigo. " + teMensagem;
                        return false;
                    }
                }
                else
                    inCodigo = loc.FirstOrDefault().inCodigo;

                /// adiciona a localização ao artigo criado
                /// inserido na localização associada à aplicação
                tbArtigos_Arrumo_Model armazem = logArrumo.DevolveRegisto(idArtigo, 1, inCodigo);
                // A storage row counts as missing when the lookup returns null or a row with
                // inArtigo 0. Warehouse 1 is fixed for every storage row written here.
                if (armazem == null || armazem.inArtigo == 0)
                {

                    // The new storage row holds this application's stock at that location and is
                    // never marked as principal.
                    tbArtigos_Arrumo_Model arrumo = new tbArtigos_Arrumo_Model
                    {
                        inArtigo = idArtigo,
                        byArmazem = 1,
                        inLocalizacao = inCodigo,
                        loPrincipal = false,
                        nuStock = AplicaoAdd.nuStock,
                        dhData_Alteracao = DateTime.Now
                    };

                    resultado = logArrumo.AdicionaRegisto(arrumo, out teMensagem);
                    if (!resultado)
                    {
                        saiMensagem = "Erro ao registar a localizacao no arrumo do artigo. " + teMensagem;
                        return false;
                    }
                }
                else
                {
                    tbArtigos_Arrumo_Model arrumo = new tbArtigos_Arrumo_Model
                    {
                        inArtigo = idArtigo,
                        byArmazem = 1,
                        inLocalizacao = inCodigo,
                        loPrincipal = false,
                        nuStock = AplicaoAdd.nuStock,
                        dhData_Alteracao = DateTime.Now
                    };

                    // An existing row is overwritten with the same values. If two applications
                    // share a plate, the later application's stock is the one stored, not their
                    // sum.
                    resultado = logArrumo.AtualizaRegisto(arrumo, out teMensagem);
                    if (!resultado)
                    {
                        saiMensagem = "Erro ao editar a localizacao no arrumo do artigo. " + teMensagem;
                        return false;
                    }
                }
            }

            #endregion

            #region DadosIMagens
            //Inserção das fotos do artigo
            tbGlobais_Model glb_img_dir = logGlobais.DevolveRegistos("Artigos;Pasta_Imagens").FirstOrDefault();
            // Files are named after the article id, so this runs only after the article insert has
            // produced that id.
            string generatedName = "";
            List<string> nomesFicheiros = new List<string>();
            //Loop para percorrer todo os ficheiros enviados pelo formulor e adicionar á pasta de diretoria
            //ficheiros e adiciona o nome do ficheiro a uma lista
            foreach (var item in listaImagens)
            {
                // The name is the id, a millisecond timestamp and the file name with spaces
                // removed. Spaces go before Path.GetFileName strips the folder, so id 42 with
                // "C:\fotos\porta frente.jpg" gives "42_<yyyyMMddHHmmssfff>_portafrente.jpg".
                generatedName = idArtigo + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Path.GetFileName(item.Item1.Replace(" ", ""));
                nomesFicheiros.Add(generatedName);
                // The folder setting is joined to the name directly, so it must end with a path
                // separator, and the setting must exist. FileMode.Create overwrites a file with
                // the same name.
                FileStream stream = new FileStream(glb_img_dir.teValor + generatedName, FileMode.Create, FileAccess.Write);
                // The whole byte array is written in one call.
                stream.Write(item.Item2, 0, item.Item2.Length);
                stream.Close();
                stream.Dispose();
            }

            //Vai associar as imagens inseridas na base de dados ao artigo
            tbWebS_ArtigosImagens_Logic logArtigoImagens = new tbWebS_ArtigosImagens_Logic();
            // A new article's images are numbered from 1, in the order of listaImagens.
            int inOrdem = 0;

            //loop para percorrer todas as imagens e gravar na base de dados da aplicação
            foreach (var item in nomesFicheiros)
            {
                tbWebS_ArtigosImagens_Model img = new tbWebS_ArtigosImagens_Model
                {
                    inArtigo = idArtigo,
                    teCaminho = item,
                    inOrdem = ++inOrdem,
                    dhData = DateTime.Now,
                    teUtilizador = artigo.teAlteracao_Dados
                };

                // Files are all written before any image row is inserted. A failure here returns
                // false with the files already in the folder.
                resultado = logArtigoImagens.AdicionaRegisto(img, out teMensagem);
                if (!resultado)
                {
                    saiMensagem = "Erro ao adicionar iamgens do artigo. " + teMensagem;
                    return false;
                }
            }

            #endregion
            #region DadosPecasViatura
            //Inserção das peças no controlo das viaturas
            tbViaturas_Pecas_Logic logPeca_viatura = new tbViaturas_Pecas_Logic();
            tbViaturas_Pecas_Model ViaPeca = new tbViaturas_Pecas_Model();

            foreach (var item in listaAplicacoes)
            {
                // One vehicle-part link per application, carrying the designation from the
                // subfamily and the article reference. Nothing checks for an existing link, since
                // the article was just created.
                ViaPeca = new tbViaturas_Pecas_Model
                {
                    inArtigo = idArtigo,
                    teDescricao = artigo.teDesignacao,
                    teReferencia = artigo.teReferencia,
                    teMatricula = item.teMatricula
                };

                resultado = logPeca_viatura.AdicionaRegisto(ViaPeca, out teMensagem,out int inCodigoVia);


                if (!resultado)
                {
                    saiMensagem = "Erro ao adicionar pecas viatura. " + teMensagem;
                    return false;
                }
            }
            #endregion

            tbWebS_CatalogosDefinicoes_Logic logCatalogag = new tbWebS_CatalogosDefinicoes_Logic();
            // Updates the counter kept for the article's family and subfamily pair. This happens
            // only after all its rows and files are stored.
            resultado = logCatalogag.AlteraContador(artigo.inFamilia, artigo.inSubFamilia,out teMensagem);

            if (!resultado)
            {
                saiMensagem = "Erro ao atualizar o contador. " + teMensagem;
                return false;
            }


            tbWebS_ArtigosHistorico_Dal dalHistorico = new tbWebS_ArtigosHistorico_Dal(this._con);
            // The history insert's result is assigned but never tested. Reaching this point always
            // ends in true with an empty message.
            resultado=dalHistorico.AdiconarRegisto(new tbWebS_ArtigosHistorico_Model
            {
                inArtigo=idArtigo,
                teResultado="Artigo Criado com sucesso",
                teUtilizador=artigo.teAlteracao_Dados,
                dhData=DateTime.Now
            }, ref teMensagem);

            saiMensagem = "";
            return true;
        }
        /// <summary>
        /// Altera os dados e qeu estão associados ao artigo
        /// </summary>
        /// <param name="artigo"></param>
        /// <param name="listaAplicacoes"></param>
        /// <param name="listaImagens"></param>
        /// <param name="saiMensagem"></param>
        /// <returns></returns>
        public bool AlterarArtigo(tbArtigos_Model  artigo, List<tbWebS_CatalogosArtigos_Model> listaAplicacoes, List<Tuple<String, Byte[]>> listaImagens, out string saiMensagem)
        {
            /*
             * Vai buscar o iva predefinido do sistema
             */
            tbGlobais_Logic logGlobais = new tbGlobais_Logic();
            // Reads the VAT setting, VAT row, subfamily and location the same way as on creation,
            // so the same settings and records must exist.
            decimal idIva = decimal.Parse(logGlobais.DevolveRegistos("Gestoc_1004_Predefinida").FirstOrDefault().teValor);

            tbIva_Logic logIva = new tbIva_Logic();
            Int16 byIva = logIva.DevolveRegistos(idIva, String.Empty, 1, 1).FirstOrDefault().byCodigo;

            /*
            * Vai buscar a subfamilia do artigo, para associar a desiganco 
            */
            tbSubFamilias_Logic logSubFamilia = new tbSubFamilias_Logic();
            tbSubFamilias_Model subFamilia = logSubFamilia.DevolveRegistos(artigo.inSubFamilia, "", artigo.inFamilia, 1, 1, out int nrNumero).FirstOrDefault();

            /*
             * Vai buscar a localização isntruida na sucata
             * Se esta não existir na localziação adicionada
             */
            tbLocalizacao_Logic logLocalizacao = new tbLocalizacao_Logic();
            List<tbLocalizacao_Model> lLocaliz = logLocalizacao.DevolveRegistos(artigo.teLocalizacao);
            bool resultado = false;
            int inCodigo = 0;
            string teMensagem = "";
            // Finds the location by text, or creates it when missing, exactly as on creation. A
            // failure here stops the method before the article is touched.
            if (!lLocaliz.Any())
            {
                resultado = logLocalizacao.AdicionaRegisto(new tbLocalizacao_Model { teDescricao = artigo.teLocalizacao }, out inCodigo, out teMensagem);

                if (!resultado)
                {
                    saiMensagem = "Erro ao criar  a lcoalizacao artigo. " + teMensagem;
                    return false;
                }
            }
            else
            {
                inCodigo = lLocaliz.FirstOrDefault().inCodigo;
            }
            //Verifica se a lista de aplicacoes possui itens
            // Se possuir associa a referencia 4
            String Referencia4 = "";
            // The fourth reference is rebuilt from the submitted first application, so it follows
            // any reordering on the form.
            if (listaAplicacoes.Any())
            {
                Referencia4 = listaAplicacoes.First().teCampo1 + " " + listaAplicacoes.First().teCampo2;
            }


            // inNumero is kept so the update targets the existing row. Unlike creation, real stock
            // and the inactive flag come from the caller instead of the application total. The
            // price goes through the same net conversion.
            artigo = new tbArtigos_Model
            {
                inNumero=artigo.inNumero,
                moPreco_Venda = Math.Round((artigo.moPreco_Venda * 100) / ((100) + idIva), 2),
                teReferencia = artigo.teReferencia,
                teReferencia_Segunda = artigo.teReferencia_Primeira,
                inFamilia = artigo.inFamilia,
                inSubFamilia = artigo.inSubFamilia,
                teLocalizacao = artigo.teLocalizacao,
                teReferencia_Primeira = artigo.teLocalizacao,
                inLocalizacao = inCodigo,
                teAlteracao_Dados = artigo.teAlteracao_Dados,
                loStock = false,
                byArtigo_Stock_Tipo = 1,
                nuStock_Real =artigo.nuStock_Real,   
                byIva = byIva,
                teUnidade = "UNI",
                teDesignacao = (!String.IsNullOrEmpty(subFamilia.teDescricao)) ? subFamilia.teDescricao : "",
                loInactivo=artigo.loInactivo,
                meObservacoes=artigo.meObservacoes,
                teReferencia_Quarta= Referencia4
            };

            ArtigosDal logArtigo = new ArtigosDal(_con);
            // The update reports success as a bool and returns its message through ref.
            Boolean result = logArtigo.AtualizaRegisto(artigo, ref teMensagem);

            if (!result)
            {
                saiMensagem = "Erro ao alterar o artigo. " + teMensagem;
                return false;
            }

            # region DadosAplicacao
            tbWebS_CatalogosArtigos_Logic logCatalogo = new tbWebS_CatalogosArtigos_Logic();
            /// Obter os códigos das localizações existenes para a subfamilia do artigo na atual
            /// caso for alterada se for diferente dos códigos que chegam do formulário,
            /// apaga esses para que não fiquem presos a nenhuma subFamilia e nenhum artigo

            List<tbWebS_CatalogosArtigos_Model> lAplicacoesExistentes = logCatalogo.DevolveRegistos(artigo.inNumero);

            // Codes of the applications stored before this edit. The query is deferred, but the
            // list behind it is fetched before any change, so later enumerations still see the
            // pre-edit set.
            var codigosExistentes = lAplicacoesExistentes
                .Select(x => x.inCodigo);


            tbLocalizacao_Logic logLoc = new tbLocalizacao_Logic();
            tbArtigos_Arrumo_Logic logArtigoArrumo = new tbArtigos_Arrumo_Logic();

            //Loop que percorre todas as localizações para incorporaros dados na base de dados
            foreach (var item in listaAplicacoes)
            {
                // Every application is saved with 0 stock when the article's real stock is 0.
                // Otherwise the stock comes from the form.
                tbWebS_CatalogosArtigos_Model AplicaoAddEdit = new tbWebS_CatalogosArtigos_Model
                {
                    inCodigo = item.inCodigo,
                    inArtigo = artigo.inNumero,
                    teCampo1 = item.teCampo1,
                    teCampo2 = item.teCampo2,
                    teCampo3 = item.teCampo3,
                    teCampo4 = item.teCampo4,
                    teCampo5 = item.teCampo5,

                    teCampo6 = item.teCampo6,
                    teCampo7 = item.teCampo7,
                    teCampo8 = item.teCampo8,
                    teCampo9 = item.teCampo9,
                    teCampo10 = item.teCampo10,

                    teCampo11 = item.teCampo11,
                    teCampo12 = item.teCampo12,
                    teCampo13 = item.teCampo13,
                    teCampo14 = item.teCampo14,
                    teCampo15 = item.teCampo15,

                    teCampo16 = item.teCampo16,
                    teCampo17 = item.teCampo17,
                    teCampo18 = item.teCampo18,
                    teCampo19 = item.teCampo19,
                    teCampo20 = item.teCampo20,
                    teMatricula = item.teMatricula,
                    nuStock = artigo.nuStock_Real == 0? 0: item.nuStock,
                    dhData = DateTime.Now,
                    teUtilizador = artigo.teAlteracao_Dados
                };


                //Se o número de inCodigo não for 0, então vai atualizar, se for então insere.
                //Apenas acontece, porque as localizações podem ser alteradas na atuais
                if (AplicaoAddEdit.inCodigo > 0)
                {
                    // A positive inCodigo marks an application that already exists and is updated.
                    // Zero or less is inserted in the other branch. The location and storage steps
                    // after it are the same in both branches.
                    resultado = logCatalogo.AtualizaRegisto(AplicaoAddEdit, out teMensagem);

                    if (!resultado)
                    {
                        saiMensagem = "Erro ao criar o aplicacoes do artigo. " + teMensagem;
                        return false;
                    }


                    /// Associar o artigo criado na localização que for 
                    /// introduzida na criação do artigo da sucata
                    /// a referencia e a localizacao respetiva


                    // Vai buscar a localização que foi introduzida na aplicação
                    List<tbLocalizacao_Model> loc = logLoc.DevolveRegistos(AplicaoAddEdit.teMatricula);

                    // Se não existir na localização na aplicação 
                    //cria a localização na mesma
                    //caso contrario usa-se essa localização
                    if (!loc.Any())
                    {
                        // Same find-or-create of a location by plate text as on creation. inCodigo
                        // then holds the code used for the storage row.
                        resultado = logLoc.AdicionaRegisto(new tbLocalizacao_Model { teDescricao = AplicaoAddEdit.teMatricula }, out inCodigo, out teMensagem);

                        if (!resultado)
                        {
                            saiMensagem = "Erro ao registar a localizacao do artigo. " + teMensagem;
                            return false;
                        }
                    }
                    else
                        inCodigo = loc.FirstOrDefault().inCodigo;

                    /// adiciona a localização ao artigo criado
                    /// inserido na localização associada à aplicação
                    tbArtigos_Arrumo_Model armazem = logArtigoArrumo.DevolveRegisto(artigo.inNumero, 1, inCodigo);
                    // Warehouse 1 is fixed. A null result or inArtigo 0 means this article has no
                    // storage row at that location yet.
                    if (armazem == null || armazem.inArtigo == 0)
                    {

                        tbArtigos_Arrumo_Model arrumo = new tbArtigos_Arrumo_Model
                        {
                            inArtigo = artigo.inNumero,
                            byArmazem = 1,
                            inLocalizacao = inCodigo,
                            loPrincipal = false,
                            nuStock = AplicaoAddEdit.nuStock,
                            dhData_Alteracao = DateTime.Now
                        };

                        resultado = logArtigoArrumo.AdicionaRegisto(arrumo, out teMensagem);
                        if (!resultado)
                        {
                            saiMensagem = "Erro ao registar a localizacao no arrumo do artigo. " + teMensagem;
                            return false;
                        }
                    }
                    else
                    {
                        // An existing storage row is overwritten with this application's stock. It
                        // is not added to the stock already there.
                        tbArtigos_Arrumo_Model arrumo = new tbArtigos_Arrumo_Model
                        {
                            inArtigo = artigo.inNumero,
                            byArmazem = 1,
                            inLocalizacao = inCodigo,
                            loPrincipal = false,
                            nuStock = AplicaoAddEdit.nuStock,
                            dhData_Alteracao = DateTime.Now
                        };

                        resultado = logArtigoArrumo.AtualizaRegisto(arrumo, out teMensagem);
                        if (!resultado)
                        {
                            saiMensagem = "Erro ao editar a localizacao no arrumo do artigo. " + teMensagem;
                            return false;
                        }
                    }


                }
                else
                {
                    // New application from the form. It is inserted, then given the same location
                    // and storage handling as an updated one.
                    resultado = logCatalogo.AdicionaRegisto(AplicaoAddEdit, out teMensagem);

                    if (!resultado)
                    {
                        saiMensagem = "Erro ao criar o aplicacoes do artigo. " + teMensagem;
                        return false;
                    }

                    /// Associar o artigo criado na localização que for 
                    /// introduzida na criação do artigo da sucata
                    /// a referencia e a localizacao respetiva
                    

                    // Vai buscar a localização que foi introduzida na aplicação
                    List<tbLocalizacao_Model> loc = logLoc.DevolveRegistos(AplicaoAddEdit.teMatricula);

                    // Se não existir na localização na aplicação 
                    //cria a localização na mesma
                    //caso contrario usa-se essa localização
                    if (!loc.Any())
                    {
                        resultado = logLoc.AdicionaRegisto(new tbLocalizacao_Model { teDescricao = AplicaoAddEdit.teMatricula }, out inCodigo, out teMensagem);

                        if (!resultado)
                        {
                            saiMensagem = "Erro ao registar a localizacao do artigo. " + teMensagem;
                            return false;
                        }
                    }
                    else
                        inCodigo = loc.FirstOrDefault().inCodigo;

                    /// adiciona a localização ao artigo criado
                    /// inserido na localização associada à aplicação
                    tbArtigos_Arrumo_Model armazem = logArtigoArrumo.DevolveRegisto(artigo.inNumero, 1, inCodigo);
                    // Adds or updates the storage row by the same test as in the update branch.
                    if (armazem == null || armazem.inArtigo == 0)
                    {

                        tbArtigos_Arrumo_Model arrumo = new tbArtigos_Arrumo_Model
                        {
                            inArtigo = artigo.inNumero,
                            byArmazem = 1,
                            inLocalizacao = inCodigo,
                            loPrincipal = false,
                            nuStock = AplicaoAddEdit.nuStock,
                            dhData_Alteracao = DateTime.Now
                        };

                        resultado = logArtigoArrumo.AdicionaRegisto(arrumo, out teMensagem);
                        if (!resultado)
                        {
                            saiMensagem = "Erro ao registar a localizacao no arrumo do artigo. " + teMensagem;
                            return false;
                        }
                    }
                    else
                    {
                        tbArtigos_Arrumo_Model arrumo = new tbArtigos_Arrumo_Model
                        {
                            inArtigo = artigo.inNumero,
                            byArmazem = 1,
                            inLocalizacao = inCodigo,
                            loPrincipal = false,
                            nuStock = AplicaoAddEdit.nuStock,
                            dhData_Alteracao = DateTime.Now
                        };

                        resultado = logArtigoArrumo.AtualizaRegisto(arrumo, out teMensagem);
                        if (!resultado)
                        {
                            saiMensagem = "Erro ao editar a localizacao no arrumo do artigo. " + teMensagem;
                            return false;
                        }
                    }

                }
            }

            // The pre-edit codes that the form no longer sends. Existing {10, 11, 12} against
            // submitted codes {10, 0} leaves {11, 12} to delete. This set is enumerated again for
            // the vehicle-part links below.
            var idApagar = codigosExistentes.Where(x=> !listaAplicacoes.Where(y=>y.inCodigo>0).Select(y=>y.inCodigo).Contains(x));
           
            //Loop que se percorre as localizaões a apagar
            foreach (var item in idApagar)
            {
                //Apaga o registo da catalogação da aplicação
                resultado = logCatalogo.ApagaRegisto(item, out teMensagem);

                if (!resultado)
                {
                    // A failed delete stops here. Earlier deletes and all updates above remain.
                    saiMensagem = "Erro ao apagar as aplicacoes do artigo. " + teMensagem;
                    return false;
                }

                // The pre-edit row supplies the plate, which gives the location of the storage row
                // to remove. FirstOrDefault on the locations throws if that plate no longer
                // matches any location.
                tbWebS_CatalogosArtigos_Model iteml = lAplicacoesExistentes.Where(x => x.inCodigo == item).FirstOrDefault();
                /// Vai ver quais são as localizações existentes na aplicação antes da alteração
                /// se existir, então apga essa localização no artigo
                List<tbLocalizacao_Model> localizacoes = logLocalizacao.DevolveRegistos(iteml.teMatricula);

                // Apaga a localização do arrumo do artigo

                resultado = logArtigoArrumo.ApagaRegisto(new tbArtigos_Arrumo_Model { byArmazem = 1, inArtigo = iteml.inArtigo, inLocalizacao = localizacoes.FirstOrDefault().inCodigo }, out teMensagem);

                // The storage row is removed only for warehouse 1, matching the rows written
                // above.
                if (!resultado)
                {
                    saiMensagem = "Erro ao apagar as arrumo do artigo. " + teMensagem;
                    return false;
                }

            }
            
            #endregion

            #region DadosIMagens
            //Inserção das fotos do artigo
            tbGlobais_Model glb_img_dir = logGlobais.DevolveRegistos("Artigos;Pasta_Imagens").FirstOrDefault();
            // Image files and rows follow the same steps as on creation, but use the existing
            // article number.
            string generatedName = "";
            List<string> nomesFicheiros = new List<string>();
            //Loop para percorrer todo os ficheiros enviados pelo formulor e adicionar á pasta de diretoria
            //ficheiros e adiciona o nome do ficheiro a uma lista
            foreach (var item in listaImagens)
            {
                // Same naming as on creation, with the existing article number as prefix.
                generatedName = artigo.inNumero + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Path.GetFileName(item.Item1.Replace(" ", ""));
                nomesFicheiros.Add(generatedName);
                FileStream stream = new FileStream(glb_img_dir.teValor + generatedName, FileMode.Create, FileAccess.Write);
                stream.Write(item.Item2, 0, item.Item2.Length);
                stream.Close();
                stream.Dispose();
            }

            //Vai associar as imagens inseridas na base de dados ao artigo
            tbWebS_ArtigosImagens_Logic logArtigoImagens = new tbWebS_ArtigosImagens_Logic();

            //Vai buscar a ultima ordem para publicar
            var listaImagensArtigo = logArtigoImagens.DevolveRegistos(artigo.inNumero);
            // Orders already used by the article's stored images.
            var imgAdicionados = listaImagensArtigo.Select(u => u.inOrdem);
            // New images continue after the highest stored order. Existing orders 1, 2 and 5 give
            // the next uploads 6 and 7; with no stored images, numbering starts at 1.
            int inOrdem = imgAdicionados.Any() ? imgAdicionados.Max() : 0;

            //loop para percorrer todas as imagens e gravar na base de dados da aplicação
            foreach (var item in nomesFicheiros)
            {
                tbWebS_ArtigosImagens_Model img = new tbWebS_ArtigosImagens_Model
                {
                    inArtigo = artigo.inNumero,
                    teCaminho = item,
                    inOrdem = ++inOrdem,
                    dhData = DateTime.Now,
                    teUtilizador = artigo.teAlteracao_Dados
                };

                resultado = logArtigoImagens.AdicionaRegisto(img, out teMensagem);
                if (!resultado)
                {
                    saiMensagem = "Erro ao adicionar iamgens do artigo. " + teMensagem;
                    return false;
                }
            }

            #endregion

            #region DadosPecasViatura

            //Inserção das peças no controlo das viaturas
            tbViaturas_Pecas_Logic logPeca_viatura = new tbViaturas_Pecas_Logic();
            // Links for applications that already had one are skipped, so saving an article again
            // does not duplicate them.
            tbViaturas_Pecas_Model ViaPeca = new tbViaturas_Pecas_Model();
            foreach (var item in listaAplicacoes)
            {
                ViaPeca = new tbViaturas_Pecas_Model
                {
                    inArtigo =artigo.inNumero,
                    teDescricao = artigo.teDesignacao,
                    teReferencia = artigo.teReferencia,
                    teMatricula = item.teMatricula
                };

                //Adiciona as peças que forem sendo carregadas no artigo, e estão na localização da viatura
                //se estas já existem, continua, caso contrario adiciona
                tbViaturas_Pecas_Model existePeca = logPeca_viatura.DevolveRegisto(item.teMatricula, artigo.inNumero);
                // An existing link for this plate and article is left as it is.
                if (existePeca != null && existePeca.inCodigo > 0)
                {
                    continue;
                }

                resultado = logPeca_viatura.AdicionaRegisto(ViaPeca, out teMensagem,out int inCodigoVia);


                if (!resultado)
                {
                    saiMensagem = "Erro ao adicionar pecas viatura. " + teMensagem;
                    return false;
                }
            }

            //Apaga a localização das viaturas quando estas são eliminadas da associação
            foreach (var item in idApagar)
            {
                 // The pre-edit row's plate finds the vehicle-part link. The link is deleted only
                 // when one exists.
                 var TMatricula= lAplicacoesExistentes.Where(x => x.inCodigo == item).FirstOrDefault().teMatricula;
                tbViaturas_Pecas_Model iteml = logPeca_viatura.DevolveRegisto(TMatricula, artigo.inNumero);
                if (iteml != null && iteml.inCodigo > 0)
                {
                    resultado = logPeca_viatura.ApagaRegisto(iteml.inCodigo, out teMensagem);
                    if (!resultado)
                    {
                        saiMensagem = "Erro ao apagar a peça da viatura. " + teMensagem;
                        return false;
                    }
                }
            }

            #endregion


            //Adiciona o registo do histórico do artigo 
            tbWebS_ArtigosHistorico_Dal dalHistorico = new tbWebS_ArtigosHistorico_Dal(_con);
            // As on creation, the history result is not tested, and the method returns true with
            // an empty message.
            resultado = dalHistorico.AdiconarRegisto(new tbWebS_ArtigosHistorico_Model
            {
                inArtigo = artigo.inNumero,
                teResultado = "Artigo Editado com sucesso",
                teUtilizador = artigo.teAlteracao_Dados,
                dhData = DateTime.Now
            }, ref teMensagem);

            saiMensagem = "";
            return true;
        }

        /// <summary>
        /// Devolve o histório do artigo
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<tbWebS_ArtigosHistorico_Model> DevolveHistorico(int id)
        {
            // Hands back the history the DAL stores for this article id.
            tbWebS_ArtigosHistorico_Dal dal = new tbWebS_ArtigosHistorico_Dal(_con);
            return dal.DevolveHistorico(id);
        }

        /// <summary>
        /// Verifica se existe a referencia com o parametro dado
        /// </summary>
        /// <param name="referencia"></param>
        /// <returns></returns>
        public bool ExisteReferencia(String referencia)
        {
            ArtigosDal dal = new ArtigosDal(_con);
            // The DAL decides whether the given reference text is already in use.
            return dal.ExisteReferencia(referencia);
        }

        /// <summary>
        /// Devolve o estado do stock, se existe ou não
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Boolean ExisteStock(int id)
        {
            ArtigosDal dal = new ArtigosDal(_con);
            // The DAL reports whether the article has stock.
            return dal.ExisteStock(id);
        }

        /// <summary>
        /// Inativa o artigo para que não possa ser mostrado na busca
        /// </summary>
        /// <param name="teReferencia"></param>
        /// <param name="saiMensagem"></param>
        /// <returns></returns>
        public Boolean InativaArtigo(String teReferencia,out string saiMensagem)
        {
            ArtigosDal dal = new ArtigosDal(_con);
            // Inactivation is done by the reference text, not by the article id.
            return dal.InativaArtigo(teReferencia, out saiMensagem);
        }

        /// <summary>
        /// Alterar o preco do artigo
        /// </summary>
        /// <param name="inArtigo"></param>
        /// <param name="preco"></param>
        /// <param name="saiMensagem"></param>
        /// <returns></returns>
        public Boolean AlteraPreco(int inArtigo, decimal preco, out string saiMensagem)
        {
            ArtigosDal dal = new ArtigosDal(_con);
            // The price is passed to the DAL as given, without the net conversion used on create
            // and edit.
            return dal.AlteraPreco(inArtigo,preco, out saiMensagem);
        }

        /// <summary>
        ///  Alterar o campo teLocalizacao na tabela dos artigos, porque este é 
        ///  onde é registado o campo de busca, para localizar os artigos
        /// </summary>
        /// <param name="inArtigo"></param>
        /// <param name="localizacao"></param>
        /// <param name="saiMensagem"></param>
        /// <returns></returns>
        public Boolean AlteraLocalizacao(int inArtigo, string localizacao, out string saiMensagem)
        {
            ArtigosDal dal = new ArtigosDal(_con);

            tbLocalizacao_Logic logLoc = new tbLocalizacao_Logic();
            // Location is found by text and created when missing, as in the create and edit paths.
            List<tbLocalizacao_Model> loc = logLoc.DevolveRegistos(localizacao);

            bool resultado = false;
            int inCodigo = 0;
            string teMensagem = "";

            if (!loc.Any())
            {
                resultado = logLoc.AdicionaRegisto(new tbLocalizacao_Model { teDescricao = localizacao }, out inCodigo, out teMensagem);

                if (!resultado)
                {
                    saiMensagem = "Erro ao criar  a lcoalizacao artigo. " + teMensagem;
                    return false;
                }
            }
            else
                inCodigo = loc.FirstOrDefault().inCodigo;

            // The message starts as the message from the location step, which is empty when the
            // location already existed. The DAL can overwrite it through ref.
            saiMensagem = teMensagem;
            // Both the location text and the resolved location code are passed to the DAL.
            return dal.AlteraLocalizaco(inArtigo, localizacao, inCodigo, ref saiMensagem);
        }

        public string ToPascalCase(string texto)
        {
            // Capitalisation follows the current thread's culture.
            TextInfo textInfo = Thread.CurrentThread.CurrentCulture.TextInfo;
            // ToTitleCase capitalises the first letter of each word and leaves all-uppercase words
            // as they are, so "porta FRENTE" becomes "Porta FRENTE".
            texto = textInfo.ToTitleCase(texto);
            // An empty separator array splits on whitespace. StringSplitOptions.None keeps empty
            // entries, so runs of spaces survive the round trip.
            string[] parts = texto.Split(new char[0], StringSplitOptions.None);
            // Parts are joined again with single spaces. Words stay apart, and tabs or line breaks
            // become spaces.
            string result = String.Join(" ", parts);

            return result;
        }
    }
}
