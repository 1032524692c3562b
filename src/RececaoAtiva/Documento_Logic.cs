/*
 * Builds and maintains vehicle reception records on top of the sales-header, vehicle, client,
 * checklist and dossier logic classes. Read methods find pending headers by plate or by type and
 * number, then assemble a Documento_Model with lines, checklist parts, photos, vehicle, client and
 * alerts. Write methods insert or update headers, vehicles, clients and parts, store photo bytes
 * as numbered files recorded as dossier content, and export reports to PDF. No fields are kept:
 * each call creates its own logic objects and reads settings by key. AdicionaDocumento ends by
 * reloading through DevolveDocumento(tipo, numero), and photo and report file paths pass
 * ValidaCaminhoDentroDe before use.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocSistema;
using Model.Zensazo;
using Model.GestocSistema;
using Model.RececaoAtiva;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Hosting;
using tiposDoc = Logic.Zensazo.tbCCCliDocumentos_Logic;
using vendas_Cabecalhos = Logic.Zensazo.tbVendas_Cabecalhos_Logic;
using model_gestoc = Model.Zensazo;
using Logic.Zensazo;

namespace Logic.RececaoAtiva
{
    /// <summary>
    /// Holds no fields, so each call creates the logic objects it needs and reads configuration
    /// afresh, and nothing is carried from one call to the next.
    /// </summary>
    public class Documento_Logic
    {
        /// <summary>
        /// Builds the reception view for a plate. Documents come from the level-2 document types,
        /// kept only when their state is in the RececaoAtiva_EstadosValidos setting and they have
        /// no closing type. The first match supplies header data, its guide and order lines and its
        /// checklist parts. The vehicle record supplies the vehicle and, depending on its owner,
        /// the name and client. Returns null for an empty plate or when neither a pending document
        /// nor a vehicle exists.
        /// </summary>
        public Model.RececaoAtiva.Documento_Model DevolveDocumento(string matricula)
        {

            // Checked before any query, so an empty plate costs no database access.
            if (string.IsNullOrEmpty(matricula))
                return null;

            // This empty model is returned holding only vehicle data when the plate has a vehicle
            // but no pending document; when a document exists it is replaced below.
            Model.RececaoAtiva.Documento_Model modelo = new Model.RececaoAtiva.Documento_Model();

            //Se não vier o documento vem os dados da viatura

            //Devolve lista de documentos tipo 3 e 4.
            var tipos = new tiposDoc().DevolveTiposDocumentoPorNivel((short)2);

            var configuracoes_Logic = new Configuracoes_Logic();
            // The setting is a comma-separated list of state numbers. For example a value of "1,
            // 3,,x" splits into "1", " 3", "" and "x"; TryParse accepts the blank around " 3" and
            // rejects the empty and non-numeric entries, so the state filter becomes [1, 3].
            var estadosValidos = configuracoes_Logic.DevolveRegistoUnico("RececaoAtiva_EstadosValidos").Valor.Split(',').ToList();
            var estadosValidosKiosk = new List<int>();
            foreach (var item in estadosValidos)
            {
                if (Int32.TryParse(item, out int id))
                {
                    estadosValidosKiosk.Add(id);
                }
            }

            //Devolve os documentos pendentes da viatura recebida
            var documentos = new vendas_Cabecalhos().DevolveRegistos(estadosValidosKiosk, false, tipos, DateTime.MinValue, DateTime.MinValue,
                                                            DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, 0, matricula, 0, 0, out _, "", "", 0, 0, null, null, null, "", null, "", "", null, null, "", "");

            // Headers with any teFecho_Tipo value are dropped in memory after the query; only
            // those whose closing type is null or empty count as pending from here on.
            documentos = documentos.Where(x => string.IsNullOrEmpty(x.teFecho_Tipo)).ToList();


            // The vehicle is looked up by the same plate independently of the documents, since a
            // plate may have a vehicle record without pending work or pending work without a
            // vehicle record.
            var viaturas = new tbViaturas_Logic().DevolveRegistos(matricula, null, null, null, null, null, null, out _);

            // Null results only when both lookups are empty; either one alone is enough to build a
            // model.
            if (!documentos.Any() && !viaturas.Any())
            {
                return null;
            }

            //Sempre que o reboque tenha um cliente associado já foi conhecido na consulta anterior e sobrepoem as informações vindas nas OR's
            if (documentos.Any())
            {
                // When several headers are pending, only the first one returned is used. Linhas
                // starts as a new empty list, so the guide and order lines added below are the
                // only lines on the model.
                modelo = new Model.RececaoAtiva.Documento_Model(documentos.First()) { Linhas = new List<DocumentoLinha_Model>() };

                //Devolve as linhas da guia.
                var linhas = new tbVendas_Guias_Linhas_Logic().DevolveRegistos(0, modelo.NumDoc, modelo.TipoDoc, "", "", 0);
                // Guide lines and order lines are both read for the same type and number and
                // appended to the one Linhas list, guide lines first; a null or empty result adds
                // nothing.
                if (linhas != null && linhas.Any())
                {
                    //se a guia tiver linhas adiciona ao model
                    foreach (var item in linhas)
                        modelo.Linhas.Add(new DocumentoLinha_Model(item));
                }

                var encomendaLinha = new tbVendas_Encomendas_Linhas_Logic().DevolveRegistos(0, modelo.NumDoc, modelo.TipoDoc, "", "", 0);
                if (encomendaLinha != null && encomendaLinha.Any())
                {
                    //se a encomenda tiver linhas adiciona ao model
                    foreach (var item in encomendaLinha)
                        modelo.Linhas.Add(new DocumentoLinha_Model(item));
                }

                // The checklist rows of this document become PartesInfo, and
                // IncluiPartesViaturaInfo attaches to each the photos found through the document's
                // dossiers.
                var pecas = new tbCabecalhos_checklist_Logic().DevolveRegistos(modelo.TipoDoc, modelo.NumDoc, 0);
                modelo.PartesInfo = IncluiPartesViaturaInfo(pecas);
                // ServicosEfectuar is set to an empty list, and this method puts nothing in it.
                modelo.ServicosEfectuar = new List<tbWeb_ServicoItemOR_Model>();
            }
            //devolver viaturas.
            if (viaturas.Any())
                modelo.Viatura = new Viatura_Model(viaturas.First());


            //Sempre que o reboque tenha um cliente associado já foi conhecido na consulta anterior e sobrepoem as informações vindas nas OR's
            if (modelo.Viatura.Proprietario.Id > 0)
            {
                // An owner with a positive id wins over the name on the header. In this overload
                // only Nome changes here, and Cliente keeps what the Documento_Model constructor
                // gave it; the (tipo, numero) overload loads the full client instead.
                modelo.Nome = modelo.Viatura.Proprietario.Nome;
            }
            else if (documentos.Any())
            {
                //temos que ir buscar ao OR os contactos associados e o nome do cliente dps se for possivel a morada 
                var doc = documentos.First();
                // Without a known owner, the header's own name and contact fields are used, and
                // the vehicle's owner object, whose id is 0 or less, becomes Cliente.
                modelo.Nome = doc.teNome;
                modelo.Contacto = doc.teContacto;
                modelo.Telefone = doc.teTelefone;
                modelo.Telemovel = doc.teTelemovel;
                modelo.Cliente = modelo.Viatura.Proprietario;

            }
            else
            {
                // Reached only with no known owner and no pending document, so all data comes from
                // the vehicle record, and the postal code and locality names are resolved from
                // their ids.
                modelo.Cliente = modelo.Viatura.Proprietario;
                modelo.Nome = modelo.Viatura.Proprietario.Nome;

                // An id of 0 gives an empty designation without a query. Any other id takes the
                // description of the first record returned for it; for example CodigoPostal.Id 12
                // reads record 12 and copies its teDescricao.
                modelo.Cliente.CodigoPostal.Designacao = modelo.Cliente.CodigoPostal.Id == 0 ? ""
                                : new tbCodigos_Postais_Logic().DevolveRegistos(modelo.Cliente.CodigoPostal.Id, "", null, null).First().teDescricao;

                modelo.Cliente.Localidade.Designacao = modelo.Cliente.Localidade.Id == 0 ? ""
                                : new tbLocalidades_Logic().DevolveRegistos(modelo.Cliente.Localidade.Id, "", null, null).First().teDescricao;
            }


            //Devolve a informação sobre os alertas referentes à viatura.
            var alertas = new tbViaturas_Alertas_Logic().DevolveRegistos(matricula, "C", null, null);
            // Vehicle alerts filtered with "C" are converted and appended to the vehicle's
            // existing Alertas list.
            foreach (var item in alertas)
                modelo.Viatura.Alertas.Add(new Model.RececaoAtiva.Alerta_Model(item));

            //valida se o cliente tem alertas
            if (modelo.Cliente.Id != 0)
            {
                //temos que ir buscar os alertas Financeiros
                var alertasFinanceiros = GetAlertasFinanceiros(modelo.Cliente.Id);
                // Runs for any non-zero client id, whereas the other overload requires a positive
                // one, and replaces the client's Alertas with the list from GetAlertasFinanceiros.
                modelo.Cliente.Alertas = alertasFinanceiros;
            }

            return modelo;
        }

        /// <summary>
        /// Loads one document by type and number instead of by plate. The header must be in a state
        /// from RececaoAtiva_EstadosValidos and have no closing type, and its teProcesso gives the
        /// plate used for the vehicle and its alerts. Returns null on an empty type, a number below
        /// 1, or no matching pending header.
        /// </summary>
        public Model.RececaoAtiva.Documento_Model DevolveDocumento(string tipo, int numero)
        {
            if (string.IsNullOrEmpty(tipo) || numero < 1)
                return null;

            Model.RececaoAtiva.Documento_Model modelo = new Model.RececaoAtiva.Documento_Model();

            //Se não vier o documento vem os dados da viatura

            var configuracoes_Logic = new Configuracoes_Logic();
            // Same parsing as in the plate overload: non-numeric and empty entries of the
            // comma-separated setting are skipped.
            var estadosValidos = configuracoes_Logic.DevolveRegistoUnico("RececaoAtiva_EstadosValidos").Valor.Split(',').ToList();
            var estadosValidosKiosk = new List<int>();
            foreach (var item in estadosValidos)
            {
                if (Int32.TryParse(item, out int id))
                {
                    estadosValidosKiosk.Add(id);
                }
            }

            //Devolve os documentos pendentes da viatura recebida
            var documentos = new vendas_Cabecalhos().DevolveRegistos(estadosValidosKiosk, false, new List<string>() { tipo }, DateTime.MinValue, DateTime.MinValue,
                                                            DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, numero, string.Empty, 0, 0, out _, "", "", 0, 0, null, null, null, "", null, "", "", null, null, "", "");

            // In-memory filter: a header that has a closing type is not pending and is treated as
            // absent.
            documentos = documentos.Where(x => string.IsNullOrEmpty(x.teFecho_Tipo)).ToList();

            // Without a pending header there is no plate to look up, so the method stops here. A
            // caller sees this same null when the header exists but its state is not in the
            // configured list.
            if (!documentos.Any())
                return null;

            // The header's teProcesso holds the plate, and both the vehicle lookup and the vehicle
            // alerts below use it.
            string matricula = documentos.First().teProcesso;

            var viaturas = new tbViaturas_Logic().DevolveRegistos(matricula, null, null, null, null, null, null, out _);

            if (!documentos.Any() && !viaturas.Any())
            {
                return null;
            }

            //Sempre que o reboque tenha um cliente associado já foi conhecido na consulta anterior e sobrepoem as informações vindas nas OR's
            if (documentos.Any())
            {
                // Same assembly as the plate overload: guide lines, then order lines, then
                // checklist parts with photos, and an empty ServicosEfectuar.
                modelo = new Model.RececaoAtiva.Documento_Model(documentos.First()) { Linhas = new List<DocumentoLinha_Model>() };

                //Devolve as linhas da guia.
                var linhas = new tbVendas_Guias_Linhas_Logic().DevolveRegistos(0, modelo.NumDoc, modelo.TipoDoc, "", "", 0);
                if (linhas != null && linhas.Any())
                {
                    //se a guia tiver linhas adiciona ao model
                    foreach (var item in linhas)
                        modelo.Linhas.Add(new DocumentoLinha_Model(item));
                }

                var encomendaLinha = new tbVendas_Encomendas_Linhas_Logic().DevolveRegistos(0, modelo.NumDoc, modelo.TipoDoc, "", "", 0);
                if (encomendaLinha != null && encomendaLinha.Any())
                {
                    //se a encomenda tiver linhas adiciona ao model
                    foreach (var item in encomendaLinha)
                        modelo.Linhas.Add(new DocumentoLinha_Model(item));
                }

                var pecas = new tbCabecalhos_checklist_Logic().DevolveRegistos(modelo.TipoDoc, modelo.NumDoc, 0);
                modelo.PartesInfo = IncluiPartesViaturaInfo(pecas);
                modelo.ServicosEfectuar = new List<tbWeb_ServicoItemOR_Model>();
            }
            //devolver viaturas.
            modelo.Viatura = new Viatura_Model(viaturas.First());


            //Sempre que o reboque tenha um cliente associado já foi conhecido na consulta anterior e sobrepoem as informações vindas nas OR's
            if (modelo.Viatura.Proprietario.Id > 0)
            {
                //Devolve o cliente da viatura reboque
                Model.RececaoAtiva.Cliente_Model cliente = DevolveCliente(modelo.Viatura.Proprietario.Id);
                // With a positive owner id, the full client record from DevolveCliente replaces
                // Cliente, and its name overrides the name on the header.
                modelo.Cliente = cliente;
                modelo.Nome = cliente.Nome;
            }
            else if (documentos.Any())
            {
                //temos que ir buscar ao OR os contactos associados e o nome do cliente dps se for possivel a morada 
                var doc = documentos.First();
                modelo.Nome = doc.teNome;
                modelo.Contacto = doc.teContacto;
                modelo.Telefone = doc.teTelefone;
                modelo.Telemovel = doc.teTelemovel;
                // Same fallback as the plate overload: the header's name and contacts, with the
                // owner object as Cliente.
                modelo.Cliente = modelo.Viatura.Proprietario;

            }
            else
            {
                modelo.Cliente = modelo.Viatura.Proprietario;
                modelo.Nome = modelo.Viatura.Proprietario.Nome;
                // Postal code and locality names are looked up only for non-zero ids; an id of 0
                // leaves an empty designation.
                modelo.Cliente.CodigoPostal.Designacao = modelo.Cliente.CodigoPostal.Id == 0 ? ""
                                : new tbCodigos_Postais_Logic().DevolveRegistos(modelo.Cliente.CodigoPostal.Id, "", null, null).First().teDescricao;

                modelo.Cliente.Localidade.Designacao = modelo.Cliente.Localidade.Id == 0 ? ""
                                : new tbLocalidades_Logic().DevolveRegistos(modelo.Cliente.Localidade.Id, "", null, null).First().teDescricao;
            }

            //Devolve a informação sobre os alertas referentes à viatura.
            var alertas = new tbViaturas_Alertas_Logic().DevolveRegistos(matricula, "C", null, null);

            // Alerts are converted with Alerta_Model and appended in one call instead of one by
            // one.
            modelo.Viatura.Alertas.AddRange(alertas.Select(x => new Alerta_Model(x)).ToList());

            //valida se o cliente tem alertas
            if (modelo.Cliente.Id > 0)
            {
                //temos que ir buscar os alertas Financeiros
                var alertasFinanceiros = GetAlertasFinanceiros(modelo.Cliente.Id);
                // Financial alerts are computed only for a positive client id; for any other id
                // the client's Alertas stays as built.
                modelo.Cliente.Alertas = alertasFinanceiros;
            }

            return modelo;
        }

        /// <summary>
        /// Returns one page of documents of the level-2 types in either the pre-scheduled state or
        /// the reception state, both read from settings, each with its vehicle loaded. Documents in
        /// the reception state are flagged CheckIn, and totalPaginas comes straight from the header
        /// query.
        /// </summary>
        public List<Model.RececaoAtiva.Documento_Model> DevolvePreAgendados(int pagina, out int totalPaginas)
        {
            var tipos = new tiposDoc().DevolveTiposDocumentoPorNivel((short)2);
            Configuracoes_Logic config = new Configuracoes_Logic();
            var preAgendadoEstado = config.DevolveRegistoUnico("RececaoAtiva_Kiosk_EstadoPreAgendado");
            // Page size and both states are parsed with Int32.Parse, so a non-numeric setting
            // value throws FormatException before any header query runs.
            int pageSize = Int32.Parse(config.DevolveRegistoUnico("RececaoAtiva_Kiosk_PageSize_PreAgendados").Valor);

            int estadoRececao = Int32.Parse(config.DevolveRegistoUnico("RececaoAtiva_Kiosk_EstadoRececao").Valor);

            int estado = Int32.Parse(preAgendadoEstado.Valor);

            // The two states together form the state filter, alongside the requested page and page
            // size.
            var documentos = new vendas_Cabecalhos().DevolveRegistos(new List<int>() { estado, estadoRececao }, true, tipos, DateTime.MinValue, DateTime.MinValue,
                                                           DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, 0, string.Empty, pagina, pageSize, out totalPaginas, "", "", 0, 0, null, null, null, "", null, "", "", null, null, "", "");

            // This filter runs on the page already returned, so a page can hold fewer than
            // pageSize documents.
            var docs = documentos.Where(x => string.IsNullOrEmpty(x.teFecho_Tipo));

            // Each remaining header becomes a Documento_Model, and the plate used below comes from
            // this conversion.
            var docsModel = docs.Select(doc => new Model.RececaoAtiva.Documento_Model(doc)).ToList();


            // For example, with the reception state set to 5, every document whose inEstado is 5
            // gets CheckIn true, and documents in the pre-scheduled state keep the constructor's
            // value.
            docsModel.Where(x => x.inEstado == estadoRececao).ToList().ForEach(x => x.CheckIn = true);

            // One vehicle query runs per document. The vehicle built from the header is replaced
            // by the full vehicle record, and First throws InvalidOperationException when the
            // plate has no vehicle record.
            docsModel.ForEach(x => { x.Viatura = new Viatura_Model(new tbViaturas_Logic().DevolveRegistos(x.Viatura.Matricula, null, null, null, null, null, null, out _).First()); });

            return docsModel;
        }

        /// <summary>
        /// Returns scheduled documents of a branch for the given types, states, date range and
        /// page, each with its full vehicle and its "C" vehicle alerts. dataInicio and dataFim go
        /// in the fourth and fifth date slots of the header query, the same slots the vehicle
        /// history methods use for their range.
        /// </summary>
        public List<Documento_Model> DevolveViaturasAgendadas(int inFilial, DateTime dataInicio, DateTime dataFim,
                                                                List<string> tiposDoc, List<int> estados, int pagina, int nRegistos)
        {
            var documentos = new vendas_Cabecalhos().DevolveRegistos(
                estados,
                false,
                tiposDoc,
                DateTime.MinValue,
                DateTime.MinValue,
                DateTime.MinValue,
                dataInicio,
                dataFim,
                0,
                string.Empty,
                pagina,
                nRegistos,
                out int totalRegistos,
                string.Empty,
                string.Empty,
                0,
                0,
                false,
                inFilial, null, "", null, "", "", null, null, "", "");

            var documentosModel = documentos.Select(doc => new Model.RececaoAtiva.Documento_Model(doc)).ToList();

            foreach (var documento in documentosModel)
            {
                // Each document's vehicle is replaced by the full record for its plate; First
                // throws when none exists.
                documento.Viatura = new Viatura_Model(new tbViaturas_Logic().DevolveRegistos(documento.Viatura.Matricula, null, null, null, null, null, null, out _).First());

                var alertas = new tbViaturas_Alertas_Logic().DevolveRegistos(documento.Viatura.Matricula, "C", null, null);

                // Alertas is replaced, not appended to, with the vehicle's alerts filtered with
                // "C".
                documento.Viatura.Alertas = alertas.Select(alerta => new Alerta_Model(alerta)).ToList();

                // The query's total count is copied onto every document so a caller can read it
                // from any element. An empty page has no element to carry it.
                documento.TotalRegistos = totalRegistos; 
            }

            return documentosModel;
        }

        ///<sumary>
        /// acrescenta um documento à base de dados, validando se os campos obrigatórios estão preenchidos. 
        ///   Se preAgendado estiver a true então quer dizer que a nova OR inserida na BD é de um automovel que foi pre agendado e iremos gravar o operador indicado
        ///   nas configurações do sistema, de resto assumimos o operador que recebeu o cliente.
        ///</sumary>
        ///<param name="preAgendado">o documento corresponde a um pre agendamento? se for true iremos colocar o estado de pre agendado, caso contrario fatura</param>
        public Model.RececaoAtiva.Documento_Model AdicionaDocumento(Model.RececaoAtiva.Documento_Model modelo, string utilizador, bool preAgendado, out string saiMensagem)
        {
            // saiMensagem is an out parameter, so each value written reaches the caller's variable
            // even when a later step throws. The last marker written, such as "Loop Linhas - 3.2",
            // shows where the call stopped.
            saiMensagem = "0";

            // The four checks run before any database access and throw instead of returning. A
            // null Viatura and an empty plate both fail the last check through the ?. operator.
            if (modelo == null)
            {
                throw new ArgumentNullException("modelo", "O documento não pode ser nulo.");
            }
            if (string.IsNullOrEmpty(modelo.TipoDoc))
            {
                throw new ArgumentException("O Tipo de Documento não está definido.", "modelo.TipoDoc");
            }
            if (modelo.Cliente == null)
            {
                throw new ArgumentNullException("modelo.Cliente", "O Cliente não pode ser nulo.");
            }
            if (string.IsNullOrEmpty(modelo.Viatura?.Matricula))
            {
                throw new ArgumentNullException("modelo.Viatura", "A Viatura não pode ser nula.");
            }

            saiMensagem = "Get Filial - 1.0";

            List<tbOperadores_Model> byCodigo;
            string errorMessage;
            // In pre-scheduled mode, the state and the operator code come from settings and the
            // operator is found by code. Otherwise the operator is found by the user name given.
            // In either mode, no match throws at the check below, with a message naming what was
            // searched.
            if (preAgendado)
            {
                Configuracoes_Logic configLogic = new Configuracoes_Logic();
                var estadoPreAgendado = configLogic.DevolveRegistoUnico("RececaoAtiva_Kiosk_EstadoPreAgendado");
                modelo.inEstado = Int32.Parse(estadoPreAgendado.Valor);
                // The configured operator code is only the search key; IdOperador is overwritten
                // below with the byNumero of the operator found.
                modelo.IdOperador = Int32.Parse(new Configuracoes_Logic().DevolveRegistoUnico("RececaoAtiva_Kiosk_IdOperadorAutoRececao").Valor);
                byCodigo = new tbOperadores_Logic().DevolveRegistos(string.Empty, modelo.IdOperador, 0);
                errorMessage = string.Format("Não existe nenhum operador com o código {0} .", modelo.IdOperador);
            }
            else
            {
                byCodigo = new tbOperadores_Logic().DevolveRegistos(utilizador, 0, 0);
                errorMessage = "Não existe nenhum operador com o nome " + utilizador + " .";
            }

            saiMensagem = "Get Filial - 1.1";

            // The parameter name in the exception tells which mode failed: "byCodigo" for the
            // configured code, "utilizador" for the user name.
            if (!byCodigo.Any())
                throw new ArgumentNullException(preAgendado ? "byCodigo" : "utilizador", errorMessage);

            saiMensagem = "Get Filial - 1.2";

            // When several operators match, the first one returned supplies the number stored on
            // the document.
            modelo.IdOperador = ((int)byCodigo.First().byNumero);

            // A client with id 0 is filled from the vehicle record. Name, tax number, address,
            // postal code and locality come from the owner, while e-mail, SMS and contact come
            // from the vehicle itself, and the contact is also copied to the document.
            if (modelo.Cliente.Id == 0)
            {//Copia dados da viatura para o cliente caso o cliente esteja vazio
                modelo.Cliente.Nome = modelo.Viatura.Proprietario.Nome;
                modelo.Cliente.NIF = modelo.Viatura.Proprietario.NIF;
                modelo.Cliente.Morada = modelo.Viatura.Proprietario.Morada;
                modelo.Cliente.Email = modelo.Viatura.Email;
                modelo.Cliente.SMS = modelo.Viatura.Sms;
                modelo.Cliente.Contacto = modelo.Viatura.Contacto;
                modelo.Cliente.CodigoPostal = modelo.Viatura.Proprietario.CodigoPostal;
                modelo.Cliente.Localidade = modelo.Viatura.Proprietario.Localidade;
                modelo.Contacto = modelo.Viatura.Contacto;
            }

            // Nivel is derived from the document type code and later picks which line table is
            // written: 1 for plain sales lines, 2 for guide lines, 3 for order lines.
            saiMensagem = "Get Nivel - 2.0";

            //Atribuir o nivel do documento
            modelo.Nivel = new tiposDoc().DevolveNivelDocumento_PorCodigo(modelo.TipoDoc);

            saiMensagem = "Converte Entidade - 2.1";

            //Converter parametros para a entidade
            model_gestoc.tbVendas_Cabecalhos_Model entidadeCabecalho = new model_gestoc.tbVendas_Cabecalhos_Model();
            // Any failure converting the model is reported as an ArgumentException on "modelo",
            // without the original exception.
            try
            {
                entidadeCabecalho = new model_gestoc.tbVendas_Cabecalhos_Model(modelo);
            }
            catch
            {
                throw new ArgumentException("Erro ao converter a entidade.", "modelo");
            }

            List<model_gestoc.tbVendas_Linhas_Model> linhas = new List<model_gestoc.tbVendas_Linhas_Model>();
            List<model_gestoc.tbVendas_Guias_Linhas_Model> linhasGuia = new List<model_gestoc.tbVendas_Guias_Linhas_Model>();
            List<model_gestoc.tbVendas_Encomendas_Linhas_Model> linhasEncomenda = new List<model_gestoc.tbVendas_Encomendas_Linhas_Model>();

            saiMensagem = "Loop Linhas - 3.0";

            // Line levels are numbered one lower than document levels: a line with Nivel 0 becomes
            // a sales line, 1 a guide line and 2 an order line, and any other value is dropped
            // without notice. For example, a guide line (Nivel 1) is stored only when the
            // document's Nivel is 2.
            if (modelo.Linhas != null && modelo.Linhas.Any())
            {
                saiMensagem = "Loop Linhas - 3.1";
                foreach (var item in modelo.Linhas)
                {
                    saiMensagem = "Loop Linhas - 3.2";
                    if(item.Nivel == 0)
                    {
                        saiMensagem = "Convert Linha Nivel 1 - 3.3";
                        model_gestoc.tbVendas_Linhas_Model linha = new model_gestoc.tbVendas_Linhas_Model(item);
                        linhas.Add(linha);
                    }
                    else if (item.Nivel == 1)
                    {
                        saiMensagem = "Convert Linha Nivel 2 - 3.3";
                        model_gestoc.tbVendas_Guias_Linhas_Model linha = new model_gestoc.tbVendas_Guias_Linhas_Model(item);
                        linhasGuia.Add(linha);
                    }
                    else if (item.Nivel == 2)
                    {
                        saiMensagem = "Convert Linha Nivel 3 - 3.3";
                        model_gestoc.tbVendas_Encomendas_Linhas_Model linha = new model_gestoc.tbVendas_Encomendas_Linhas_Model(item);
                        linhasEncomenda.Add(linha);
                    }
                }
            }

            saiMensagem = "4.0";

            // The model's branch id becomes the header's branch, and the warehouse is read from
            // that branch's company record; the cost centre is fixed at 1.
            short codFilial = (short)modelo.Filial.Id;
            short codCentro = 1;
            tbEmpresas_Logic tbEmpresas = new tbEmpresas_Logic();
            // The branch must have a company record, since its warehouse is read right below.
            Model.GestocSistema.tbEmpresas_Model filialAtual = tbEmpresas.DevolveRegistos(codFilial, string.Empty).FirstOrDefault();

            saiMensagem = "4.1";

            entidadeCabecalho.byFilial = codFilial;
            entidadeCabecalho.byArmazem = (short)filialAtual.byArmazem;

            entidadeCabecalho.inCentro = (int)codCentro;
            // Sales channel and service type are copied from the model as given.
            entidadeCabecalho.inCanal_Venda = modelo.inCanal_Venda;
            entidadeCabecalho.inTipo_Servico = modelo.inTipo_Servico;

            // A new header starts with closing number 0 and an empty closing type. Both
            // DevolveDocumento overloads and DevolveDocumentosAtivos require this to treat a
            // header as pending.
            entidadeCabecalho.inFecho_Numero = 0;
            entidadeCabecalho.teFecho_Tipo = "";

            saiMensagem = "Insert Cabecalho - 4.2";

            // AdicionaRegisto returns the new document number and writes its own message into
            // saiMensagem. A result of 0 means the header was not stored, and that message goes
            // into the exception.
            int numDoc = new tbVendas_Cabecalhos_Logic().AdicionaRegisto(entidadeCabecalho, out saiMensagem, null);

            if (numDoc == 0)
                throw new ArgumentException("Erro a inserir o cabecalho - " + saiMensagem, "modelo");

            // The lines were built before the header had its number: they take its type and number now.
            linhas.ForEach(l => { l.teDocumento_Tipo = entidadeCabecalho.teDocumento_Tipo; l.inDocumento_Numero = numDoc; });
            linhasGuia.ForEach(l => { l.teGuia_Tipo = entidadeCabecalho.teDocumento_Tipo; l.inGuia_Numero = numDoc; });
            linhasEncomenda.ForEach(l => { l.teEncomenda_Tipo = entidadeCabecalho.teDocumento_Tipo; l.inEncomenda_Numero = numDoc; });

            saiMensagem = "Insert Linhas - 5.0";
            // Only the list that matches the document's Nivel is written, and only when it has
            // lines; lines collected for other levels are discarded. For example, a level-2
            // document with only Nivel 0 lines gets no lines stored.
            if (modelo.Nivel == 1 && linhas.Any())
            {
                saiMensagem = "Insert Linhas Nivel 1 - 5.1";
                new tbVendas_Linhas_Logic().AdicionaLinha(linhas, out saiMensagem);
                // The line insert reports success as the text "OK" in any letter case; any other
                // text throws with that text appended.
                if (saiMensagem.ToUpper() != "OK")
                    throw new ArgumentException("Erro a inserir linhas nivel 1 - " + saiMensagem, "modelo");
            }
            else if (modelo.Nivel == 2 && linhasGuia.Any())
            {
                saiMensagem = "Insert Linhas Nivel 2 - 5.1";
                new tbVendas_Guias_Linhas_Logic().AdicionaLinha(linhasGuia, out saiMensagem);
                if (saiMensagem.ToUpper() != "OK")
                    throw new ArgumentException("Erro a inserir linhas nivel 2 - " + saiMensagem, "modelo");
            }
            else if (modelo.Nivel == 3 && linhasEncomenda.Any())
            {
                saiMensagem = "Insert Linhas Nivel 3 - 5.2";
                new tbVendas_Encomendas_Linhas_Logic().AdicionaLinha(linhasEncomenda, out saiMensagem);
                if (saiMensagem.ToUpper() != "OK")
                    throw new ArgumentException("Erro a inserir linhas nivel 3 - " + saiMensagem, "modelo");
            }
            saiMensagem = "Get Documento - 6.0";

            // A pre-scheduled insert returns only type and number. Otherwise the document is
            // reloaded through DevolveDocumento(tipo, numero), which returns null when the new
            // header's state is not one of RececaoAtiva_EstadosValidos.
            if (preAgendado)
            {
                return new Model.RececaoAtiva.Documento_Model()
                {
                    TipoDoc = entidadeCabecalho.teDocumento_Tipo,
                    NumDoc = entidadeCabecalho.inDocumento_Numero
                };
            }
            else
                return DevolveDocumento(entidadeCabecalho.teDocumento_Tipo, entidadeCabecalho.inDocumento_Numero);

        }

        /// <summary>
        /// Loads the header by type and number and overwrites it from the model. The client is
        /// updated first when it has an id; then dates, summary and works text, totals, branch,
        /// centre, contact, plate, client identity and address fields are set. The reception state
        /// is applied when rececao is true, and order and requisition references when enabled in
        /// settings. Missing input, a missing header or a failed client update return false with a
        /// message, and a failed save is also logged.
        /// </summary>
        public bool AtualizaDocumento(Model.RececaoAtiva.Documento_Model modelo, out string saiMensagem, bool rececao)
        {
            saiMensagem = "0";
            string errorMessage = "";
            var bllVendas_Cabecalhos = new vendas_Cabecalhos();
            Configuracoes_Logic configLogic = new Configuracoes_Logic();
            // A NumDoc of 0 or an empty or blank type stops here with false; negative numbers pass
            // this check.
            if (string.IsNullOrWhiteSpace(modelo.TipoDoc) || modelo.NumDoc == 0)
            {
                saiMensagem = "O tipo de documento e número são necessários";
                return false;
            }

            //devolver doc pr inserir
            var cabecalhos = bllVendas_Cabecalhos.DevolveRegistos(new List<int>(), false, new List<string>() { modelo.TipoDoc }, DateTime.MinValue, DateTime.MinValue,
                                                            DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, modelo.NumDoc, string.Empty, 0, 0, out _, "", "", 0, 0, null, null, null, "", null, "", "", null, null, "", "");

            // The header query gets an empty state list, and the message names the type and number
            // that were searched.
            if (cabecalhos == null || !cabecalhos.Any())
            {
                saiMensagem = "Não existe nenhum documento com este tipo e número." + "| Tipo - " + modelo.TipoDoc + " | Numero - " + modelo.NumDoc;
                return false;
            }

            // Only the first returned header is updated.
            var cabecalho = cabecalhos.First();
            

            //Inserir o cliente quando o utilizador insere os dados do cliente manualmente
            saiMensagem = " Atualiza cliente";
            bool sucesso = true;
            // Without a client id no client update is made and the flow continues.
            if (modelo.Cliente.Id > 0)
            {
                // A positive client id triggers AtualizaCliente. Its false result, for an unknown
                // client or a failed update, stops the method before the header is touched.
                sucesso = AtualizaCliente(modelo.Cliente, out errorMessage);
            }

            if (!sucesso)
            {
                saiMensagem = saiMensagem + " | " + errorMessage;
                return false;
            }

            saiMensagem = " Altera campos";

            // byFilial is set again further down with a different fallback, and that later value
            // is the one saved. Here a null Filial gives 1; further down, a null Filial or an id
            // of 0 or less both give 1.
            cabecalho.byFilial = (short)(modelo.Filial?.Id ?? 1);
            var resumoServicos = "";
            var trabalhosEfetuar = "";
            // The text is split at the first line break: the first line becomes the summary and
            // the rest, with its line breaks kept, becomes the works text. For example
            // "Service\r\nOil\r\nTyres" becomes "Service|Oil|Tyres", so teResumo is "Service" and
            // meTrabalhos_Efectuar is "Oil\r\nTyres". A '|' already in the text is treated as a
            // line break too.
            if (modelo.ResumoServicosEfectuar.Contains("\r\n"))
            {
                var merge = modelo.ResumoServicosEfectuar.Replace("\r\n", "|");
                resumoServicos = merge.Split('|')[0];
                trabalhosEfetuar = merge.Substring(merge.IndexOf('|')+1).Replace("|", "\r\n");
            }
            else
            {
                // Text without a Windows line break goes whole into the summary, and the works
                // text stays empty.
                resumoServicos = modelo.ResumoServicosEfectuar;
            }

            saiMensagem = "Altera campos 1.0";
            // Nivel is saved as byTipo. The type code and state come from the model, and the state
            // can still be replaced by the reception state below.
            cabecalho.byTipo = (short)modelo.Nivel;
            cabecalho.teDocumento_Tipo = modelo.TipoDoc;
            cabecalho.inEstado = modelo.inEstado;
            cabecalho.dhData_Emissao = modelo.DtEmissao;
            cabecalho.dhData_Execucao = modelo.DtExecucao;
            cabecalho.dhData_Inicio = modelo.DtEntrada;
            cabecalho.dhData_Fim = modelo.DtSaida;
            cabecalho.dhData_Prevista_Entrega= modelo.DtPrevista;
            cabecalho.teResumo = resumoServicos;
            cabecalho.meTrabalhos_Efectuar = trabalhosEfetuar;
            // A null mileage is saved as an empty string.
            cabecalho.teQuilometros = modelo.Quilometros ?? string.Empty;
            cabecalho.moTotal_Liquido = modelo.TotalLiquido;
            cabecalho.byFilial = (short)((modelo.Filial == null) ? 1 : (modelo.Filial.Id > 0 ? modelo.Filial.Id : 1));
            cabecalho.inCentro = modelo.IdCentro;
            // Contact falls back in order: the document's contact, the vehicle's, the client's
            // contact, the client's phone, then empty. The first test uses IsNullOrEmpty and the
            // rest IsNullOrWhiteSpace, so a blank-only document contact is kept while a blank
            // vehicle contact is skipped.
            cabecalho.teContacto = !string.IsNullOrEmpty(modelo.Contacto) ? modelo.Contacto :
                                   !string.IsNullOrWhiteSpace(modelo.Viatura.Contacto) ? modelo.Viatura.Contacto :
                                   !string.IsNullOrWhiteSpace(modelo.Cliente.Contacto) ? modelo.Cliente.Contacto :
                                   !string.IsNullOrWhiteSpace(modelo.Cliente.Telefone) ? modelo.Cliente.Telefone :
                                   string.Empty;


            // After the check at the start a zero number never gets here, and a positive NumDoc
            // rewrites the number with the same value the header was loaded by.
            if (modelo.NumDoc > 0)
                cabecalho.inDocumento_Numero = modelo.NumDoc;

            if (modelo.Viatura != null)
            {
                cabecalho.teProcesso = modelo.Viatura.Matricula;
            }

            // A positive client id is stored as the header's client and, below, as its entity;
            // otherwise both become 0.
            if (modelo.Cliente != null && modelo.Cliente.Id > 0)
            {
                cabecalho.inCliente = Convert.ToInt32(modelo.Cliente.Id.ToString());

            }
            else
            {
                cabecalho.inCliente = 0;
            }
            // Client fields win over the document's. Name and phone fall back to the document's
            // own values, while tax number, address, e-mail and mobile fall back to empty strings.
            cabecalho.teNome = string.IsNullOrEmpty(modelo.Cliente.Nome) ? modelo.Nome : modelo.Cliente.Nome;
            cabecalho.teContribuinte = string.IsNullOrEmpty(modelo.Cliente.NIF) ? string.Empty : modelo.Cliente.NIF;
            cabecalho.teMorada = string.IsNullOrEmpty(modelo.Cliente.Morada) ? string.Empty : modelo.Cliente.Morada;
            cabecalho.teMail = string.IsNullOrEmpty(modelo.Cliente.Email) ? string.Empty : modelo.Cliente.Email;
            cabecalho.teTelemovel = string.IsNullOrEmpty(modelo.Cliente.SMS) ? string.Empty : modelo.Cliente.SMS;
            cabecalho.teTelefone = string.IsNullOrEmpty(modelo.Cliente.Telefone) ? modelo.Telefone : modelo.Cliente.Telefone;


            // Locality and postal code are saved by name, not by id, and only when the client has
            // these objects.
            if (modelo.Cliente?.Localidade != null)
                cabecalho.teLocalidade = modelo.Cliente.Localidade.Designacao;
            if (modelo.Cliente?.CodigoPostal != null)
                cabecalho.teCodigo_Postal = modelo.Cliente.CodigoPostal.Designacao;

            cabecalho.inEntidade = cabecalho.inCliente;

            if (modelo.Funcionario != null)
            {
                // The employee's id is stored as text in teFuncionarios.
                cabecalho.teFuncionarios = modelo.Funcionario.Id.ToString();
            }
            // A reception update forces the state from the RececaoAtiva_Kiosk_EstadoRececao
            // setting, replacing the state taken from the model above. It also stamps the
            // liquidation date with the server's local time.
            if (rececao)
            {
                //Estado de rececao ficha tecnica
                var estadoRececao = configLogic.DevolveRegistoUnico("RececaoAtiva_Kiosk_EstadoRececao");
                cabecalho.inEstado = Int32.Parse(estadoRececao.Valor);

                //Data de liquidação temos que colocar a data atual
                cabecalho.dhData_Liquidacao = DateTime.Now;
            }
            // The setting counts as enabled only when its text equals "true" in any letter case,
            // and a null value counts as disabled. When enabled, null order and requisition
            // references are saved as empty strings.
            var encomendaRequisicao = configLogic.DevolveRegistoUnico("RececaoAtiva_EncomendaRequisicao").Valor?.ToLower() == "true";
            if (encomendaRequisicao)
            {
                cabecalho.teEncomenda = modelo.Encomenda == null ? "" : modelo.Encomenda;
                cabecalho.teRequisicao = modelo.Requisicao == null ? "" : modelo.Requisicao;
            }
            saiMensagem = " Atualiza Documento";
            // An exception from the save becomes a false result, with the save message and the
            // exception message appended to saiMensagem.
            try
            {
                sucesso = bllVendas_Cabecalhos.AlteraRegisto(cabecalho, out errorMessage);
            }
            catch (Exception ex)
            {
                saiMensagem = saiMensagem + " | " + errorMessage;
                saiMensagem = saiMensagem + "|EX: " + ex.Message;
                sucesso = false;
            }
            // Every failed save, whether thrown or returned, is logged under "RececaoAtiva" with
            // the full message before false is returned.
            if (!sucesso)
            {
                saiMensagem = saiMensagem + " | " + errorMessage;
                Auxiliar_Logic auxiliarLogic = new Auxiliar_Logic();
                auxiliarLogic.AdicionaErro("RececaoAtiva", saiMensagem, string.Empty);
            }

            return sucesso;
        }


        /// <summary>
        /// Lists a plate's pending documents as "TYPE-NUMBER" strings, using the same type, state
        /// and closing-type filters as DevolveDocumento(matricula). For example headers OR 12 and
        /// OR 7 give ["OR-7", "OR-12"]. An empty plate gives an empty list, never null.
        /// </summary>
        public List<string> DevolveDocumentosAtivos(string matricula)
        {

            var result = new List<string>();
            if (string.IsNullOrEmpty(matricula))
                return result;

            //Devolve lista de documentos tipo 3 e 4.
            var tipos = new tiposDoc().DevolveTiposDocumentoPorNivel((short)2);

            var configuracoes_Logic = new Configuracoes_Logic();
            var estadosValidos = configuracoes_Logic.DevolveRegistoUnico("RececaoAtiva_EstadosValidos").Valor.Split(',').ToList();
            var estadosValidosKiosk = new List<int>();
            foreach (var item in estadosValidos)
            {
                if (Int32.TryParse(item, out int id))
                {
                    estadosValidosKiosk.Add(id);
                }
            }

            //Devolve os documentos pendentes da viatura recebida
            var documentos = new vendas_Cabecalhos().DevolveRegistos(estadosValidosKiosk, false, tipos, DateTime.MinValue, DateTime.MinValue,
                                                            DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, 0, matricula, 0, 0, out _, "", "", 0, 0, null, null, null, "", null, "", "", null, null, "", "");

            // Sorting is numeric on the document number alone, so documents of different types
            // interleave by number.
            documentos = documentos.Where(x => string.IsNullOrEmpty(x.teFecho_Tipo)).OrderBy(x => x.inDocumento_Numero).ToList();

            result = documentos.Select(x => string.Format("{0}-{1}", x.teDocumento_Tipo, x.inDocumento_Numero)).ToList();

            return result;
        }

        /// <summary>
        /// Inserts a vehicle after resolving its reference data by name: brand, then model within
        /// that brand, then the owner's postal code and locality. Each is looked up by designation
        /// and created when missing. Brand must come first because the model search and any new
        /// model both use Marca.Id. A null model, brand or vehicle model throws
        /// ArgumentNullException.
        /// </summary>
        public bool AdicionaViatura(Model.RececaoAtiva.Viatura_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";

            if (modelo == null)
            {
                throw new ArgumentNullException("modelo", "A viatura não pode ser nula.");
            }
            if (modelo.Marca == null)
            {
                throw new ArgumentNullException("modelo.Marca", "A marca não pode ser nula.");
            }
            if (modelo.Modelo == null)
            {
                throw new ArgumentNullException("modelo.Modelo", "O modelo da viatura não pode ser nulo.");
            }
            //validar caso a marca e o modelo nao existam na lista esta deve ser inserida
            //marca
            if (modelo.Marca.Id == 0)
            {
                Logic.Zensazo.tbViaturas_Marcas_Logic tbViaturas_Marcas_Logic = new Logic.Zensazo.tbViaturas_Marcas_Logic();
                var x = tbViaturas_Marcas_Logic.DevolveRegistos(0, modelo.Marca.Designacao, 0, 0);
                if (x.Any())
                {
                    modelo.Marca.Id = x.First().inCodigo;
                }
                else
                {
                    Model.Zensazo.tbViaturas_Marcas_Model tbViaturas_Marcas_Model = new Model.Zensazo.tbViaturas_Marcas_Model();
                    tbViaturas_Marcas_Model.teDescricao = modelo.Marca.Designacao;
                    modelo.Marca.Id = tbViaturas_Marcas_Logic.NovaViatura_Marca(tbViaturas_Marcas_Model, out saiMensagem);
                }
            }
            //modelo
            if (modelo.Modelo.Id == 0)
            {
                // The model search is limited to the resolved brand, so the same model name under
                // another brand is not reused.
                Logic.Zensazo.tbViaturas_Modelos_Logic tbViaturas_Modelos_Logic = new Logic.Zensazo.tbViaturas_Modelos_Logic();
                var x = tbViaturas_Modelos_Logic.DevolveRegistos(0, modelo.Modelo.Designacao, modelo.Marca.Id, 0, 0);
                if (x.Any())
                {
                    modelo.Modelo.Id = x.First().inCodigo;
                }
                else
                {
                    Model.Zensazo.tbViaturas_Modelos_Model tbViaturas_Modelos_Model = new Model.Zensazo.tbViaturas_Modelos_Model();
                    tbViaturas_Modelos_Model.inMarca = modelo.Marca.Id;
                    tbViaturas_Modelos_Model.teDescricao = modelo.Modelo.Designacao;
                    modelo.Modelo.Id = tbViaturas_Modelos_Logic.NovoViatura_Modelo(tbViaturas_Modelos_Model, out saiMensagem);
                }
            }

            // A model without a brand id takes the resolved brand's id.
            if (modelo.Modelo.IdMarca == 0)
            {
                modelo.Modelo.IdMarca = modelo.Marca.Id;
            }

            //validar codigo postal e localidade caso tenham vindo da cloud
            if (modelo.Proprietario.CodigoPostal.Id == 0 && !string.IsNullOrEmpty(modelo.Proprietario.CodigoPostal.Designacao))
            {
                // Resolution runs only for an id of 0 with a non-empty name, as in the other
                // reference lookups; an id already set is kept without a check.
                Logic.Zensazo.tbCodigos_Postais_Logic tbCodigos_Postais_Logic = new Logic.Zensazo.tbCodigos_Postais_Logic();
                var resultCodigo = tbCodigos_Postais_Logic.DevolveRegistos(0, modelo.Proprietario.CodigoPostal.Designacao, null, null);
                if (resultCodigo.Any())
                {
                    modelo.Proprietario.CodigoPostal.Id = resultCodigo.First().inCodigo;
                }
                else
                {
                    Model.Zensazo.tbCodigos_Postais_Model tbCodigos_Postais_Model = new Model.Zensazo.tbCodigos_Postais_Model();
                    tbCodigos_Postais_Model.teDescricao = modelo.Proprietario.CodigoPostal.Designacao;
                    modelo.Proprietario.CodigoPostal.Id = tbCodigos_Postais_Logic.NovoCodigo_Postal(tbCodigos_Postais_Model, out saiMensagem);
                }
            }

            if (modelo.Proprietario.Localidade.Id == 0 && !string.IsNullOrEmpty(modelo.Proprietario.Localidade.Designacao))
            {
                Logic.Zensazo.tbLocalidades_Logic tbLocalidades_Logic = new Logic.Zensazo.tbLocalidades_Logic();
                var resultLocalidade = tbLocalidades_Logic.DevolveRegistos(0, modelo.Proprietario.Localidade.Designacao, null, null);
                if (resultLocalidade.Any())
                {
                    modelo.Proprietario.Localidade.Id = resultLocalidade.First().inCodigo;
                }
                else
                {
                    Model.Gestoc.tbLocalidades_Model tbLocalidades_Model = new Model.Gestoc.tbLocalidades_Model();
                    tbLocalidades_Model.teDescricao = modelo.Proprietario.Localidade.Designacao;
                    modelo.Proprietario.Localidade.Id = tbLocalidades_Logic.NovaLocalidade(tbLocalidades_Model, out saiMensagem);
                }
            }


            Model.Zensazo.tbViaturas_Model viaturaGestoc = new Model.Zensazo.tbViaturas_Model(modelo);
            Logic.Zensazo.tbViaturas_Logic tbViaturas_Logic = new Logic.Zensazo.tbViaturas_Logic();
            // saiMensagem ends with the message from NovaViatura, overwriting messages from any
            // brand, model, postal code or locality creation above.
            return tbViaturas_Logic.NovaViatura(viaturaGestoc, out saiMensagem);
        }

        /// <summary>
        /// Returns the invoiced history of a plate in a date range: documents of the level-1 and
        /// level-2 types in state 2, except the type in RececaoAtiva_CodigoOrcamento, each with its
        /// employee and all its lines. An empty plate gives an empty list.
        /// </summary>
        public List<Model.RececaoAtiva.Documento_Model> DevolveHistoricoViatura(string matricula, DateTime dataInicio, DateTime dataFim)
        {
            if (string.IsNullOrEmpty(matricula))
                return new List<Model.RececaoAtiva.Documento_Model>();

            //Devolve lista de documentos de venda (tipo 1) e oTransporte (tipo 2).
            var tiposLogic = new tiposDoc();
            var tipoFaturacao = tiposLogic.DevolveTiposDocumentoPorNivel(1);
            var tipoPreVenda = tiposLogic.DevolveTiposDocumentoPorNivel(2);
            var tipos = new List<string>();

            var funcionariosLogic = new Logic.Zensazo.tbFuncionarios_Logic();


            var configuracoes_Logic = new Configuracoes_Logic();
            var tipoOrcamento = configuracoes_Logic.DevolveRegistoUnico("RececaoAtiva_CodigoOrcamento").Valor;

            tipos.AddRange(tipoFaturacao);
            tipos.AddRange(tipoPreVenda);
            // The setting is compared whole with each type code: with a value of "ORC" the code
            // ORC is removed. The budget methods instead split the same setting at commas.
            tipos = tipos.Where(x => x != tipoOrcamento).ToList();

            //Devolve os documentos faturados da viatura
            var documentos = new vendas_Cabecalhos().DevolveRegistos(
                new List<int>() { 2 }, //estados de faturado
                true,
                tipos,
                DateTime.MinValue,
                DateTime.MinValue,
                DateTime.MinValue,
                dataInicio,
                dataFim,
                0,
                matricula,
                0,
                0,
                out _, "", "", 0, 0, null, null, null, "", null, "", "", null, null, "", "");

            List<Model.RececaoAtiva.Documento_Model> modelos = new List<Model.RececaoAtiva.Documento_Model>();

            // For each document, the employee is replaced by its full record when its id is
            // positive, then sales, guide and order lines are appended in that order. Linhas is
            // not reset, so lines go into the list the Documento_Model constructor provides.
            foreach (var documento in documentos)
            {
                Model.RececaoAtiva.Documento_Model modelo = new Model.RececaoAtiva.Documento_Model(documento);

                if (modelo.Funcionario != null && modelo.Funcionario.Id > 0)
                {
                    // First throws InvalidOperationException when no employee record matches the
                    // id.
                    var funcionario = funcionariosLogic.DevolveRegistos(modelo.Funcionario.Id, 0, "", 0, null, null, null, null).First();
                    modelo.Funcionario = new Funcionario_Model(funcionario);
                }


                //Devolve as linhas.
                var linhas = new tbVendas_Linhas_Logic().DevolveRegistos(0, modelo.NumDoc, modelo.TipoDoc, string.Empty, string.Empty, 0, string.Empty);
                if (linhas != null && linhas.Any())
                {
                    foreach (var item in linhas)
                        modelo.Linhas.Add(new DocumentoLinha_Model(item));
                }

                //Devolve as linhas da guia.
                var linhasGuia = new tbVendas_Guias_Linhas_Logic().DevolveRegistos(0, modelo.NumDoc, modelo.TipoDoc, "", "", 0);
                if (linhasGuia != null && linhasGuia.Any())
                {
                    foreach (var item in linhasGuia)
                        modelo.Linhas.Add(new DocumentoLinha_Model(item));
                }

                //Devolve as linhas da encomenda.
                var linhasEncomenda = new tbVendas_Encomendas_Linhas_Logic().DevolveRegistos(0, modelo.NumDoc, modelo.TipoDoc, "", "", 0);
                if (linhasEncomenda != null && linhasEncomenda.Any())
                {
                    foreach (var item in linhasEncomenda)
                        modelo.Linhas.Add(new DocumentoLinha_Model(item));
                }

                modelos.Add(modelo);
            }

            return modelos;
        }

        /// <summary>
        /// Paged form of DevolveHistoricoViatura, with the same type, state and date filters. It
        /// queries through DevolveRegistosTotalRegistos with page and size, and totalRegistos is
        /// the count from that query. An empty plate returns an empty list with totalRegistos 0.
        /// </summary>
        public List<Model.RececaoAtiva.Documento_Model> DevolveHistoricoViaturaV2(string matricula, DateTime dataInicio, DateTime dataFim, int pagina, int nRegistos, out int totalRegistos)
        {
            if (string.IsNullOrEmpty(matricula))
            {
                totalRegistos = 0; return new List<Model.RececaoAtiva.Documento_Model>();
            }

            //Devolve lista de documentos de venda (tipo 1) e oTransporte (tipo 2).
            var tiposLogic = new tiposDoc();
            var tipoFaturacao = tiposLogic.DevolveTiposDocumentoPorNivel(1);
            var tipoPreVenda = tiposLogic.DevolveTiposDocumentoPorNivel(2);
            var tipos = new List<string>();

            var funcionariosLogic = new Logic.Zensazo.tbFuncionarios_Logic();
            List<Model.RececaoAtiva.Documento_Model> modelos = new List<Model.RececaoAtiva.Documento_Model>();

            var configuracoes_Logic = new Configuracoes_Logic();
            // Same whole-value exclusion of the budget type as in DevolveHistoricoViatura.
            var tipoOrcamento = configuracoes_Logic.DevolveRegistoUnico("RececaoAtiva_CodigoOrcamento").Valor;

            tipos.AddRange(tipoFaturacao);
            tipos.AddRange(tipoPreVenda);
            tipos = tipos.Where(x => x != tipoOrcamento).ToList();

            //Devolve os documentos faturados da viatura
            var documentos = new vendas_Cabecalhos().DevolveRegistosTotalRegistos(
                new List<int>() { 2 }, //estados de faturado
                true,
                tipos,
                DateTime.MinValue,
                DateTime.MinValue,
                DateTime.MinValue,
                dataInicio,
                dataFim,
                0,
                matricula,
                pagina,
                nRegistos,
                out totalRegistos, "", "", 0, 0, null, null, null, "", null, "", "", null, null, "", "");

            //Devolve as linhas.
            foreach (var documento in documentos)
            {
                // Each document is completed as in DevolveHistoricoViatura: full employee record,
                // then sales, guide and order lines.
                Model.RececaoAtiva.Documento_Model modelo = new Model.RececaoAtiva.Documento_Model(documento);

                if (modelo.Funcionario != null && modelo.Funcionario.Id > 0)
                {
                    var funcionario = funcionariosLogic.DevolveRegistos(modelo.Funcionario.Id, 0, "", 0, null, null, null, null).First();
                    modelo.Funcionario = new Funcionario_Model(funcionario);
                }

                //Devolve as linhas.
                var linhas = new tbVendas_Linhas_Logic().DevolveRegistos(0, modelo.NumDoc, modelo.TipoDoc, string.Empty, string.Empty, 0, string.Empty);
                if (linhas != null && linhas.Any())
                {
                    foreach (var item in linhas)
                        modelo.Linhas.Add(new DocumentoLinha_Model(item));
                }

                //Devolve as linhas da guia.
                var linhasGuia = new tbVendas_Guias_Linhas_Logic().DevolveRegistos(0, modelo.NumDoc, modelo.TipoDoc, "", "", 0);
                if (linhasGuia != null && linhasGuia.Any())
                {
                    foreach (var item in linhasGuia)
                        modelo.Linhas.Add(new DocumentoLinha_Model(item));
                }

                //Devolve as linhas da encomenda.
                var linhasEncomenda = new tbVendas_Encomendas_Linhas_Logic().DevolveRegistos(0, modelo.NumDoc, modelo.TipoDoc, "", "", 0);
                if (linhasEncomenda != null && linhasEncomenda.Any())
                {
                    foreach (var item in linhasEncomenda)
                        modelo.Linhas.Add(new DocumentoLinha_Model(item));
                }

                modelos.Add(modelo);
            }

            return modelos;
        }

        /// <summary>
        /// Returns a plate's budgets: documents whose types are listed in
        /// RececaoAtiva_CodigoOrcamento, queried with an empty state list, each with its employee
        /// and lines. An empty plate gives an empty list.
        /// </summary>
        public List<Model.RececaoAtiva.Documento_Model> DevolveHistoricoOrcamentos(string matricula)
        {
            if (string.IsNullOrEmpty(matricula))
                return new List<Model.RececaoAtiva.Documento_Model>();

            var tiposLogic = new tiposDoc();

            var funcionariosLogic = new Logic.Zensazo.tbFuncionarios_Logic();
            List<Model.RececaoAtiva.Documento_Model> modelos = new List<Model.RececaoAtiva.Documento_Model>();

            var configuracoes_Logic = new Configuracoes_Logic();
            // The setting is split at commas and empty entries are removed, so "ORC,,ORC2" gives
            // ["ORC", "ORC2"].
            var tipoOrcamento = configuracoes_Logic.DevolveRegistoUnico("RececaoAtiva_CodigoOrcamento").Valor.Split(',').Where(x => !string.IsNullOrEmpty(x)).ToList();

            //Devolve os orçamentos da viatura
            var documentos = new vendas_Cabecalhos().DevolveRegistos(
                new List<int>(),
                false,
                tipoOrcamento,
                DateTime.MinValue,
                DateTime.MinValue,
                DateTime.MinValue,
                DateTime.MinValue,
                DateTime.MinValue,
                0,
                matricula,
                0,
                0,
                out _, "", "", 0, 0, null, null, null, "", null, "", "", null, null, "", "");

            // Each budget is completed the same way as the invoiced history.
            foreach (var documento in documentos)
            {
                Model.RececaoAtiva.Documento_Model modelo = new Model.RececaoAtiva.Documento_Model(documento);

                if (modelo.Funcionario != null && modelo.Funcionario.Id > 0)
                {
                    var funcionario = funcionariosLogic.DevolveRegistos(modelo.Funcionario.Id, 0, "", 0, null, null, null, null).First();
                    modelo.Funcionario = new Funcionario_Model(funcionario);
                }

                //Devolve as linhas.
                var linhas = new tbVendas_Linhas_Logic().DevolveRegistos(0, modelo.NumDoc, modelo.TipoDoc, string.Empty, string.Empty, 0, string.Empty);
                if (linhas != null && linhas.Any())
                {
                    foreach (var item in linhas)
                        modelo.Linhas.Add(new DocumentoLinha_Model(item));
                }

                //Devolve as linhas da guia.
                var linhasGuia = new tbVendas_Guias_Linhas_Logic().DevolveRegistos(0, modelo.NumDoc, modelo.TipoDoc, "", "", 0);
                if (linhasGuia != null && linhasGuia.Any())
                {
                    foreach (var item in linhasGuia)
                        modelo.Linhas.Add(new DocumentoLinha_Model(item));
                }

                //Devolve as linhas da encomenda.
                var linhasEncomenda = new tbVendas_Encomendas_Linhas_Logic().DevolveRegistos(0, modelo.NumDoc, modelo.TipoDoc, "", "", 0);
                if (linhasEncomenda != null && linhasEncomenda.Any())
                {
                    foreach (var item in linhasEncomenda)
                        modelo.Linhas.Add(new DocumentoLinha_Model(item));
                }

                modelos.Add(modelo);
            }

            return modelos;
        }

        /// <summary>
        /// Paged form of DevolveHistoricoOrcamentos. totalRegisto is the count reported by
        /// DevolveRegistosTotalRegistos, or 0 for an empty plate.
        /// </summary>
        public List<Model.RececaoAtiva.Documento_Model> DevolveHistoricoOrcamentosV2(string matricula, int pagina, int nRegistos, out int totalRegisto)
        {
            if (string.IsNullOrEmpty(matricula))
            {

                totalRegisto = 0;
                return new List<Model.RececaoAtiva.Documento_Model>();
            }

            var tiposLogic = new tiposDoc();

            var funcionariosLogic = new Logic.Zensazo.tbFuncionarios_Logic();
            List<Model.RececaoAtiva.Documento_Model> modelos = new List<Model.RececaoAtiva.Documento_Model>();

            var configuracoes_Logic = new Configuracoes_Logic();
            var tipoOrcamento = configuracoes_Logic.DevolveRegistoUnico("RececaoAtiva_CodigoOrcamento").Valor.Split(',').Where(x=> !string.IsNullOrEmpty(x)).ToList();


            //Devolve os orçamentos da viatura
            var documentos = new vendas_Cabecalhos().DevolveRegistosTotalRegistos(
                new List<int>(),
                false,
                tipoOrcamento,
                DateTime.MinValue,
                DateTime.MinValue,
                DateTime.MinValue,
                DateTime.MinValue,
                DateTime.MinValue,
                0,
                matricula,
                pagina,
                nRegistos,
                out totalRegisto, "", "", 0, 0, null, null, null, "", null, "", "", null, null, "", "");


            foreach (var documento in documentos)
            {
                Model.RececaoAtiva.Documento_Model modelo = new Model.RececaoAtiva.Documento_Model(documento);

                if (modelo.Funcionario != null && modelo.Funcionario.Id > 0)
                {
                    var funcionario = funcionariosLogic.DevolveRegistos(modelo.Funcionario.Id, 0, "", 0, null, null, null, null).First();
                    modelo.Funcionario = new Funcionario_Model(funcionario);
                }

                //Devolve as linhas.
                var linhas = new tbVendas_Linhas_Logic().DevolveRegistos(0, modelo.NumDoc, modelo.TipoDoc, string.Empty, string.Empty, 0, string.Empty);
                if (linhas != null && linhas.Any())
                {
                    foreach (var item in linhas)
                        modelo.Linhas.Add(new DocumentoLinha_Model(item));
                }

                //Devolve as linhas da guia.
                var linhasGuia = new tbVendas_Guias_Linhas_Logic().DevolveRegistos(0, modelo.NumDoc, modelo.TipoDoc, "", "", 0);
                if (linhasGuia != null && linhasGuia.Any())
                {
                    foreach (var item in linhasGuia)
                        modelo.Linhas.Add(new DocumentoLinha_Model(item));
                }

                //Devolve as linhas da encomenda.
                var linhasEncomenda = new tbVendas_Encomendas_Linhas_Logic().DevolveRegistos(0, modelo.NumDoc, modelo.TipoDoc, "", "", 0);
                if (linhasEncomenda != null && linhasEncomenda.Any())
                {
                    foreach (var item in linhasEncomenda)
                        modelo.Linhas.Add(new DocumentoLinha_Model(item));
                }

                modelos.Add(modelo);
            }

            return modelos;
        }

        /// <summary>
        /// Counts the plate's documents of level-1 and level-2 types in state 2. Unlike
        /// DevolveHistoricoViatura it does not remove the budget type, so the count can include
        /// documents the list leaves out.
        /// </summary>
        public int DevolveContadorHistoricoViatura(string matricula)
        {
            if (string.IsNullOrEmpty(matricula))
                return 0;

            //Devolve lista de documentos de venda (tipo 1) e oTransporte (tipo 2).
            var tiposLogic = new tiposDoc();

            var tipoFaturacao = tiposLogic.DevolveTiposDocumentoPorNivel(1);
            var tipoPreVenda = tiposLogic.DevolveTiposDocumentoPorNivel(2);
            var tipos = new List<string>();

            tipos.AddRange(tipoFaturacao);
            tipos.AddRange(tipoPreVenda);

            //Devolve os documentos faturados da viatura
            return new vendas_Cabecalhos().DevolveNumeroRegistos(
                tipos,
                new List<int>() { 2 }, //estados de faturado
                matricula);
        }

        /// <summary>
        /// Counts the plate's budgets. A state of 0 puts no state in the filter, and any other
        /// value filters on that single state. Budget types come from the comma-split setting, as
        /// in DevolveHistoricoOrcamentos.
        /// </summary>
        public int DevolveContadorHistoricoOrcamentos(string matricula, int estado)
        {
            var configuracoes_Logic = new Configuracoes_Logic();


            // Checked after the configuration object is created but before any query.
            if (string.IsNullOrEmpty(matricula))
                return 0;
            List<int> estados = new List<int>();

            if (estado != 0)
                estados.Add(estado);

            var tipoOrcamento = configuracoes_Logic.DevolveRegistoUnico("RececaoAtiva_CodigoOrcamento").Valor.Split(',').Where(x => !string.IsNullOrEmpty(x)).ToList();

            //Devolve o número de orçamentos da viatura
            return new vendas_Cabecalhos().DevolveNumeroRegistos(
                tipoOrcamento,
                estados,
                matricula);
        }

        /// <summary>
        /// Updates an existing vehicle. It resolves brand, model, postal code and locality as
        /// AdicionaViatura does, then reloads the stored record, copies the model's values onto it
        /// and saves it with UpdateViatura. A plate without a stored vehicle throws
        /// ArgumentException.
        /// </summary>
        public bool AtualizaViatura(Model.RececaoAtiva.Viatura_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";

            if (modelo == null)
            {
                throw new ArgumentNullException("modelo", "A viatura não pode ser nula.");
            }
            if (modelo.Marca == null)
            {
                throw new ArgumentNullException("modelo.Marca", "A marca não pode ser nula.");
            }
            if (modelo.Modelo == null)
            {
                throw new ArgumentNullException("modelo.Modelo", "O modelo da viatura não pode ser nulo.");
            }

            // Existence is checked before any brand or model creation, so an unknown plate leaves
            // no new reference rows.
            Logic.Zensazo.tbViaturas_Logic tbViaturas_Logic = new Logic.Zensazo.tbViaturas_Logic();
            //valida se a viatura existe
            if (!tbViaturas_Logic.DevolveRegistos(modelo.Matricula, null, null, null, null, null, null, out _).Any())
            {
                throw new ArgumentException("Não existe nenhuma viatura na base de dados com esta matrícula.");
            }
            //validar caso a marca e o modelo nao existam na lista esta deve ser inserida
            //marca
            if (modelo.Marca.Id == 0)
            {
                Logic.Zensazo.tbViaturas_Marcas_Logic tbViaturas_Marcas_Logic = new Logic.Zensazo.tbViaturas_Marcas_Logic();
                var x = tbViaturas_Marcas_Logic.DevolveRegistos(0, modelo.Marca.Designacao, 0, 0);
                if (x.Any())
                {
                    modelo.Marca.Id = x.First().inCodigo;
                }
                else
                {
                    Model.Zensazo.tbViaturas_Marcas_Model tbViaturas_Marcas_Model = new Model.Zensazo.tbViaturas_Marcas_Model();
                    tbViaturas_Marcas_Model.teDescricao = modelo.Marca.Designacao;
                    modelo.Marca.Id = tbViaturas_Marcas_Logic.NovaViatura_Marca(tbViaturas_Marcas_Model, out saiMensagem);
                }
            }
            //modelo
            if (modelo.Modelo.Id == 0)
            {

                // Unlike AdicionaViatura, the model's own IdMarca is not filled in here.
                Logic.Zensazo.tbViaturas_Modelos_Logic tbViaturas_Modelos_Logic = new Logic.Zensazo.tbViaturas_Modelos_Logic();
                var x = tbViaturas_Modelos_Logic.DevolveRegistos(0, modelo.Modelo.Designacao, modelo.Marca.Id, 0, 0);
                if (x.Any())
                {
                    modelo.Modelo.Id = x.First().inCodigo;
                }
                else
                {
                    Model.Zensazo.tbViaturas_Modelos_Model tbViaturas_Modelos_Model = new Model.Zensazo.tbViaturas_Modelos_Model()
                    {
                        inMarca = modelo.Marca.Id,
                        teDescricao = modelo.Modelo.Designacao
                    };
                    modelo.Modelo.Id = tbViaturas_Modelos_Logic.NovoViatura_Modelo(tbViaturas_Modelos_Model, out saiMensagem);
                }
            }

            //validar codigo postal e localidade caso tenham vindo da cloud
            if (modelo.Proprietario.CodigoPostal.Id == 0 && !string.IsNullOrEmpty(modelo.Proprietario.CodigoPostal.Designacao))
            {
                Logic.Zensazo.tbCodigos_Postais_Logic tbCodigos_Postais_Logic = new Logic.Zensazo.tbCodigos_Postais_Logic();
                var resultCodigo = tbCodigos_Postais_Logic.DevolveRegistos(0, modelo.Proprietario.CodigoPostal.Designacao, null, null);
                if (resultCodigo.Any())
                {
                    modelo.Proprietario.CodigoPostal.Id = resultCodigo.First().inCodigo;
                }
                else
                {
                    Model.Zensazo.tbCodigos_Postais_Model tbCodigos_Postais_Model = new Model.Zensazo.tbCodigos_Postais_Model();
                    tbCodigos_Postais_Model.teDescricao = modelo.Proprietario.CodigoPostal.Designacao;
                    modelo.Proprietario.CodigoPostal.Id = tbCodigos_Postais_Logic.NovoCodigo_Postal(tbCodigos_Postais_Model, out saiMensagem);
                }
            }

            if (modelo.Proprietario.Localidade.Id == 0 && !string.IsNullOrEmpty(modelo.Proprietario.Localidade.Designacao))
            {
                Logic.Zensazo.tbLocalidades_Logic tbLocalidades_Logic = new Logic.Zensazo.tbLocalidades_Logic();
                var resultLocalidade = tbLocalidades_Logic.DevolveRegistos(0, modelo.Proprietario.Localidade.Designacao, null, null);
                if (resultLocalidade.Any())
                {
                    modelo.Proprietario.Localidade.Id = resultLocalidade.First().inCodigo;
                }
                else
                {
                    Model.Gestoc.tbLocalidades_Model tbLocalidades_Model = new Model.Gestoc.tbLocalidades_Model();
                    tbLocalidades_Model.teDescricao = modelo.Proprietario.Localidade.Designacao;
                    modelo.Proprietario.Localidade.Id = tbLocalidades_Logic.NovaLocalidade(tbLocalidades_Model, out saiMensagem);
                }
            }


            // The stored record is read again and used as the base, so fields not listed below
            // keep their stored values.
            Model.Zensazo.tbViaturas_Model entidade = tbViaturas_Logic.DevolveRegistos(modelo.Matricula, null, null, null, null, null, null, out _).First();

            // Each guarded assignment leaves the entity equal to the model's value. After this
            // block every listed field matches the model, including null or empty values that
            // clear stored ones.
            if (entidade.inProprietario != modelo.Proprietario.Id) entidade.inProprietario = modelo.Proprietario.Id;
            if (entidade.inMarca != modelo.Marca.Id) entidade.inMarca = modelo.Marca.Id;
            if (entidade.teMarca != modelo.Marca.Designacao) entidade.teMarca = modelo.Marca.Designacao;
            if (entidade.inModelo != modelo.Modelo.Id) entidade.inModelo = modelo.Modelo.Id;
            if (entidade.teModelo != modelo.Modelo.Designacao) entidade.teModelo = modelo.Modelo.Designacao;
            if (entidade.teChassi != modelo.NumChassis) entidade.teChassi = modelo.NumChassis;
            if (entidade.teCilindrada != modelo.Cilindrada) entidade.teCilindrada = modelo.Cilindrada;
            if (entidade.teCombustivel != modelo.Combustivel) entidade.teCombustivel = modelo.Combustivel;
            // A type starting with '0' is stored with that digit replaced by a space, so "07"
            // becomes " 7". A null type leaves the stored type unchanged.
            if (modelo.Tipo != null && entidade.teTipo != (modelo.Tipo.StartsWith("0") ? " " + modelo.Tipo.Substring(1) : modelo.Tipo)) entidade.teTipo = modelo.Tipo.StartsWith("0") ? " " + modelo.Tipo.Substring(1) : modelo.Tipo;
            if (entidade.teCor != modelo.Cor) entidade.teCor = modelo.Cor;
            if (entidade.dhData_Matricula != modelo.DataMatricula) entidade.dhData_Matricula = modelo.DataMatricula;
            if (entidade.dhData_Livrete != modelo.DataLivrete) entidade.dhData_Livrete = modelo.DataLivrete;
            if (entidade.teNome != modelo.Proprietario.Nome) entidade.teNome = modelo.Proprietario.Nome;
            if (entidade.teMail != modelo.Email) entidade.teMail = modelo.Email;
            if (entidade.teTelefone != modelo.Telefone) entidade.teTelefone = modelo.Telefone;
            if (entidade.teSMS != modelo.Sms) entidade.teSMS = modelo.Sms;
            if (entidade.teContribuinte != modelo.Proprietario.NIF) entidade.teContribuinte = modelo.Proprietario.NIF;
            if (entidade.inLocalidade != modelo.Proprietario.Localidade.Id) entidade.inLocalidade = modelo.Proprietario.Localidade.Id;
            if (entidade.inCodigo_Postal != modelo.Proprietario.CodigoPostal.Id) entidade.inCodigo_Postal = modelo.Proprietario.CodigoPostal.Id;
            if (entidade.teMorada != modelo.Proprietario.Morada) entidade.teMorada = modelo.Proprietario.Morada;
            if (entidade.teContacto != modelo.Contacto) entidade.teContacto = modelo.Contacto;
            // The data-transfer consent is copied on every update without a comparison.
            entidade.loAutorizo_Transmissao_Dados = modelo.Proprietario.AutorizaTransmissaoDados;


            // The result and saiMensagem are those of UpdateViatura, overwriting messages from
            // reference creation above.
            return tbViaturas_Logic.UpdateViatura(entidade, out saiMensagem);
        }

        /// <summary>
        /// Returns the vehicle for a plate with the owner's locality and postal code names filled
        /// in from their ids, or null when the plate has no vehicle. An id of 0 gives an empty name
        /// without a query.
        /// </summary>
        public Model.RececaoAtiva.Viatura_Model DevolveViatura(string matricula)
        {
            var viatura = new tbViaturas_Logic().DevolveRegistos(matricula, null, null, null, null, null, null, out _);
            if (viatura.Any())
            {
                var modelo = new Model.RececaoAtiva.Viatura_Model(viatura.First());
                modelo.Proprietario.Localidade.Designacao = modelo.Proprietario.Localidade.Id == 0 ? ""
                    : new tbLocalidades_Logic().DevolveRegistos(modelo.Proprietario.Localidade.Id, "", null, null).First().teDescricao;

                modelo.Proprietario.CodigoPostal.Designacao = modelo.Proprietario.CodigoPostal.Id == 0 ? ""
                    : new tbCodigos_Postais_Logic().DevolveRegistos(modelo.Proprietario.CodigoPostal.Id, "", null, null).First().teDescricao;

                return modelo;
            }
            else
                return null;
        }

        /// <summary>
        /// Turns checklist rows into ParteViaturaInfo models carrying their photos. For each row,
        /// every dossier of the row's document is searched for contents of that part with origin
        /// "RA", and each content becomes a Foto_Model named after its stored file. An empty input
        /// gives an empty result.
        /// </summary>
        private List<Model.RececaoAtiva.ParteViaturaInfo_Model> IncluiPartesViaturaInfo(List<Model.Zensazo.tbCabecalhos_checklist_Model> modelo)
        {
            List<Model.RececaoAtiva.ParteViaturaInfo_Model> modelos = new List<Model.RececaoAtiva.ParteViaturaInfo_Model>();

            var dossier_ConteudoLogic = new tbDossier_Conteudo_Logic();
            var dosierLogic = new tbDossier_Logic();
            foreach (var parte in modelo)
            {
                // Dossiers are looked up once per checklist row, by the row's own document type
                // and number.
                List<Model.Zensazo.tbDossier_Model> dossiers = dosierLogic.DevolveRegistos(0, parte.teDocumento_tipo, parte.inDocumento_Numero, string.Empty);
                Model.RececaoAtiva.ParteViaturaInfo_Model modelito = new Model.RececaoAtiva.ParteViaturaInfo_Model(parte);
                modelito.Fotos = new List<Model.RececaoAtiva.Foto_Model>();
                foreach (var dossier in dossiers)
                {
                    List<model_gestoc.tbDossier_Conteudo_Model> conteudos = dossier_ConteudoLogic.DevolveRegistos(0, dossier.inCodigo, parte.inParteViatura, "RA");
                    foreach (var conteudo in conteudos)
                    {
                        // Extension and name come from the stored path. A key ending in
                        // "OR_5_02.jpg" gives TipoFicheiro "jpg", without the dot, and
                        // NomeFicheiro "OR_5_02.jpg"; a file without an extension gives an empty
                        // type.
                        string tipoFicheiro = Path.GetExtension(conteudo.teChave).TrimStart('.');
                        string nomeFicheiro = Path.GetFileName(conteudo.teChave);

                        Foto_Model foto = new Foto_Model()
                        {
                            Id = conteudo.inCodigo,
                            TipoFicheiro = tipoFicheiro,
                            NomeFicheiro = nomeFicheiro
                        };
                        modelito.Fotos.Add(foto);
                    }

                }
                modelos.Add(modelito);



            }


            return modelos;
        }


        /// <summary>
        /// Returns every checklist part of a document with its photos. Photos of each part are read
        /// through DevolveFotos, so one dossier lookup and one content lookup run per part.
        /// </summary>
        public List<Model.RececaoAtiva.ParteViaturaInfo_Model> DevolvePartesViaturaInfo(string teDocumentoTipo, int inDocumentoNumero)
        {
            List<Model.RececaoAtiva.ParteViaturaInfo_Model> modelos = new List<Model.RececaoAtiva.ParteViaturaInfo_Model>();

            var bllVendas_Checklist = new tbCabecalhos_checklist_Logic();
            List<Model.Zensazo.tbCabecalhos_checklist_Model> checklists = bllVendas_Checklist.DevolveRegistos(teDocumentoTipo, inDocumentoNumero, 0);
            foreach (var item in checklists)
            {
                Model.RececaoAtiva.ParteViaturaInfo_Model modelo = new Model.RececaoAtiva.ParteViaturaInfo_Model(item)
                { Fotos = DevolveFotos(teDocumentoTipo, inDocumentoNumero, item.inParteViatura) };
                modelos.Add(modelo);
            }

            return modelos;
        }

        /// <summary>
        /// Returns the checklist part with the given number and its photos, or an empty model
        /// (never null) when the document has no such part.
        /// </summary>
        public Model.RececaoAtiva.ParteViaturaInfo_Model DevolveParteViaturaInfo(string teDocumentoTipo, int inDocumentoNumero, int inParte)
        {
            Model.RececaoAtiva.ParteViaturaInfo_Model modelo = new Model.RececaoAtiva.ParteViaturaInfo_Model();

            var bllVendas_Checklist = new tbCabecalhos_checklist_Logic();
            var checklists = bllVendas_Checklist.DevolveRegistos(teDocumentoTipo, inDocumentoNumero, inParte);
            if (checklists == null || !checklists.Any()) return modelo;

            // Photos are read with the part number of the stored row, not the one passed in.
            modelo = new Model.RececaoAtiva.ParteViaturaInfo_Model(checklists.First()) { Fotos = DevolveFotos(teDocumentoTipo, inDocumentoNumero, checklists.First().inParteViatura) };
            return modelo;
        }


        /// <summary>
        /// Builds a model that carries only photos: those of part 0, which is the part number
        /// AdicionaFotos, AdicionaFotosClienteAprovacao and AdicionaFotosClienteSemDocumento store.
        /// </summary>
        public Model.RececaoAtiva.ParteViaturaInfo_Model DevolveImagensViatura(string teDocumentoTipo, int inDocumentoNumero)
        {
            Model.RececaoAtiva.ParteViaturaInfo_Model modelo = new Model.RececaoAtiva.ParteViaturaInfo_Model() { Fotos = DevolveFotos(teDocumentoTipo, inDocumentoNumero, 0) };
            return modelo;
        }


        /// <summary>
        /// Inserts a checklist part. An existing part with the same document and part number throws
        /// ArgumentException, and a null model sets saiMensagem and then throws
        /// ArgumentNullException.
        /// </summary>
        public bool AdicionaParteViaturaInfo(Model.RececaoAtiva.ParteViaturaInfo_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";

            if (modelo != null)
            {
                var bllVendas_Checklist = new tbCabecalhos_checklist_Logic();
                List<Model.Zensazo.tbCabecalhos_checklist_Model> checklists = bllVendas_Checklist.DevolveRegistos(modelo.TipoDoc, modelo.NumDoc, modelo.IdParte);
                if (checklists.Any())
                {
                    throw new ArgumentException("A parte indicada já existe para o documento indicado.");
                }

                Model.Zensazo.tbCabecalhos_checklist_Model checklist = new Model.Zensazo.tbCabecalhos_checklist_Model(modelo);

                // The result and message are those of the checklist insert.
                return bllVendas_Checklist.AdicionaRegisto(checklist, out saiMensagem);
            }
            else
            {
                saiMensagem = "Erro - A entidade não pode ser nula.";
                throw new ArgumentNullException("modelo", "O documento não pode ser nulo.");
            }

        }

        /// <summary>
        /// Updates a checklist part that must already exist for the document. The step marker in
        /// saiMensagem is replaced by the update's own message.
        /// </summary>
        public bool AtualizaParteViaturaInfo(Model.RececaoAtiva.ParteViaturaInfo_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";
            if (modelo != null)
            {
                var bllVendas_Checklist = new tbCabecalhos_checklist_Logic();
                List<Model.Zensazo.tbCabecalhos_checklist_Model> checklists = bllVendas_Checklist.DevolveRegistos(modelo.TipoDoc, modelo.NumDoc, modelo.IdParte);
                if (!checklists.Any())
                {
                    throw new ArgumentException("A parte indicada não existe associada ao documento indicado.");
                }

                saiMensagem = "Converte Entidade";
                Model.Zensazo.tbCabecalhos_checklist_Model checklist = new Model.Zensazo.tbCabecalhos_checklist_Model(modelo);

                saiMensagem = "Atualiza";
                return bllVendas_Checklist.AtualizaParteViaturaInfo(checklist, out saiMensagem);
            }
            else
            {
                saiMensagem = "Erro - A entidade não pode ser nula.";
                throw new ArgumentNullException("modelo", "O documento não pode ser nulo.");
            }
        }

        /// <summary>
        /// Deletes a checklist part that must exist, through ApagaParteViatura with an entity built
        /// from the model. Photos recorded for that part are not touched here.
        /// </summary>
        public bool ApagaParteViaturaInfo(Model.RececaoAtiva.ParteViaturaInfo_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";
            if (modelo != null)
            {
                var bllVendas_Checklist = new tbCabecalhos_checklist_Logic();
                List<Model.Zensazo.tbCabecalhos_checklist_Model> checklists = bllVendas_Checklist.DevolveRegistos(modelo.TipoDoc, modelo.NumDoc, modelo.IdParte);
                if (!checklists.Any())
                {
                    throw new ArgumentException("A parte indicada não existe para o documento indicado.");
                }
                saiMensagem = "Apaga";
                Model.Zensazo.tbCabecalhos_checklist_Model checklist = new Model.Zensazo.tbCabecalhos_checklist_Model(modelo);
                return bllVendas_Checklist.ApagaParteViatura(checklist, out saiMensagem);
            }
            else
            {
                saiMensagem = "Erro - A entidade não pode ser nula.";
                throw new ArgumentNullException("modelo", "O documento não pode ser nulo.");
            }
        }

        /// <summary>
        /// Picks the file path for the next photo of a document. The folder is
        /// &lt;base&gt;\&lt;plate&gt;\&lt;execution date stamp&gt;, created if missing, and the
        /// file name is &lt;type&gt;_&lt;number&gt;_&lt;counter&gt;&lt;extension&gt;. The counter
        /// continues from the file judged latest in that folder, or starts at 01 in an empty
        /// folder. When the latest name has no numeric counter, a timestamp with a random suffix is
        /// used instead.
        /// </summary>
        private string ConstroiCaminhoFoto(string matricula, DateTime dt, int doc, string tipo, string tipoDocumento, out string saiMensagem)
        {
            // The extension gets a leading dot when it lacks one: "jpg" becomes ".jpg", ".png"
            // stays as it is, and an empty or null type leaves the name without an extension.
            if (!string.IsNullOrEmpty(tipo) && !tipo.StartsWith(".")) tipo = "." + tipo;

            string caminhoFinal = "";
            string caminhotemp = "";
            saiMensagem = "13.2";

            //Data com o formato para o caminho.
            string dataStamp = dt.ToString("dd-MM-yyyy_HH_mm");
            //Buscar o caminho target
            var caminho = new tbGlobais_Logic().DevolveRegistos("Viaturas;Dossiers;Pasta").First().teValor;
            saiMensagem = "13.3";
            // The base folder is the teValor of the first global record under
            // "Viaturas;Dossiers;Pasta". The date stamp pattern dd-MM-yyyy_HH_mm uses literal
            // hyphens and underscores, so it never holds a path separator or colon.
            caminhotemp = caminho;
            saiMensagem = "13.4 | caminhoTemp_0 - " + caminho;
            // The plate becomes a folder name as given, so photos of one plate and execution time
            // share a folder.
            caminhotemp += @"\" + matricula + @"\" + dataStamp;
            saiMensagem = "13.4.1 | caminhoTemp_1 - " + caminhotemp;
            // A plate containing path segments such as "..\" can resolve outside the base folder;
            // ValidaCaminhoDentroDe then throws ArgumentException before any folder is created.
            ValidaCaminhoDentroDe(caminho + @"\", caminhotemp);
            DirectoryInfo dir = new DirectoryInfo(caminhotemp);
            //Necessidade de criar as pastas que não existem
            saiMensagem = "13.5";
            if (!dir.Exists)
            {
                saiMensagem = "13.5.1 | Caminho - " + caminhotemp;
                // DirectoryInfo.Create also creates any missing parent folders.
                dir.Create();
            }
            saiMensagem = "13.6";
            caminhoFinal = dir.FullName;
            saiMensagem = "13.7";
            // Files whose full path contains "Thumbs" are ignored. Names are ranked by length
            // first and full path second, so of OR_5_09.jpg and OR_5_10.jpg the second wins.
            // OR_5_100.jpg also beats OR_5_99.jpg, which a plain text sort would not.
            var ultimoficheiro = dir.GetFiles().Where(x => !x.FullName.Contains("Thumbs")).OrderByDescending(p => Path.GetFileNameWithoutExtension(p.Name).Length).ThenByDescending(p => p.FullName).FirstOrDefault();

            saiMensagem = "13.8";
            if (ultimoficheiro != null)
            {
                saiMensagem = "13.8.1";
                saiMensagem = "13.8.2";
                string aux1 = Path.GetFileName(ultimoficheiro.FullName);
                saiMensagem = "13.8.3";
                // Only the part before the first dot is kept, e.g. "OR_5_02" from "OR_5_02.jpg".
                object aux2 = aux1.Split('.').GetValue(0);
                saiMensagem = "13.8.4";
                object imagem2 = Path.GetExtension(aux1);
                saiMensagem = "13.8.5";
                string aux22 = aux2.ToString();
                saiMensagem = "13.8.6";
                // Removing "<type>_<number>_" leaves the counter, so "OR_5_02" becomes "02"; the
                // type text is used as a regular expression pattern.
                string aux3 = System.Text.RegularExpressions.Regex.Replace(aux22, tipoDocumento + "_" + doc.ToString() + "_", "");
                saiMensagem = "13.8.7 - aux3:" + aux3.ToString() + "|Caminho - " + caminhoFinal + "|aux-" + aux1 + "|imagem2 - " + imagem2.ToString();
                int result = 0;
                // A counter of 0 and text that is not a number both go to the timestamp branch;
                // "00" parses as 0 and goes there too.
                Int32.TryParse(aux3, out result);
                if (result != 0)
                {
                    // Counters below 10 keep two digits: "02" gives "03", "08" gives "09", "09"
                    // gives "10" and "10" gives "11".
                    if (Int32.Parse(aux3) + 1 < 10)
                    {
                        saiMensagem = "13.8.8";
                        aux3 = "0" + (Int32.Parse(aux3) + 1).ToString();
                    }
                    else
                    {
                        saiMensagem = "13.8.9";
                        aux3 = (Int32.Parse(aux3) + 1).ToString();
                    }
                }
                else
                {
                    // The fallback counter is the current time to the millisecond, then "_" and a
                    // number from 0 to 99, e.g. "<yyyyMMddHHmmssfff>_42".
                    Random randomFileName = new Random();
                    int randomNumber = randomFileName.Next(0, 100);
                    aux3 = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + randomNumber.ToString();
                }

                saiMensagem = "13.8.9.0";
                // The folder part is the latest file's full path up to the first occurrence of
                // "<type>_<number>" in it.
                string newPath = ultimoficheiro.FullName.Substring(0, ultimoficheiro.FullName.IndexOf(tipoDocumento + "_" + doc.ToString()));
                saiMensagem = "13.8.9.1";
                caminhoFinal = newPath + tipoDocumento + "_" + doc.ToString() + "_" + aux3 + tipo;
            }
            else
            {
                saiMensagem = "13.9";
                // An empty folder starts the counter at 01, giving "<folder>\OR_5_01.jpg".
                caminhoFinal = dir.FullName + @"\" + tipoDocumento + "_" + doc.ToString() + "_01" + tipo;
            }
            // The final file must lie inside the dated folder itself, which also rejects an
            // extension that carries path segments.
            ValidaCaminhoDentroDe(dir.FullName, caminhoFinal);
            return caminhoFinal;
        }

        /// <summary>
        /// Throws ArgumentException unless caminho resolves to a location below pastaBase. Both are
        /// made absolute with Path.GetFullPath, and the base ends in exactly one separator. With
        /// base "D:\Dossiers", "D:\Dossiers\AB\f.jpg" passes while "D:\Dossiers2\f.jpg" and
        /// "D:\Dossiers\..\f.jpg" fail. Letter case is ignored, and the base folder itself does not
        /// count as inside.
        /// </summary>
        private static void ValidaCaminhoDentroDe(string pastaBase, string caminho)
        {
            // Trailing separators of either kind are trimmed before one is added, so
            // "D:\Dossiers\" and "D:\Dossiers" give the same base.
            string baseCompleta = Path.GetFullPath(pastaBase).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!Path.GetFullPath(caminho).StartsWith(baseCompleta, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("O caminho " + caminho + " está fora da pasta " + pastaBase + ".");
        }

        /// <summary>
        /// Stores one checklist photo of a document. The header gives the plate and execution date,
        /// the document's first dossier is reused or a new one is created, and the bytes are
        /// written to the path from ConstroiCaminhoFoto. A dossier content row then records the
        /// path, the part id, the part's observations, and type and group "D". Returns the new
        /// content id from NovoDossier_Conteudo.
        /// </summary>
        public int EnviaFoto(Model.RececaoAtiva.Foto_Model foto, Model.RececaoAtiva.ParteViaturaInfo_Model parte, out string saiMensagem)
        {
            // The check that follows tests only TipoDoc: a null parte fails it too through ?., and
            // a missing NumDoc only shows up as no header found below.
            saiMensagem = "0";
            //Valida se os campos chave estão preenchidos.
            if (parte?.TipoDoc == null)
                throw new ArgumentException("ParteViaturaInfo.TipoDoc e ParteViaturaInfo.NumDoc têm que estar definidos.");

            saiMensagem = "1";
            //Dar nome ao "objeto"
            string temp2 = @"/Fotos/" + Guid.NewGuid().ToString() + "." + foto.TipoFicheiro;
            saiMensagem = "2";
            //Obtem o caminho temporario que ficou responsabilidade da BLL o command de apagar dps de colocar no target
            string serverPath = System.Web.Hosting.HostingEnvironment.MapPath(temp2);
            saiMensagem = "3";

            saiMensagem = "4";
            //Obtem o documento do gestoc para obter a matricula e a data de entrada da viatura (ETC)
            var documentos = new vendas_Cabecalhos().DevolveRegistos(new List<int>(), true, new List<string>() { parte.TipoDoc }, DateTime.MinValue, DateTime.MinValue,
                                                            DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, parte.NumDoc, string.Empty, 0, 0, out _, "", "", 0, 0, null, null, null, "", null, "", "", null, null, "", "");

            saiMensagem = "6";
            // The header is read with an empty state filter, and no match throws before any
            // dossier or file is created.
            if (documentos == null || !documentos.Any())
            {
                throw new ArgumentException("O documento identificado em ParteViaturaInfo.TipoDoc e ParteViaturaInfo.NumDoc não existe na base de dados.");
            }

            var documento = documentos.First();
            saiMensagem = "7";
            var dossierLogic = new tbDossier_Logic();

            //verificar a existencia do dossier para o documento pretendido
            var dossiers = dossierLogic.DevolveRegistos(0, parte.TipoDoc, parte.NumDoc, string.Empty);
            saiMensagem = "8";
            Model.Zensazo.tbDossier_Model dossier;
            // A new dossier is tied to the header's plate, type, number and execution date; a
            // returned code of 0 throws with the insert message.
            if (dossiers == null || !dossiers.Any())
            {
                saiMensagem = "9";
                //NOVO DOSSIER
                dossier = new Model.Zensazo.tbDossier_Model()
                {
                    teMatricula = documento.teProcesso,
                    teDocumento_Tipo = parte.TipoDoc,
                    inDocumento_Numero = parte.NumDoc,
                    dhData = documento.dhData_Execucao
                };
                saiMensagem = "10";
                dossier.inCodigo = dossierLogic.NovoDossier(dossier, out saiMensagem);

                if (dossier.inCodigo == 0)
                {
                    throw new ArgumentException("Erro ao inserir o dossier - " + saiMensagem);
                }

            }
            else
            {
                // When a document has several dossiers, only the first is used, which is also the
                // one DevolveFotos reads.
                dossier = dossiers.First();
            }

            //GRAVAR O FICHEIRO NO TARGET
            saiMensagem = "13";
            string path = string.Empty;
            try
            {
                // The folder date comes from the execution date, so photos of the same document
                // share a folder while that date stays the same.
                path = ConstroiCaminhoFoto(documento.teProcesso, documento.dhData_Execucao, parte.NumDoc, foto.TipoFicheiro, parte.TipoDoc, out saiMensagem);
            }
            catch (Exception ex)
            {
                // The step marker left in saiMensagem by ConstroiCaminhoFoto, such as "13.5.1 |
                // Caminho - ...", is logged with the exception message. The rethrown exception
                // carries that message as text only.
                var auxiliar_Logic = new Auxiliar_Logic();
                auxiliar_Logic.AdicionaErro("Receção Ativa", saiMensagem, ex.Message);
                throw new Exception("Erro ao construir o caminho na rede para o documento, por favor verifique a configuração do caminho dos dossiers no Gestoc(Globais)" + ex.Message);
            }

            saiMensagem = "14 | Caminho : " + path;
            // FileMode.Create replaces any file already at the path; the counter in the file name
            // normally makes the path new.
            FileStream fs = new FileStream(path, FileMode.Create, System.IO.FileAccess.Write);
            saiMensagem = "15 | Caminho : " + path;
            fs.Write(foto.Bytes, 0, foto.Bytes.Length);
            saiMensagem = "16 | Caminho : " + path;
            fs.Close();
            fs.Dispose();
            // The content row stores the full file path in teChave, which DevolveFoto, ApagarFoto
            // and the photo listings read back. Origin "RA" is what IncluiPartesViaturaInfo and
            // ApagarFoto filter on.
            saiMensagem = "17 | Caminho : " + path;

            //REGISTAR NA BASE DE DADOS AS CONFIGURAÇÕES DO FICHEIRO
            var dossierConteudoFoto = new Model.Zensazo.tbDossier_Conteudo_Model()
            {
                inDossier = dossier.inCodigo,
                inParte = parte.IdParte,
                teChave = path,
                teDesignacao = parte.Observacoes,
                teTipo = "D",
                teGrupo = "D",
                teOrigem = "RA",
                inProgenitor = 1
            };
            saiMensagem = "18 | Caminho : " + path;

            // The new content id is returned as given, without a test for 0.
            return new tbDossier_Conteudo_Logic().NovoDossier_Conteudo(dossierConteudoFoto, out saiMensagem);
        }

        /// <summary>
        /// Opens the stored file of a dossier content row and returns the open FileStream, which
        /// the caller owns and must dispose. Any failure, an unknown id included, is logged under
        /// "Receção Ativa" and rethrown wrapped with the step reached.
        /// </summary>
        public Stream DevolveFoto(int inDossierConteudo)
        {
            string step = "begin";

            try
            {
                var result = new tbDossier_Conteudo_Logic().DevolveRegistos(inDossierConteudo, 0, 0, string.Empty);
                if (result == null || !result.Any())
                {
                    throw new Exception("O id indicado(" + inDossierConteudo.ToString() + ") não existe na tabela tbDossier_Conteudo.");
                }

                step = "read file from file system";
                // A null key becomes an empty string, which File.OpenRead rejects with an
                // exception that the catch below wraps.
                var fileName = result.First().teChave ?? "";

                FileStream fs = File.OpenRead(fileName);

                step = "returning";

                // return the file 
                return fs;
            }
            catch (Exception ex)
            {
                // The message names the last step reached, the exception message and, when
                // present, the inner exception's message; the original exception is kept as the
                // inner one.
                string msg = "Excepção no DownloadFoto @step: " + step + "; InnerException: " + ex.Message;
                if (ex.InnerException != null)
                    msg = msg + "; InnerInnerException: " + ex.InnerException.Message;

                var auxiliar_Logic = new Auxiliar_Logic();
                auxiliar_Logic.AdicionaErro("Receção Ativa", msg, ex.Message);
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Returns the photos of one part of a document from the document's first dossier only, or
        /// an empty list when there is no dossier. The content query passes an empty origin here,
        /// while IncluiPartesViaturaInfo passes "RA".
        /// </summary>
        private List<Model.RececaoAtiva.Foto_Model> DevolveFotos(string docTipo, int docNum, int inParte)
        {
            List<Model.RececaoAtiva.Foto_Model> item = new List<Model.RececaoAtiva.Foto_Model>();

            var result = new tbDossier_Logic().DevolveRegistos(0, docTipo, docNum, string.Empty);
            if (result == null || !result.Any())
            {
                return item;
            }

            var result2 = new tbDossier_Conteudo_Logic().DevolveRegistos(0, result.First().inCodigo, inParte, string.Empty);
            foreach (var a in result2)
            {
                // NomeFicheiro is the stored path in upper case with "C:" replaced by "~", so a
                // lower-case drive letter is matched too. TipoFicheiro is the stored content type
                // ("D" for checklist photos, "V" for the other photo methods here), not a file
                // extension as in IncluiPartesViaturaInfo.
                item.Add(new Foto_Model() { Id = a.inCodigo, NomeFicheiro = a.teChave.ToUpper().Replace("C:", "~"), TipoFicheiro = a.teTipo });
            }

            return item;
        }

        /// <summary>
        /// Deletes a photo. The row must exist with origin "RA", its file is deleted first and the
        /// row afterwards, and the result is that of ApagaDossier_Conteudo. An unknown id throws
        /// ArgumentException.
        /// </summary>
        public bool ApagarFoto(int inDossierConteudo, out string saiMensagem)
        {
            var dossier_Conteudo_Logic = new tbDossier_Conteudo_Logic();
            var result = dossier_Conteudo_Logic.DevolveRegistos(inDossierConteudo, 0, 0, "RA");
            if (result == null || !result.Any())
            {
                throw new ArgumentException("O id indicado (" + inDossierConteudo.ToString() + ") não existe na BD (tabela tbDossier_Conteudo)");
            }

            string path = result.First().teChave;
            if (!string.IsNullOrEmpty(path))
            {
                // File.Delete does not fail for a missing file but does for a missing folder.
                // Since the file goes first, a failure there leaves the row in place.
                File.Delete(path);
            }

            return dossier_Conteudo_Logic.ApagaDossier_Conteudo(inDossierConteudo, out saiMensagem);
        }

        /// <summary>
        /// Stores a vehicle photo for a document the same way EnviaFoto does, but with part 0, an
        /// empty description, and type and group "V". A number of 0 or less or an empty type throws
        /// before any lookup.
        /// </summary>
        public int AdicionaFotosClienteAprovacao(Model.RececaoAtiva.Foto_Model foto, int numDoc, string tipoDoc, out string saiMensagem)
        {
            saiMensagem = "0";
            //Valida se os campos chave estão preenchidos.
            if (numDoc <= 0 || string.IsNullOrEmpty(tipoDoc))
                throw new ArgumentException("ParteViaturaInfo.TipoDoc e ParteViaturaInfo.NumDoc têm que estar definidos.");

            saiMensagem = "1";
            //Dar nome ao "objeto"
            string temp2 = @"/Fotos/" + Guid.NewGuid().ToString() + "." + foto.TipoFicheiro;
            saiMensagem = "2";
            //Obtem o caminho temporario que ficou responsabilidade da BLL o command de apagar dps de colocar no target
            string serverPath = System.Web.Hosting.HostingEnvironment.MapPath(temp2);
            saiMensagem = "3";

            saiMensagem = "4";
            //Obtem o documento do gestoc para obter a matricula e a data de entrada da viatura (ETC)
            var documentos = new vendas_Cabecalhos().DevolveRegistos(new List<int>(), true, new List<string>() { tipoDoc }, DateTime.MinValue, DateTime.MinValue,
                                                            DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, numDoc, string.Empty, 0, 0, out _, "", "", 0, 0, null, null, null, "", null, "", "", null, null, "", "");

            saiMensagem = "6";
            if (documentos == null || !documentos.Any())
            {
                throw new ArgumentException("O documento identificado em ParteViaturaInfo.TipoDoc e ParteViaturaInfo.NumDoc não existe na base de dados.");
            }


            // As in EnviaFoto, the header found supplies the plate and execution date for the
            // dossier and the folder.
            var documento = documentos.First();
            saiMensagem = "7";
            var dossierLogic = new tbDossier_Logic();
            //verificar a existencia do dossier para o documento pretendido
            var dossiers = dossierLogic.DevolveRegistos(0, tipoDoc, numDoc, string.Empty);
            saiMensagem = "8";
            Model.Zensazo.tbDossier_Model dossier;
            if (dossiers == null || !dossiers.Any())
            {
                saiMensagem = "9";
                //NOVO DOSSIER
                dossier = new Model.Zensazo.tbDossier_Model()
                {
                    teMatricula = documento.teProcesso,
                    teDocumento_Tipo = tipoDoc,
                    inDocumento_Numero = numDoc,
                    dhData = documento.dhData_Execucao
                };
                saiMensagem = "10";
                dossier.inCodigo = dossierLogic.NovoDossier(dossier, out saiMensagem);

                if (dossier.inCodigo == 0)
                {
                    throw new ArgumentException("Erro ao inserir o dossier - " + saiMensagem);
                }

            }
            else
            {
                dossier = dossiers.First();
            }

            //GRAVAR O FICHEIRO NO TARGET
            saiMensagem = "13";
            string path = string.Empty;
            try
            {
                path = ConstroiCaminhoFoto(documento.teProcesso, documento.dhData_Execucao, numDoc, foto.TipoFicheiro, tipoDoc, out saiMensagem);
            }
            catch (Exception ex)
            {
                var auxiliar_Logic = new Auxiliar_Logic();

                auxiliar_Logic.AdicionaErro("Receção Ativa", saiMensagem, ex.Message);

                throw new Exception("Erro ao construir o caminho na rede para o documento, por favor verifique a configuração do caminho dos dossiers no Gestoc(Globais)" + ex.Message);
            }

            saiMensagem = "14 | Caminho : " + path;
            FileStream fs = new FileStream(path, FileMode.Create, System.IO.FileAccess.Write);
            saiMensagem = "15 | Caminho : " + path;
            fs.Write(foto.Bytes, 0, foto.Bytes.Length);
            saiMensagem = "16 | Caminho : " + path;
            fs.Close();
            fs.Dispose();
            saiMensagem = "17 | Caminho : " + path;

            //REGISTAR NA BASE DE DADOS AS CONFIGURAÇÕES DO FICHEIRO
            var dossierConteudoFoto = new Model.Zensazo.tbDossier_Conteudo_Model()
            {
                inDossier = dossier.inCodigo,
                inParte = 0,
                teChave = path,
                teDesignacao = "",
                teTipo = "V",
                teGrupo = "V",
                teOrigem = "RA",
                inProgenitor = 1
            };
            saiMensagem = "18 | Caminho : " + path;

            // Returns the new content id without a test for 0.
            return new tbDossier_Conteudo_Logic().NovoDossier_Conteudo(dossierConteudoFoto, out saiMensagem);
        }

        /// <summary>
        /// Same as AdicionaFotosClienteAprovacao, except that the given description is stored as
        /// the content's designation.
        /// </summary>
        public int AdicionaFotos(Model.RececaoAtiva.Foto_Model foto, int numDoc, string tipoDoc, string descricao, out string saiMensagem)
        {
            saiMensagem = "0";
            //Valida se os campos chave estão preenchidos.
            if (numDoc <= 0 || string.IsNullOrEmpty(tipoDoc))
                throw new ArgumentException("ParteViaturaInfo.TipoDoc e ParteViaturaInfo.NumDoc têm que estar definidos.");

            saiMensagem = "1";
            //Dar nome ao "objeto"
            string temp2 = @"/Fotos/" + Guid.NewGuid().ToString() + "." + foto.TipoFicheiro;
            saiMensagem = "2";
            //Obtem o caminho temporario que ficou responsabilidade da BLL o command de apagar dps de colocar no target
            string serverPath = System.Web.Hosting.HostingEnvironment.MapPath(temp2);
            saiMensagem = "3";

            saiMensagem = "4";
            //Obtem o documento do gestoc para obter a matricula e a data de entrada da viatura (ETC)
            var documentos = new vendas_Cabecalhos().DevolveRegistos(new List<int>(), true, new List<string>() { tipoDoc }, DateTime.MinValue, DateTime.MinValue,
                                                            DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, numDoc, string.Empty, 0, 0, out _, "", "", 0, 0, null, null, null, "", null, "", "", null, null, "", "");

            saiMensagem = "6";
            if (documentos == null || !documentos.Any())
            {
                throw new ArgumentException("O documento identificado em ParteViaturaInfo.TipoDoc e ParteViaturaInfo.NumDoc não existe na base de dados.");
            }


            var documento = documentos.First();
            saiMensagem = "7";
            var dossierLogic = new tbDossier_Logic();
            //verificar a existencia do dossier para o documento pretendido
            var dossiers = dossierLogic.DevolveRegistos(0, tipoDoc, numDoc, string.Empty);
            saiMensagem = "8";
            Model.Zensazo.tbDossier_Model dossier;
            if (dossiers == null || !dossiers.Any())
            {
                saiMensagem = "9";
                //NOVO DOSSIER
                dossier = new Model.Zensazo.tbDossier_Model()
                {
                    teMatricula = documento.teProcesso,
                    teDocumento_Tipo = tipoDoc,
                    inDocumento_Numero = numDoc,
                    dhData = documento.dhData_Execucao
                };
                saiMensagem = "10";
                dossier.inCodigo = dossierLogic.NovoDossier(dossier, out saiMensagem);

                if (dossier.inCodigo == 0)
                {
                    throw new ArgumentException("Erro ao inserir o dossier - " + saiMensagem);
                }

            }
            else
            {
                dossier = dossiers.First();
            }

            //GRAVAR O FICHEIRO NO TARGET
            saiMensagem = "13";
            string path = string.Empty;
            try
            {
                // Folder and name follow ConstroiCaminhoFoto, so these photos share one counter
                // sequence with the checklist photos of the same document and execution date.
                path = ConstroiCaminhoFoto(documento.teProcesso, documento.dhData_Execucao, numDoc, foto.TipoFicheiro, tipoDoc, out saiMensagem);
            }
            catch (Exception ex)
            {
                var auxiliar_Logic = new Auxiliar_Logic();

                auxiliar_Logic.AdicionaErro("Receção Ativa", saiMensagem, ex.Message);

                throw new Exception("Erro ao construir o caminho na rede para o documento, por favor verifique a configuração do caminho dos dossiers no Gestoc(Globais)" + ex.Message);
            }

            saiMensagem = "14 | Caminho : " + path;
            FileStream fs = new FileStream(path, FileMode.Create, System.IO.FileAccess.Write);
            saiMensagem = "15 | Caminho : " + path;
            fs.Write(foto.Bytes, 0, foto.Bytes.Length);
            saiMensagem = "16 | Caminho : " + path;
            fs.Close();
            fs.Dispose();
            saiMensagem = "17 | Caminho : " + path;

            //REGISTAR NA BASE DE DADOS AS CONFIGURAÇÕES DO FICHEIRO
            var dossierConteudoFoto = new Model.Zensazo.tbDossier_Conteudo_Model()
            {
                inDossier = dossier.inCodigo,
                inParte = 0,
                teChave = path,
                teDesignacao = descricao,
                teTipo = "V",
                teGrupo = "V",
                teOrigem = "RA",
                inProgenitor = 1
            };
            saiMensagem = "18 | Caminho : " + path;

            return new tbDossier_Conteudo_Logic().NovoDossier_Conteudo(dossierConteudoFoto, out saiMensagem);
        }

        /// <summary>
        /// Stores a photo that is not tied to a document. It reuses the dossier with code
        /// codigoDossier when one exists, or creates one for the plate dated now, then writes the
        /// file under &lt;base&gt;\&lt;plate&gt;\&lt;mensagem&gt; and records it with part 0 and
        /// type "V". Returns the dossier code, not the content id, so a caller can pass it back as
        /// codigoDossier for the next photo of the same set.
        /// </summary>
        public int AdicionaFotosClienteSemDocumento(Model.RececaoAtiva.Foto_Model foto, string matricula, int mensagem, int codigoDossier, out string saiMensagem)
        {
            //Valida se os campos chave estão preenchidos.
            if (mensagem <= 0)
                throw new ArgumentException("o Id da Mensagem têm que estar definido.");

            //Dar nome ao "objeto"
            string temp2 = @"/Fotos/" + Guid.NewGuid().ToString() + "." + foto.TipoFicheiro;
            //Obtem o caminho temporario que ficou responsabilidade da BLL o command de apagar dps de colocar no target
            string serverPath = System.Web.Hosting.HostingEnvironment.MapPath(temp2);
            var dossierLogic = new tbDossier_Logic();
            //verificar a existencia do dossier para o documento pretendido
            saiMensagem = "7";

            var dossiers = new List<Model.Zensazo.tbDossier_Model>();
            // A code of 0 or less skips the lookup, so a new dossier is always created.
            if (codigoDossier > 0)
                dossiers = dossierLogic.DevolveRegistos(codigoDossier, "", 0, string.Empty);

            Model.Zensazo.tbDossier_Model dossier;
            if (dossiers == null || !dossiers.Any())
            {
                //NOVO DOSSIER
                dossier = new Model.Zensazo.tbDossier_Model()
                {
                    teMatricula = matricula,
                    teDocumento_Tipo = "",
                    inDocumento_Numero = 0,
                    dhData = DateTime.Now
                };

                // The new dossier has no document: an empty type and number 0.
                dossier.inCodigo = dossierLogic.NovoDossier(dossier, out saiMensagem);

                if (dossier.inCodigo == 0)
                {
                    throw new ArgumentException("Erro ao inserir o dossier - " + saiMensagem);
                }

            }
            else
            {
                dossier = dossiers.First();
            }


            //GRAVAR O FICHEIRO NO TARGET
            string path = string.Empty;
            try
            {

                // Path errors are rethrown with the configuration hint but, unlike in the
                // document-based methods, not logged.
                path = ConstroiCaminhoFotoSemDocumento(matricula, mensagem, foto.TipoFicheiro, out saiMensagem);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao construir o caminho na rede para o documento, por favor verifique a configuração do caminho dos dossiers no Gestoc(Globais)" + ex.Message);
            }

            FileStream fs = new FileStream(path, FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(foto.Bytes, 0, foto.Bytes.Length);
            fs.Close();
            fs.Dispose();

            //REGISTAR NA BASE DE DADOS AS CONFIGURAÇÕES DO FICHEIRO
            var dossierConteudoFoto = new Model.Zensazo.tbDossier_Conteudo_Model()
            {
                inDossier = dossier.inCodigo,
                inParte = 0,
                teChave = path,
                teDesignacao = "",
                teTipo = "V",
                teGrupo = "V",
                teOrigem = "RA",
                inProgenitor = 1
            };

            var codigo = new tbDossier_Conteudo_Logic().NovoDossier_Conteudo(dossierConteudoFoto, out saiMensagem);

            // A content code of 0 throws here, after the file has already been written.
            if (codigo == 0)
            {
                throw new ArgumentException("Erro ao inserir o Conteudo - " + saiMensagem);
            }
            return dossier.inCodigo;
        }

        /// <summary>
        /// Chooses the next file name for a document-less photo set. The folder is
        /// &lt;base&gt;\&lt;plate&gt;\&lt;mensagem&gt;, and names are
        /// &lt;mensagem&gt;_&lt;counter&gt;&lt;extension&gt; under the same latest-file ranking and
        /// counter rules as ConstroiCaminhoFoto. For example, with 17_01.png and 17_02.png present
        /// the result ends in 17_03.png, and an empty folder gives 17_01.png. saiMensagem is "OK"
        /// whenever a path is returned.
        /// </summary>
        private string ConstroiCaminhoFotoSemDocumento(string matricula, int mensagem, string tipo, out string saiMensagem)
        {
            if (!string.IsNullOrEmpty(tipo) && !tipo.StartsWith(".")) tipo = "." + tipo;

            string caminhoFinal = "";
            string caminhotemp = "";

            //Buscar o caminho target
            var caminho = new tbGlobais_Logic().DevolveRegistos("Viaturas;Dossiers;Pasta").First().teValor;
            caminhotemp = caminho;

            caminhotemp += $@"\{matricula}\{mensagem}";
            ValidaCaminhoDentroDe(caminho + @"\", caminhotemp);
            DirectoryInfo dir = new DirectoryInfo(caminhotemp);
            //Necessidade de criar as pastas que não existem
            if (!dir.Exists)
            {
                dir.Create();
            }

            caminhoFinal = dir.FullName;

            var ultimoficheiro = dir.GetFiles().Where(x => !x.FullName.Contains("Thumbs")).OrderByDescending(p => Path.GetFileNameWithoutExtension(p.Name).Length).ThenByDescending(p => p.FullName).FirstOrDefault();

            if (ultimoficheiro != null)
            {


                string aux1 = Path.GetFileName(ultimoficheiro.FullName);

                object aux2 = aux1.Split('.').GetValue(0);

                string aux22 = aux2.ToString();

                // Removing "<mensagem>_" leaves the counter, so "17_02" gives "02".
                string aux3 = System.Text.RegularExpressions.Regex.Replace(aux22, mensagem.ToString() + "_", "");
                int result = 0;
                Int32.TryParse(aux3, out result);
                if (result != 0)
                {
                    if (Int32.Parse(aux3) + 1 < 10)
                    {

                        aux3 = "0" + (Int32.Parse(aux3) + 1).ToString();
                    }
                    else
                    {

                        aux3 = (Int32.Parse(aux3) + 1).ToString();
                    }
                }
                else
                {
                    Random randomFileName = new Random();
                    int randomNumber = randomFileName.Next(0, 100);
                    aux3 = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + randomNumber.ToString();
                }

                // The folder part is the latest file's full path up to the first "<mensagem>_" in
                // it; that text is searched for in the whole path, folders included.
                string newPath = ultimoficheiro.FullName.Substring(0, ultimoficheiro.FullName.IndexOf(mensagem.ToString() + "_"));
                saiMensagem = "OK";
                caminhoFinal = newPath + mensagem.ToString() + "_" + aux3 + tipo;
            }
            else
            {
                saiMensagem = "OK";
                caminhoFinal = dir.FullName + @"\" + mensagem.ToString() + "_01" + tipo;
            }
            ValidaCaminhoDentroDe(dir.FullName, caminhoFinal);
            return caminhoFinal;
        }

        /// <summary>
        /// Adiciona um novo cliente com os dados indicados pelo utilizador.
        /// </summary>
        public int AdicionaCliente(Model.RececaoAtiva.Cliente_Model modelo, out string saiMensagem)
        {
            // Resolves postal code and locality by name when only the name is known, inserts the
            // client, then inserts its restriction row. Either insert returning 0 throws with that
            // insert's message, and the new client id is returned.
            saiMensagem = "0";

            if (modelo == null)
            {
                throw new ArgumentNullException("modelo", "O cliente não pode ser nulo.");
            }
            //validar codigo postal e localidade caso tenham vindo da cloud
            if (modelo.CodigoPostal.Id == 0 && !string.IsNullOrEmpty(modelo.CodigoPostal.Designacao))
            {
                Logic.Zensazo.tbCodigos_Postais_Logic logic = new Logic.Zensazo.tbCodigos_Postais_Logic();
                var resultCodigo = logic.DevolveRegistos(0, modelo.CodigoPostal.Designacao, null, null);
                if (resultCodigo.Any())
                {
                    modelo.CodigoPostal.Id = resultCodigo.First().inCodigo;
                }
                else
                {
                    Model.Zensazo.tbCodigos_Postais_Model tbCodigos_Postais_Model = new Model.Zensazo.tbCodigos_Postais_Model();
                    tbCodigos_Postais_Model.teDescricao = modelo.CodigoPostal.Designacao;
                    modelo.CodigoPostal.Id = logic.NovoCodigo_Postal(tbCodigos_Postais_Model, out saiMensagem);
                }
            }

            if (modelo.Localidade.Id == 0 && !string.IsNullOrEmpty(modelo.Localidade.Designacao))
            {
                Logic.Zensazo.tbLocalidades_Logic tbLocalidades_Logic = new Logic.Zensazo.tbLocalidades_Logic();
                var resultLocalidade = tbLocalidades_Logic.DevolveRegistos(0, modelo.Localidade.Designacao, null, null);
                if (resultLocalidade.Any())
                {
                    modelo.Localidade.Id = resultLocalidade.First().inCodigo;
                }
                else
                {
                    Model.Gestoc.tbLocalidades_Model tbLocalidades_Model = new Model.Gestoc.tbLocalidades_Model();
                    tbLocalidades_Model.teDescricao = modelo.Localidade.Designacao;
                    modelo.Localidade.Id = tbLocalidades_Logic.NovaLocalidade(tbLocalidades_Model, out saiMensagem);
                }
            }

            //Converter o Cliente Model para a entidade do gestoc.
            Model.Zensazo.tbClientes_Model clienteGestoc = new Model.Zensazo.tbClientes_Model(modelo);

            //Inserir o cliente.
            int idCliente = new tbClientes_Logic().NovoCliente(clienteGestoc, out saiMensagem);
            if (idCliente == 0)
                throw new ArgumentException("Erro ao inserir cliente na base de dados - " + saiMensagem); ;

            //Tem que ser inserida uma restrição para o cliente ser criado

            var model = new Model.Zensazo.tbRestricoes_Model()
            {
                inCodigo = 0,
                byTipo = (short)(1),
                teEntidade_Tipo = "Clientes",
                inEntidade = idCliente,
                loSuspenso = false,
                loCredito = false,
                byCondicao_Pagamento = 0,
                moLimite_Dinheiro = 0,
                inLimite_Dias = 0
            };

            // GetAlertasFinanceiros adds "Cliente Sem Crédito" for each restriction row it reads
            // with loCredito false, which is how this row is created. A failure here throws after
            // the client row already exists.
            var add = new tbRestricoes_Logic().NovaRestricao(model, out saiMensagem);

            if (add == 0)
                throw new ArgumentException("Erro ao inserir restrição na base de dados - " + saiMensagem);

            return idCliente;
        }

        /// <summary>
        /// Devolve o modelo do Cliente.
        /// O campo id tem que ser maior que zero.
        /// </summary>
        public Model.RececaoAtiva.Cliente_Model DevolveCliente(int id)
        {
            //Validar o valor do id.
            if (id > 0)
            {
                // There are three outcomes: a positive id that is found gives its model, a
                // positive id that is not found gives null, and an id of 0 or less gives a new
                // empty Cliente_Model.
                var cliente = new tbClientes_Logic().DevolveRegistos(string.Empty, id, "", null, null, null, "", "", "", null, null);
                //Converter a entidade do gestoc para o modelo.
                if (cliente.Any())
                {
                    return new Cliente_Model(cliente.First());
                }
                else
                {
                    return null;
                }
            }
            else
                return new Cliente_Model();
        }

        /// <summary>
        /// Devolve uma lista de clientes na qual o nome ou nif são preenchidos.
        /// </summary>
        public List<Model.RececaoAtiva.Cliente_Model> DevolveClientes(string nome, string nif)
        {
            //Validar se todos os campos estão vazios.
            if (string.IsNullOrEmpty(nome) && string.IsNullOrEmpty(nif))
                throw new ArgumentException("Para pesquisar clientes é obrigatório indicar o nome ou o nº de contribuinte.");

            // Name and tax number are passed together as filters, each as received, even when only
            // one of them is given.
            var listaClientes = new tbClientes_Logic().DevolveRegistos(nome, 0, nif, null, null, null, "", "", "", null, null);

            //Converte a lista de clientes para um modelo do Cliente_Model
            List<Cliente_Model> clientes = new List<Cliente_Model>();
            foreach (var item in listaClientes)
            {
                clientes.Add(new Cliente_Model(item));
            }
            return clientes;
        }

        /// <summary>
        /// Atualiza na base de dados o cliente com os dados do modelo.
        /// O cliente indicado pelo id no modelo tem que já existir.
        /// </summary>
        public bool AtualizaCliente(Model.RececaoAtiva.Cliente_Model modelo, out string saiMensagem)
        {
            // Postal code and locality given only by name are resolved or created first. An
            // unknown client id returns false, and any exception from the update also gives false.
            saiMensagem = "0";
            if (modelo == null)
            {
                throw new ArgumentNullException("modelo", "O cliente não pode ser nulo.");
            }

            //validar codigo postal e localidade caso tenham vindo da cloud
            if (modelo.CodigoPostal.Id == 0 && !string.IsNullOrEmpty(modelo.CodigoPostal.Designacao))
            {
                Logic.Zensazo.tbCodigos_Postais_Logic logic = new Logic.Zensazo.tbCodigos_Postais_Logic();
                var resultCodigo = logic.DevolveRegistos(0, modelo.CodigoPostal.Designacao, null, null);
                if (resultCodigo.Any())
                {
                    modelo.CodigoPostal.Id = resultCodigo.First().inCodigo;
                }
                else
                {
                    Model.Zensazo.tbCodigos_Postais_Model tbCodigos_Postais_Model = new Model.Zensazo.tbCodigos_Postais_Model();
                    tbCodigos_Postais_Model.teDescricao = modelo.CodigoPostal.Designacao;
                    modelo.CodigoPostal.Id = logic.NovoCodigo_Postal(tbCodigos_Postais_Model, out saiMensagem);
                }
            }

            if (modelo.Localidade.Id == 0 && !string.IsNullOrEmpty(modelo.Localidade.Designacao))
            {
                Logic.Zensazo.tbLocalidades_Logic tbLocalidades_Logic = new Logic.Zensazo.tbLocalidades_Logic();
                var resultLocalidade = tbLocalidades_Logic.DevolveRegistos(0, modelo.Localidade.Designacao, null, null);
                if (resultLocalidade.Any())
                {
                    modelo.Localidade.Id = resultLocalidade.First().inCodigo;
                }
                else
                {
                    Model.Gestoc.tbLocalidades_Model tbLocalidades_Model = new Model.Gestoc.tbLocalidades_Model();
                    tbLocalidades_Model.teDescricao = modelo.Localidade.Designacao;
                    modelo.Localidade.Id = tbLocalidades_Logic.NovaLocalidade(tbLocalidades_Model, out saiMensagem);
                }
            }

            //Devolver o cliente que contenha o id fornecido.
            var cliente = new tbClientes_Logic().DevolveRegistos(string.Empty, modelo.Id, "", null, null, null, "", "", "", null, null)?.FirstOrDefault();
            if (cliente == null || cliente.inCodigo == 0)
            {
                return false;
            }

            //Mudar os valores necessários do cliente.
            cliente.inCodigo = modelo.Id;
            // Name, contact, tax number, e-mail, address, SMS, phone and consent are copied as
            // given, so empty values clear the stored ones.
            cliente.teNome = modelo.Nome;
            cliente.teContacto = modelo.Contacto;
            cliente.teContribuinte = modelo.NIF;
            cliente.teMail = modelo.Email;
            cliente.teMorada = modelo.Morada;
            cliente.teSMS = modelo.SMS;
            cliente.teTelefone = modelo.Telefone;
            cliente.loAutorizo_Transmissao_Dados = modelo.AutorizaTransmissaoDados;

            // Locality and postal code ids of 0 or less leave the stored ones unchanged.
            if (modelo.Localidade != null && modelo.Localidade.Id > 0)
            {
                cliente.inLocalidade = modelo.Localidade.Id;
            }

            if (modelo.CodigoPostal != null && modelo.CodigoPostal.Id > 0)
            {
                cliente.inCodigo_Postal = modelo.CodigoPostal.Id;
            }

            // The identification number and its expiry date are written only when a card number is
            // given; the expiry is converted with Convert.ToDateTime.
            if (!string.IsNullOrEmpty(modelo.CartaoCidadao))
            {
                cliente.teNumero_Identificacao = modelo.CartaoCidadao;
                cliente.dhNumero_Identificacao_Data_Validade = Convert.ToDateTime(modelo.ValidadeCartaoCidadao);
            }

            //Atualizar o cliente.
            try
            {
                return new tbClientes_Logic().AtualizaCliente(cliente, out saiMensagem);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Builds financial alerts for a client from the restriction rows returned for it whose
        /// entity type is "Clientes". Alerts cover a suspended client, a client without credit, and
        /// a pending amount at or over the money limit. Only while no alert has been found yet, it
        /// also checks overdue or soon-due pending items against the oldest due date plus the day
        /// limit. Every alert carries the client id and the same text as content and summary.
        /// </summary>
        public List<Alerta_Model> GetAlertasFinanceiros(int idCliente)
        {
            List<Alerta_Model> alertasReturn = new List<Alerta_Model>();

            // The entity-type filter runs in memory on the rows returned.
            var restric = new Logic.Zensazo.tbRestricoes_Logic().DevolveRegistos(0, idCliente, 1, "").Where(x => x.teEntidade_Tipo == "Clientes");
            foreach (var item in restric)
            {
                if (item.loSuspenso)
                {
                    string aux = "Cliente Suspenso";

                    var auxWarning = CriaAlertaFinanceiroAux(idCliente, aux);
                    alertasReturn.Add(auxWarning);
                }

                // Any restriction without credit adds this alert, which also keeps the due-date
                // check below from running.
                if (!item.loCredito)
                {
                    string aux = "Cliente Sem Crédito";

                    var auxWarning = CriaAlertaFinanceiroAux(idCliente, aux);
                    alertasReturn.Add(auxWarning);
                }

                // These are the document types counted toward credit: those flagged
                // loCredito_Limite whose account type text does not contain ";4;". DevolveRegistos
                // runs once here, while the Where and Select run again on each ToList below.
                IEnumerable<string> tiposSemCredito = new Logic.Zensazo.tbCCCliDocumentos_Logic().DevolveRegistos(string.Empty).Where(x => x.loCredito_Limite && !x.teTipo_Conta.Contains(";4;")).Select(x => x.teCodigo);
                if (item.moLimite_Dinheiro > 0)
                {
                    if (item.moLimite_Dinheiro != 0)
                    {
                        // Credit control is read from company record 1, whatever branch the
                        // client's documents belong to.
                        var filial = new Logic.GestocSistema.tbEmpresas_Logic().DevolveRegistos((short)1, string.Empty).FirstOrDefault();
                        if (filial.loDocumento_Controla_Credito)
                        {
                            // The credit used is the sum of moPendente over pending rows of those
                            // types that are not letters (loLetras false). For example, a limit of
                            // 1000 with pending rows of 600 and 450 gives 1050, which meets the
                            // limit and adds the alert with 1050 in its text.
                            var valorCredito = new tbCCCliPendentes_Logic().DevolveRegistos(idCliente, 1, tiposSemCredito.ToList(), null, null, 0, null, null).Where(x => !x.loLetras).Sum(x => x.moPendente);

                            if (valorCredito >= item.moLimite_Dinheiro)
                            {
                                string aux = string.Format("Limite de Crédito ({0})", valorCredito);

                                var auxWarning = CriaAlertaFinanceiroAux(idCliente, aux);
                                alertasReturn.Add(auxWarning);
                            }
                        }
                    }
                }
                // The count covers alerts from every restriction processed so far. With several
                // rows, the due-date check of a later row is skipped once any earlier row has
                // added an alert.
                if (alertasReturn.Count == 0)
                {
                    int? diasLimite = item.inLimite_Dias;
                    // Only pending rows with a positive amount count here, and letters are not
                    // excluded, unlike in the credit sum.
                    var alertasDatas = new tbCCCliPendentes_Logic().DevolveRegistos(idCliente, 1, tiposSemCredito.ToList(), null, null, 0, null, null).Where(x => x.moPendente > 0);
                    if (alertasDatas.Any())
                    {
                        // LINQ Min over nullable dates ignores null values and returns null only
                        // when every due date is null, which skips the check.
                        DateTime? datAntigaFaturaPendente = alertasDatas.Min(x => x.dhDatVencimento);
                        if (datAntigaFaturaPendente != null && diasLimite != null)
                        {
                            DateTime datAtual = DateTime.Now.Date;
                            string aux = null;
                            // Let D be the oldest due date and L the day limit. Today after D+L
                            // gives "Limite crédito dias"; otherwise today after D+L-15 gives
                            // "Faltam N dias", where N is D+L minus today in days. For L = 30:
                            // today at D+31 is overdue, D+30 gives "Faltam 0 dias", D+20 gives
                            // "Faltam 10 dias", and D+10 gives no alert.
                            if (datAtual.CompareTo(datAntigaFaturaPendente.Value.AddDays((double)diasLimite)) > 0)
                            {
                                aux = "Limite crédito dias";
                            }
                            else if (datAtual.CompareTo(datAntigaFaturaPendente.Value.AddDays((double)(diasLimite - 15))) > 0)
                            {
                                int dias = (datAntigaFaturaPendente.Value.AddDays((double)diasLimite) - datAtual).Days;
                                aux = $"Faltam {dias} dias";
                            }

                            if (!string.IsNullOrEmpty(aux))
                            {
                                var auxWarning = CriaAlertaFinanceiroAux(idCliente, aux);
                                alertasReturn.Add(auxWarning);
                            }
                        }
                    }
                }
            }
            return alertasReturn;
        }



        /// <summary>
        /// Builds an active alert with the same text as content and summary; no id or dates are set
        /// here.
        /// </summary>
        private static Alerta_Model CriaAlertaFinanceiroAux(int idCliente, string msg)
        {
            Alerta_Model auxAlerta = new Alerta_Model()
            {
                IdCliente = idCliente,
                Ativo = true,
                Conteudo = msg,
                Resumo = msg
            };
            return auxAlerta;
        }

        /// <summary>
        /// Looks up sales headers by tax number and contact and maps each one to an unsaved client
        /// model with id 0, so the same person appears once per matching header. Locality and
        /// postal code carry only names with id 0, which AdicionaCliente later resolves or creates
        /// by name.
        /// </summary>
        public List<Cliente_Model> PesquisaCliente_VendasCabecalhos(string nif, string contacto)
        {
            List<Cliente_Model> listaClientes = new List<Cliente_Model>();

            List<tbVendas_Cabecalhos_Model> cabecalho = new Logic.Zensazo.tbVendas_Cabecalhos_Logic().DevolveRegistos(new List<int>(), false, new List<string>(), DateTime.MinValue, DateTime.MinValue,
                                                            DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, 0, string.Empty, 0, 0, out int totalRegistos, nif, contacto, 0, 0, null, null, null, "", null, "", "", null, null, "", "");

            if (cabecalho.Any())
            {
                // Contacto falls back from the header's contact to its phone, then to its mobile,
                // skipping blank values; e-mail is always empty.
                listaClientes = cabecalho.Select(cab => new Cliente_Model()
                {
                    Id = 0,
                    Nome = cab.teNome,
                    Localidade = new Localidade_Model() { Id = 0, Designacao = cab.teLocalidade },
                    CodigoPostal = new CodigoPostal_Model() { Id = 0, Designacao = cab.teCodigo_Postal },
                    Contacto = string.IsNullOrWhiteSpace(cab.teContacto) ? string.IsNullOrWhiteSpace(cab.teTelefone) ? cab.teTelemovel : cab.teTelefone : cab.teContacto,
                    Email = string.Empty,
                    Morada = cab.teMorada,
                    NIF = cab.teContribuinte,
                    SMS = cab.teTelemovel,
                    Telefone = cab.teTelefone,
                    Alertas = new List<Alerta_Model>()
                }).ToList();
            }

            return listaClientes;
        }

        /// <summary>
        /// Writes the same contact, address, tax number and e-mail to up to three records: the
        /// client when its id is positive, the vehicle when a plate is given, and the header when a
        /// type and a positive number are given. The result and saiMensagem are those of the last
        /// update performed, so a failed client update followed by a successful vehicle update
        /// returns true. With no update performed, the result is true and the message "0".
        /// </summary>
        public bool AtualizaDadosCliente(Model.RececaoAtiva.Cliente_Model cliente, string matricula, string docTipo, int docNum, out string saiMensagem)
        {
            bool sucesso = true;

            saiMensagem = "0";

            if (cliente.Id > 0)
            {
                var ClientesLogic = new tbClientes_Logic();

                Model.Zensazo.tbClientes_Model clienteFennonex = ClientesLogic.DevolveRegistos(string.Empty, cliente.Id, "", null, null, null, "", "", "", null, null).First();

                clienteFennonex.teContacto = cliente.Contacto;
                clienteFennonex.teMorada = cliente.Morada;
                clienteFennonex.teContribuinte = cliente.NIF;
                clienteFennonex.teMail = cliente.Email;

                sucesso = ClientesLogic.AtualizaCliente(clienteFennonex, out saiMensagem);
            }

            if (!string.IsNullOrEmpty(matricula))
            {
                var ViaturasLogic = new tbViaturas_Logic();

                Model.Zensazo.tbViaturas_Model viaturaFennonex = ViaturasLogic.DevolveRegistos(matricula, null, null, null, null, null, null, out _).First();

                viaturaFennonex.teContacto = cliente.Contacto;
                viaturaFennonex.teMorada = cliente.Morada;
                viaturaFennonex.teContribuinte = cliente.NIF;
                viaturaFennonex.teMail = cliente.Email;

                sucesso = ViaturasLogic.UpdateViatura(viaturaFennonex, out saiMensagem);
            }

            if (!string.IsNullOrEmpty(docTipo) && docNum > 0)
            {
                var cabecalhosLogic = new tbVendas_Cabecalhos_Logic();

                Model.Zensazo.tbVendas_Cabecalhos_Model cabecalho = cabecalhosLogic.DevolveRegistos(new List<int>(), false, new List<string>() { docTipo }, DateTime.MinValue, DateTime.MinValue,
                                                            DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, docNum, string.Empty, 0, 0, out _, "", "", 0, 0, null, null, null, "", null, "", "", null, null, "", "").First();

                cabecalho.teContacto = cliente.Contacto;
                cabecalho.teMorada = cliente.Morada;
                cabecalho.teContribuinte = cliente.NIF;
                cabecalho.teMail = cliente.Email;

                sucesso = cabecalhosLogic.AlteraRegisto(cabecalho, out saiMensagem);
            }
            return sucesso;
        }

        /// <summary>
        /// Renders the named report for a document, deletes any earlier PDF of the same document in
        /// ReportsTemp, exports a new one to ReportsTemp\&lt;type&gt;_&lt;number&gt;.pdf and
        /// returns its physical path. Any failure is rethrown with the step and error marker
        /// reached and the base exception's message.
        /// </summary>
        public string ConstroiRelatorio(string nome, string tipoDoc, int numDoc)
        {
            string step = "begin";
            string errorNum = "";
            try
            {
                errorNum = "1";

                // step is passed by reference, so a failure inside GenerateReportInner_ACTIVEX
                // leaves the caller's step at the stage it reached.
                CrystalDecisions.CrystalReports.Engine.ReportDocument report = GenerateReportInner_ACTIVEX(nome, tipoDoc, numDoc, ref step);

                step = "Export to file";

                errorNum = "2";
                errorNum = "3";
                string caminhoBD = "\\ReportsTemp\\" + tipoDoc + "_" + numDoc.ToString() + ".pdf";
                errorNum = "4";
                string path = HostingEnvironment.ApplicationPhysicalPath + caminhoBD;
                // The export path must fall inside the ReportsTemp folder, so a type containing
                // path segments throws before anything is deleted.
                ValidaCaminhoDentroDe(HostingEnvironment.ApplicationPhysicalPath + "ReportsTemp", path);

                errorNum = "5";

                step = "Delete Existing Files";
                //Delete Existing Files
                errorNum = "5.1";
                // The search pattern is the file name itself, so only the earlier export of this
                // same document is deleted.
                string[] files = Directory.GetFiles(HostingEnvironment.ApplicationPhysicalPath + "\\ReportsTemp\\", Path.GetFileName(path));
                foreach (string f in files)
                {
                    File.Delete(f);
                }

                step = "Export to file: " + path;
                errorNum = "6 - " + path;
                report.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, path);
                // The report is closed once the PDF is on disk, and only the path is returned.
                report.Close();

                return path;
            }
            catch (Exception ex)
            {
                // GetBaseException gives the innermost exception's message, while errorNum and
                // step tell how far the export got.
                string msg = "Excepção no GenerateReport @step (erro: " + errorNum + "): " + step + "; Exception: " + ex.GetBaseException().Message;
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Follows the same steps as ConstroiRelatorio, but after writing the PDF to disk it also
        /// exports the report to a stream, closes the report and returns that stream for the caller
        /// to dispose. Failures are logged under "RececaoAtiva" before being rethrown.
        /// </summary>
        public System.IO.Stream ConstroiRelatorio_Stream(string nome, string tipoDoc, int numDoc)
        {
            string step = "begin";
            string errorNum = "";
            Auxiliar_Logic auxiliar_Logic = new Auxiliar_Logic();
            try
            {
                errorNum = "1";

                CrystalDecisions.CrystalReports.Engine.ReportDocument report = GenerateReportInner_ACTIVEX(nome, tipoDoc, numDoc, ref step);

                step = "Export to file";

                errorNum = "2";
                errorNum = "3";
                string caminhoBD = "ReportsTemp\\" + tipoDoc + "_" + numDoc.ToString() + ".pdf";
                errorNum = "4";
                string path = HostingEnvironment.ApplicationPhysicalPath + caminhoBD;
                ValidaCaminhoDentroDe(HostingEnvironment.ApplicationPhysicalPath + "ReportsTemp", path);
                errorNum = "5";

                step = "Delete Existing Files";
                //Delete Existing Files
                errorNum = "5.1";
                string[] files = Directory.GetFiles(HostingEnvironment.ApplicationPhysicalPath + "ReportsTemp\\", Path.GetFileName(path));
                foreach (string f in files)
                {
                    File.Delete(f);
                }

                step = "Export to file: " + path;
                errorNum = "6 - " + path + " -> report.ExportToDisk ";
                report.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, path);
                step = "Export to stream";
                errorNum = "7";
                // The stream is a second export of the same report, separate from the file written
                // above.
                Stream stream = report.ExportToStream(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat);

                step = "Returning";
                report.Close();
                return stream;
            }
            catch (Exception ex)
            {
                string msg = "Excepção no GenerateReport @step (erro: " + errorNum + "): " + step + "; Exception: " + ex.GetBaseException().Message;
                auxiliar_Logic.AdicionaErro("RececaoAtiva", msg, "");
                throw new Exception(msg, ex);

            }
        }

        /// <summary>
        /// Loads Reports\&lt;nome&gt; from the application folder into a report document and sets
        /// its Documento_Tipo and Documento_Numero parameters. The caller gets the open document
        /// and must close it. nome must resolve inside the Reports folder, so a name with path
        /// segments throws.
        /// </summary>
        private CrystalDecisions.CrystalReports.Engine.ReportDocument GenerateReportInner_ACTIVEX(string nome, string tipoDoc, int numDoc, ref string step)
        {
            string msgOut = "";
            try
            {
                Auxiliar_Logic auxiliar_Logic = new Auxiliar_Logic();
                string path = @"Reports\" + nome;

                step = "Map Report Path";
                msgOut = "1";
                string reportPath = HostingEnvironment.ApplicationPhysicalPath + path;
                ValidaCaminhoDentroDe(HostingEnvironment.ApplicationPhysicalPath + "Reports", reportPath);

                step = "Instantiate ReportDocument";
                msgOut = "2";
                CrystalDecisions.CrystalReports.Engine.ReportDocument report = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

                step = "Load report file: " + reportPath;
                msgOut = "3";
                report.Load(reportPath);

                step = "Set parameters";

                msgOut = "4";
                report.SetParameterValue("Documento_Tipo", tipoDoc);
                msgOut = "5";
                report.SetParameterValue("Documento_Numero", numDoc);

                msgOut = "FIM";
                return report;
            }
            catch (Exception ex)
            {
                // Failures are rethrown with the step and marker reached; only the base
                // exception's message is carried, not the exception itself.
                throw new Exception("ERRO (step: " + step + ") (GenerateReportInner) > " + msgOut + " > " + ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Lists the report files available for a document type. Files named &lt;type&gt;_*.rpt in
        /// the Reports folder become entries whose Value is the file name, which ConstroiRelatorio
        /// takes as nome, and whose Text is the rest of the name with spaces for underscores. No
        /// matching file logs a message and returns an empty list; an exception is logged and the
        /// entries built so far are returned.
        /// </summary>
        public List<Model.RececaoAtiva.TextValue_Model> DevolveTiposRelatorio(string tipoDoc)
        {
            List<Model.RececaoAtiva.TextValue_Model> lista = new List<Model.RececaoAtiva.TextValue_Model>();

            string aux = string.Empty;

            try
            {
                aux = "1) inicio: " + HostingEnvironment.ApplicationPhysicalPath + @"\Reports";

                string[] reports = Directory.GetFiles(HostingEnvironment.ApplicationPhysicalPath + @"\Reports", tipoDoc + "_*.rpt");
                if (!reports.Any())
                {
                    var logic = new Auxiliar_Logic();

                    logic.AdicionaErro("Receção Ativa", "GetReports_ACTIVEX > sem relatorios > [" + aux + "]", string.Empty);
                }

                foreach (string item in reports)
                {
                    aux = "2) entra foreach";

                    string name = Path.GetFileName(item);
                    aux = "3) associa temp=" + name;

                    string original = name;
                    aux = "4) remove inicio da string";
                    // For type OR, "OR_Ficha_Tecnica.rpt" becomes "Ficha_Tecnica.rpt" here, then
                    // "Ficha_Tecnica", then "Ficha Tecnica".
                    name = name.Substring(tipoDoc.Length + 1); //Remove o Tipo de documento do nome

                    aux = "5)remove extensão";
                    // Everything after the first dot is dropped, so a dot inside the descriptive
                    // part cuts the text there.
                    name = name.Split('.').GetValue(0).ToString();  //Remove a extensão do nome

                    aux = "6) remove underscores";
                    name = name.Replace('_', ' '); //Substituir os underscores por " "

                    aux = "7) adiciona a lista";
                    lista.Add(new Model.RececaoAtiva.TextValue_Model() { Text = name, Value = original });
                }
            }
            catch (Exception ex)
            {
                var logic = new Auxiliar_Logic();
                logic.AdicionaErro("Receção Ativa", aux, ex.Message);
            }

            return lista;
        }

        /// <summary>
        /// Sends the file at caminhoDocumento as an attachment to destinatarios, with sender,
        /// server, credentials, port and SSL read from the RececaoAtiva_Email_ settings. Port and
        /// SSL go through int.Parse and bool.Parse, so a non-numeric port or an SSL value other
        /// than true or false in any letter case throws before sending.
        /// </summary>
        public bool EnviaEmailRelatorio(string teDocumentoTipo, int inDocumentoNumero, string destinatarios, string caminhoDocumento, out string saiMensagem)
        {
            var config = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();
            string nomeEmail = config.DevolveRegistoUnico("RececaoAtiva_Email_Nome").Valor;
            string email = config.DevolveRegistoUnico("RececaoAtiva_Email_Email").Valor;
            string servidorEmail = config.DevolveRegistoUnico("RececaoAtiva_Email_ServidorEnvio").Valor;
            string utilizador = config.DevolveRegistoUnico("RececaoAtiva_Email_Utilizador").Valor;
            string password = config.DevolveRegistoUnico("RececaoAtiva_Email_Password").Valor;
            int porta = int.Parse(config.DevolveRegistoUnico("RececaoAtiva_Email_Porta").Valor);
            bool ssl = bool.Parse(config.DevolveRegistoUnico("RececaoAtiva_Email_UsaSSL").Valor);

            string assuntoConfigurado = config.DevolveRegistoUnico("RececaoAtiva_Email_Assunto").Valor;

            string assunto = "";
            // Without a configured subject the subject is "Relatorio <type>-<number>". With one,
            // the configured text is followed directly by "<type>-<number>" with no separator, so
            // "Ficha " gives "Ficha OR-12".
            if (string.IsNullOrEmpty(assuntoConfigurado))
            {
                //criar o assunto default
                assunto = string.Format("Relatorio {0}-{1}", teDocumentoTipo, inDocumentoNumero); ;
            }
            else
            {
                assunto = assuntoConfigurado + teDocumentoTipo + "-" + inDocumentoNumero.ToString();
            }

            string body = Email_Logic.ConstoiCorpoEmail(4);


            // The result and saiMensagem are those of SendEmailWithAttach.
            bool emailSend = Email_Logic.SendEmailWithAttach(nomeEmail, body, assunto, destinatarios, string.Empty, utilizador, servidorEmail, password, porta, caminhoDocumento, email, string.Empty, ssl, out saiMensagem);

            return emailSend;
        }

        /// <summary>
        /// Overwrites only the contact of the first vehicle with the plate; on a failed update the
        /// save message is replaced by a fixed text.
        /// </summary>
        public bool AlteraContactoViatura(string matricula, string contacto, out string saiMensagem)
        {
            var bll = new Logic.Zensazo.tbViaturas_Logic();

            Model.Zensazo.tbViaturas_Model viaturas = bll.DevolveRegistos(matricula, null, null, null, null, null, null, out _).FirstOrDefault();
            viaturas.teContacto = contacto;

            bool result = bll.UpdateViatura(viaturas, out saiMensagem);

            if (!result)
            {
                saiMensagem = "Não foi possivél alterar o contacto da Viatura";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Overwrites only the contact of the first header with the given type and number,
        /// replacing the save message with a fixed text on failure.
        /// </summary>
        public bool AlteraContactoOr(int doc, string tipoDoc, string contacto, out string saiMensagem)
        {
            var bll = new Logic.Zensazo.tbVendas_Cabecalhos_Logic();

            Model.Zensazo.tbVendas_Cabecalhos_Model or = bll.DevolveRegistos(new List<int>(), true, new List<string>() { tipoDoc }, DateTime.MinValue, DateTime.MinValue,
                                                            DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, doc, string.Empty, 0, 0, out _, "", "", 0, 0, null, null, null, "", null, "", "", null, null, "", "").FirstOrDefault();

            or.teContacto = contacto;

            bool result = bll.AlteraRegisto(or, out saiMensagem);

            if (!result)
            {
                saiMensagem = "Não foi possivél alterar o contacto da Or";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Overwrites only the contact of the client with the given id. An id below 1 returns false
        /// with a message, without any query.
        /// </summary>
        public bool AlteraContactoCliente(int inCliente, string contacto, out string saiMensagem)
        {
            if (inCliente >= 1)
            {
                //vai buscar o cliente
                Logic.Zensazo.tbClientes_Logic logic = new Logic.Zensazo.tbClientes_Logic();
                var vendasCliente = logic.DevolveRegistos(string.Empty, inCliente, "", null, null, null, "", "", "", null, null);

                Model.Zensazo.tbClientes_Model cliente = vendasCliente.FirstOrDefault();
                cliente.teContacto = contacto;
                bool result = logic.AtualizaCliente(cliente, out saiMensagem);
                if (!result)
                {
                    saiMensagem = "Não foi possivél alterar o contacto do Cliente";
                    return false;
                }

            }
            else
            {
                saiMensagem = "A viatura têm de ter um cliente associado";
                return false;
            }
            return true;
        }
    }
}
