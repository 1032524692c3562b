/*
 * Builds and edits the header records of workshop and commercial documents for the agenda, and
 * reads documents, vehicles and states through AgendaDocumentos_Dal. NovoDocumento and
 * NovoDocumentoV2 convert an AgendaDocumento_Model into a tbVendas_Cabecalhos_Model and fill its
 * party and address fields from lookups. They then insert it through tbVendas_Cabecalhos_Logic and
 * return the new id, or 0 with a reason in the out message. AlteraDocumento finds an existing
 * header by type and number and overwrites its editable fields. The read methods pass the path of
 * a SQL file under ~/Querys/Agenda/ to the DAL, so both fields must be ready, which needs an
 * active HttpContext and the connection configuration record.
 */
using Dal.Agenda;
using Logic.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocSistema;
using Model.Agenda;
using Model.Gestoc;
using Model.Zensazo;
using Model.GestocSistema;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Logic.Agenda
{
    /// <summary>
    /// Operações referentes aos documentos comerciais e oficinas.
    /// </summary>
    public class AgendaDocumentos_Logic
    {
        /// <summary>
        /// Resolved once per instance; the read methods append a SQL file name to this folder and
        /// hand the full path to the DAL.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Agenda/");
        /// <summary>
        /// Each instance reads the "Global_ConnectionGestoc" configuration record and builds its
        /// own DAL with that connection string.
        /// </summary>
        private readonly AgendaDocumentos_Dal AgendaDocumentosDal = new AgendaDocumentos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        /// <summary>
        /// Cria novo documento e devolve ID.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="utilizador"></param>
        /// <param name="saiM"></param>
        /// <returns></returns>
        public int NovoDocumento(AgendaDocumento_Model model, string utilizador, out string saiM)
        {
            // saiM is overwritten before each step, so when the method stops it names the last
            // step reached; on the early returns it carries the failure reason instead.
            saiM = "0";
            saiM = "Converte doc";
            tbVendas_Cabecalhos_Model docModel = new tbVendas_Cabecalhos_Model(model);
            saiM = "Get Operador";
            // The operator is looked up by user name; the first match supplies byOperador, and
            // with no match the operator number stays 0.
            List<tbOperadores_Model> operador = new tbOperadores_Logic().DevolveRegistos(utilizador, 0, 0);
            saiM = "Get Operador - 1";
            docModel.byOperador = operador.Any() ? operador.First().byNumero : (short)0;
            saiM = "Get Viatura";
            // The company is found by the model's Filial and supplies the warehouse; with no
            // company the document is not created and 0 is returned.
            tbEmpresas_Model empresa = new tbEmpresas_Logic().DevolveRegistos(model.Filial, string.Empty).FirstOrDefault();
            saiM = "Get Empresa - 1";
            if (empresa == null)
            {
                saiM = "Empresa inexistente.";
                return 0;
            }
            docModel.byArmazem = (short)empresa.byArmazem;
            saiM = "Get Viatura";
            // The vehicle is found by license plate; without it nothing is inserted and 0 is
            // returned.
            tbViaturas_Model viatura = new tbViaturas_Logic().DevolveRegistos(model.Matricula, null, null, out _).FirstOrDefault();
            saiM = "Get Viatura - 1";
            if (viatura == null)
            {
                saiM = "Viatura inexistente.";
                return 0;
            }
            // A non-zero owner code takes the party details from that client record; otherwise
            // they come from the vehicle record itself. If the owner code is set but no client is
            // found, the party fields keep whatever the conversion constructor put there.
            if (viatura.inProprietario != 0)
            { 
                saiM = "Get Cliente";
                tbClientes_Model cliente = new tbClientes_Logic().DevolveRegistos(string.Empty, viatura.inProprietario, string.Empty, 0, null, null, null, null, null, null, null).FirstOrDefault();
                if (cliente != null)
                {
                    docModel.inEntidade = cliente.inCodigo;
                    // A positive IdCliente from the model wins over the owner, e.g. IdCliente 12
                    // gives inCliente 12, while IdCliente 0 gives the owner's inCodigo.
                    docModel.inCliente = model.IdCliente > 0 ? (short)model.IdCliente : cliente.inCodigo;
                    docModel.teNome = cliente.teNome;
                    docModel.teMorada = cliente.teMorada;
                    docModel.teContribuinte = cliente.teContribuinte;
                    docModel.teMail = cliente.teMail;
                    docModel.teTelemovel = cliente.teSMS;
                    docModel.teTelefone = cliente.teTelefone;
                    docModel.teContacto = cliente.teContacto;
                    // Contact falls back in order: the client's contact, then phone, then SMS,
                    // then "Sem informação". For example, a blank contact with a phone set yields
                    // the phone.
                    docModel.teContacto = !string.IsNullOrWhiteSpace(cliente.teContacto) ? cliente.teContacto : !string.IsNullOrWhiteSpace(cliente.teTelefone) ? cliente.teTelefone : !string.IsNullOrWhiteSpace(cliente.teSMS) ? cliente.teSMS : "Sem informação";
                    // The contact is cut to its first 100 characters, so a 130-character value
                    // keeps only 100.
                    docModel.teContacto = docModel.teContacto.Length > 100 ? docModel.teContacto.Substring(0, 100) : docModel.teContacto;
                    // Locality and postal code are only looked up for non-zero codes; when no
                    // record matches, the field is left as it was.
                    if (cliente.inLocalidade != 0)
                    {
                        tbLocalidades_Model loc = new tbLocalidades_Logic().DevolveRegistos(cliente.inLocalidade, "", null, null).FirstOrDefault();
                        if (loc != null)
                        {
                            docModel.teLocalidade = loc.teDescricao;
                        }
                    }
                    if (cliente.inCodigo_Postal != 0)
                    {
                        tbCodigos_Postais_Model cp = new tbCodigos_Postais_Logic().DevolveRegistos(cliente.inCodigo_Postal, "", null, null).FirstOrDefault();
                        if (cp != null)
                        {
                            docModel.teCodigo_Postal = cp.teDescricao;
                        }
                    }
                }
            }
            else
            {
                docModel.teNome = viatura.teNome;
                docModel.teMorada = viatura.teMorada;
                // First() here needs a matching record: an empty result throws, and since this is
                // outside the try the exception reaches the caller.
                if (viatura.inLocalidade > 0) 
                    docModel.teLocalidade = new tbLocalidades_Logic().DevolveRegistos(viatura.inLocalidade, "", null, null).First().teDescricao;
                if (viatura.inCodigo_Postal > 0) 
                    docModel.teCodigo_Postal = new tbCodigos_Postais_Logic().DevolveRegistos(viatura.inCodigo_Postal, "", null, null).First().teDescricao;
                docModel.teContacto = viatura.teContacto;
                docModel.teContribuinte = viatura.teContribuinte;
            }

            // The closing number and closing type are cleared to 0 and an empty string before the
            // insert.
            docModel.inFecho_Numero = 0;
            docModel.teFecho_Tipo = "";

            // Only the insert is guarded; exceptions from the lookups above propagate to the
            // caller.
            try
            {
                saiM = "Adiciona doc.";
                // AdicionaRegisto supplies both the new id and its own message in saiM.
                int newId = new tbVendas_Cabecalhos_Logic().AdicionaRegisto(docModel, out saiM, null);
                return newId;
            }
            catch (Exception e)
            {
                // The error text joins a fixed prefix, whatever saiM held when the insert failed,
                // and the exception message.
                saiM = "Erro ao inserir documento - " + saiM + " | (Exception) " + e.Message;
                return 0;
            }
        } // Fim NovoDocumento

        /// <summary>
        /// Cria novo documento e devolve ID.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="idOperador"></param>
        /// <param name="idArmazem"></param>
        /// <param name="saiM"></param>
        /// <returns></returns>
        public int NovoDocumentoV2(AgendaDocumento_Model model, int idOperador, int idArmazem, out string saiM)
        {
            // Differs from NovoDocumento in that operator and warehouse come from the caller and
            // the party details come from model.IdEntidade instead of the vehicle's owner. The
            // vehicle is only checked for existence.
            saiM = "0";
            saiM = "Converte doc";
            tbVendas_Cabecalhos_Model docModel = new tbVendas_Cabecalhos_Model(model);

            tbViaturas_Model viatura = new tbViaturas_Logic().DevolveRegistos(model.Matricula, null, null, out _).FirstOrDefault();
            saiM = "Get Viatura - 1";
            if (viatura == null)
            {
                saiM = "Viatura inexistente.";
                return 0;
            }

            docModel.byArmazem = (short)idArmazem;
            docModel.byOperador = (short)idOperador;
            saiM = "Get Cliente";
            // Both entity and client are fetched by id; when IdEntidade > 0 the lines below read
            // entidade directly, so a matching record is needed.
            Clientes_Model entidade = new tbClientes_Logic().DevolveRegistosV2(string.Empty, model.IdEntidade, string.Empty, 0, null, null, null, null, null, null, null).FirstOrDefault();
            Clientes_Model cliente = new tbClientes_Logic().DevolveRegistosV2(string.Empty, model.IdCliente, string.Empty, 0, null, null, null, null, null, null, null).FirstOrDefault();

            docModel.inEntidade = model.IdEntidade;
            // Same rule as in NovoDocumento: a positive IdCliente is used, otherwise the entity
            // id.
            docModel.inCliente = model.IdCliente > 0 ? (short)model.IdCliente : model.IdEntidade;
            // Every party field is gated on IdEntidade > 0; with no entity each one becomes an
            // empty string.
            docModel.teNome = model.IdEntidade > 0 ? entidade.teNome : "";
            docModel.teMorada = model.IdEntidade > 0 ? entidade.teMorada : "";
            docModel.teContribuinte = model.IdEntidade > 0 ? entidade.teContribuinte : "";
            docModel.teMail = model.IdEntidade > 0 ? entidade.teMail : "";
            docModel.teTelemovel = model.IdEntidade > 0 ? entidade.teSMS : "";
            docModel.teTelefone = model.IdEntidade > 0 ? entidade.teTelefone : "";
            docModel.teContacto = model.IdEntidade > 0 ? entidade.teContacto : "";
            // With no entity or no stored contact, the contact becomes "Sem informação"; otherwise
            // the entity's contact is kept, then cut to 100 characters.
            docModel.teContacto = model.IdEntidade > 0 && entidade.teContacto != null ? entidade.teContacto : "Sem informação";
            docModel.teContacto = docModel.teContacto.Length > 100 ? docModel.teContacto.Substring(0, 100) : docModel.teContacto;

            // With no entity or a zero locality code the locality is set to ""; a code with no
            // matching record leaves the value from the conversion.
            if (model.IdEntidade > 0 && entidade.inLocalidade != 0)
            {
                tbLocalidades_Model loc = new tbLocalidades_Logic().DevolveRegistos(entidade.inLocalidade, "", null, null).FirstOrDefault();
                if (loc != null)
                {
                    docModel.teLocalidade = loc.teDescricao;
                }
            }
            else
            {
                docModel.teLocalidade = "";
            }
            // Postal code follows the same rule as locality.
            if (model.IdEntidade > 0 && entidade.inCodigo_Postal != 0)
            {
                tbCodigos_Postais_Model cp = new tbCodigos_Postais_Logic().DevolveRegistos(entidade.inCodigo_Postal, "", null, null).FirstOrDefault();
                if (cp != null)
                {
                    docModel.teCodigo_Postal = cp.teDescricao;
                }
            }
            else
            {
                docModel.teCodigo_Postal = "";
            }

            docModel.inFecho_Numero = 0;
            docModel.teFecho_Tipo = "";

            try
            {
                saiM = "Adiciona doc.";
                int newId = new tbVendas_Cabecalhos_Logic().AdicionaRegisto(docModel, out saiM, null);
                return newId;
            }
            catch (Exception e)
            {
                saiM = "Erro ao inserir documento - " + saiM + " | (Exception) " + e.Message;
                return 0;
            }
        } // Fim NovoDocumentoV2

        /// <summary>
        /// Atualiza campos alteráveis nos documentos de oficina. Devolve bool.
        /// </summary>
        /// <param name="modelo"></param>
        /// <param name="saiMensagem"></param>
        /// <returns></returns>
        public bool AlteraDocumento(AgendaDocumento_Model modelo, out string saiMensagem)
        {
            // Returns false without touching the database when the type is blank or the number is
            // 0.
            saiMensagem = "0";
            bool operacaoOK = true;
            tbVendas_Cabecalhos_Logic cabecalhosLgc = new tbVendas_Cabecalhos_Logic();

            if (string.IsNullOrWhiteSpace(modelo.DocTipo) || modelo.DocNum == 0)
            {
                saiMensagem = "O tipo de documento e número são necessários";
                return false;
            }
            // Only the type and number filters are set, and the first returned header is the one
            // edited.
            List<tbVendas_Cabecalhos_Model> doc = cabecalhosLgc.DevolveRegistos(new List<int>(), false, new List<string>() { modelo.DocTipo }, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, modelo.DocNum, string.Empty, 0, 0, out _, "", "", 0, 0, null, null, null, null, null, null, null, null, null, null, null);
            if (doc == null || !doc.Any())
            {
                saiMensagem = "Não existe nenhum documento com este tipo e número." + "| Tipo - " + modelo.DocTipo + " | Numero - " + modelo.DocNum;
                return false;
            }
            tbVendas_Cabecalhos_Model docModel = doc.First();
            saiMensagem = " Altera campos";
            string res = "", tra = "";
            //separar nos dois campos se foi utilizado o eneter no campo trabalhos a efectuar
            //(a editar directamente quando se abre o documento na agenda)
            //campo 1 resumo/servicos a efectuar, campo 2 trabalhos a efectuar
            if (modelo.TrabalhosEfectuar.Contains("\r\n"))
            {
                // Splits on the first line break: "A\r\nB\r\nC" becomes "A|B|C", so the summary is
                // "A" and the works text is "B\r\nC". A literal '|' already in the text is treated
                // as a line break too.
                string tmp = modelo.TrabalhosEfectuar.Replace("\r\n", "|");
                res = tmp.Split('|')[0];
                tra = tmp.Substring(tmp.IndexOf('|') + 1).Replace("|", "\r\n");
            }
            else
            {
                // Without a CRLF the whole text becomes the summary and the works field is set to
                // an empty string.
                res = modelo.TrabalhosEfectuar;
            }

            docModel.inEstado = modelo.Estado;
            docModel.dhData_Inicio = modelo.DataEntrada;
            docModel.dhData_Fim = modelo.DataSaida;
            docModel.dhData_Prevista_Entrega = modelo.DataPrevistaEntrega;
            docModel.teResumo = res;
            docModel.meTrabalhos_Efectuar = tra;
            // A null mileage is stored as an empty string.
            docModel.teQuilometros = modelo.Quilometros ?? string.Empty;

            saiMensagem = " Atualiza Documento";
            try
            {
                // AlteraRegisto sets both the result and saiMensagem; an exception appends its
                // message to the last step text instead.
                operacaoOK = cabecalhosLgc.AlteraRegisto(docModel, out saiMensagem);
            }
            catch (Exception e)
            {
                saiMensagem += "|EX: " + e.Message;
                operacaoOK = false;
            }
            // Each failure, whether a false result or an exception, is logged under "Agenda" with
            // the final message before returning.
            if (!operacaoOK) new Auxiliar_Logic().AdicionaErro("Agenda", saiMensagem, string.Empty);
            return operacaoOK;
        } // Fim AlteraDocumento

        /// <summary>
        /// Devolve resumo de informação sobre documento e tarefas <see cref="AgendaResumoTarefasDocumento_Model"/>.
        /// </summary>
        /// <param name="docTipo"></param>
        /// <param name="docNum"></param>
        /// <returns></returns>
        public AgendaResumoTarefasDocumento_Model DevolveResumoTarefasDocumento(string docTipo, int docNum)
        {
            AgendaResumoTarefasDocumento_Model model = new AgendaResumoTarefasDocumento_Model();
            // Tasks are filtered only by this document type and number; the other filters are left
            // empty or zero.
            model.Tarefas = new AgendaTarefas_Logic().DevolveRegistos(0, 0, new List<string>() { docTipo }, docNum, DateTime.MinValue, DateTime.MinValue, string.Empty, string.Empty, 0, false, new List<string>(), 0);

            // The document is read as page 1 with zero records per page and filial 0. First()
            // throws when no document matches.
            AgendaDocumento_Model documento = DevolveDocumentos(new List<int>(), false, new List<string>() { docTipo }, DateTime.MinValue, DateTime.MinValue, docNum, string.Empty, 1, 0, 0, out _, out _).First();
            model.DocTipo = docTipo;
            model.DocNum = docNum;
            model.Matricula = documento.Matricula;
            model.Marca = documento.Marca;
            model.Modelo = documento.Modelo;
            model.ResumoServicosEfetuar = documento.Resumo;
            model.TrabalhosEfectuar = documento.TrabalhosEfectuar;
            model.Quilometros = documento.Quilometros;
            model.DataEntrada = documento.DataEntrada;
            model.DataSaida = documento.DataSaida;
            model.DataPrevistaEntrega = documento.DataPrevistaEntrega;
            // Estado receives the state description and IdEstado the numeric state.
            model.Estado = documento.EstadoDsc;
            model.IdEstado = documento.Estado;
            model.IdEntidade = documento.IdEntidade;
            model.IdCliente = documento.IdCliente;
            model.Nome = documento.Nome;
            model.Morada = documento.Morada;
            model.Contribuinte = documento.Contribuinte;
            model.Email = documento.Email;
            model.Telemovel = documento.Telemovel;
            model.Telefone = documento.Telefone;
            model.Contacto = documento.Contacto;
            model.Localidade = documento.Localidade;
            model.CodigoPostal = documento.CodigoPostal;

            return model;
        } // Fim DevolveResumoTarefasDocumento

        /// <summary>
        /// Devolve lista de documentos <see cref="AgendaDocumento_Model"/>.
        /// </summary>
        /// <param name="estados"></param>
        /// <param name="excluiFechados"></param>
        /// <param name="documentos"></param>
        /// <param name="dataInicio"></param>
        /// <param name="dataFim"></param>
        /// <param name="docNum"></param>
        /// <param name="matricula"></param>
        /// <param name="pagina"></param>
        /// <param name="registosPPagina"></param>
        /// <param name="filial"></param>
        /// <param name="totalPaginas"></param>
        /// <param name="totalRegistos"></param>
        /// <returns></returns>
        public List<AgendaDocumento_Model> DevolveDocumentos(List<int> estados, bool excluiFechados, List<string> documentos, DateTime dataInicio, DateTime dataFim, int docNum, string matricula, int pagina, int registosPPagina, int filial, out int totalPaginas, out int totalRegistos)
        {
            string fich = pastaFicheirosSql + "AgendaDevolveDocumentos.sql";
            // Filtering and paging are done by the DAL with the SQL file; the two totals come back
            // through the out parameters.
            return AgendaDocumentosDal.DevolveDocumentos(estados, excluiFechados, documentos, dataInicio, dataFim, docNum, matricula, pagina, registosPPagina, filial, out totalPaginas, out totalRegistos, fich);
        } // Fim do DevolveDocumentos

        /// <summary>
        /// Devolve um documento.
        /// </summary>
        /// <param name="tipo"></param>
        /// <param name="numero"></param>
        /// <returns></returns>
        public AgendaDocumento_Model DevolveDocumento(string tipo, int numero)
        {
            List<AgendaDocumento_Model> documentos;
            // The same type-and-number query as DevolveResumoTarefasDocumento, with every other
            // filter left empty.
            documentos = DevolveDocumentos(new List<int>() { }, false, new List<string>() { tipo }, DateTime.MinValue, DateTime.MinValue, numero, string.Empty, 1, 0, 0, out _, out _);
            // Only an exact single match is returned; zero or several matches give null.
            if (documentos != null && documentos.Count == 1)
            {
                return documentos.Single();
            }
            return null;
        } // Fim do DevolveDocumento

        /// <summary>
        /// Devolve lista de estados de documento existentes nos registos.
        /// </summary>
        /// <param name="estados"></param>
        /// <returns></returns>
        public List<string> DevolveEstadosDocumentos(List<int> estados)
        {
            return AgendaDocumentosDal.DevolveEstadosDocumentos(estados);
        } // Fim DevolveEstadosDocumentos

        /// <summary>
        /// Devolve dados de uma viatura <see cref="AgendaViatura_Model"/>.
        /// </summary>
        /// <param name="matricula"></param>
        /// <returns></returns>
        public List<AgendaViatura_Model> DevolveViaturas(string matricula)
        {
            string fich = pastaFicheirosSql + "AgendaDevolveViatura.sql";
            return AgendaDocumentosDal.DevolveViaturas(matricula, fich);
        } // Fim DevolveViatura

        /// <summary>
        /// Autoriza ou não leitura de diagnósticos de uma viatura. Devolve bool.
        /// </summary>
        /// <param name="autoriza"></param>
        /// <param name="matricula"></param>
        /// <returns></returns>
        public bool Viatura_AutorizaTransmissaoDados(bool autoriza, string matricula)
        {
            // A blank plate returns false without calling the DAL.
            if (string.IsNullOrWhiteSpace(matricula))
            {
                return false;
            }
            else
            {
                return AgendaDocumentosDal.Viatura_AutorizaTransmissaoDados(autoriza, matricula);
            }
        } // Fim Viatura_AutorizaTransmissaoDados

        public void Teste()
        {
            AgendaDocumentosDal.Teste();
        }
    } // Fim da classe AgendaDocumentos_Logic
}
