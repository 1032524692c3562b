/*
 * Coordinates sales document headers in the Zensazo database. Most members pass searches and
 * updates straight to tbVendas_Cabecalhos_Dal, adding the path of an SQL file under Querys/Zensazo
 * when the DAL needs one. The state changers find a header by type and number, then rewrite either
 * the header or its lines; the line table is chosen by byTipo (0 sale, 1 guide, 2 order). Document
 * creation runs these steps in order: numbering, header insert, numerator save, line inserts, then
 * optional current-account history, payment movements, pending entries, signing and a QR code.
 * Most of those steps return 0 on failure, while signing only writes to a log. AnularVenda copies
 * a document into the history database and then deletes its movements, lines and header, using
 * helper logic objects built mostly from the instance's connection string con.
 */
using CrystalDecisions.Shared;
using Dal.Zensazo;
using Model;
using Model.Zensazo;
using Model.GestocSistema;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;

namespace Logic.Zensazo
{
    /// <summary>
    /// State is limited to the connection string, the DAL bound to it, the SQL folder and a
    /// settings reader. The creation methods also change the models passed to them: they set
    /// number, type, series and unique code on the header, and preco on each input line.
    /// </summary>
    public class tbVendas_Cabecalhos_Logic
    {
        /// <summary>
        /// Built in both constructors from con. Every search, the header insert, the QR code update
        /// and the header delete of this instance go through this one DAL object.
        /// </summary>
        tbVendas_Cabecalhos_Dal tbVendasCabecalhosDal;
        /// <summary>
        /// Resolved once per instance. Inside a web request HttpContext maps the app-relative
        /// ~/Querys/Zensazo/ folder; outside one, the folder is taken under the application base
        /// directory. Both forms end with a slash, so a file name can be appended directly.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current == null ? AppDomain.CurrentDomain.BaseDirectory + @"Querys/Zensazo/" : HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");
        /// <summary>
        /// Settings reader used only for the Global_TabelasLinhas_ExecutaProcedureNULL flag. The
        /// other settings in this class are read through Configuracoes_Logic instances created at
        /// the point of use.
        /// </summary>
        private readonly GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic configuracoesLogic = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();

        /// <summary>
        /// Kept so that helper logic classes built inside the methods (line tables, numerators,
        /// movements, pendings) open the same database as this instance's DAL.
        /// </summary>
        string con = "";
        public tbVendas_Cabecalhos_Logic()
        {
            // The default constructor reads the connection string from the
            // "Global_ConnectionZensazo" setting. The string constructor below takes it from the
            // caller.
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            // The DAL is bound only after con has been read, so it gets the configured connection
            // and never the empty initial value of the field.
            tbVendasCabecalhosDal = new tbVendas_Cabecalhos_Dal(con);
        }
        /// <summary>
        /// The string is not checked. Whatever the caller passes, including an empty value, reaches
        /// the DAL and every helper object created later with con.
        /// </summary>
        public tbVendas_Cabecalhos_Logic(string con)
        {
            this.con = con;
            tbVendasCabecalhosDal = new tbVendas_Cabecalhos_Dal(con);
        }
        /// <summary>
        /// Paged header search with many optional filters. It only adds the query file path and
        /// passes every value on to the DAL, returning the page rows and the page count through
        /// totalPaginas. AlteraEstado, AlteraEstadoLinhasDocumento, AlteraEstadoLinha and
        /// AssinaDocumento use it to fetch a single header by type and number.
        /// </summary>
        public List<tbVendas_Cabecalhos_Model> DevolveRegistos(
            List<int> estados, 
            bool incluiEstados, 
            List<string> documentos, 
            DateTime dataExecucaoInicio, 
            DateTime dataExecucaoFim, 
            DateTime dataAlteracao, 
            DateTime dataInicio, 
            DateTime dataFim,
            int inDocumento_Numero,
            string matricula, 
            int pagina, 
            int registosPPagina, 
            out int totalPaginas, 
            string nif, 
            string contacto, 
            int idEntidade, 
            int idCliente, 
            bool? documentoFaturado, 
            int? byFilial, 
            bool? ordemAscendente, 
            string meTrabalhos_Efectuar, 
            int? byOperador, 
            string teCodigo_Postal,
            string teEmail,
            int? precoMin,
            int? precoMax,
            string campoOrdenacao,
            string ordenacao
            )
        {
            // pastaFicheirosSql already ends with a slash, so the result is the folder followed
            // directly by tbVendas_Cabecalhos.sql, the file shared by most searches here.
            string caminhoQuery = pastaFicheirosSql + "tbVendas_Cabecalhos.sql";
            // In the DAL signature caminhoQuery sits between matricula and pagina, which is not
            // its place in this method. When adding parameters, follow the DAL order; arguments of
            // matching types would otherwise shift silently.
            return tbVendasCabecalhosDal.DevolveRegistos(estados, incluiEstados, documentos, dataExecucaoInicio, dataExecucaoFim, dataAlteracao, dataInicio, dataFim, inDocumento_Numero, matricula, caminhoQuery, pagina, registosPPagina, out totalPaginas, nif, contacto, idEntidade, idCliente, documentoFaturado, byFilial, ordemAscendente, meTrabalhos_Efectuar, byOperador, teCodigo_Postal, teEmail, precoMin, precoMax, campoOrdenacao, ordenacao);
        }
        /// <summary>
        /// Search used for site orders. Unlike DevolveRegistos, most filters are nullable here and
        /// the query path goes last, after ordenacao, in the DAL call.
        /// </summary>
        public List<tbVendas_Cabecalhos_Model> DevolveRegistosEncomendasSites(
            int idEntidade,
            int? idCliente,
            int? byFilial,
            List<string> documentos,
            DateTime? dataInicio,
            DateTime? dataFim,
            int? inDocumento_Numero,
            int? pagina,
            int? numeroRegistos,
            out int totalPaginas,
            string ordenacao
            )
        {
            string caminhoQuery = pastaFicheirosSql + "tbVendas_Cabecalhos.sql";
            // The DAL returns the rows and fills totalPaginas; nothing is filtered or changed at
            // this level.
            return tbVendasCabecalhosDal.DevolveRegistosEncomendasSites(idEntidade, idCliente, byFilial, documentos, dataInicio, dataFim, inDocumento_Numero, pagina, numeroRegistos, out totalPaginas, ordenacao, caminhoQuery);
        }
        /// <summary>
        /// Same filters, argument order and query file as DevolveRegistos. The out value is the
        /// total number of matching records instead of the number of pages, so callers can compute
        /// their own paging.
        /// </summary>
        public List<tbVendas_Cabecalhos_Model> DevolveRegistosTotalRegistos(List<int> estados, bool incluiEstados, List<string> documentos, DateTime dataExecucaoInicio, DateTime dataExecucaoFim, DateTime dataAlteracao, DateTime dataInicio, DateTime dataFim,
            int inDocumento_Numero, string matricula, int pagina, int registosPPagina, out int totalRegistos, string nif, string contacto, int idEntidade, int idCliente, bool? documentoFaturado, int? byFilial, bool? ordemAscendente, string meTrabalhos_Efectuar, int? byOperador, string teCodigo_Postal, string teEmail, int? precoMin, int? precoMax, string campoOrdenacao, string ordenacao)
        {
            string caminhoQuery = pastaFicheirosSql + "tbVendas_Cabecalhos.sql";
            return tbVendasCabecalhosDal.DevolveRegistosTotalRegistos(estados, incluiEstados, documentos, dataExecucaoInicio, dataExecucaoFim, dataAlteracao, dataInicio, dataFim, inDocumento_Numero, matricula, caminhoQuery, pagina, registosPPagina, out totalRegistos, nif, contacto, idEntidade, idCliente, documentoFaturado, byFilial, ordemAscendente, meTrabalhos_Efectuar,byOperador, teCodigo_Postal, teEmail, precoMin, precoMax, campoOrdenacao,ordenacao);
        }
        /// <summary>
        /// Narrower search: one document type, an emission date range, a plate, a client text and
        /// optional filial and state, with the total record count returned through the out value.
        /// </summary>
        public List<tbVendas_Cabecalhos_Model> DevolveRegistosV2(string documento, DateTime dataEmissaoInicio, DateTime dataEmissaoFim, string matricula, int pagina, int registosPPagina, out int totalRegistos, int? byFilial,string cliente,int?idEstado)
        {
            string caminhoQuery = pastaFicheirosSql + "tbVendas_Cabecalhos.sql";
            return tbVendasCabecalhosDal.DevolveRegistosV2(documento, dataEmissaoInicio, dataEmissaoFim, matricula, caminhoQuery, pagina, registosPPagina, out totalRegistos, byFilial, cliente, idEstado);
        }
        /// <summary>
        /// Search by entry date range, number, plate, client and the trabalhosEfetuar text.
        /// byFilial comes before the out parameter both here and in the DAL call.
        /// </summary>
        public List<tbVendas_Cabecalhos_Model> DevolveRegistosOrs(List<string> documentos, DateTime dataEntradaInicio, DateTime dataEntradaFim,
            int inDocumento_Numero, string matricula, string cliente, int pagina, int registosPPagina, int? byFilial, out int totalRegistos, string trabalhosEfetuar)
        {
            string caminhoQuery = pastaFicheirosSql + "tbVendas_Cabecalhos.sql";
            return tbVendasCabecalhosDal.DevolveRegistosOrs(documentos, dataEntradaInicio, dataEntradaFim, inDocumento_Numero, matricula, cliente, caminhoQuery, pagina, registosPPagina, byFilial, out totalRegistos,trabalhosEfetuar);
        }
        /// <summary>
        /// Returns one header for a document type and number, using the same SQL file as the
        /// searches. What comes back when nothing matches is decided inside the DAL.
        /// </summary>
        public Model.Zensazo.tbVendas_Cabecalhos_Model DevolveRegistoTipoNrDoc(string documento, int inDocumento_Numero)
        {
            string caminhoQuery = pastaFicheirosSql + "tbVendas_Cabecalhos.sql";
            return tbVendasCabecalhosDal.DevolveRegistoTipoNrDoc(documento, inDocumento_Numero, caminhoQuery);
        }
        /// <summary>
        /// Passes the document type and the closing document's type and number unchanged to the DAL
        /// check of the same name, and returns its answer; no query file is involved.
        /// </summary>
        public bool VerificaExisteDocumentoFecho(string tipoDoc, string tipoDocFecho, int nrDocFecho)
        {
            return tbVendasCabecalhosDal.VerificaExisteDocumentoFecho(tipoDoc, tipoDocFecho, nrDocFecho);
        }
        /// <summary>
        /// Writes a full header model through the DAL. AlteraEstado and AssinaDocumento first load
        /// the current record and change only a few fields, so the other columns are written back
        /// with their loaded values.
        /// </summary>
        public bool AlteraRegisto(tbVendas_Cabecalhos_Model modelo, out string saiMensagem)
        {
            return tbVendasCabecalhosDal.AlteraRegisto(modelo, out saiMensagem);
        }
        /// <summary>
        /// Second update path in the DAL for the same model. Which columns it writes is decided in
        /// the DAL; this layer adds nothing.
        /// </summary>
        public bool AlteraRegistoZensazo(tbVendas_Cabecalhos_Model modelo, out string saiMensagem)
        {
            return tbVendasCabecalhosDal.AlteraRegistoZensazo(modelo, out saiMensagem);
        }
        /// <summary>
        /// Sets the state of one header. It loads the header through DevolveRegistos with only the
        /// type and number filled: MinValue dates, empty strings, zeros and nulls for every other
        /// filter, pagina 0 and registosPPagina 0. It then takes the first row.
        /// </summary>
        public bool AlteraEstado(int numeroDocumento, string tipoDocumento, int estado, out string saiMensagem)
        {
            //obter este registo e alterar o estado
            var dados = DevolveRegistos(new List<int>(), false, new List<string>() { tipoDocumento }, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, numeroDocumento, "", 0, 0, out int totalPaginas, "", "", 0, 0, null, null, null, string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, string.Empty).FirstOrDefault();
            // FirstOrDefault gives null when the search returns no rows. The message then names
            // both keys, for example "... | Tipo - FT | Numero - 42".
            if (dados == null)
            {
                saiMensagem = "Não existe nenhum documento com este tipo e número." + "| Tipo - " + tipoDocumento + " | Numero - " + numeroDocumento;
                return false;
            }
            // Only inEstado changes; every other column is sent back with the value just read.
            dados.inEstado = estado;
            // AlteraRegisto's result and message are returned as they are.
            return tbVendasCabecalhosDal.AlteraRegisto(dados, out saiMensagem);
        }
        /// <summary>
        /// Sets one state on every line of a document. The header is loaded only to read byTipo,
        /// which picks the line table: 0 sale lines, 1 guide lines, 2 order lines. The header's own
        /// inEstado is left untouched.
        /// </summary>
        public bool AlteraEstadoLinhasDocumento(int numeroDocumento, string tipoDocumento, int estado, out string saiMensagem)
        {
            // Holds the result of the most recent AlteraLinha call inside the loops.
            bool retorno = false;
            var saiMsg = "";
            // obter o cabecalho (documento)
            var dados = DevolveRegistos(new List<int>(), false, new List<string>() { tipoDocumento }, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, numeroDocumento, "", 0, 0, out int totalPaginas, "", "", 0, 0, null, null, null, string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, string.Empty).FirstOrDefault();
            if (dados == null)
            {
                saiMensagem = "Não existe nenhum documento com este tipo e número." + "| Tipo - " + tipoDocumento + " | Numero - " + numeroDocumento;
                return false;
            }

            // Venda
            if (dados.byTipo == 0)
            {
                // obter as linhas e fazer o update estado e gravar
                var tbVendasLinhasLogic = new tbVendas_Linhas_Logic(con);
                // The first argument is the line number slot: AlteraEstadoLinha passes a specific
                // line there, and here 0 is passed and every returned line is updated.
                List<tbVendas_Linhas_Model> listLinhas = tbVendasLinhasLogic.DevolveRegistos(0, numeroDocumento, tipoDocumento, "", "", 0, "");

                // Lines are saved one at a time and the loop stops at the first failure. Lines
                // saved before it keep the new state, so a false result can leave a document with
                // lines in different states.
                foreach (var linha in listLinhas)
                {
                    linha.inEstado = estado;
                    retorno = tbVendasLinhasLogic.AlteraLinha(linha, false, out saiMsg);
                    if (retorno == false)
                    {
                        // The message joins the fixed text, the line number and the inner message
                        // with no space after "Linha", e.g. "...alterar a Linha3: <inner text>".
                        saiMensagem = "Não foi possível alterar a Linha" + linha.inNumero_Linha + ": " + saiMsg;
                        return false;
                    }
                }
            }

            // Guia
            if (dados.byTipo == 1)
            {
                // obter as linhas e fazer o update estado e gravar
                var tbVendasLinhasLogic = new tbVendas_Guias_Linhas_Logic(con);
                // Guide lines are read with six arguments; the trailing string filter used for
                // sale lines does not exist on this call.
                List<tbVendas_Guias_Linhas_Model> listLinhas = tbVendasLinhasLogic.DevolveRegistos(0, numeroDocumento, tipoDocumento, "", "", 0);

                // Same rule as for sale lines: each guide line is saved on its own, and the first
                // failure ends the method with earlier lines already changed.
                foreach (var linha in listLinhas)
                {
                    linha.inEstado = estado;
                    retorno = tbVendasLinhasLogic.AlteraLinha(linha, false, out saiMsg);
                    if (retorno == false)
                    {
                        saiMensagem = "Não foi possível alterar a Linha" + linha.inNumero_Linha + ": " + saiMsg;
                        return false;
                    }
                }
            }

            // Encomenda
            if (dados.byTipo == 2)
            {
                // obter as linhas e fazer o update estado e gravar
                var tbVendasLinhasLogic = new tbVendas_Encomendas_Linhas_Logic(con);
                // Order lines follow the same pattern. A byTipo other than 0, 1 or 2 matches none
                // of the three blocks, so no line is touched.
                List<tbVendas_Encomendas_Linhas_Model> listLinhas = tbVendasLinhasLogic.DevolveRegistos(0, numeroDocumento, tipoDocumento, "", "", 0);

                foreach (var linha in listLinhas)
                {
                    linha.inEstado = estado;
                    retorno = tbVendasLinhasLogic.AlteraLinha(linha, false, out saiMsg);
                    if (retorno == false)
                    {
                        saiMensagem = "Não foi possível alterar a Linha" + linha.inNumero_Linha + ": " + saiMsg;
                        return false;
                    }
                }
            }


            // Reached when every line was saved. It is also reached when the document has no lines
            // or byTipo matched no block, since an empty loop never sets retorno.
            saiMensagem = "OK";
            return true;
        }

        /// <summary>
        /// Changes the state of a single line, identified by document type, number and inLinha,
        /// after checking that the header exists. The line table again follows the header's byTipo.
        /// </summary>
        public bool AlteraEstadoLinha(int numeroDocumento, string tipoDocumento, int inLinha, int estado, out string saiMensagem)
        {
            // obter o cabecalho (documento)
            var dados = DevolveRegistos(new List<int>(), false, new List<string>() { tipoDocumento }, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, numeroDocumento, "", 0, 0, out int totalPaginas, "", "", 0, 0, null, null, null, string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, string.Empty).FirstOrDefault();
            // Same not-found check and message as AlteraEstado; no line table is read when the
            // header is missing.
            if (dados == null)
            {
                saiMensagem = "Não existe nenhum documento com este tipo e número." + "| Tipo - " + tipoDocumento + " | Numero - " + numeroDocumento;
                return false;
            }

            //se é venda
            if (dados.byTipo == 0)
            {
                // obter só a linha
                var tbVendasLinhasLogic = new tbVendas_Linhas_Logic(con);
                // inLinha fills the slot that AlteraEstadoLinhasDocumento sets to 0. The first row
                // returned is the line that gets the new state.
                tbVendas_Linhas_Model linha = tbVendasLinhasLogic.DevolveRegistos(inLinha, numeroDocumento, tipoDocumento, "", "", 0, "").FirstOrDefault();
                linha.inEstado = estado;
                bool retorno = tbVendasLinhasLogic.AlteraLinha(linha, false, out string saiMsg);
                if (retorno == false)
                {
                    // The message uses the requested inLinha rather than a value read from the
                    // line.
                    saiMensagem = "Não foi possível alterar a Linha" + inLinha + ": " + saiMsg;
                    return false;
                }
            }
            //se é guia
            if (dados.byTipo == 1)
            {
                // obter só a linha
                var tbVendasLinhasLogic = new tbVendas_Guias_Linhas_Logic(con);
                // Guide line variant of the same lookup, with the six-argument DevolveRegistos of
                // the guide line logic.
                tbVendas_Guias_Linhas_Model linha = tbVendasLinhasLogic.DevolveRegistos(inLinha, numeroDocumento, tipoDocumento, "", "", 0).FirstOrDefault();
                linha.inEstado = estado;
                bool retorno = tbVendasLinhasLogic.AlteraLinha(linha, false, out string saiMsg);
                if (retorno == false)
                {
                    saiMensagem = "Não foi possível alterar a Linha" + inLinha + ": " + saiMsg;
                    return false;
                }
            }
            //se é encomenda
            if (dados.byTipo == 2)
            {
                // obter só a linha
                var tbVendasLinhasLogic = new tbVendas_Encomendas_Linhas_Logic(con);
                // Order line variant; the header's byTipo decides which of the three blocks runs,
                // and at most one does.
                tbVendas_Encomendas_Linhas_Model linha = tbVendasLinhasLogic.DevolveRegistos(inLinha, numeroDocumento, tipoDocumento, "", "", 0).FirstOrDefault();
                linha.inEstado = estado;
                bool retorno = tbVendasLinhasLogic.AlteraLinha(linha, false, out string saiMsg);
                if (retorno == false)
                {
                    saiMensagem = "Não foi possível alterar a Linha" + inLinha + ": " + saiMsg;
                    return false;
                }
            }

            // Also returned when byTipo is outside 0 to 2, because then no block runs and no line
            // is changed.
            saiMensagem = "OK";
            return true;
        }
        /// <summary>
        /// Writes the start, end and expected delivery dates of one document in a single DAL call,
        /// without loading the header first.
        /// </summary>
        public bool AlteraDataInicioFimPrevistaEntrega(int nrDoc, string tipoDoc, DateTime dataInicio, DateTime dataFim, DateTime dataPrevistaEntrega, out string saiMensagem)
        {
            return tbVendasCabecalhosDal.AlteraDataInicioFimPrevistaEntrega(nrDoc, tipoDoc, dataInicio, dataFim, dataPrevistaEntrega, out saiMensagem);
        }
        /// <summary>
        /// Creates a sales document coming from a web shop sync and returns its new number, or 0
        /// with saiMensagem set. With usaIdentityLinha the work goes to AdicionaRegistoV2, which
        /// numbers from the document series. Otherwise this method numbers from the per-filial list
        /// in tbCCCliDocumentos, then writes the header, lines, financial records, signature and QR
        /// code.
        /// </summary>
        public int AdicionaRegistoSincWebshop(tbVendas_Cabecalhos_Model modelo, bool usaIdentityLinha, out string saiMensagem, List<Tuple<int, decimal>> meiosPagamento, List<tbLinhas_Model> linhas = null)
        {
            //Vamos usar este metodo porque o tbvendas_cabecalhos nao tem identity nas linhas
            if (usaIdentityLinha)
            {
                // The V2 path does not check for a blocked document type and has no QR code step;
                // both happen only in the code below.
                return AdicionaRegistoV2(modelo, out saiMensagem, meiosPagamento, linhas);
            }

            // Any exception thrown by the steps below that is not caught by an inner try ends in
            // the final catch. That catch returns 0 with the exception text appended.
            try
            {
                // Step markers are stored in saiMensagem before each stage. The header insert
                // receives saiMensagem by ref and may replace it, and a later early return can
                // therefore carry the DAL's text.
                saiMensagem = "tbVendas_Cabecalhos_Logic.AdicionaRegisto - 0";
                // Outside a web request the flag is false without reading settings. Inside one,
                // bool.Parse accepts only "true" or "false" (any case, surrounding spaces
                // allowed). Any other value throws and is reported by the final catch.
                bool zensazoVendaExecutaProcedureNull = HttpContext.Current != null && bool.Parse(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor);
                // These three flags receive the results of the optional history, pending and
                // payment movement inserts; each is tested right after its own insert.
                bool adicionaRegistoHistorico = false;
                bool adicionaRegistoPendentes = false;
                bool adicionaRegistoMeiosLiq = false;

                // With Pos_ConfirmaLinhas on inside a web request, a document needs at least one
                // line. On a null list, linhas?.Count() gives null and null < 1 is false, so a
                // null list passes this test while an empty list is refused.
                if (HttpContext.Current != null && Convert.ToBoolean(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Pos_ConfirmaLinhas").Valor) && linhas?.Count() < 1)
                {
                    saiMensagem = "Não foi possível criar o documento. Documento sem linhas, por favor contacte a administração.";
                    return 0;
                }

                // tbCCCliDocumentos holds the numerator rows and the flags that decide which
                // financial records this document type creates.
                var tbCCCliDocumentosLogic = new tbCCCliDocumentos_Logic(con);
                // A document type reported as blocked stops creation before any number is taken,
                // with a message asking the user to try again.
                var documentoBloqueado = tbCCCliDocumentosLogic.ValidaDocumentoBloqueado(modelo.teDocumento_Tipo);
                if (documentoBloqueado)
                {
                    saiMensagem = "Não foi possível gravar o documento. Tente novamente por favor.";
                    return 0;
                }

                // When the type has no numerator row, the method returns 0 without a new message,
                // so saiMensagem still holds the step marker set at the start.
                var tbCCCliDocumentosLogicNumeradores = tbCCCliDocumentosLogic.DevolveRegistosNumeradores(modelo.teDocumento_Tipo);

                if (tbCCCliDocumentosLogicNumeradores == null || !tbCCCliDocumentosLogicNumeradores.Any())
                    return 0;

                // Only the first numerator row is used, both for numbering and for every flag read
                // later.
                var regNumerador = tbCCCliDocumentosLogicNumeradores.First();

                int numerador = 0;
                // teFiliais_Numeradores is a ';' list in which a filial code is followed by its
                // numbers. For example, with "1;57;57;2;12;12" and filial 2, IndexOf finds "2" at
                // index 3, posicao becomes 4, and the new number is 12 + 1 = 13.
                string[] arrayFiliais_Numeradores = regNumerador.teFiliais_Numeradores.Split(';');
                // IndexOf returns -1 when the filial is not in the list. That makes posicao 0, and
                // the general inNumerador is used instead.
                int posicao = Array.IndexOf(arrayFiliais_Numeradores, modelo.byFilial.ToString()) + 1;
                // The length test also sends a filial found as the last element, with no number
                // after it, to the general numerator. int.Parse throws on a non-numeric element,
                // and the final catch reports that.
                if (posicao > 0 && arrayFiliais_Numeradores.Count() > posicao)
                    numerador = int.Parse(arrayFiliais_Numeradores[posicao]) + 1;
                else
                    numerador = regNumerador.inNumerador + 1;

                // The number is set on the model before the insert, so the header, its lines and
                // every financial record below carry the same document number.
                modelo.inDocumento_Numero = numerador;
                // byTipo copied from the numerator decides the line table later: 0 sale lines, 1
                // guide lines, any other value order lines.
                modelo.byTipo = Convert.ToInt16(regNumerador.byTipo);

                var retorno = true;

                saiMensagem = "tbVendas_Cabecalhos_Logic.Insere";
                // The series is looked up by document type, the fixed scope "Clientes" and the
                // warehouse byArmazem. AdicionaRegistoV2 uses byFilial in that last slot instead.
                var tbDocumentosSerieLogic = new tbDocumentos_Serie_Logic(con);
                var docSerie = tbDocumentosSerieLogic.DevolveRegistos(modelo.teDocumento_Tipo, "Clientes", modelo.byArmazem);
                // Without a series row, the series and the unique validation code both become
                // empty strings and the insert still goes ahead.
                modelo.teSerie = docSerie == null ? "" : docSerie.teSerie;
                modelo.teCodigo_Unico = docSerie == null ? "" : docSerie.teCodigo_Unico_Validacao;
                // Header insert. The ExecutaProcedureNULL flag is passed through, and the DAL may
                // overwrite saiMensagem via ref.
                retorno = tbVendasCabecalhosDal.AdicionaRegisto(modelo, zensazoVendaExecutaProcedureNull, ref saiMensagem);

                // The numerator is saved only after the header exists, so a failed header insert
                // leaves the stored numbers unchanged.
                if (retorno)
                {
                    // Actualiza ultimo numerador
                    saiMensagem = "tbVendas_Cabecalhos_Logic.AlteraNumeradores";
                    // Only a filial found in the list has its own entries rewritten; the general
                    // counter below is set in every case.
                    if (posicao > 0)
                    {
                        // In the example, indexes 4 and 5 both become "13", and the join below
                        // turns the list into "1;57;57;2;13;13".
                        arrayFiliais_Numeradores[posicao] = numerador.ToString();
                        arrayFiliais_Numeradores[posicao + 1] = numerador.ToString();
                    }
                    // inNumerador and teNumExterno take the new number even when a per-filial
                    // entry was used, so the general counter always equals the last number issued
                    // for this type.
                    regNumerador.inNumerador = numerador;
                    regNumerador.teNumExterno = numerador.ToString();


                    // Rebuilds the list: each element gets a trailing ';' and Substring removes
                    // the last one. Split always returns at least one element, so the string is
                    // never empty at that point.
                    string concatFiliaisNumeradores = "";
                    foreach (string elemento in arrayFiliais_Numeradores)
                    {
                        concatFiliaisNumeradores += elemento + ";";
                    }
                    concatFiliaisNumeradores = concatFiliaisNumeradores.Substring(0, concatFiliaisNumeradores.Length - 1);
                    regNumerador.teFiliais_Numeradores = concatFiliaisNumeradores;


                    // On failure the header already exists with its number, and the method returns
                    // 0 with the DAL message appended.
                    retorno = tbCCCliDocumentosLogic.AlteraRegisto(regNumerador, out string saiMsgAltEstNumCC);
                    if (!retorno)
                    {
                        saiMensagem = "Não foi possível gravar o documento (Alteração Numerador)." + saiMsgAltEstNumCC;
                        return 0;
                    }

                    //Se temos as linhas fazemos os registos nas respetivas tabelas conforme o tipo de documento
                    if (linhas != null)
                    {
                        // The three line logic objects are created once, before the loop; only the
                        // one matching byTipo is used.
                        var tbVendasLinhasLogic = new tbVendas_Linhas_Logic(con);
                        var tbVendasLinhasLogicGuias = new tbVendas_Guias_Linhas_Logic(con);
                        var tbVendasLinhasLogicEncomendas = new tbVendas_Encomendas_Linhas_Logic(con);
                        // Each input line is inserted on its own, inside a one-element list. The
                        // first insert that reports a 0 id ends the method with 0; lines inserted
                        // before it stay, as do the header and the numerator.
                        foreach (tbLinhas_Model linha in linhas)
                        {
                            linha.preco = linha.moPreco_Unitario_Descontado; // Ao alterar aqui, vai alterar o preco final do doc (cab) via trigger
                            // byTipo was set from the numerator before the loop, so every line of
                            // one document goes to the same table.
                            if (modelo.byTipo == 0)
                            {

                                // Amounts are derived from preco, the rate and the quantity. With
                                // preco 10, moPreco_Unitario_Bruto 12.5, nuIva_Taxa 23 and
                                // quantity 3: unit net 12.3, total gross 37.5, total discounted
                                // 30, total net 36.9, unit VAT 2.3, total VAT 6.9, unit discount
                                // 2.5 and total discount 7.5. inCentro is always 1 and the three
                                // dates are now.
                                List<tbVendas_Linhas_Model> modelList = new List<tbVendas_Linhas_Model>();
                                // Venda
                                tbVendas_Linhas_Model model = new tbVendas_Linhas_Model()
                                {
                                    teDocumento_Tipo = modelo.teDocumento_Tipo,
                                    inDocumento_Numero = modelo.inDocumento_Numero,
                                    byOperador = (int)modelo.byOperador,
                                    byFilial = (int)(byte)modelo.byFilial,
                                    byArmazem = (int)modelo.byArmazem,
                                    inArtigo = linha.inArtigo,
                                    inCentro = 1,
                                    teArtigo_Codigo = linha.teArtigo_Codigo,
                                    teReferencia = linha.teReferencia,
                                    teDescricao = linha.teDescricao,
                                    teUnidade = linha.teUnidade,
                                    nuQuantidade = (float)linha.quantidade,
                                    nuDesconto_Linha_Percentagem = linha.nuDesconto_Linha_Percentagem,
                                    nuDesconto_Percentagem = linha.nuDesconto_Percentagem,
                                    nuDesconto_Linha_Primeiro_Percentagem = linha.nuDesconto_Linha_Primeiro_Percentagem,
                                    nuIva_Taxa = linha.nuIva_Taxa,
                                    moPreco_Unitario_Bruto = linha.moPreco_Unitario_Bruto,
                                    moPreco_Unitario_Descontado = linha.preco,
                                    moPreco_Unitario_Liquido = (decimal)(linha.preco * ((linha.nuIva_Taxa / 100) + 1)),
                                    moPreco_Total_Bruto = (linha.moPreco_Unitario_Bruto * linha.quantidade),
                                    moPreco_Total_Descontado = (linha.preco * linha.quantidade),
                                    moPreco_Total_Liquido = (linha.preco * (((linha.nuIva_Taxa / 100) + 1)) * linha.quantidade),
                                    moDesconto_Linha_Unitario_Valor = Math.Round((decimal)(linha.moPreco_Unitario_Bruto - linha.preco), 2),
                                    moDesconto_Linha_Total_Valor = (decimal)(linha.moPreco_Unitario_Bruto - linha.preco),
                                    moDesconto_Total_Valor = ((decimal)(linha.moPreco_Unitario_Bruto - linha.preco) * linha.quantidade),
                                    moIva_Unitario_Valor = (decimal)(linha.preco * (linha.nuIva_Taxa / 100)),
                                    moIva_Total_Valor = (linha.preco * (linha.nuIva_Taxa / 100) * linha.quantidade),
                                    moPreco_Medio = linha.moPreco_Medio,
                                    dhData = DateTime.Now,
                                    dhData_Execucao = DateTime.Now,
                                    dhData_Hora = DateTime.Now,
                                    teGuia_Tipo = linha.guiaTipo,
                                    inGuia_Numero = linha.guiaNumero,
                                    inGuia_Codigo = linha.guiaCodigo,
                                    teEncomenda_Tipo = linha.encTipo,
                                    inEncomenda_Codigo = linha.encCodigo,
                                    inEncomenda_Numero = linha.encNumero,
                                    teComplementar_Referencia = linha.teReferencia,
                                    inEntidade = modelo.inEntidade,
                                    loDocumento_Entrada = linha.loDocumento_Entrada,
                                    loDocumento_Saida = linha.loDocumento_Saida,
                                    tePosicao = linha.tePosicao
                                };

                                // The list holds just this line, so each AdicionaLinha call
                                // inserts one row.
                                modelList.Add(model);

                                // AdicionaLinha returns one id per model sent; a 0 in that list
                                // means a row was not inserted.
                                List<int> linhaRetorno = tbVendasLinhasLogic.AdicionaLinha(modelList, out string saiMsg);
                                // saiMensagem takes the line message even on success; the final
                                // "OK" replaces it when every step passes.
                                saiMensagem = saiMsg;
                                if (linhaRetorno.Contains(0))
                                {
                                    saiMensagem = "Ocorreu um erro ao criar as Linhas. Erro:" + saiMensagem;
                                    return 0;
                                }

                            }
                            else if (modelo.byTipo == 1)
                            {
                                // Guia
                                List<tbVendas_Guias_Linhas_Model> modelListGuias = new List<tbVendas_Guias_Linhas_Model>();
                                // Guide line: the document keys go into teGuia_Tipo and
                                // inGuia_Numero, while teDocumento_Tipo, inDocumento_Codigo and
                                // inDocumento_Numero stay empty or 0. Order references from the
                                // input line are kept. Amounts use the same formulas as the sale
                                // line, with moPreco_Unitario_Bruto cast to float.
                                tbVendas_Guias_Linhas_Model model = new tbVendas_Guias_Linhas_Model()
                                {
                                    teGuia_Tipo = modelo.teDocumento_Tipo,
                                    inGuia_Numero = modelo.inDocumento_Numero,
                                    byOperador = (int)modelo.byOperador,
                                    byFilial = (byte)modelo.byFilial,
                                    byArmazem = (int)modelo.byArmazem,
                                    inArtigo = linha.inArtigo,
                                    inCentro = 1,
                                    teArtigo_Codigo = linha.teArtigo_Codigo,
                                    teReferencia = linha.teReferencia,
                                    teDescricao = linha.teDescricao,
                                    teUnidade = linha.teUnidade,
                                    nuQuantidade = (float)linha.quantidade,
                                    nuDesconto_Linha_Percentagem = linha.nuDesconto_Linha_Percentagem,
                                    nuDesconto_Percentagem = linha.nuDesconto_Percentagem,
                                    nuDesconto_Linha_Primeiro_Percentagem = linha.nuDesconto_Linha_Primeiro_Percentagem,
                                    nuIva_Taxa = linha.nuIva_Taxa,
                                    moPreco_Unitario_Bruto = (float)linha.moPreco_Unitario_Bruto,
                                    moPreco_Unitario_Descontado = linha.preco,
                                    moPreco_Unitario_Liquido = (decimal)(linha.preco * ((linha.nuIva_Taxa / 100) + 1)),
                                    moPreco_Total_Bruto = (linha.moPreco_Unitario_Bruto * linha.quantidade),
                                    moPreco_Total_Descontado = (linha.preco * linha.quantidade),
                                    moPreco_Total_Liquido = (linha.preco * (((linha.nuIva_Taxa / 100) + 1)) * linha.quantidade),
                                    moDesconto_Linha_Unitario_Valor = Math.Round((decimal)(linha.moPreco_Unitario_Bruto - linha.preco), 2),
                                    moDesconto_Linha_Total_Valor = (decimal)(linha.moPreco_Unitario_Bruto - linha.preco),
                                    moDesconto_Total_Valor = ((decimal)(linha.moPreco_Unitario_Bruto - linha.preco) * linha.quantidade),
                                    moIva_Unitario_Valor = (decimal)(linha.preco * (linha.nuIva_Taxa / 100)),
                                    moIva_Total_Valor = (linha.preco * (linha.nuIva_Taxa / 100) * linha.quantidade),
                                    moPreco_Medio = linha.moPreco_Medio,
                                    dhData = DateTime.Now,
                                    dhData_Execucao = DateTime.Now,
                                    dhData_Hora = DateTime.Now,
                                    teDocumento_Tipo = "",
                                    inDocumento_Codigo = 0,
                                    inDocumento_Numero = 0,
                                    teEncomenda_Tipo = linha.encTipo,
                                    inEncomenda_Codigo = linha.encCodigo,
                                    inEncomenda_Numero = linha.encNumero,
                                    teComplementar_Referencia = linha.teReferencia,
                                    tePosicao = linha.tePosicao,
                                    inEntidade = modelo.inEntidade,
                                    loDocumento_Entrada = linha.loDocumento_Entrada,
                                    loDocumento_Saida = linha.loDocumento_Saida
                                };

                                modelListGuias.Add(model);

                                // The same zero-id test as for sale lines decides whether the loop
                                // goes on.
                                List<int> linhaRetorno = tbVendasLinhasLogicGuias.AdicionaLinha(modelListGuias, out string saiMsg);
                                saiMensagem = saiMsg;
                                if (linhaRetorno.Contains(0))
                                {
                                    saiMensagem = "Ocorreu um erro ao criar as Linhas. Erro:" + saiMensagem;
                                    return 0;
                                }

                            }
                            else
                            {
                                // Encomenda
                                List<tbVendas_Encomendas_Linhas_Model> modelListEncomendas = new List<tbVendas_Encomendas_Linhas_Model>();
                                // Order line: the document keys go into teEncomenda_Tipo and
                                // inEncomenda_Numero, and the guide references of the input line
                                // are copied. The amounts repeat the sale line formulas.
                                tbVendas_Encomendas_Linhas_Model model = new tbVendas_Encomendas_Linhas_Model()
                                {
                                    teEncomenda_Tipo = modelo.teDocumento_Tipo,
                                    inEncomenda_Numero = modelo.inDocumento_Numero,
                                    byOperador = (int)modelo.byOperador,
                                    byFilial = (byte)modelo.byFilial,
                                    byArmazem = (int)modelo.byArmazem,
                                    inArtigo = linha.inArtigo,
                                    inCentro = 1,
                                    teArtigo_Codigo = linha.teArtigo_Codigo,
                                    teReferencia = linha.teReferencia,
                                    teDescricao = linha.teDescricao,
                                    teUnidade = linha.teUnidade,
                                    nuQuantidade = (float)linha.quantidade,
                                    nuDesconto_Linha_Percentagem = linha.nuDesconto_Linha_Percentagem,
                                    nuDesconto_Percentagem = linha.nuDesconto_Percentagem,
                                    nuDesconto_Linha_Primeiro_Percentagem = linha.nuDesconto_Linha_Primeiro_Percentagem,
                                    nuIva_Taxa = linha.nuIva_Taxa,
                                    moPreco_Unitario_Bruto = linha.moPreco_Unitario_Bruto,
                                    moPreco_Unitario_Descontado = linha.preco,
                                    moPreco_Unitario_Liquido = (decimal)(linha.preco * ((linha.nuIva_Taxa / 100) + 1)),
                                    moPreco_Total_Bruto = (linha.moPreco_Unitario_Bruto * linha.quantidade),
                                    moPreco_Total_Descontado = (linha.preco * linha.quantidade),
                                    moPreco_Total_Liquido = (linha.preco * (((linha.nuIva_Taxa / 100) + 1)) * linha.quantidade),
                                    moDesconto_Linha_Unitario_Valor = Math.Round((decimal)(linha.moPreco_Unitario_Bruto - linha.preco), 2),
                                    moDesconto_Linha_Total_Valor = (decimal)(linha.moPreco_Unitario_Bruto - linha.preco),
                                    moDesconto_Total_Valor = ((decimal)(linha.moPreco_Unitario_Bruto - linha.preco) * linha.quantidade),
                                    moIva_Unitario_Valor = (decimal)(linha.preco * (linha.nuIva_Taxa / 100)),
                                    moIva_Total_Valor = (linha.preco * (linha.nuIva_Taxa / 100) * linha.quantidade),
                                    moPreco_Medio = linha.moPreco_Medio,
                                    dhData = DateTime.Now,
                                    dhData_Execucao = DateTime.Now,
                                    dhData_Hora = DateTime.Now,
                                    teDocumento_Tipo = "",
                                    inDocumento_Codigo = 0,
                                    inDocumento_Numero = 0,
                                    teGuia_Tipo = linha.guiaTipo,
                                    inGuia_Numero = linha.guiaNumero,
                                    inGuia_Codigo = linha.guiaCodigo,
                                    teComplementar_Referencia = linha.teReferencia,
                                    tePosicao = linha.tePosicao,
                                    inEntidade = modelo.inEntidade,
                                    loDocumento_Entrada = linha.loDocumento_Entrada,
                                    loDocumento_Saida = linha.loDocumento_Saida
                                };

                                modelListEncomendas.Add(model);

                                // The same zero-id test again; a failed order line ends the method
                                // with the lines before it already stored.
                                List<int> linhaRetorno = tbVendasLinhasLogicEncomendas.AdicionaLinha(modelListEncomendas, out string saiMsg);
                                saiMensagem = saiMsg;
                                if (linhaRetorno.Contains(0))
                                {
                                    saiMensagem = "Ocorreu um erro ao criar as Linhas. Erro:" + saiMensagem;
                                    return 0;
                                }

                            }
                        } //FIM do For each
                    } // FIM IF linhas != null

                    // Históricos
                    if (regNumerador.loFinanceiro && (regNumerador.loCredito || regNumerador.loDebito))
                    {
                        // Dados relacionados a "Operador"
                        var tbOperadoresLogic = new Logic.GestocSistema.tbOperadores_Logic(con);
                        // The operator row supplies inFuncionario, teNome and teChave for the
                        // history entry. It must exist, because the model below reads its fields
                        // directly; otherwise the final catch returns 0.
                        var modelOperador = tbOperadoresLogic.DevolveRegistos("", modelo.byOperador).FirstOrDefault();

                        var tbCondPagamentoLogic = new tbCondicoes_Pagamento_Logic(con);
                        // byValor of the payment condition is the number of days added to today
                        // for the due date. For example, 30 gives a due date 30 days from now.
                        var modelCondPag = tbCondPagamentoLogic.DevolveRegistos(modelo.byCondicao_Pagamento).FirstOrDefault();

                        var outObs = "";

                        // The history logic created here has no connection argument, unlike the
                        // one that performs the insert below.
                        var cliPendCodigoLogic = new tbCCCliHistorico_Logic();
                        var maxInCodigo = cliPendCodigoLogic.GetMaxInCodigo();

                        // The description depends on the fiscal code. For example, FT and number
                        // 42 give "FATURA Nº 42". NC adds teRequisicao_Documento in parentheses
                        // only when the header has a requisition. Any code not listed gives just
                        // "Nº 42".
                        if (regNumerador.teDocumento_Fiscal == "NC")
                            outObs = "NOTA CREDITO Nº " + modelo.inDocumento_Numero + (!string.IsNullOrEmpty(modelo.teRequisicao) ? (" (" + regNumerador.teRequisicao_Documento + ")") : "");
                        else if (regNumerador.teDocumento_Fiscal == "ND")
                            outObs = "NOTA DEBITO Nº " + modelo.inDocumento_Numero;
                        else if (regNumerador.teDocumento_Fiscal == "FS")
                            outObs = "FATURA SIMPLIFICADA Nº " + modelo.inDocumento_Numero;
                        else if (regNumerador.teDocumento_Fiscal == "FR")
                            outObs = "FATURA-RECIBO Nº " + modelo.inDocumento_Numero;
                        else if (regNumerador.teDocumento_Fiscal == "FT")
                            outObs = "FATURA Nº " + modelo.inDocumento_Numero;
                        else if (regNumerador.teDocumento_Fiscal == "PF")
                            outObs = "PRÓ-FORMA Nº " + modelo.inDocumento_Numero;
                        else
                            outObs = "Nº " + modelo.inDocumento_Numero;

                        decimal nmCredito = 0;
                        decimal nmDebito = 0;

                        // The two tests are independent, so a numerator flagged both credit and
                        // debit puts moTotal_Liquido on both sides of the entry.
                        if (regNumerador.loCredito)
                            nmCredito = modelo.moTotal_Liquido;
                        if (regNumerador.loDebito)
                            nmDebito = modelo.moTotal_Liquido;

                        // Current-account entry for the client. Emission, liquidation, execution
                        // and transfer dates are now. The gross amount is moTotal_Mercadoria, the
                        // net and total are moTotal_Liquido, and every letter, retention and
                        // exchange field has a fixed default.
                        tbCCCliHistorico_Model modelCliHistorico = new tbCCCliHistorico_Model()
                        {
                            teDocTipo = modelo.teDocumento_Tipo,
                            inDocNumero = modelo.inDocumento_Numero,
                            teDocNumExterno = modelo.inDocumento_Numero.ToString(),
                            dhDatEmissao = DateTime.Now,
                            dhDatVencimento = DateTime.Now.AddDays(modelCondPag.byValor),
                            byConPagamento = Convert.ToInt16(modelo.byCondicao_Pagamento),
                            inCliente = modelo.inCliente,
                            inEntidade = modelo.inEntidade,
                            teDescricao = outObs,
                            byFuncionario = modelOperador.inFuncionario,
                            inViatura = 0,
                            byRubrica = 0,
                            meImprimir = "",
                            moCredito = nmCredito,
                            moDebito = nmDebito,
                            moBruto = modelo.moTotal_Mercadoria,
                            moLiquido = modelo.moTotal_Liquido,
                            loDesLiquido = false,
                            nuDesPercentagem = 0,
                            moDesValor = 0,
                            moTotal = modelo.moTotal_Liquido,
                            moValPago = 0,
                            loLiquidacao = false,
                            loLiquidado = true,
                            inOrdem = 0,
                            loLetras = false,
                            teLetTipo = "",
                            inLetNumero = 0,
                            teLetConta = "",
                            byLetSeccao = 0,
                            byOperador_Numero = (int)modelo.byOperador,
                            teOperador_Nome = modelOperador.teNome,
                            teOperador_Chave = modelOperador.teChave,
                            teValor_Extenso = "",
                            teComplementar_Tipo = "",
                            inComplementar_Numero = 0,
                            teContrapartida_Tipo = "",
                            inContrapartida_Numero = 0,
                            dhData_Liquidacao = DateTime.Now,
                            inTesouraria_Numero = 0,
                            byFilial = (int)modelo.byFilial,
                            dhData_Execucao = DateTime.Now,
                            loMensagem_Imprime = false,
                            moRetencao = 0,
                            teDocumento_Fornecedor = "",
                            inExportacao = 0,
                            loPredatados = false,
                            loInapto = false,
                            byTipo = (int)modelo.byTipo,
                            inMoeda = 0,
                            nuCambio = 1,
                            teCodigo_Unico = "",
                            dhData_Transferencia = DateTime.Now,
                            nuPontosUsados = 0,
                        };


                        // Adiciona Cli historico
                        adicionaRegistoHistorico = new tbCCCliHistorico_Logic(con).AdicionaRegisto(modelCliHistorico, out string saiMsgHistorico);
                        // A failed history insert returns 0 after the header, numerator and lines
                        // have already been stored.
                        if (!adicionaRegistoHistorico)
                        {
                            saiMensagem = "Não foi possível gravar o documento (Adiciona Historico)." + saiMsgHistorico;
                            return 0;
                        }
                    }

                    //meios liquidacao no historico
                    if (regNumerador.loFinanceiro && regNumerador.loConMeiPagamento)
                    {
                        // One cash movement per payment tuple: Item1 is the liquidation means
                        // code, converted to Int16, and Item2 is the amount. meiosPagamento must
                        // not be null when this block runs; an empty list adds nothing.
                        foreach (var meio in meiosPagamento)
                        {
                            var meioLiqLogic = new tbMeiLiquidacao_Logic(con);
                            // The liquidation means gives the account, section, profile, letter
                            // flag and byMovimento, the code of the movement document that numbers
                            // the movement.
                            var meioLiq = meioLiqLogic.DevolveRegistos(Convert.ToInt16(meio.Item1)).FirstOrDefault();

                            var movDocLogic = new tbConDocumentos_Logic(con);
                            // modelMovDoc is reloaded for every tuple, so each payment reads the
                            // numerator saved by the previous one.
                            var modelMovDoc = movDocLogic.DevolveRegistos("", meioLiq.byMovimento).FirstOrDefault();

                            var tbOperadoresLogic = new Logic.GestocSistema.tbOperadores_Logic(con);
                            var modelOperador = tbOperadoresLogic.DevolveRegistos("", modelo.byOperador).FirstOrDefault();

                            decimal nmDebito = 0;
                            decimal nmCredito = 0;
                            // The side follows the numerator flags. With only loCredito set, the
                            // amount goes to moCredito; with only loDebito set, to moDebito; with
                            // neither flag both sides get it; with both flags neither does.
                            if (!regNumerador.loCredito)
                                nmDebito = meio.Item2;
                            if (!regNumerador.loDebito)
                                nmCredito = meio.Item2;
                            // The movement takes number inNumerador + 1 of the movement document.
                            // inCCNumero uses regNumerador.inNumerador, which was set to the new
                            // document number when the numerator was saved.
                            tbConMovimentos_Model modelMeiLiq = new tbConMovimentos_Model()
                            {
                                teMovTipo = modelMovDoc.teCodigo,
                                inMovNumero = modelMovDoc.inNumerador + 1,
                                teMovNumExterno = "",
                                teDescricao = modelo.teDocumento_Tipo + " Nº " + modelo.inDocumento_Numero,
                                teConta = meioLiq.teConta,
                                teConDescricao = meioLiq.teConDescricao,
                                bySeccao = meioLiq.bySeccao,
                                teSecDescricao = meioLiq.teSecDescricao,
                                byRubrica = modelMovDoc.byRubrica,
                                teRubDescricao = modelMovDoc.teRubDescricao,
                                byGrupo = modelMovDoc.byGrupo,
                                teGruDescricao = modelMovDoc.teGruDescricao,
                                teEntTipo = "C",
                                inEntNumero = modelo.inEntidade,
                                teEntNome = modelo.teNome,
                                teComplementares = "",
                                moDebito = nmDebito,
                                moCredito = nmCredito,
                                moSaldo = 0,
                                moNumerario = 0,
                                loEfectivo = true,
                                dhDatEfectivacao = DateTime.Now,
                                inAleDias = 0,
                                loReconciliado = false,
                                inDocReconciliacao = 0,
                                loDebitar = false,
                                loCaixa = modelMovDoc.loCaixa,
                                loBancos = modelMovDoc.loBancos,
                                loTransferencia = modelMovDoc.loTransferencia,
                                loTransferido = false,
                                loPagamento = meioLiq.loPagamento,
                                loDocumentado = false,
                                loDevolvido = false,
                                dhData = DateTime.Now,
                                dhHora = DateTime.Now,
                                dhDatDocumento = DateTime.Now,
                                dhData_Execucao = DateTime.Now,
                                dhDatMovimento = DateTime.Now,
                                dhDatValor = DateTime.Now,
                                inCabNumero = 0,
                                teCabTipo = "",
                                teDocTipo = modelo.teDocumento_Tipo,
                                inDocNumero = modelo.inDocumento_Numero,
                                teDevTipo = "",
                                inDevNumero = 0,
                                byOperador = (int)modelo.byOperador,
                                byPerfil = meioLiq.byPerfil,
                                loLetra = meioLiq.loLetra,
                                teLetTipo = "",
                                inLetNumero = 0,
                                inViatura = 0,
                                byFuncionario = modelOperador.inFuncionario,
                                inCatDias = 0,
                                teCCTipo = modelo.teDocumento_Tipo,
                                inCCNumero = regNumerador.inNumerador,
                                byFilial = (int)modelo.byFilial,
                                inDocDocumentacao = 0,
                                teTransferencia_Tipo = "",
                                inTransferencia_Numero = 0,
                                inExportacao = modelo.inExportacao,
                                loInapto = false,
                                inMoeda = 0,
                                nuCambio = 1,
                                nuCambio_Actual = 0
                            };

                            // Adiciona Meios Liquidacao
                            adicionaRegistoMeiosLiq = new tbConMovimentos_Logic(con).AdicionaRegisto(modelMeiLiq, out string saiMsgMeiLiquidacao);
                            // On failure the method returns 0, and movements stored for earlier
                            // tuples stay.
                            if (!adicionaRegistoMeiosLiq)
                            {
                                saiMensagem = "Não foi possível gravar o documento (Adiciona Meios Liquidacao)." + saiMsgMeiLiquidacao;
                                return 0;
                            }

                            // Only teCodigo, byNumero and the incremented inNumerador are filled.
                            // The movement document's counter then equals the number just used by
                            // the movement.
                            tbConDocumentos_Model modelConDocumentos = new tbConDocumentos_Model()
                            {
                                teCodigo = modelMovDoc.teCodigo,
                                byNumero = modelMovDoc.byNumero,
                                inNumerador = modelMovDoc.inNumerador + 1
                            };

                            // This logic object is created without con, unlike the reads above.
                            var retornoMovDocsUpd = new tbConDocumentos_Logic().AtualizaRegisto(modelConDocumentos, out string saiMsgUpdMovDocs);
                            if (!retornoMovDocsUpd)
                            {
                                // The message carries both the update message and the earlier
                                // movement message.
                                saiMensagem = "Não foi possível gravar o documento (Atualiza Registo Meios Liquidacao)." + saiMsgUpdMovDocs + saiMsgMeiLiquidacao;
                                return 0;
                            }
                        }


                    }
                    //pendentes no historico
                    if (regNumerador.loFinanceiro && regNumerador.loPendente)
                    {
                        // Obtenção dos dados de Meios Liquidação referente ao mov do meio liquidação
                        var tbMeiLiquidacaoLogic = new tbMeiLiquidacao_Logic(con);
                        // Pending entry: the account and section come from the liquidation means
                        // named in modelo.nmMeioLiquidacao, not from the payment tuples.
                        var modelMeiLiquidacao = tbMeiLiquidacaoLogic.DevolveRegistos(Convert.ToInt16(modelo.nmMeioLiquidacao)).FirstOrDefault();

                        var tbCCCliPendentesCodigoLogic = new tbCCCliPendentes_Logic(con);
                        // The order number is the current maximum plus one; for example, a maximum
                        // of 120 gives inOrdem 121.
                        var numeroPendente = tbCCCliPendentesCodigoLogic.GetMaxInCodigo();
                        // moValor and moPendente both start at moTotal_Liquido with moPago 0.
                        // Emission and due dates come from the header model, and
                        // teDocumentos_Liquidacao from the numerator.
                        tbCCCliPendentes_Model modelCliPendentes = new tbCCCliPendentes_Model()
                        {
                            teDocTipo = modelo.teDocumento_Tipo,
                            inDocNumero = modelo.inDocumento_Numero,
                            teDocNumExterno = modelo.inDocumento_Numero.ToString(),
                            teConta = modelMeiLiquidacao.teConta,
                            bySeccao = modelMeiLiquidacao.bySeccao,
                            inCliente = modelo.inCliente,
                            inEntidade = modelo.inEntidade,
                            dhDatEmissao = modelo.dhData_Emissao,
                            dhDatVencimento = modelo.dhData_Vencimento,
                            teDescricao = modelo.teDocumento_Tipo + " Nº " + modelo.inDocumento_Numero,
                            moValor = modelo.moTotal_Liquido,
                            moLiquido = modelo.moTotal_Mercadoria,
                            moPendente = modelo.moTotal_Liquido,
                            inOrdem = numeroPendente + 1,
                            teDocumentos_Liquidacao = regNumerador.teDocumentos_Liquidacao,
                            loLetras = false,
                            moPago = 0,
                            byFilial = (int)modelo.byFilial,
                            dhData_Execucao = DateTime.Now,
                            loPredatados = false,
                            byTipo = (int)modelo.byTipo,
                            inMoeda = 0,
                            nuCambio = 1
                        };

                        // A failed pending insert returns 0 with everything before it already
                        // stored.
                        adicionaRegistoPendentes = new tbCCCliPendentes_Logic(con).AdicionaRegisto(modelCliPendentes, out string saiMsgPendentes);
                        if (!adicionaRegistoPendentes)
                        {
                            saiMensagem = "Não foi possível gravar o documento (Adiciona Pendentes)." + saiMsgPendentes;
                            return 0;
                        }
                    }

                    // Assinar Documento
                    if (regNumerador.loAssinatura)
                    {
                        // Signing is the last database step. Its failures and exceptions are only
                        // logged, so a document whose signing fails is still returned with its
                        // number.
                        bool retAssinatura = true;

                        try
                        {
                            //Assinatura
                            var codice = new Logic.DllGestoc.Codice_0047501(con);
                            // AssinaDocumento's out message replaces saiMensagem. The QR step or
                            // the final "OK" replaces it again.
                            retAssinatura = codice.AssinaDocumento(modelo.inDocumento_Numero, modelo.teDocumento_Tipo, out saiMensagem);

                            // Both results go to the daily log file written by WriteLog, prefixed
                            // with the document type and number.
                            if (!retAssinatura)
                                WriteLog($"Erro Generico Assinar Documento: {modelo.teDocumento_Tipo}-{modelo.inDocumento_Numero} {saiMensagem}");
                            else
                                WriteLog($"Resultado OK Assinar Documento: {modelo.teDocumento_Tipo}-{modelo.inDocumento_Numero} {saiMensagem}");
                        }
                        catch (Exception exc)
                        {
                            // If WriteLog itself throws inside this catch, the exception reaches
                            // the final catch and the method returns 0.
                            WriteLog($"Erro Grave Assinar Documento: {modelo.teDocumento_Tipo}-{modelo.inDocumento_Numero} {exc.Message}");

                        }
                    }

                    // QRCODE
                    try
                    {
                        // Documents whose fiscal code is "FI" skip the whole QR step and go
                        // straight to the success return.
                        if (regNumerador.teDocumento_Fiscal != "FI")
                        {
                            var operacaoQrCode = new ZensazoQrCode.Operacao();
                            // Builds the QR content from type, number and con; a null or empty
                            // result ends the method with 0.
                            var qrCodeGerado = operacaoQrCode.CodigoBidimensional(modelo.teDocumento_Tipo, modelo.inDocumento_Numero, con);
                            if (string.IsNullOrEmpty(qrCodeGerado))
                            {
                                saiMensagem = "Erro ao criar String QrCode.";
                                return 0;
                            }

                            var operacaoGerarQrCode = new Gerar.Operacao();
                            // Criar renders the content and ImagemParaByte turns the image into
                            // bytes; an empty array ends the method with 0.
                            byte[] UmaImagem = operacaoGerarQrCode.ImagemParaByte(operacaoGerarQrCode.Criar(qrCodeGerado));
                            if (UmaImagem.Length == 0)
                            {
                                saiMensagem = "Erro ao criar Imagem QrCode.";
                                return 0;
                            }

                            // The temporary folder is resolved like the SQL folder: a mapped
                            // ~/ReportsTemp/ inside a web request, the base directory otherwise.
                            var caminhoDaPastaRelatorios = HttpContext.Current == null ? AppDomain.CurrentDomain.BaseDirectory + @"ReportsTemp/" : HttpContext.Current.Server.MapPath(@"~/ReportsTemp/");
                            // The name is type and number joined by an underscore, e.g.
                            // "FT_42.png". FileMode.Create below replaces any file already there
                            // with that name.
                            string filePath = caminhoDaPastaRelatorios + String.Format("{0}_{1}.png", modelo.teDocumento_Tipo, modelo.inDocumento_Numero);



                            try
                            {
                                // The using block closes the stream before the path is handed to
                                // the DAL.
                                using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                                {
                                    fs.Write(UmaImagem, 0, UmaImagem.Length);
                                }
                            }
                            catch (Exception ex)
                            {
                                saiMensagem = "Erro ao criar Imagem QrCode. Erro: " + ex.Message;
                                return 0;
                            }

                            // AlteraRegistoQrCode receives both the QR content and the path of the
                            // image just written, so the file has to exist before this call.
                            var result = tbVendasCabecalhosDal.AlteraRegistoQrCode(modelo, qrCodeGerado, filePath, ref saiMensagem);


                            // The image is deleted only after this call succeeds, so a failed
                            // update leaves the file in ReportsTemp.
                            if (!result)
                            {
                                saiMensagem = "Não foi possível alterar o documento (QRCode)." + saiMensagem;
                                return 0;
                            }

                            try
                            {
                                // A failed delete returns 0 even though the header, lines and QR
                                // update are already saved.
                                System.IO.File.Delete(filePath);
                            }
                            catch (Exception ex)
                            {
                                saiMensagem = "Erro ao eliminar a Imagem QrCode. Erro: " + ex.Message;
                                return 0;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches what escapes the inner tries, such as exceptions from the QR
                        // generators or the DAL update.
                        saiMensagem = "Erro genérico ao criar o QRCODE. Erro: " + ex.Message;
                        return 0;
                    }


                    // Success returns the new number, which is also left on
                    // modelo.inDocumento_Numero.
                    saiMensagem = "OK";
                    return numerador;
                }
                else
                {
                    //Desbloqueia o numerador
                    if (!retorno)
                    {
                        // This branch runs only when the header insert failed, so the test is
                        // always true here. It is the only path in this method that calls
                        // DesbloqueiaDocumento.
                        tbCCCliDocumentosLogic.DesbloqueiaDocumento(modelo.teDocumento_Tipo);
                    }

                    // No new message is set: saiMensagem keeps whatever the DAL put there through
                    // ref.
                    return 0;
                }
            }
            catch (Exception e)
            {
                // Catches failures from every step without an inner handler, including setting
                // parses and missing lookup rows.
                saiMensagem = "Não foi possível gravar o documento (Erro Generico-0.1)." + e.Message;
                return 0;
            }
        }

        /// <summary>
        /// Vai adicionar os registos na base de dados com FK ligadas ao mesmo ID na varias tabelas
        /// </summary>
        public int AdicionaRegisto(tbVendas_Cabecalhos_Model modelo, out string saiMensagem, List<Tuple<int, decimal>> meiosPagamento, List<tbLinhas_Model> linhas = null)
        {
            // With global_NumeradoresAtualizados on, numbering comes from the document series
            // through AdicionaRegistoV2. Outside a web request the flag is false. This read sits
            // before the try, so a value Convert.ToBoolean cannot parse throws to the caller
            // instead of returning 0.
            bool numeradoresAtualizados = HttpContext.Current != null && Convert.ToBoolean(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("global_NumeradoresAtualizados").Valor);
            if (numeradoresAtualizados)
            {
                return AdicionaRegistoV2(modelo, out saiMensagem, meiosPagamento, linhas);
            }
            try
            {
                saiMensagem = "tbVendas_Cabecalhos_Logic.AdicionaRegisto - 0";
                // Convert.ToBoolean turns a null string into false. The web shop method uses
                // bool.Parse for the same setting.
                bool zensazoVendaExecutaProcedureNull = HttpContext.Current != null && Convert.ToBoolean(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor);
                bool adicionaRegistoHistorico = false;
                bool adicionaRegistoPendentes = false;
                bool adicionaRegistoMeiosLiq = false;

                // Same Pos_ConfirmaLinhas rule as in AdicionaRegistoSincWebshop: with the setting
                // on inside a web request, an empty line list is refused before any number is
                // taken.
                if (HttpContext.Current != null && Convert.ToBoolean(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Pos_ConfirmaLinhas").Valor) && linhas.Count() < 1)
                {
                    saiMensagem = "Não foi possível criar o documento. Documento sem linhas, por favor contacte a administração.";
                    return 0;
                }

                // The numerator rows and flags come from tbCCCliDocumentos, exactly as in the web
                // shop path.
                var tbCCCliDocumentosLogic = new tbCCCliDocumentos_Logic(con);
                var documentoBloqueado = tbCCCliDocumentosLogic.ValidaDocumentoBloqueado(modelo.teDocumento_Tipo);
                // A blocked document type stops here, before numbering, with a retry message.
                if (documentoBloqueado)
                {
                    saiMensagem = "Não foi possível gravar o documento. Tente novamente por favor.";
                    return 0;
                }

                var tbCCCliDocumentosLogicNumeradores = tbCCCliDocumentosLogic.DevolveRegistosNumeradores(modelo.teDocumento_Tipo);

                // Without a numerator row the method returns 0 and keeps the starting step marker
                // as its message.
                if (tbCCCliDocumentosLogicNumeradores == null || !tbCCCliDocumentosLogicNumeradores.Any())
                    return 0;

                var regNumerador = tbCCCliDocumentosLogicNumeradores.First();

                int numerador = 0;
                string[] arrayFiliais_Numeradores = regNumerador.teFiliais_Numeradores.Split(';');
                // Per-filial lookup: the number after the filial code in teFiliais_Numeradores
                // plus one, e.g. filial 2 in "1;57;57;2;12;12" gives 13. An absent filial, or one
                // found in the last position, uses inNumerador + 1 instead.
                int posicao = Array.IndexOf(arrayFiliais_Numeradores, modelo.byFilial.ToString()) + 1;
                if (posicao > 0 && arrayFiliais_Numeradores.Count() > posicao)
                    numerador = int.Parse(arrayFiliais_Numeradores[posicao]) + 1;
                else
                    numerador = regNumerador.inNumerador + 1;

                // The number and byTipo are set on the model before the insert, so all records
                // below share them.
                modelo.inDocumento_Numero = numerador;
                modelo.byTipo = Convert.ToInt16(regNumerador.byTipo);

                var retorno = true;

                saiMensagem = "tbVendas_Cabecalhos_Logic.Insere";
                var tbDocumentosSerieLogic = new tbDocumentos_Serie_Logic(con);
                // Series lookup by type, the "Clientes" scope and byArmazem; a missing series
                // leaves serie and unique code empty.
                var docSerie = tbDocumentosSerieLogic.DevolveRegistos(modelo.teDocumento_Tipo, "Clientes", modelo.byArmazem);
                modelo.teSerie = docSerie == null ? "" : docSerie.teSerie;
                modelo.teCodigo_Unico = docSerie == null ? "" : docSerie.teCodigo_Unico_Validacao;
                // Header insert with the ExecutaProcedureNULL flag; the DAL may rewrite
                // saiMensagem via ref.
                retorno = tbVendasCabecalhosDal.AdicionaRegisto(modelo, zensazoVendaExecutaProcedureNull, ref saiMensagem);

                if (retorno)
                {
                    // Actualiza ultimo numerador
                    saiMensagem = "tbVendas_Cabecalhos_Logic.AlteraNumeradores";
                    // With the filial found, the entry after its code and the one after that both
                    // take the new number before the list is joined again with ';'.
                    if (posicao > 0)
                    {
                        arrayFiliais_Numeradores[posicao] = numerador.ToString();
                        arrayFiliais_Numeradores[posicao + 1] = numerador.ToString();
                    }
                    // The general counter and teNumExterno are updated whichever numbering branch
                    // was taken.
                    regNumerador.inNumerador = numerador;
                    regNumerador.teNumExterno = numerador.ToString();


                    string concatFiliaisNumeradores = "";
                    foreach (string elemento in arrayFiliais_Numeradores)
                    {
                        concatFiliaisNumeradores += elemento + ";";
                    }
                    concatFiliaisNumeradores = concatFiliaisNumeradores.Substring(0, concatFiliaisNumeradores.Length - 1);
                    regNumerador.teFiliais_Numeradores = concatFiliaisNumeradores;


                    // The numerator is saved after the header insert and before any line is
                    // written.
                    retorno = tbCCCliDocumentosLogic.AlteraRegisto(regNumerador, out string saiMsgAltEstNumCC);
                    if (!retorno)
                    {
                        saiMensagem = "Não foi possível gravar o documento (Alteração Numerador)." + saiMsgAltEstNumCC;
                        return 0;
                    }

                    //Se temos as linhas fazemos os registos nas respetivas tabelas conforme o tipo de documento
                    if (linhas != null)
                    {
                        var tbVendasLinhasLogic = new tbVendas_Linhas_Logic(con);
                        var tbVendasLinhasLogicGuias = new tbVendas_Guias_Linhas_Logic(con);
                        var tbVendasLinhasLogicEncomendas = new tbVendas_Encomendas_Linhas_Logic(con);
                        // Lines are inserted one per call; the first failure ends the method with
                        // 0 and leaves earlier rows in place.
                        foreach (tbLinhas_Model linha in linhas)
                        {
                            linha.preco = linha.moPreco_Unitario_Descontado; // Ao alterar aqui, vai alterar o preco final do doc (cab) via trigger
                            if (modelo.byTipo == 0)
                            {

                                // Sale line amounts use the same formulas as in the web shop
                                // method: net = preco × (rate/100 + 1), totals multiplied by the
                                // quantity, unit discount = gross − preco rounded to two places.
                                List<tbVendas_Linhas_Model> modelList = new List<tbVendas_Linhas_Model>();
                                // Venda
                                tbVendas_Linhas_Model model = new tbVendas_Linhas_Model()
                                {
                                    teDocumento_Tipo = modelo.teDocumento_Tipo,
                                    inDocumento_Numero = modelo.inDocumento_Numero,
                                    byOperador = (int)modelo.byOperador,
                                    byFilial = (int)(byte)modelo.byFilial,
                                    byArmazem = (int)modelo.byArmazem,
                                    inArtigo = linha.inArtigo,
                                    inCentro = 1,
                                    teArtigo_Codigo = linha.teArtigo_Codigo,
                                    teReferencia = linha.teReferencia,
                                    teDescricao = linha.teDescricao,
                                    teUnidade = linha.teUnidade,
                                    nuQuantidade = (float)linha.quantidade,
                                    nuDesconto_Linha_Percentagem = linha.nuDesconto_Linha_Percentagem,
                                    nuDesconto_Percentagem = linha.nuDesconto_Percentagem,
                                    nuDesconto_Linha_Primeiro_Percentagem = linha.nuDesconto_Linha_Primeiro_Percentagem,
                                    nuIva_Taxa = linha.nuIva_Taxa,
                                    moPreco_Unitario_Bruto = linha.moPreco_Unitario_Bruto,
                                    moPreco_Unitario_Descontado = linha.preco,
                                    moPreco_Unitario_Liquido = (decimal)(linha.preco * ((linha.nuIva_Taxa / 100) + 1)),
                                    moPreco_Total_Bruto = (linha.moPreco_Unitario_Bruto * linha.quantidade),
                                    moPreco_Total_Descontado = (linha.preco * linha.quantidade),
                                    moPreco_Total_Liquido = (linha.preco * (((linha.nuIva_Taxa / 100) + 1)) * linha.quantidade),
                                    moDesconto_Linha_Unitario_Valor = Math.Round((decimal)(linha.moPreco_Unitario_Bruto - linha.preco), 2),
                                    moDesconto_Linha_Total_Valor = (decimal)(linha.moPreco_Unitario_Bruto - linha.preco),
                                    moDesconto_Total_Valor = ((decimal)(linha.moPreco_Unitario_Bruto - linha.preco) * linha.quantidade),
                                    moIva_Unitario_Valor = (decimal)(linha.preco * (linha.nuIva_Taxa / 100)),
                                    moIva_Total_Valor = (linha.preco * (linha.nuIva_Taxa / 100) * linha.quantidade),
                                    moPreco_Medio = linha.moPreco_Medio,
                                    dhData = DateTime.Now,
                                    dhData_Execucao = DateTime.Now,
                                    dhData_Hora = DateTime.Now,
                                    teGuia_Tipo = linha.guiaTipo,
                                    inGuia_Numero = linha.guiaNumero,
                                    inGuia_Codigo = linha.guiaCodigo,
                                    teEncomenda_Tipo = linha.encTipo,
                                    inEncomenda_Codigo = linha.encCodigo,
                                    inEncomenda_Numero = linha.encNumero,
                                    teComplementar_Referencia = linha.teReferencia,
                                    inEntidade = modelo.inEntidade,
                                    loDocumento_Entrada = linha.loDocumento_Entrada,
                                    loDocumento_Saida = linha.loDocumento_Saida,
                                    tePosicao = linha.tePosicao
                                };

                                modelList.Add(model);

                                // A 0 among the returned ids marks a failed insert and stops the
                                // loop.
                                List<int> linhaRetorno = tbVendasLinhasLogic.AdicionaLinha(modelList, out string saiMsg);
                                saiMensagem = saiMsg;
                                if (linhaRetorno.Contains(0))
                                {
                                    saiMensagem = "Ocorreu um erro ao criar as Linhas. Erro:" + saiMensagem;
                                    return 0;
                                }

                            }
                            else if (modelo.byTipo == 1)
                            {
                                // Guia
                                List<tbVendas_Guias_Linhas_Model> modelListGuias = new List<tbVendas_Guias_Linhas_Model>();
                                // Guide line keyed by teGuia_Tipo and inGuia_Numero; the document
                                // key fields are set to empty and 0.
                                tbVendas_Guias_Linhas_Model model = new tbVendas_Guias_Linhas_Model()
                                {
                                    teGuia_Tipo = modelo.teDocumento_Tipo,
                                    inGuia_Numero = modelo.inDocumento_Numero,
                                    byOperador = (int)modelo.byOperador,
                                    byFilial = (byte)modelo.byFilial,
                                    byArmazem = (int)modelo.byArmazem,
                                    inArtigo = linha.inArtigo,
                                    inCentro = 1,
                                    teArtigo_Codigo = linha.teArtigo_Codigo,
                                    teReferencia = linha.teReferencia,
                                    teDescricao = linha.teDescricao,
                                    teUnidade = linha.teUnidade,
                                    nuQuantidade = (float)linha.quantidade,
                                    nuDesconto_Linha_Percentagem = linha.nuDesconto_Linha_Percentagem,
                                    nuDesconto_Percentagem = linha.nuDesconto_Percentagem,
                                    nuDesconto_Linha_Primeiro_Percentagem = linha.nuDesconto_Linha_Primeiro_Percentagem,
                                    nuIva_Taxa = linha.nuIva_Taxa,
                                    moPreco_Unitario_Bruto = (float)linha.moPreco_Unitario_Bruto,
                                    moPreco_Unitario_Descontado = linha.preco,
                                    moPreco_Unitario_Liquido = (decimal)(linha.preco * ((linha.nuIva_Taxa / 100) + 1)),
                                    moPreco_Total_Bruto = (linha.moPreco_Unitario_Bruto * linha.quantidade),
                                    moPreco_Total_Descontado = (linha.preco * linha.quantidade),
                                    moPreco_Total_Liquido = (linha.preco * (((linha.nuIva_Taxa / 100) + 1)) * linha.quantidade),
                                    moDesconto_Linha_Unitario_Valor = Math.Round((decimal)(linha.moPreco_Unitario_Bruto - linha.preco), 2),
                                    moDesconto_Linha_Total_Valor = (decimal)(linha.moPreco_Unitario_Bruto - linha.preco),
                                    moDesconto_Total_Valor = ((decimal)(linha.moPreco_Unitario_Bruto - linha.preco) * linha.quantidade),
                                    moIva_Unitario_Valor = (decimal)(linha.preco * (linha.nuIva_Taxa / 100)),
                                    moIva_Total_Valor = (linha.preco * (linha.nuIva_Taxa / 100) * linha.quantidade),
                                    moPreco_Medio = linha.moPreco_Medio,
                                    dhData = DateTime.Now,
                                    dhData_Execucao = DateTime.Now,
                                    dhData_Hora = DateTime.Now,
                                    teDocumento_Tipo = "",
                                    inDocumento_Codigo = 0,
                                    inDocumento_Numero = 0,
                                    teEncomenda_Tipo = linha.encTipo,
                                    inEncomenda_Codigo = linha.encCodigo,
                                    inEncomenda_Numero = linha.encNumero,
                                    teComplementar_Referencia = linha.teReferencia,
                                    tePosicao = linha.tePosicao,
                                    inEntidade = modelo.inEntidade,
                                    loDocumento_Entrada = linha.loDocumento_Entrada,
                                    loDocumento_Saida = linha.loDocumento_Saida
                                };

                                modelListGuias.Add(model);

                                List<int> linhaRetorno = tbVendasLinhasLogicGuias.AdicionaLinha(modelListGuias, out string saiMsg);
                                saiMensagem = saiMsg;
                                if (linhaRetorno.Contains(0))
                                {
                                    saiMensagem = "Ocorreu um erro ao criar as Linhas. Erro:" + saiMensagem;
                                    return 0;
                                }

                            }
                            else
                            {
                                // Encomenda
                                List<tbVendas_Encomendas_Linhas_Model> modelListEncomendas = new List<tbVendas_Encomendas_Linhas_Model>();
                                // Order line keyed by teEncomenda_Tipo and inEncomenda_Numero;
                                // every byTipo other than 0 and 1 lands here.
                                tbVendas_Encomendas_Linhas_Model model = new tbVendas_Encomendas_Linhas_Model()
                                {
                                    teEncomenda_Tipo = modelo.teDocumento_Tipo,
                                    inEncomenda_Numero = modelo.inDocumento_Numero,
                                    byOperador = (int)modelo.byOperador,
                                    byFilial = (byte)modelo.byFilial,
                                    byArmazem = (int)modelo.byArmazem,
                                    inArtigo = linha.inArtigo,
                                    inCentro = 1,
                                    teArtigo_Codigo = linha.teArtigo_Codigo,
                                    teReferencia = linha.teReferencia,
                                    teDescricao = linha.teDescricao,
                                    teUnidade = linha.teUnidade,
                                    nuQuantidade = (float)linha.quantidade,
                                    nuDesconto_Linha_Percentagem = linha.nuDesconto_Linha_Percentagem,
                                    nuDesconto_Percentagem = linha.nuDesconto_Percentagem,
                                    nuDesconto_Linha_Primeiro_Percentagem = linha.nuDesconto_Linha_Primeiro_Percentagem,
                                    nuIva_Taxa = linha.nuIva_Taxa,
                                    moPreco_Unitario_Bruto = linha.moPreco_Unitario_Bruto,
                                    moPreco_Unitario_Descontado = linha.preco,
                                    moPreco_Unitario_Liquido = (decimal)(linha.preco * ((linha.nuIva_Taxa / 100) + 1)),
                                    moPreco_Total_Bruto = (linha.moPreco_Unitario_Bruto * linha.quantidade),
                                    moPreco_Total_Descontado = (linha.preco * linha.quantidade),
                                    moPreco_Total_Liquido = (linha.preco * (((linha.nuIva_Taxa / 100) + 1)) * linha.quantidade),
                                    moDesconto_Linha_Unitario_Valor = Math.Round((decimal)(linha.moPreco_Unitario_Bruto - linha.preco), 2),
                                    moDesconto_Linha_Total_Valor = (decimal)(linha.moPreco_Unitario_Bruto - linha.preco),
                                    moDesconto_Total_Valor = ((decimal)(linha.moPreco_Unitario_Bruto - linha.preco) * linha.quantidade),
                                    moIva_Unitario_Valor = (decimal)(linha.preco * (linha.nuIva_Taxa / 100)),
                                    moIva_Total_Valor = (linha.preco * (linha.nuIva_Taxa / 100) * linha.quantidade),
                                    moPreco_Medio = linha.moPreco_Medio,
                                    dhData = DateTime.Now,
                                    dhData_Execucao = DateTime.Now,
                                    dhData_Hora = DateTime.Now,
                                    teDocumento_Tipo = "",
                                    inDocumento_Codigo = 0,
                                    inDocumento_Numero = 0,
                                    teGuia_Tipo = linha.guiaTipo,
                                    inGuia_Numero = linha.guiaNumero,
                                    inGuia_Codigo = linha.guiaCodigo,
                                    teComplementar_Referencia = linha.teReferencia,
                                    tePosicao = linha.tePosicao,
                                    inEntidade = modelo.inEntidade,
                                    loDocumento_Entrada = linha.loDocumento_Entrada,
                                    loDocumento_Saida = linha.loDocumento_Saida
                                };

                                modelListEncomendas.Add(model);

                                List<int> linhaRetorno = tbVendasLinhasLogicEncomendas.AdicionaLinha(modelListEncomendas, out string saiMsg);
                                saiMensagem = saiMsg;
                                if (linhaRetorno.Contains(0))
                                {
                                    saiMensagem = "Ocorreu um erro ao criar as Linhas. Erro:" + saiMensagem;
                                    return 0;
                                }

                            }
                        } //FIM do For each
                    } // FIM IF linhas != null

                    // Históricos
                    if (regNumerador.loFinanceiro && (regNumerador.loCredito || regNumerador.loDebito))
                    {
                        // Dados relacionados a "Operador"
                        var tbOperadoresLogic = new Logic.GestocSistema.tbOperadores_Logic(con);
                        // Operator and payment condition rows feed the history entry; both are
                        // read directly, so a missing row ends in the final catch.
                        var modelOperador = tbOperadoresLogic.DevolveRegistos("", modelo.byOperador).FirstOrDefault();

                        var tbCondPagamentoLogic = new tbCondicoes_Pagamento_Logic(con);
                        var modelCondPag = tbCondPagamentoLogic.DevolveRegistos(modelo.byCondicao_Pagamento).FirstOrDefault();

                        var outObs = "";

                        var cliPendCodigoLogic = new tbCCCliHistorico_Logic();
                        var maxInCodigo = cliPendCodigoLogic.GetMaxInCodigo();

                        // The description prefix follows the fiscal code: NC, ND, FS, FR, FT and
                        // PF have their own text, and any other code gives only "Nº" and the
                        // number.
                        if (regNumerador.teDocumento_Fiscal == "NC")
                            outObs = "NOTA CREDITO Nº " + modelo.inDocumento_Numero + (!string.IsNullOrEmpty(modelo.teRequisicao) ? (" (" + regNumerador.teRequisicao_Documento + ")") : "");
                        else if (regNumerador.teDocumento_Fiscal == "ND")
                            outObs = "NOTA DEBITO Nº " + modelo.inDocumento_Numero;
                        else if (regNumerador.teDocumento_Fiscal == "FS")
                            outObs = "FATURA SIMPLIFICADA Nº " + modelo.inDocumento_Numero;
                        else if (regNumerador.teDocumento_Fiscal == "FR")
                            outObs = "FATURA-RECIBO Nº " + modelo.inDocumento_Numero;
                        else if (regNumerador.teDocumento_Fiscal == "FT")
                            outObs = "FATURA Nº " + modelo.inDocumento_Numero;
                        else if (regNumerador.teDocumento_Fiscal == "PF")
                            outObs = "PRÓ-FORMA Nº " + modelo.inDocumento_Numero;
                        else
                            outObs = "Nº " + modelo.inDocumento_Numero;

                        decimal nmCredito = 0;
                        decimal nmDebito = 0;

                        // moTotal_Liquido goes on the credit side, the debit side, or both,
                        // following the numerator flags.
                        if (regNumerador.loCredito)
                            nmCredito = modelo.moTotal_Liquido;
                        if (regNumerador.loDebito)
                            nmDebito = modelo.moTotal_Liquido;

                        // The history entry is stamped with the current time for emission,
                        // liquidation, execution and transfer. The due date is today plus the
                        // payment condition days.
                        tbCCCliHistorico_Model modelCliHistorico = new tbCCCliHistorico_Model()
                        {
                            teDocTipo = modelo.teDocumento_Tipo,
                            inDocNumero = modelo.inDocumento_Numero,
                            teDocNumExterno = modelo.inDocumento_Numero.ToString(),
                            dhDatEmissao = DateTime.Now,
                            dhDatVencimento = DateTime.Now.AddDays(modelCondPag.byValor),
                            byConPagamento = Convert.ToInt16(modelo.byCondicao_Pagamento),
                            inCliente = modelo.inCliente,
                            inEntidade = modelo.inEntidade,
                            teDescricao = outObs,
                            byFuncionario = modelOperador.inFuncionario,
                            inViatura = 0,
                            byRubrica = 0,
                            meImprimir = "",
                            moCredito = nmCredito,
                            moDebito = nmDebito,
                            moBruto = modelo.moTotal_Mercadoria,
                            moLiquido = modelo.moTotal_Liquido,
                            loDesLiquido = false,
                            nuDesPercentagem = 0,
                            moDesValor = 0,
                            moTotal = modelo.moTotal_Liquido,
                            moValPago = 0,
                            loLiquidacao = false,
                            loLiquidado = true,
                            inOrdem = 0,
                            loLetras = false,
                            teLetTipo = "",
                            inLetNumero = 0,
                            teLetConta = "",
                            byLetSeccao = 0,
                            byOperador_Numero = (int)modelo.byOperador,
                            teOperador_Nome = modelOperador.teNome,
                            teOperador_Chave = modelOperador.teChave,
                            teValor_Extenso = "",
                            teComplementar_Tipo = "",
                            inComplementar_Numero = 0,
                            teContrapartida_Tipo = "",
                            inContrapartida_Numero = 0,
                            dhData_Liquidacao = DateTime.Now,
                            inTesouraria_Numero = 0,
                            byFilial = (int)modelo.byFilial,
                            dhData_Execucao = DateTime.Now,
                            loMensagem_Imprime = false,
                            moRetencao = 0,
                            teDocumento_Fornecedor = "",
                            inExportacao = 0,
                            loPredatados = false,
                            loInapto = false,
                            byTipo = (int)modelo.byTipo,
                            inMoeda = 0,
                            nuCambio = 1,
                            teCodigo_Unico = "",
                            dhData_Transferencia = DateTime.Now,
                            nuPontosUsados = 0,
                        };


                        // Adiciona Cli historico
                        adicionaRegistoHistorico = new tbCCCliHistorico_Logic(con).AdicionaRegisto(modelCliHistorico, out string saiMsgHistorico);
                        // Failure here returns 0 with the header, numerator and lines already
                        // stored.
                        if (!adicionaRegistoHistorico)
                        {
                            saiMensagem = "Não foi possível gravar o documento (Adiciona Historico)." + saiMsgHistorico;
                            return 0;
                        }
                    }

                    //meios liquidacao no historico
                    if (regNumerador.loFinanceiro && regNumerador.loConMeiPagamento)
                    {
                        // Each payment tuple, code and amount, produces one movement and one
                        // numerator update for its movement document.
                        foreach (var meio in meiosPagamento)
                        {
                            var meioLiqLogic = new tbMeiLiquidacao_Logic(con);
                            var meioLiq = meioLiqLogic.DevolveRegistos(Convert.ToInt16(meio.Item1)).FirstOrDefault();

                            var movDocLogic = new tbConDocumentos_Logic(con);
                            // The movement document is read again for every tuple, so consecutive
                            // payments with the same means get consecutive movement numbers.
                            var modelMovDoc = movDocLogic.DevolveRegistos("", meioLiq.byMovimento).FirstOrDefault();

                            var tbOperadoresLogic = new Logic.GestocSistema.tbOperadores_Logic(con);
                            var modelOperador = tbOperadoresLogic.DevolveRegistos("", modelo.byOperador).FirstOrDefault();

                            decimal nmDebito = 0;
                            decimal nmCredito = 0;
                            // Flag-driven sides: only loCredito set puts the amount in moCredito,
                            // only loDebito set in moDebito, neither flag fills both, both flags
                            // fill neither.
                            if (!regNumerador.loCredito)
                                nmDebito = meio.Item2;
                            if (!regNumerador.loDebito)
                                nmCredito = meio.Item2;
                            // inCCNumero here is regNumerador.inNumerador, which already holds the
                            // new document number after the numerator save.
                            tbConMovimentos_Model modelMeiLiq = new tbConMovimentos_Model()
                            {
                                teMovTipo = modelMovDoc.teCodigo,
                                inMovNumero = modelMovDoc.inNumerador + 1,
                                teMovNumExterno = "",
                                teDescricao = modelo.teDocumento_Tipo + " Nº " + modelo.inDocumento_Numero,
                                teConta = meioLiq.teConta,
                                teConDescricao = meioLiq.teConDescricao,
                                bySeccao = meioLiq.bySeccao,
                                teSecDescricao = meioLiq.teSecDescricao,
                                byRubrica = modelMovDoc.byRubrica,
                                teRubDescricao = modelMovDoc.teRubDescricao,
                                byGrupo = modelMovDoc.byGrupo,
                                teGruDescricao = modelMovDoc.teGruDescricao,
                                teEntTipo = "C",
                                inEntNumero = modelo.inEntidade,
                                teEntNome = modelo.teNome,
                                teComplementares = "",
                                moDebito = nmDebito,
                                moCredito = nmCredito,
                                moSaldo = 0,
                                moNumerario = 0,
                                loEfectivo = true,
                                dhDatEfectivacao = DateTime.Now,
                                inAleDias = 0,
                                loReconciliado = false,
                                inDocReconciliacao = 0,
                                loDebitar = false,
                                loCaixa = modelMovDoc.loCaixa,
                                loBancos = modelMovDoc.loBancos,
                                loTransferencia = modelMovDoc.loTransferencia,
                                loTransferido = false,
                                loPagamento = meioLiq.loPagamento,
                                loDocumentado = false,
                                loDevolvido = false,
                                dhData = DateTime.Now,
                                dhHora = DateTime.Now,
                                dhDatDocumento = DateTime.Now,
                                dhData_Execucao = DateTime.Now,
                                dhDatMovimento = DateTime.Now,
                                dhDatValor = DateTime.Now,
                                inCabNumero = 0,
                                teCabTipo = "",
                                teDocTipo = modelo.teDocumento_Tipo,
                                inDocNumero = modelo.inDocumento_Numero,
                                teDevTipo = "",
                                inDevNumero = 0,
                                byOperador = (int)modelo.byOperador,
                                byPerfil = meioLiq.byPerfil,
                                loLetra = meioLiq.loLetra,
                                teLetTipo = "",
                                inLetNumero = 0,
                                inViatura = 0,
                                byFuncionario = modelOperador.inFuncionario,
                                inCatDias = 0,
                                teCCTipo = modelo.teDocumento_Tipo,
                                inCCNumero = regNumerador.inNumerador,
                                byFilial = (int)modelo.byFilial,
                                inDocDocumentacao = 0,
                                teTransferencia_Tipo = "",
                                inTransferencia_Numero = 0,
                                inExportacao = modelo.inExportacao,
                                loInapto = false,
                                inMoeda = 0,
                                nuCambio = 1,
                                nuCambio_Actual = 0
                            };

                            // Adiciona Meios Liquidacao
                            adicionaRegistoMeiosLiq = new tbConMovimentos_Logic(con).AdicionaRegisto(modelMeiLiq, out string saiMsgMeiLiquidacao);
                            if (!adicionaRegistoMeiosLiq)
                            {
                                saiMensagem = "Não foi possível gravar o documento (Adiciona Meios Liquidacao)." + saiMsgMeiLiquidacao;
                                return 0;
                            }

                            // The update model repeats the movement number used above, so the
                            // stored counter matches the last movement written.
                            tbConDocumentos_Model modelConDocumentos = new tbConDocumentos_Model()
                            {
                                teCodigo = modelMovDoc.teCodigo,
                                byNumero = modelMovDoc.byNumero,
                                inNumerador = modelMovDoc.inNumerador + 1
                            };

                            var retornoMovDocsUpd = new tbConDocumentos_Logic().AtualizaRegisto(modelConDocumentos, out string saiMsgUpdMovDocs);
                            if (!retornoMovDocsUpd)
                            {
                                saiMensagem = "Não foi possível gravar o documento (Atualiza Registo Meios Liquidacao)." + saiMsgUpdMovDocs + saiMsgMeiLiquidacao;
                                return 0;
                            }
                        }


                    }
                    //pendentes no historico
                    if (regNumerador.loFinanceiro && regNumerador.loPendente)
                    {
                        // Obtenção dos dados de Meios Liquidação referente ao mov do meio liquidação
                        var tbMeiLiquidacaoLogic = new tbMeiLiquidacao_Logic(con);
                        // The pending entry's account and section come from
                        // modelo.nmMeioLiquidacao.
                        var modelMeiLiquidacao = tbMeiLiquidacaoLogic.DevolveRegistos(Convert.ToInt16(modelo.nmMeioLiquidacao)).FirstOrDefault();

                        var tbCCCliPendentesCodigoLogic = new tbCCCliPendentes_Logic(con);
                        // inOrdem is the current maximum code plus one.
                        var numeroPendente = tbCCCliPendentesCodigoLogic.GetMaxInCodigo();
                        tbCCCliPendentes_Model modelCliPendentes = new tbCCCliPendentes_Model()
                        {
                            teDocTipo = modelo.teDocumento_Tipo,
                            inDocNumero = modelo.inDocumento_Numero,
                            teDocNumExterno = modelo.inDocumento_Numero.ToString(),
                            teConta = modelMeiLiquidacao.teConta,
                            bySeccao = modelMeiLiquidacao.bySeccao,
                            inCliente = modelo.inCliente,
                            inEntidade = modelo.inEntidade,
                            dhDatEmissao = modelo.dhData_Emissao,
                            dhDatVencimento = modelo.dhData_Vencimento,
                            teDescricao = modelo.teDocumento_Tipo + " Nº " + modelo.inDocumento_Numero,
                            moValor = modelo.moTotal_Liquido,
                            moLiquido = modelo.moTotal_Mercadoria,
                            moPendente = modelo.moTotal_Liquido,
                            inOrdem = numeroPendente + 1,
                            teDocumentos_Liquidacao = regNumerador.teDocumentos_Liquidacao,
                            loLetras = false,
                            moPago = 0,
                            byFilial = (int)modelo.byFilial,
                            dhData_Execucao = DateTime.Now,
                            loPredatados = false,
                            byTipo = (int)modelo.byTipo,
                            inMoeda = 0,
                            nuCambio = 1
                        };

                        // A failed pending insert returns 0 after all earlier inserts are kept.
                        adicionaRegistoPendentes = new tbCCCliPendentes_Logic(con).AdicionaRegisto(modelCliPendentes, out string saiMsgPendentes);
                        if (!adicionaRegistoPendentes)
                        {
                            saiMensagem = "Não foi possível gravar o documento (Adiciona Pendentes)." + saiMsgPendentes;
                            return 0;
                        }
                    }

                    // Assinar Documento
                    if (regNumerador.loAssinatura)
                    {
                        // Signing errors are logged and do not change the return value.
                        bool retAssinatura = true;

                        try
                        {
                            //Assinatura
                            var codice = new Logic.DllGestoc.Codice_0047501(con);
                            // The signer's message becomes saiMensagem until the QR step or the
                            // final "OK" replaces it.
                            retAssinatura = codice.AssinaDocumento(modelo.inDocumento_Numero, modelo.teDocumento_Tipo, out saiMensagem);

                            if (!retAssinatura)
                                WriteLog($"Erro Generico Assinar Documento: {modelo.teDocumento_Tipo}-{modelo.inDocumento_Numero} {saiMensagem}");
                            else
                                WriteLog($"Resultado OK Assinar Documento: {modelo.teDocumento_Tipo}-{modelo.inDocumento_Numero} {saiMensagem}");
                        }
                        catch (Exception exc)
                        {
                            WriteLog($"Erro Grave Assinar Documento: {modelo.teDocumento_Tipo}-{modelo.inDocumento_Numero} {exc.Message}");

                        }
                    }

                    // QRCODE
                    try
                    {
                        // Fiscal code "FI" skips QR generation entirely.
                        if (regNumerador.teDocumento_Fiscal != "FI")
                        {
                            var operacaoQrCode = new ZensazoQrCode.Operacao();
                            var qrCodeGerado = operacaoQrCode.CodigoBidimensional(modelo.teDocumento_Tipo, modelo.inDocumento_Numero, con);
                            if (string.IsNullOrEmpty(qrCodeGerado))
                            {
                                saiMensagem = "Erro ao criar String QrCode.";
                                return 0;
                            }

                            var operacaoGerarQrCode = new Gerar.Operacao();
                            // The QR content becomes an image and then bytes; empty content or an
                            // empty byte array stops with 0.
                            byte[] UmaImagem = operacaoGerarQrCode.ImagemParaByte(operacaoGerarQrCode.Criar(qrCodeGerado));
                            if (UmaImagem.Length == 0)
                            {
                                saiMensagem = "Erro ao criar Imagem QrCode.";
                                return 0;
                            }

                            var caminhoDaPastaRelatorios = HttpContext.Current == null ? AppDomain.CurrentDomain.BaseDirectory + @"ReportsTemp/" : HttpContext.Current.Server.MapPath(@"~/ReportsTemp/");
                            // The temporary PNG path is type_number.png under ReportsTemp.
                            string filePath = caminhoDaPastaRelatorios + String.Format("{0}_{1}.png", modelo.teDocumento_Tipo, modelo.inDocumento_Numero);



                            try
                            {
                                // Writes the image so that AlteraRegistoQrCode can be given its
                                // path.
                                using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                                {
                                    fs.Write(UmaImagem, 0, UmaImagem.Length);
                                }
                            }
                            catch (Exception ex)
                            {
                                saiMensagem = "Erro ao criar Imagem QrCode. Erro: " + ex.Message;
                                return 0;
                            }

                            // The header update receives both the QR text and the file path; the
                            // file is deleted only after it succeeds.
                            var result = tbVendasCabecalhosDal.AlteraRegistoQrCode(modelo, qrCodeGerado, filePath, ref saiMensagem);


                            if (!result)
                            {
                                saiMensagem = "Não foi possível alterar o documento (QRCode)." + saiMensagem;
                                return 0;
                            }

                            try
                            {
                                // A delete failure still returns 0, although the document and its
                                // QR data are already saved.
                                System.IO.File.Delete(filePath);
                            }
                            catch (Exception ex)
                            {
                                saiMensagem = "Erro ao eliminar a Imagem QrCode. Erro: " + ex.Message;
                                return 0;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        saiMensagem = "Erro genérico ao criar o QRCODE. Erro: " + ex.Message;
                        return 0;
                    }


                    // The returned number equals modelo.inDocumento_Numero.
                    saiMensagem = "OK";
                    return numerador;
                }
                else
                {
                    //Desbloqueia o numerador
                    if (!retorno)
                    {
                        // Only the failed header insert reaches this call; the other early returns
                        // do not unblock the type.
                        tbCCCliDocumentosLogic.DesbloqueiaDocumento(modelo.teDocumento_Tipo);
                    }

                    return 0;
                }
            }
            catch (Exception e)
            {
                // Catches errors from numbering, lines, financial records and lookups, and returns
                // 0 with the exception text.
                saiMensagem = "Não foi possível gravar o documento (Erro Generico-0.1)." + e.Message;
                return 0;
            }
        }
        /// <summary>
        /// Creates a document numbered from tbDocumentos_Serie for the type and the header's filial
        /// instead of from the numerator list. Lines, history, payment movements, pending entries
        /// and signing then follow as in the other two methods. There is no blocked-type check, no
        /// unblocking and no QR step, and it returns the new number or 0.
        /// </summary>
        public int AdicionaRegistoV2(tbVendas_Cabecalhos_Model modelo, out string saiMensagem, List<Tuple<int, decimal>> meiosPagamento, List<tbLinhas_Model> linhas = null)
        {
            try
            {
                saiMensagem = "tbVendas_Cabecalhos_Logic.AdicionaRegisto - 0";
                // Same setting read as AdicionaRegisto: false outside a web request, and
                // Convert.ToBoolean turns a null value into false.
                bool zensazoVendaExecutaProcedureNull = HttpContext.Current != null && Convert.ToBoolean(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor);
                bool adicionaRegistoHistorico = false;
                bool adicionaRegistoPendentes = false;
                bool adicionaRegistoMeiosLiq = false;

                // With Pos_ConfirmaLinhas on inside a web request, an empty line list is refused
                // before a series is read.
                if (HttpContext.Current != null && Convert.ToBoolean(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Pos_ConfirmaLinhas").Valor) && linhas.Count() < 1)
                {
                    saiMensagem = "Não foi possível criar o documento. Documento sem linhas, por favor contacte a administração.";
                    return 0;
                }
                #region numerador
                var tbDocumentosSerieLogic = new tbDocumentos_Serie_Logic(con);

                // The series is chosen by type, the "Clientes" scope and byFilial, so each filial
                // numbers through its own series row.
                var docSerie = tbDocumentosSerieLogic.DevolveRegistos(modelo.teDocumento_Tipo, "Clientes", modelo.byFilial);
                // Without a series row the method returns 0 and saiMensagem keeps the starting
                // step marker.
                if (docSerie == null)
                    return 0;
                #endregion


                var tbCCCliDocumentosLogic = new tbCCCliDocumentos_Logic(con);

                // The numerator rows are still required, for byTipo and for the financial and
                // signing flags, even though numbering no longer uses them.
                var tbCCCliDocumentosLogicNumeradores = tbCCCliDocumentosLogic.DevolveRegistosNumeradores(modelo.teDocumento_Tipo);

                if (tbCCCliDocumentosLogicNumeradores == null || !tbCCCliDocumentosLogicNumeradores.Any())
                    return 0;

                var regNumerador = tbCCCliDocumentosLogicNumeradores.First();

                int numerador = 0;

                // The next number is the series counter plus one, e.g. a stored 41 gives 42.
                numerador = docSerie.inNumerador + 1;

                modelo.inDocumento_Numero = numerador;
                modelo.byTipo = Convert.ToInt16(regNumerador.byTipo);

                var retorno = true;

                saiMensagem = "tbVendas_Cabecalhos_Logic.Insere";
                // docSerie cannot be null here after the earlier return, so both values come from
                // the series row.
                modelo.teSerie = docSerie == null ? "" : docSerie.teSerie;
                modelo.teCodigo_Unico = docSerie == null ? "" : docSerie.teCodigo_Unico_Validacao;
                // Header insert with the ExecutaProcedureNULL flag; the DAL may replace
                // saiMensagem through ref.
                retorno = tbVendasCabecalhosDal.AdicionaRegisto(modelo, zensazoVendaExecutaProcedureNull, ref saiMensagem);

                if (retorno)
                {
                    saiMensagem = "tbVendas_Cabecalhos_Logic.AlteraNumeradores";
                    // The series counter is set to the number just issued and saved through the
                    // series logic; the tbCCCliDocumentos numerator row is not written by this
                    // method.
                    docSerie.inNumerador = numerador;
                    retorno = tbDocumentosSerieLogic.AlteraRegisto(docSerie, out string saiMsgAltEstNumCC);
                    // A failed series save returns 0 after the header already exists under the new
                    // number.
                    if (!retorno)
                    {
                        saiMensagem = "Não foi possível gravar o documento (Alteração Numerador)." + saiMsgAltEstNumCC;
                        return 0;
                    }

                    //Se temos as linhas fazemos os registos nas respetivas tabelas conforme o tipo de documento
                    if (linhas != null)
                    {
                        var tbVendasLinhasLogic = new tbVendas_Linhas_Logic(con);
                        var tbVendasLinhasLogicGuias = new tbVendas_Guias_Linhas_Logic(con);
                        var tbVendasLinhasLogicEncomendas = new tbVendas_Encomendas_Linhas_Logic(con);
                        // Each line is inserted individually; the first zero id stops the method
                        // and keeps earlier rows.
                        foreach (tbLinhas_Model linha in linhas)
                        {
                            linha.preco = linha.moPreco_Unitario_Descontado; // Ao alterar aqui, vai alterar o preco final do doc (cab) via trigger
                            // byTipo came from the numerator row: 0 sale lines, 1 guide lines,
                            // anything else order lines.
                            if (modelo.byTipo == 0)
                            {

                                List<tbVendas_Linhas_Model> modelList = new List<tbVendas_Linhas_Model>();
                                // Venda
                                tbVendas_Linhas_Model model = new tbVendas_Linhas_Model()
                                {
                                    teDocumento_Tipo = modelo.teDocumento_Tipo,
                                    inDocumento_Numero = modelo.inDocumento_Numero,
                                    byOperador = (int)modelo.byOperador,
                                    byFilial = (int)(byte)modelo.byFilial,
                                    byArmazem = (int)modelo.byArmazem,
                                    inArtigo = linha.inArtigo,
                                    inCentro = 1,
                                    teArtigo_Codigo = linha.teArtigo_Codigo,
                                    teReferencia = linha.teReferencia,
                                    teDescricao = linha.teDescricao,
                                    teUnidade = linha.teUnidade,
                                    nuQuantidade = (float)linha.quantidade,
                                    nuDesconto_Linha_Percentagem = linha.nuDesconto_Linha_Percentagem,
                                    nuDesconto_Percentagem = linha.nuDesconto_Percentagem,
                                    nuDesconto_Linha_Primeiro_Percentagem = linha.nuDesconto_Linha_Primeiro_Percentagem,
                                    nuIva_Taxa = linha.nuIva_Taxa,
                                    moPreco_Unitario_Bruto = linha.moPreco_Unitario_Bruto,
                                    moPreco_Unitario_Descontado = linha.preco,
                                    moPreco_Unitario_Liquido = (decimal)(linha.preco * ((linha.nuIva_Taxa / 100) + 1)),
                                    moPreco_Total_Bruto = (linha.moPreco_Unitario_Bruto * linha.quantidade),
                                    moPreco_Total_Descontado = (linha.preco * linha.quantidade),
                                    moPreco_Total_Liquido = (linha.preco * (((linha.nuIva_Taxa / 100) + 1)) * linha.quantidade),
                                    moDesconto_Linha_Unitario_Valor = Math.Round((decimal)(linha.moPreco_Unitario_Bruto - linha.preco), 2),
                                    moDesconto_Linha_Total_Valor = (decimal)(linha.moPreco_Unitario_Bruto - linha.preco),
                                    moDesconto_Total_Valor = ((decimal)(linha.moPreco_Unitario_Bruto - linha.preco) * linha.quantidade),
                                    moIva_Unitario_Valor = (decimal)(linha.preco * (linha.nuIva_Taxa / 100)),
                                    moIva_Total_Valor = (linha.preco * (linha.nuIva_Taxa / 100) * linha.quantidade),
                                    moPreco_Medio = linha.moPreco_Medio,
                                    dhData = DateTime.Now,
                                    dhData_Execucao = DateTime.Now,
                                    dhData_Hora = DateTime.Now,
                                    teGuia_Tipo = linha.guiaTipo,
                                    inGuia_Numero = linha.guiaNumero,
                                    inGuia_Codigo = linha.guiaCodigo,
                                    teEncomenda_Tipo = linha.encTipo,
                                    inEncomenda_Codigo = linha.encCodigo,
                                    inEncomenda_Numero = linha.encNumero,
                                    teComplementar_Referencia = linha.teReferencia,
                                    inEntidade = modelo.inEntidade,
                                    loDocumento_Entrada = linha.loDocumento_Entrada,
                                    loDocumento_Saida = linha.loDocumento_Saida,
                                    tePosicao = linha.tePosicao
                                };

                                modelList.Add(model);

                                // AdicionaLinha returns one id per model; a 0 among them means the
                                // line was not stored.
                                List<int> linhaRetorno = tbVendasLinhasLogic.AdicionaLinha(modelList, out string saiMsg);
                                saiMensagem = saiMsg;
                                if (linhaRetorno.Contains(0))
                                {
                                    saiMensagem = "Ocorreu um erro ao criar as Linhas. Erro:" + saiMensagem;
                                    return 0;
                                }

                            }
                            else if (modelo.byTipo == 1)
                            {
                                // Guia
                                List<tbVendas_Guias_Linhas_Model> modelListGuias = new List<tbVendas_Guias_Linhas_Model>();
                                // The guide line uses the document keys as guide type and number
                                // and leaves the document key fields empty.
                                tbVendas_Guias_Linhas_Model model = new tbVendas_Guias_Linhas_Model()
                                {
                                    teGuia_Tipo = modelo.teDocumento_Tipo,
                                    inGuia_Numero = modelo.inDocumento_Numero,
                                    byOperador = (int)modelo.byOperador,
                                    byFilial = (byte)modelo.byFilial,
                                    byArmazem = (int)modelo.byArmazem,
                                    inArtigo = linha.inArtigo,
                                    inCentro = 1,
                                    teArtigo_Codigo = linha.teArtigo_Codigo,
                                    teReferencia = linha.teReferencia,
                                    teDescricao = linha.teDescricao,
                                    teUnidade = linha.teUnidade,
                                    nuQuantidade = (float)linha.quantidade,
                                    nuDesconto_Linha_Percentagem = linha.nuDesconto_Linha_Percentagem,
                                    nuDesconto_Percentagem = linha.nuDesconto_Percentagem,
                                    nuDesconto_Linha_Primeiro_Percentagem = linha.nuDesconto_Linha_Primeiro_Percentagem,
                                    nuIva_Taxa = linha.nuIva_Taxa,
                                    moPreco_Unitario_Bruto = (float)linha.moPreco_Unitario_Bruto,
                                    moPreco_Unitario_Descontado = linha.preco,
                                    moPreco_Unitario_Liquido = (decimal)(linha.preco * ((linha.nuIva_Taxa / 100) + 1)),
                                    moPreco_Total_Bruto = (linha.moPreco_Unitario_Bruto * linha.quantidade),
                                    moPreco_Total_Descontado = (linha.preco * linha.quantidade),
                                    moPreco_Total_Liquido = (linha.preco * (((linha.nuIva_Taxa / 100) + 1)) * linha.quantidade),
                                    moDesconto_Linha_Unitario_Valor = Math.Round((decimal)(linha.moPreco_Unitario_Bruto - linha.preco), 2),
                                    moDesconto_Linha_Total_Valor = (decimal)(linha.moPreco_Unitario_Bruto - linha.preco),
                                    moDesconto_Total_Valor = ((decimal)(linha.moPreco_Unitario_Bruto - linha.preco) * linha.quantidade),
                                    moIva_Unitario_Valor = (decimal)(linha.preco * (linha.nuIva_Taxa / 100)),
                                    moIva_Total_Valor = (linha.preco * (linha.nuIva_Taxa / 100) * linha.quantidade),
                                    moPreco_Medio = linha.moPreco_Medio,
                                    dhData = DateTime.Now,
                                    dhData_Execucao = DateTime.Now,
                                    dhData_Hora = DateTime.Now,
                                    teDocumento_Tipo = "",
                                    inDocumento_Codigo = 0,
                                    inDocumento_Numero = 0,
                                    teEncomenda_Tipo = linha.encTipo,
                                    inEncomenda_Codigo = linha.encCodigo,
                                    inEncomenda_Numero = linha.encNumero,
                                    teComplementar_Referencia = linha.teReferencia,
                                    tePosicao = linha.tePosicao,
                                    inEntidade = modelo.inEntidade,
                                    loDocumento_Entrada = linha.loDocumento_Entrada,
                                    loDocumento_Saida = linha.loDocumento_Saida
                                };

                                modelListGuias.Add(model);

                                List<int> linhaRetorno = tbVendasLinhasLogicGuias.AdicionaLinha(modelListGuias, out string saiMsg);
                                saiMensagem = saiMsg;
                                if (linhaRetorno.Contains(0))
                                {
                                    saiMensagem = "Ocorreu um erro ao criar as Linhas. Erro:" + saiMensagem;
                                    return 0;
                                }

                            }
                            else
                            {
                                // Encomenda
                                List<tbVendas_Encomendas_Linhas_Model> modelListEncomendas = new List<tbVendas_Encomendas_Linhas_Model>();
                                // The order line uses the document keys as order type and number
                                // and copies guide references from the input line.
                                tbVendas_Encomendas_Linhas_Model model = new tbVendas_Encomendas_Linhas_Model()
                                {
                                    teEncomenda_Tipo = modelo.teDocumento_Tipo,
                                    inEncomenda_Numero = modelo.inDocumento_Numero,
                                    byOperador = (int)modelo.byOperador,
                                    byFilial = (byte)modelo.byFilial,
                                    byArmazem = (int)modelo.byArmazem,
                                    inArtigo = linha.inArtigo,
                                    inCentro = 1,
                                    teArtigo_Codigo = linha.teArtigo_Codigo,
                                    teReferencia = linha.teReferencia,
                                    teDescricao = linha.teDescricao,
                                    teUnidade = linha.teUnidade,
                                    nuQuantidade = (float)linha.quantidade,
                                    nuDesconto_Linha_Percentagem = linha.nuDesconto_Linha_Percentagem,
                                    nuDesconto_Percentagem = linha.nuDesconto_Percentagem,
                                    nuDesconto_Linha_Primeiro_Percentagem = linha.nuDesconto_Linha_Primeiro_Percentagem,
                                    nuIva_Taxa = linha.nuIva_Taxa,
                                    moPreco_Unitario_Bruto = linha.moPreco_Unitario_Bruto,
                                    moPreco_Unitario_Descontado = linha.preco,
                                    moPreco_Unitario_Liquido = (decimal)(linha.preco * ((linha.nuIva_Taxa / 100) + 1)),
                                    moPreco_Total_Bruto = (linha.moPreco_Unitario_Bruto * linha.quantidade),
                                    moPreco_Total_Descontado = (linha.preco * linha.quantidade),
                                    moPreco_Total_Liquido = (linha.preco * (((linha.nuIva_Taxa / 100) + 1)) * linha.quantidade),
                                    moDesconto_Linha_Unitario_Valor = Math.Round((decimal)(linha.moPreco_Unitario_Bruto - linha.preco), 2),
                                    moDesconto_Linha_Total_Valor = (decimal)(linha.moPreco_Unitario_Bruto - linha.preco),
                                    moDesconto_Total_Valor = ((decimal)(linha.moPreco_Unitario_Bruto - linha.preco) * linha.quantidade),
                                    moIva_Unitario_Valor = (decimal)(linha.preco * (linha.nuIva_Taxa / 100)),
                                    moIva_Total_Valor = (linha.preco * (linha.nuIva_Taxa / 100) * linha.quantidade),
                                    moPreco_Medio = linha.moPreco_Medio,
                                    dhData = DateTime.Now,
                                    dhData_Execucao = DateTime.Now,
                                    dhData_Hora = DateTime.Now,
                                    teDocumento_Tipo = "",
                                    inDocumento_Codigo = 0,
                                    inDocumento_Numero = 0,
                                    teGuia_Tipo = linha.guiaTipo,
                                    inGuia_Numero = linha.guiaNumero,
                                    inGuia_Codigo = linha.guiaCodigo,
                                    teComplementar_Referencia = linha.teReferencia,
                                    tePosicao = linha.tePosicao,
                                    inEntidade = modelo.inEntidade,
                                    loDocumento_Entrada = linha.loDocumento_Entrada,
                                    loDocumento_Saida = linha.loDocumento_Saida
                                };

                                modelListEncomendas.Add(model);

                                List<int> linhaRetorno = tbVendasLinhasLogicEncomendas.AdicionaLinha(modelListEncomendas, out string saiMsg);
                                saiMensagem = saiMsg;
                                if (linhaRetorno.Contains(0))
                                {
                                    saiMensagem = "Ocorreu um erro ao criar as Linhas. Erro:" + saiMensagem;
                                    return 0;
                                }

                            }
                        } //FIM do For each
                    } // FIM IF linhas != null

                    // Históricos
                    if (regNumerador.loFinanceiro && (regNumerador.loCredito || regNumerador.loDebito))
                    {
                        // Dados relacionados a "Operador"
                        var tbOperadoresLogic = new Logic.GestocSistema.tbOperadores_Logic(con);
                        // Operator data fills the employee, name and key fields of the history
                        // entry.
                        var modelOperador = tbOperadoresLogic.DevolveRegistos("", modelo.byOperador).FirstOrDefault();

                        var tbCondPagamentoLogic = new tbCondicoes_Pagamento_Logic(con);
                        // The payment condition's byValor sets the due date as that many days from
                        // today.
                        var modelCondPag = tbCondPagamentoLogic.DevolveRegistos(modelo.byCondicao_Pagamento).FirstOrDefault();

                        var outObs = "";

                        var cliPendCodigoLogic = new tbCCCliHistorico_Logic();
                        var maxInCodigo = cliPendCodigoLogic.GetMaxInCodigo();

                        // NC, ND, FS, FR, FT and PF get their own description prefix; an NC with a
                        // requisition also shows teRequisicao_Documento in parentheses.
                        if (regNumerador.teDocumento_Fiscal == "NC")
                            outObs = "NOTA CREDITO Nº " + modelo.inDocumento_Numero + (!string.IsNullOrEmpty(modelo.teRequisicao) ? (" (" + regNumerador.teRequisicao_Documento + ")") : "");
                        else if (regNumerador.teDocumento_Fiscal == "ND")
                            outObs = "NOTA DEBITO Nº " + modelo.inDocumento_Numero;
                        else if (regNumerador.teDocumento_Fiscal == "FS")
                            outObs = "FATURA SIMPLIFICADA Nº " + modelo.inDocumento_Numero;
                        else if (regNumerador.teDocumento_Fiscal == "FR")
                            outObs = "FATURA-RECIBO Nº " + modelo.inDocumento_Numero;
                        else if (regNumerador.teDocumento_Fiscal == "FT")
                            outObs = "FATURA Nº " + modelo.inDocumento_Numero;
                        else if (regNumerador.teDocumento_Fiscal == "PF")
                            outObs = "PRÓ-FORMA Nº " + modelo.inDocumento_Numero;
                        else
                            outObs = "Nº " + modelo.inDocumento_Numero;

                        decimal nmCredito = 0;
                        decimal nmDebito = 0;

                        // Credit and debit are filled independently from the two numerator flags.
                        if (regNumerador.loCredito)
                            nmCredito = modelo.moTotal_Liquido;
                        if (regNumerador.loDebito)
                            nmDebito = modelo.moTotal_Liquido;

                        // Same history entry as in the other creation methods, written through a
                        // logic object built with con.
                        tbCCCliHistorico_Model modelCliHistorico = new tbCCCliHistorico_Model()
                        {
                            teDocTipo = modelo.teDocumento_Tipo,
                            inDocNumero = modelo.inDocumento_Numero,
                            teDocNumExterno = modelo.inDocumento_Numero.ToString(),
                            dhDatEmissao = DateTime.Now,
                            dhDatVencimento = DateTime.Now.AddDays(modelCondPag.byValor),
                            byConPagamento = Convert.ToInt16(modelo.byCondicao_Pagamento),
                            inCliente = modelo.inCliente,
                            inEntidade = modelo.inEntidade,
                            teDescricao = outObs,
                            byFuncionario = modelOperador.inFuncionario,
                            inViatura = 0,
                            byRubrica = 0,
                            meImprimir = "",
                            moCredito = nmCredito,
                            moDebito = nmDebito,
                            moBruto = modelo.moTotal_Mercadoria,
                            moLiquido = modelo.moTotal_Liquido,
                            loDesLiquido = false,
                            nuDesPercentagem = 0,
                            moDesValor = 0,
                            moTotal = modelo.moTotal_Liquido,
                            moValPago = 0,
                            loLiquidacao = false,
                            loLiquidado = true,
                            inOrdem = 0,
                            loLetras = false,
                            teLetTipo = "",
                            inLetNumero = 0,
                            teLetConta = "",
                            byLetSeccao = 0,
                            byOperador_Numero = (int)modelo.byOperador,
                            teOperador_Nome = modelOperador.teNome,
                            teOperador_Chave = modelOperador.teChave,
                            teValor_Extenso = "",
                            teComplementar_Tipo = "",
                            inComplementar_Numero = 0,
                            teContrapartida_Tipo = "",
                            inContrapartida_Numero = 0,
                            dhData_Liquidacao = DateTime.Now,
                            inTesouraria_Numero = 0,
                            byFilial = (int)modelo.byFilial,
                            dhData_Execucao = DateTime.Now,
                            loMensagem_Imprime = false,
                            moRetencao = 0,
                            teDocumento_Fornecedor = "",
                            inExportacao = 0,
                            loPredatados = false,
                            loInapto = false,
                            byTipo = (int)modelo.byTipo,
                            inMoeda = 0,
                            nuCambio = 1,
                            teCodigo_Unico = "",
                            dhData_Transferencia = DateTime.Now,
                            nuPontosUsados = 0,
                        };


                        // Adiciona Cli historico
                        adicionaRegistoHistorico = new tbCCCliHistorico_Logic(con).AdicionaRegisto(modelCliHistorico, out string saiMsgHistorico);
                        // Failure returns 0 with the header, series counter and lines already
                        // saved.
                        if (!adicionaRegistoHistorico)
                        {
                            saiMensagem = "Não foi possível gravar o documento (Adiciona Historico)." + saiMsgHistorico;
                            return 0;
                        }
                    }

                    //meios liquidacao no historico
                    if (regNumerador.loFinanceiro && regNumerador.loConMeiPagamento)
                    {
                        // Payment movements are written only when the numerator is financial and
                        // flagged loConMeiPagamento; meiosPagamento must then be non-null.
                        foreach (var meio in meiosPagamento)
                        {
                            var meioLiqLogic = new tbMeiLiquidacao_Logic(con);
                            var meioLiq = meioLiqLogic.DevolveRegistos(Convert.ToInt16(meio.Item1)).FirstOrDefault();

                            var movDocLogic = new tbConDocumentos_Logic(con);
                            var modelMovDoc = movDocLogic.DevolveRegistos("", meioLiq.byMovimento).FirstOrDefault();

                            var tbOperadoresLogic = new Logic.GestocSistema.tbOperadores_Logic(con);
                            var modelOperador = tbOperadoresLogic.DevolveRegistos("", modelo.byOperador).FirstOrDefault();

                            decimal nmDebito = 0;
                            decimal nmCredito = 0;
                            // Only loCredito set gives moCredito, only loDebito set gives
                            // moDebito, neither fills both, both fill neither.
                            if (!regNumerador.loCredito)
                                nmDebito = meio.Item2;
                            if (!regNumerador.loDebito)
                                nmCredito = meio.Item2;
                            // Here inCCNumero is modelo.inDocumento_Numero, since the numerator
                            // row no longer carries the issued number in this method.
                            tbConMovimentos_Model modelMeiLiq = new tbConMovimentos_Model()
                            {
                                teMovTipo = modelMovDoc.teCodigo,
                                inMovNumero = modelMovDoc.inNumerador + 1,
                                teMovNumExterno = "",
                                teDescricao = modelo.teDocumento_Tipo + " Nº " + modelo.inDocumento_Numero,
                                teConta = meioLiq.teConta,
                                teConDescricao = meioLiq.teConDescricao,
                                bySeccao = meioLiq.bySeccao,
                                teSecDescricao = meioLiq.teSecDescricao,
                                byRubrica = modelMovDoc.byRubrica,
                                teRubDescricao = modelMovDoc.teRubDescricao,
                                byGrupo = modelMovDoc.byGrupo,
                                teGruDescricao = modelMovDoc.teGruDescricao,
                                teEntTipo = "C",
                                inEntNumero = modelo.inEntidade,
                                teEntNome = modelo.teNome,
                                teComplementares = "",
                                moDebito = nmDebito,
                                moCredito = nmCredito,
                                moSaldo = 0,
                                moNumerario = 0,
                                loEfectivo = true,
                                dhDatEfectivacao = DateTime.Now,
                                inAleDias = 0,
                                loReconciliado = false,
                                inDocReconciliacao = 0,
                                loDebitar = false,
                                loCaixa = modelMovDoc.loCaixa,
                                loBancos = modelMovDoc.loBancos,
                                loTransferencia = modelMovDoc.loTransferencia,
                                loTransferido = false,
                                loPagamento = meioLiq.loPagamento,
                                loDocumentado = false,
                                loDevolvido = false,
                                dhData = DateTime.Now,
                                dhHora = DateTime.Now,
                                dhDatDocumento = DateTime.Now,
                                dhData_Execucao = DateTime.Now,
                                dhDatMovimento = DateTime.Now,
                                dhDatValor = DateTime.Now,
                                inCabNumero = 0,
                                teCabTipo = "",
                                teDocTipo = modelo.teDocumento_Tipo,
                                inDocNumero = modelo.inDocumento_Numero,
                                teDevTipo = "",
                                inDevNumero = 0,
                                byOperador = (int)modelo.byOperador,
                                byPerfil = meioLiq.byPerfil,
                                loLetra = meioLiq.loLetra,
                                teLetTipo = "",
                                inLetNumero = 0,
                                inViatura = 0,
                                byFuncionario = modelOperador.inFuncionario,
                                inCatDias = 0,
                                teCCTipo = modelo.teDocumento_Tipo,
                                inCCNumero = modelo.inDocumento_Numero,
                                byFilial = (int)modelo.byFilial,
                                inDocDocumentacao = 0,
                                teTransferencia_Tipo = "",
                                inTransferencia_Numero = 0,
                                inExportacao = modelo.inExportacao,
                                loInapto = false,
                                inMoeda = 0,
                                nuCambio = 1,
                                nuCambio_Actual = 0
                            };

                            // Adiciona Meios Liquidacao
                            adicionaRegistoMeiosLiq = new tbConMovimentos_Logic(con).AdicionaRegisto(modelMeiLiq, out string saiMsgMeiLiquidacao);
                            if (!adicionaRegistoMeiosLiq)
                            {
                                saiMensagem = "Não foi possível gravar o documento (Adiciona Meios Liquidacao)." + saiMsgMeiLiquidacao;
                                return 0;
                            }

                            // The movement document's counter is saved as the value used by the
                            // movement just stored.
                            tbConDocumentos_Model modelConDocumentos = new tbConDocumentos_Model()
                            {
                                teCodigo = modelMovDoc.teCodigo,
                                byNumero = modelMovDoc.byNumero,
                                inNumerador = modelMovDoc.inNumerador + 1
                            };

                            // A failed counter update returns 0 with that movement already
                            // written.
                            var retornoMovDocsUpd = new tbConDocumentos_Logic().AtualizaRegisto(modelConDocumentos, out string saiMsgUpdMovDocs);
                            if (!retornoMovDocsUpd)
                            {
                                saiMensagem = "Não foi possível gravar o documento (Atualiza Registo Meios Liquidacao)." + saiMsgUpdMovDocs + saiMsgMeiLiquidacao;
                                return 0;
                            }
                        }


                    }
                    //pendentes no historico
                    if (regNumerador.loFinanceiro && regNumerador.loPendente)
                    {
                        // Obtenção dos dados de Meios Liquidação referente ao mov do meio liquidação
                        var tbMeiLiquidacaoLogic = new tbMeiLiquidacao_Logic(con);
                        // The pending entry's account and section come from the header's
                        // nmMeioLiquidacao.
                        var modelMeiLiquidacao = tbMeiLiquidacaoLogic.DevolveRegistos(Convert.ToInt16(modelo.nmMeioLiquidacao)).FirstOrDefault();

                        var tbCCCliPendentesCodigoLogic = new tbCCCliPendentes_Logic(con);
                        // inOrdem for the pending entry is the current maximum code plus one.
                        var numeroPendente = tbCCCliPendentesCodigoLogic.GetMaxInCodigo();
                        tbCCCliPendentes_Model modelCliPendentes = new tbCCCliPendentes_Model()
                        {
                            teDocTipo = modelo.teDocumento_Tipo,
                            inDocNumero = modelo.inDocumento_Numero,
                            teDocNumExterno = modelo.inDocumento_Numero.ToString(),
                            teConta = modelMeiLiquidacao.teConta,
                            bySeccao = modelMeiLiquidacao.bySeccao,
                            inCliente = modelo.inCliente,
                            inEntidade = modelo.inEntidade,
                            dhDatEmissao = modelo.dhData_Emissao,
                            dhDatVencimento = modelo.dhData_Vencimento,
                            teDescricao = modelo.teDocumento_Tipo + " Nº " + modelo.inDocumento_Numero,
                            moValor = modelo.moTotal_Liquido,
                            moLiquido = modelo.moTotal_Mercadoria,
                            moPendente = modelo.moTotal_Liquido,
                            inOrdem = numeroPendente + 1,
                            teDocumentos_Liquidacao = regNumerador.teDocumentos_Liquidacao,
                            loLetras = false,
                            moPago = 0,
                            byFilial = (int)modelo.byFilial,
                            dhData_Execucao = DateTime.Now,
                            loPredatados = false,
                            byTipo = (int)modelo.byTipo,
                            inMoeda = 0,
                            nuCambio = 1
                        };

                        // Pending insert failure returns 0 after every earlier record is kept.
                        adicionaRegistoPendentes = new tbCCCliPendentes_Logic(con).AdicionaRegisto(modelCliPendentes, out string saiMsgPendentes);
                        if (!adicionaRegistoPendentes)
                        {
                            saiMensagem = "Não foi possível gravar o documento (Adiciona Pendentes)." + saiMsgPendentes;
                            return 0;
                        }
                    }

                    // Assinar Documento
                    if (regNumerador.loAssinatura)
                    {
                        // Signing failures and exceptions are logged only; the document is still
                        // returned with its number.
                        bool retAssinatura = true;

                        try
                        {
                            //Assinatura
                            var codice = new Logic.DllGestoc.Codice_0047501(con);
                            // The signer's out message stays in saiMensagem until the "OK" below
                            // overwrites it.
                            retAssinatura = codice.AssinaDocumento(modelo.inDocumento_Numero, modelo.teDocumento_Tipo, out saiMensagem);

                            if (!retAssinatura)
                                WriteLog($"Erro Generico Assinar Documento: {modelo.teDocumento_Tipo}-{modelo.inDocumento_Numero} {saiMensagem}");
                            else
                                WriteLog($"Resultado OK Assinar Documento: {modelo.teDocumento_Tipo}-{modelo.inDocumento_Numero} {saiMensagem}");
                        }
                        catch (Exception exc)
                        {
                            WriteLog($"Erro Grave Assinar Documento: {modelo.teDocumento_Tipo}-{modelo.inDocumento_Numero} {exc.Message}");

                        }
                    }


                    // With no QR step in this method, success follows straight after signing.
                    saiMensagem = "OK";
                    return numerador;
                }

               
                    // Reached only when the header insert failed; saiMensagem then holds what the
                    // DAL set through ref, and nothing is unblocked here.
                    return 0;
            }
            catch (Exception e)
            {
                // Catches errors from any unguarded step, such as a missing operator or payment
                // condition row.
                saiMensagem = "Não foi possível gravar o documento (Erro Generico-0.1)." + e.Message;
                return 0;
            }
        }
        /// <summary>
        /// Appends one line to a daily log under C:\Logs named Log-Ass- followed by the date as
        /// dd-MM-yyyy and .txt. It is used by the signing steps. The folder and file are created
        /// when missing, and exceptions are not caught here, so they reach the caller.
        /// </summary>
        public static void WriteLog(string strLog)
        {
            FileStream objFilestream;
            DirectoryInfo objDirectoryInfo = null;
            FileInfo objFileInfo;
            var strLogPath = @"C:\Logs\";
            // DateTime.Today gives one file per calendar day; every call on the same day appends
            // to the same file.
            strLogPath = strLogPath + "Log-Ass-" + DateTime.Today.ToString("dd-MM-yyyy") + ".txt";
            objFileInfo = new FileInfo(strLogPath);
            // Creating the directory before the file is required, since FileInfo.Create fails when
            // the folder does not exist.
            objDirectoryInfo = new DirectoryInfo(objFileInfo.DirectoryName);

            //Verifica se a pasta existe --> se não ela é criada
            if (!objDirectoryInfo.Exists)
                objDirectoryInfo.Create();

            // A new file is created and opened for writing; an existing one is opened in Append
            // mode so earlier entries are kept.
            if (!objFileInfo.Exists)
                //Se o ficheiro não existe é criado e aberto
                objFilestream = objFileInfo.Create();
            else
                //Abertura do ficheiro
                objFilestream = new FileStream(strLogPath, FileMode.Append);

            //Vai escrever no ficheiro a mensagem
            var objWriter = new StreamWriter(objFilestream);
            // WriteLine adds the message followed by a line break, so each call produces one line.
            objWriter.WriteLine(strLog);
            // Closing the writer flushes the text and closes the underlying FileStream as well.
            objWriter.Close();
        }

        /// <summary>
        /// Vai obter o número de registos da tbVendas_Cabecalhos
        /// </summary>
        public int DevolveNumeroRegistos(List<string> tiposDoc, List<int> estados, string matricula)
        {
            // Counts headers matching the given types, states and plate directly in the DAL,
            // without a query file.
            return tbVendasCabecalhosDal.DevolveNumeroRegistos(tiposDoc, estados, matricula);
        }
        public int DevolveNumeroRegistosByContribuinte(string contribuinte, string teDocumento)
        {
            // Count of headers of one document type for a taxpayer number.
            return tbVendasCabecalhosDal.DevolveNumeroRegistosByContribuinte(contribuinte, teDocumento);
        }
        public int DevolveNumeroRegistosByContacto(string contacto, string teDocumento)
        {
            // Count of headers of one document type for a contact.
            return tbVendasCabecalhosDal.DevolveNumeroRegistosByContacto(contacto, teDocumento);
        }
        public int DevolveNumeroRegistosByEmail(string email, string teDocumento)
        {
            // Count of headers of one document type for an email address.
            return tbVendasCabecalhosDal.DevolveNumeroRegistosByEmail(email, teDocumento);
        }

        /// <summary>
        /// Stores signature data on an existing header. It loads the current record by the model's
        /// type and number, copies teAssinatura, teAssinatura_Dados and inVersao onto it, and
        /// writes the whole record back. It returns false with a message when the header is
        /// missing, the save fails or an exception is thrown.
        /// </summary>
        public bool AssinaDocumento(tbVendas_Cabecalhos_Model modelo, out string saiMensagem)
        {
            // This instance uses the default constructor, so it saves through the
            // "Global_ConnectionZensazo" connection rather than con.
            var logic = new tbVendas_Cabecalhos_Logic();
            // The lookup uses this instance's connection, with every filter except type and number
            // left empty, MinValue, zero or null.
            var umRegisto = DevolveRegistos(new List<int>(), false, new List<string>() { modelo.teDocumento_Tipo }, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, modelo.inDocumento_Numero, string.Empty, 0, 0, out int totalPaginas, string.Empty, string.Empty,0,0,null,null,null, string.Empty,null, string.Empty, string.Empty, null, null,string.Empty,string.Empty).FirstOrDefault();
            var retorno = true;
            saiMensagem = "OK";
            // No header for that type and number gives false with a message naming both keys.
            if (umRegisto == null)
            {
                saiMensagem = "Não existe nenhum documento com este tipo e número." + "| Tipo - " + modelo.teDocumento_Tipo + " | Numero - " + modelo.inDocumento_Numero;
                return false;
            }

            // Only these three fields come from the caller's model; everything else keeps the
            // values just loaded.
            umRegisto.teAssinatura = modelo.teAssinatura;
            umRegisto.teAssinatura_Dados = modelo.teAssinatura_Dados;
            umRegisto.inVersao = modelo.inVersao;
            try
            {
                // Saves through the instance created above, so its failure message becomes
                // saiMensagem.
                retorno = logic.AlteraRegisto(umRegisto, out string outMsg);
                if (!retorno)
                {
                    saiMensagem = outMsg;
                    retorno = false;
                }
            }
            catch (Exception exc)
            {
                saiMensagem = exc.Message;
                retorno = false;
            }

            // True only when the save succeeded; saiMensagem then keeps the "OK" set before the
            // lookup.
            return retorno;
        }

        /// <summary>
        /// Cancels a sale. It writes a removal record in the history database and, for financial
        /// document types, copies the header and its sale lines there. It then deletes the
        /// document's cash movements, its lines and its header. The result is the header delete's
        /// result, with false also returned when the history header cannot be created.
        /// </summary>
        public bool AnularVenda(tbVendas_Cabecalhos_Model modelo, int byOperador, string motivo, out string saiMensagem)
        {
            //tbVendas_Cabecalhos_Model modelo na verdade é o regvenda
            bool apagarRegVenda = false;

            //aceder ao numerador do documento
            var tbCCCliDocumentosLogic = new tbCCCliDocumentos_Logic(con);
            // The numerator row for the document type supplies loFinanceiro, which decides whether
            // the history copy is made.
            var regCCCliDoc = tbCCCliDocumentosLogic.DevolveRegistos(modelo.teDocumento_Tipo).FirstOrDefault();

            //aceder aos movimentos
            var tbConMovimentosLogic = new tbConMovimentos_Logic(con);
            // Movements are found by the document's number and type; all of them are deleted
            // later.
            var listaRegMovimentos = tbConMovimentosLogic.DevolveRegistos("", 0, modelo.inDocumento_Numero, modelo.teDocumento_Tipo).ToList();

            //aceder as linhas
            var tbVendasLinhasLogic = new tbVendas_Linhas_Logic(con);
            // Only tbVendas_Linhas is read here, whatever the document's byTipo.
            var listaLinhas = tbVendasLinhasLogic.DevolveRegistos(0, modelo.inDocumento_Numero, modelo.teDocumento_Tipo, "", "", 0, "").ToList();

            //aceder ao cabecalho
            var tbVendasCabecalhosLogic = new tbVendas_Cabecalhos_Logic(con);
            // A second instance with the same con loads the header; unlike the other lookups in
            // this class, pagina is 1 here.
            var cabecalho = tbVendasCabecalhosLogic.DevolveRegistos(new List<int>(), false, new List<string>() { modelo.teDocumento_Tipo }, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, modelo.inDocumento_Numero, string.Empty, 1, 0,out int totalPaginas, string.Empty, string.Empty, 0, 0, null, null, null, string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, string.Empty).FirstOrDefault();

            //vamos criar o registo da remoção
            var logicConfigurador = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();
            // History records go through a separate connection read from the
            // Global_ConnectionHistorico setting, not through con.
            var historicoConString = logicConfigurador.DevolveRegistoUnico("Global_ConnectionHistorico").Valor;
            // The removal record keeps who removed the document and when, plus the document's
            // date, keys, total and liquidated flag.
            var modelRemocao = new Model.GestocHistorico.tbRemocoes_Model()
            {
                dhData = DateTime.Now,
                byOperador = byOperador,
                dhData_Documento = cabecalho.dhData_Emissao,
                inDocumento_Numero = cabecalho.inDocumento_Numero,
                teDocumento_tipo = cabecalho.teDocumento_Tipo,
                moTotal = cabecalho.moTotal_Liquido,
                loLiquidado = cabecalho.loLiquidado
            };
            var tbRemocoesLogic = new Logic.GestocHistorico.tbRemocoes_Logic(historicoConString);
            // The removal record is written for every document type, and its message becomes
            // saiMensagem.
            bool criaRegistoRemocoes = tbRemocoesLogic.AdicionaRegisto(modelRemocao, out saiMensagem);

            // The history copy happens only for a financial document type when the removal record
            // was stored; in every other case the method goes straight to the deletions below.
            if (regCCCliDoc.loFinanceiro && criaRegistoRemocoes)
            {
                //o documento tinha efeitos na cc do cliente

                //criar o cabecalho no historico
                var modelHistorico = new Model.GestocHistorico.tbVendas_CabecalhoHistorico_Model()
                {
                    byArmazem = cabecalho.byArmazem,
                    byCondicao_Pagamento = cabecalho.byCondicao_Pagamento,
                    byExpedicao = cabecalho.byExpedicao,
                    byFilial = cabecalho.byFilial,
                    byMoeda = cabecalho.byMoeda,
                    byOperador = cabecalho.byOperador,
                    byRubrica = cabecalho.byRubrica,
                    byTipo = cabecalho.byTipo,
                    byVendedor = cabecalho.byVendedor,
                    byOperador_Alteracao = (short)byOperador,
                    dhData_Alteracao = DateTime.Now,
                    dhComissoes = cabecalho.dhComissoes,
                    dhData_Carga = cabecalho.dhData_Carga,
                    dhData_Descarga = cabecalho.dhData_Descarga,
                    dhData_Emissao = cabecalho.dhData_Emissao,
                    dhData_Execucao = cabecalho.dhData_Execucao,
                    dhData_Fim = cabecalho.dhData_Fim,
                    dhData_Inicio = cabecalho.dhData_Inicio,
                    dhData_Liquidacao = cabecalho.dhData_Liquidacao,
                    dhData_Prevista_Entrega = cabecalho.dhData_Prevista_Entrega,
                    dhData_Prevista_Reparacao = cabecalho.dhData_Prevista_Reparacao,
                    dhData_Sinistro = cabecalho.dhData_Sinistro,
                    dhData_Vencimento = cabecalho.dhData_Vencimento,
                    dhHora_Carga = cabecalho.dhHora_Carga,
                    dhHora_Descarga = cabecalho.dhHora_Descarga,
                    dhHora_Prevista_Reparacao = cabecalho.dhHora_Prevista_Reparacao,
                    dhHora_Sinistro = cabecalho.dhHora_Sinistro,
                    inAutorizador = cabecalho.inAutorizador,
                    inCanal_Venda = cabecalho.inCanal_Venda,
                    inCentro = cabecalho.inCentro,
                    inCliente = cabecalho.inCliente,
                    inDocumento_Numero = cabecalho.inDocumento_Numero,
                    inEntidade = cabecalho.inEntidade,
                    inEquipamento = cabecalho.inEquipamento,
                    inEstado = cabecalho.inEstado,
                    inExportacao = cabecalho.inExportacao,
                    inFecho_Numero = cabecalho.inFecho_Numero,
                    inMotivo_Isencao = cabecalho.inMotivo_Isencao,
                    inPrecos_Imprimiu = cabecalho.inPrecos_Imprimiu,
                    inProduzido = cabecalho.inProduzido,
                    inRota = cabecalho.inRota,
                    inTesouraria_Numero = cabecalho.inTesouraria_Numero,
                    inTipo_Servico = cabecalho.inTesouraria_Numero,
                    inVersao = cabecalho.inVersao,
                    loEnviado = cabecalho.loEnviado,
                    loImprime = cabecalho.loImprime,
                    loLiquidado = cabecalho.loLiquidado,
                    loMostrar_Mensagem_Outras_Isencoes = cabecalho.loMostrar_Mensagem_Outras_Isencoes,
                    loProducao_Terminada = cabecalho.loProducao_Terminada,
                    loRecepcao = cabecalho.loRecepcao,
                    loStock_Confirmado = cabecalho.loStock_Confirmado,
                    loTransporte_Imprime = cabecalho.loTransporte_Imprime,
                    meDescricao_Sinistro = cabecalho.meDescricao_Sinistro,
                    meGarantia = cabecalho.meGarantia,
                    meLocal_Sinistro = cabecalho.meLocal_Sinistro,
                    meMensagem = cabecalho.meMensagem,
                    meObservacoes = cabecalho.meObservacoes,
                    meRosto = cabecalho.meRosto,
                    meTrabalhos_Efectuar = cabecalho.meTrabalhos_Efectuar,
                    moAcerto = cabecalho.moAcerto,
                    moAdiantamento = cabecalho.moAdiantamento,
                    moMontagem_Friso_Valor = cabecalho.moMontagem_Friso_Valor,
                    moReferencia_Vidro_Valor = cabecalho.moReferencia_Vidro_Valor,
                    moRetencao = cabecalho.moRetencao,
                    moTotal_Descontado = cabecalho.moTotal_Descontado,
                    moTotal_Desconto = cabecalho.moTotal_Desconto,
                    moTotal_Iva = cabecalho.moTotal_Iva,
                    moTotal_Iva_Portes = cabecalho.moTotal_Iva_Portes,
                    moTotal_Liquido = cabecalho.moTotal_Liquido,
                    moTotal_Mercadoria = cabecalho.moTotal_Mercadoria,
                    moTotal_Portes = cabecalho.moTotal_Portes,
                    moTotal_Servicos_Externos = cabecalho.moTotal_Servicos_Externos,
                    moTotal_Servicos_Internos = cabecalho.moTotal_Servicos_Internos,
                    moVidro_Origem_Valor = cabecalho.moVidro_Origem_Valor,
                    nuCambio = cabecalho.nuCambio,
                    nuDesconto_Comercial = cabecalho.nuDesconto_Comercial,
                    teAlteracoes = cabecalho.teAlteracoes,
                    teAssinatura = cabecalho.teAssinatura,
                    teAssinatura_Dados = cabecalho.teAssinatura_Dados,
                    teCausa_Sinistro = cabecalho.teCausa_Sinistro,
                    teCodigo_Identificacao_AT = cabecalho.teCodigo_Identificacao_AT,
                    teCodigo_Postal = cabecalho.teCodigo_Postal,
                    teCodigo_Unico = cabecalho.teCodigo_Unico,
                    teContacto = cabecalho.teContacto,
                    teContribuinte = cabecalho.teContribuinte,
                    teDocumento_Tipo = cabecalho.teDocumento_Tipo,
                    teEncomenda = cabecalho.teEncomenda,
                    teEntidade_Facturacao = cabecalho.teEntidade_Facturacao,
                    teExpedicao_Descricao = cabecalho.teExpedicao_Descricao,
                    teExportacao_Pagamentos = cabecalho.teExportacao_Pagamentos,
                    teFecho_Tipo = cabecalho.teFecho_Tipo,
                    teFuncionarios = cabecalho.teFuncionarios,
                    teLocalidade = cabecalho.teLocalidade,
                    teLocal_Carga = cabecalho.teLocal_Carga,
                    teLocal_Descarga = cabecalho.teLocal_Descarga,
                    teLocal_Reparacao = cabecalho.teLocal_Reparacao,
                    teMail = cabecalho.teMail,
                    teMorada = cabecalho.teMorada,
                    teNome = cabecalho.teNome,
                    teParametros_Sinistro = cabecalho.teParametros_Sinistro,
                    teProcesso = cabecalho.teProcesso,
                    teQuilometros = cabecalho.teQuilometros,
                    teReboque_Matricula = cabecalho.teReboque_Matricula,
                    teReboque_Quilometros_Final = cabecalho.teReboque_Quilometros_Final,
                    teReboque_Quilometros_Inicial = cabecalho.teReboque_Quilometros_Inicial,
                    teReferencia_Vidro = cabecalho.teReferencia_Vidro,
                    teRequisicao = cabecalho.teRequisicao,
                    teResumo = cabecalho.teResumo,
                    teTelefone = cabecalho.teTelefone,
                    teTelemovel = cabecalho.teTelemovel,
                    teMotivo_Anulacao = motivo,
                    teTipo = "Remoção"
                };

                // The header copy goes into the history database with teTipo "Remoção" and the
                // given motivo as teMotivo_Anulacao.
                var tbVendasCabecalhoHistoricoLogic = new Logic.GestocHistorico.tbVendas_CabecalhoHistorico_Logic(historicoConString);

                // A positive result is the id of the history header; the lines below use it as
                // inCodigo_Alteracao.
                int numRegHistorico = tbVendasCabecalhoHistoricoLogic.AdicionaRegisto(modelHistorico, out saiMensagem, null);

                if (numRegHistorico > 0)
                {
                    //criar as linhas no historico
                    // Meter na List das linhas em questão
                    var listLinhasHistorico = new List<Model.GestocHistorico.tbVendas_LinhasHistorico_Model>();
                    // Each sale line becomes a history line linked to that id. The fields are
                    // copied as loaded, with several numeric fields narrowed to short.
                    foreach (var linha in listaLinhas)
                    {
                        var linhaHistorico = new Model.GestocHistorico.tbVendas_LinhasHistorico_Model()
                        {
                            inCodigo_Alteracao = numRegHistorico,
                            byArmazem = (short)linha.byArmazem,
                            byCompras_Tipo = (short)linha.byCompras_Tipo,
                            byFilial = (short)linha.byFilial,
                            byIntegracao_Tipo = (short)linha.byFilial,
                            byOperador = (short)linha.byOperador,
                            byPosto_Integrador = (short)linha.byPosto_Integrador,
                            byVendedor = (short)linha.byVendedor,
                            dhData = linha.dhData,
                            dhData_Execucao = linha.dhData_Execucao,
                            dhData_Hora = linha.dhData_Hora,
                            inArtigo = linha.inArtigo,
                            inCentro = linha.inCentro,
                            inCodigo = linha.inCodigo,
                            inCompras_Codigo = linha.inCompras_Codigo,
                            inCompra_Fornecedor = linha.inCompra_Fornecedor,
                            inCompra_Numero = linha.inCompra_Numero,
                            inDocumento_Numero = linha.inDocumento_Numero,
                            inEncomenda_Codigo = linha.inEncomenda_Codigo,
                            inEncomenda_Numero = linha.inEncomenda_Numero,
                            inEntidade = linha.inEntidade,
                            inEquivalencia_Externa = linha.inEquivalencia_Externa,
                            inFuncionario = linha.inFuncionario,
                            inGuia_Codigo = linha.inGuia_Codigo,
                            inGuia_Numero = linha.inGuia_Numero,
                            inMotivo_Isencao = linha.inMotivo_Isencao,
                            inNumero_Linha = linha.inNumero_Linha,
                            inProduzido = linha.inProduzido,
                            inViatura = linha.inViatura,
                            loAcumulacao = linha.loAcumulacao,
                            loComprado = linha.loComprado,
                            loDocumento_Entrada = linha.loDocumento_Entrada,
                            loDocumento_Saida = linha.loDocumento_Saida,
                            loEncomenda_Entrada = linha.loEncomenda_Entrada,
                            loEncomenda_Saida = linha.loEncomenda_Saida,
                            loEnviado = linha.loEnviado,
                            loGenerico = linha.loGenerico,
                            loGuia_Entrada = linha.loGuia_Entrada,
                            loGuia_Saida = linha.loGuia_Saida,
                            loIntegrado = linha.loIntegrado,
                            loMovimentou_Stock = linha.loMovimentou_Stock,
                            loNumero_Serie = linha.loNumero_Serie,
                            loProducao = linha.loProducao,
                            loRequisitar = linha.loRequisitar,
                            loSeparados = linha.loSeparados,
                            loServico_Externo = linha.loServico_Externo,
                            loServico_Interno = linha.loServico_Interno,
                            loStock = linha.loStock,
                            moCompra_Preco = linha.moCompra_Preco,
                            moDesconto_Comercial_Total_Valor = linha.moDesconto_Comercial_Total_Valor,
                            moDesconto_Comercial_Unitario_Valor = linha.moDesconto_Comercial_Unitario_Valor,
                            moDesconto_Linha_Total_Valor = linha.moDesconto_Linha_Total_Valor,
                            moDesconto_Linha_Unitario_Valor = linha.moDesconto_Linha_Unitario_Valor,
                            moDesconto_Total_Valor = linha.moDesconto_Total_Valor,
                            moDesconto_Unitario_Valor = linha.moDesconto_Unitario_Valor,
                            moIva_Total_Valor = linha.moIva_Total_Valor,
                            moIva_Unitario_Valor = linha.moIva_Unitario_Valor,
                            moPreco_Medio = linha.moPreco_Medio,
                            moPreco_Total_Bruto = linha.moPreco_Total_Bruto,
                            moPreco_Total_Descontado = linha.moPreco_Total_Descontado,
                            moPreco_Total_Descontado_Com_Iva = linha.moPreco_Total_Descontado_Com_Iva,
                            moPreco_Total_Liquido = linha.moPreco_Total_Liquido,
                            moPreco_Unitario_Bruto = linha.moPreco_Unitario_Bruto,
                            moPreco_Unitario_Bruto_Com_Iva = linha.moPreco_Unitario_Bruto_Com_Iva,
                            moPreco_Unitario_Bruto_Real = linha.moPreco_Unitario_Bruto_Real,
                            moPreco_Unitario_Bruto_Unico = linha.moPreco_Unitario_Bruto_Unico,
                            moPreco_Unitario_Descontado = linha.moPreco_Unitario_Descontado,
                            moPreco_Unitario_Liquido = linha.moPreco_Unitario_Liquido,
                            moRetencao = linha.moRetencao,
                            nuAltura = linha.nuAltura,
                            nuCompra_Desconto = linha.nuCompra_Desconto,
                            nuDesconto_Comercial_Percentagem = linha.nuDesconto_Comercial_Percentagem,
                            nuDesconto_Linha_Percentagem = linha.nuDesconto_Linha_Percentagem,
                            nuDesconto_Linha_Primeiro_Percentagem = linha.nuDesconto_Linha_Primeiro_Percentagem,
                            nuDesconto_Linha_Proposta_Percentagem = (float)linha.nuDesconto_Linha_Proposta_Percentagem,
                            nuDesconto_Linha_Quarto_Percentagem = linha.nuDesconto_Linha_Quarto_Percentagem,
                            nuDesconto_Linha_Quinto_Percentagem = linha.nuDesconto_Linha_Quinto_Percentagem,
                            nuDesconto_Linha_Segundo_Percentagem = linha.nuDesconto_Linha_Segundo_Percentagem,
                            nuDesconto_Linha_Terceiro_Percentagem = linha.nuDesconto_Linha_Terceiro_Percentagem,
                            nuDesconto_Percentagem = linha.nuDesconto_Percentagem,
                            nuIva_Taxa = linha.nuIva_Taxa,
                            nuLargura = linha.nuLargura,
                            nuQuantidade = linha.nuQuantidade,
                            nuRetencao_Taxa = linha.nuRetencao_Taxa,
                            nuSeparados_Quantidade = linha.nuSeparados_Quantidade,
                            nuTempo = linha.nuTempo,
                            teArtigo_Codigo = linha.teArtigo_Codigo,
                            teComplementar_Marca = linha.teComplementar_Marca,
                            teComplementar_Referencia = linha.teComplementar_Referencia,
                            teComplementar_Serie = linha.teComplementar_Serie,
                            teCompra_Tipo = linha.teCompra_Tipo,
                            teDescricao = linha.teDescricao,
                            teDocumento_Tipo = linha.teDocumento_Tipo,
                            teEncomenda_Tipo = linha.teEncomenda_Tipo,
                            teGuia_Tipo = linha.teGuia_Tipo,
                            tePosicao = linha.tePosicao,
                            teProcesso = linha.teProcesso,
                            teReferencia = linha.teReferencia,
                            teReferencia_Fornecedor = linha.teReferencia_Fornecedor,
                            teRequisicao = linha.teRequisicao,
                            teTempos = linha.teTempos,
                            teUnidade = linha.teUnidade
                        };
                        listLinhasHistorico.Add(linhaHistorico);
                    }
                    var ligaLinhasHistorico = new Logic.GestocHistorico.tbVendas_LinhasHistorico_Logic(historicoConString);
                    // All history lines go in one call; its result is not checked, and its message
                    // is later replaced by the header delete message.
                    ligaLinhasHistorico.AdicionaLinha(listLinhasHistorico, out saiMensagem);
                }
                else
                {
                    // Without a history header the method stops with false before deleting
                    // anything.
                    saiMensagem = "Não foi possível criar o documento. Erro:" + saiMensagem;
                    apagarRegVenda = false;
                    return apagarRegVenda;
                }
            }

            // Each movement is deleted by its type and number only, and each result is ignored.
            foreach (var itemMov in listaRegMovimentos)
            {
                var modelMovs = new Model.Zensazo.tbConMovimentos_Model()
                {
                    teMovTipo = itemMov.teMovTipo,
                    inMovNumero = itemMov.inMovNumero
                };

                tbConMovimentosLogic.ApagaRegisto(modelMovs, out string saiMsg);
            }

            //apagar ligas a Linhas
            foreach (var lin in listaLinhas)
            {
                // Lines are deleted by inCodigo plus the document keys, one call per line, with
                // results ignored.
                var modelLinhas = new Model.Zensazo.tbVendas_Linhas_Model()
                {
                    inCodigo = lin.inCodigo,
                    teDocumento_Tipo = lin.teDocumento_Tipo,
                    inDocumento_Numero = lin.inDocumento_Numero
                };

                // A line that fails to delete does not stop the loop or the header delete.
                tbVendasLinhasLogic.ApagaLinha(modelLinhas, out string saiMsg);
            }

            //apagar cabecalho
            var modelCabecalho = new Model.Zensazo.tbVendas_Cabecalhos_Model()
            {
                inDocumento_Numero = cabecalho.inDocumento_Numero,
                teDocumento_Tipo = cabecalho.teDocumento_Tipo
            };
            try
            {
                // The header is deleted by type and number. Its result alone decides the return
                // value, regardless of the earlier deletes.
                var retorno = tbVendasCabecalhosDal.ApagaCabecalho(modelCabecalho, out string saiMsg);
                saiMensagem = saiMsg;
                apagarRegVenda = retorno;
            }
            catch (Exception exc)
            {
                saiMensagem = exc.Message;
                apagarRegVenda = false;
            }
            // True only when the header delete succeeded.
            return apagarRegVenda;
        }

        public List<VendasCabecalhos_Simplificado_Model> DevolveRegistos_Simplificado(int inDocumentoNumero, string teDocumentoTipo)
        {

            // The DAL returns the simplified rows for one type and number.
            List<VendasCabecalhos_Simplificado_Model> list = tbVendasCabecalhosDal.DevolveRegistos_Simplificado(inDocumentoNumero, teDocumentoTipo);

            // Builds new objects that copy only the document number, warehouse and type; any other
            // field the DAL filled keeps its default in the returned list.
            List<VendasCabecalhos_Simplificado_Model> novaList = list.Select(x => new VendasCabecalhos_Simplificado_Model
            {
                inDocumento_Numero = x.inDocumento_Numero,
                byArmazem = x.byArmazem,
                teDocumento_Tipo = x.teDocumento_Tipo
            }).ToList();

            return novaList;
        }

        public bool AlteraCampoFechoTipo(int inDocumento_Numero, string teDocumento_Tipo, int inFecho_Numero, string teFecho_Tipo, out string saiMensagem)
        {
            // Sets the closing type and number on one header directly in the DAL, without loading
            // it first.
            return tbVendasCabecalhosDal.AlteraCampoFechoTipo(inDocumento_Numero, teDocumento_Tipo, inFecho_Numero, teFecho_Tipo, out saiMensagem);
        }
        public bool AlteraObservacoes(int inDocumento_Numero, string teDocumento_Tipo, string teObservacao, out string saiMensagem)
        {
            // Replaces the observations text of one header in a single DAL call.
            return tbVendasCabecalhosDal.AlteraObservacoes(inDocumento_Numero, teDocumento_Tipo, teObservacao, out saiMensagem);
        }


        /// <summary>
        /// Devolve  OR pendentes com tempos details
        /// </summary>
        public List<Model.OfiMaster.OfiOr_Model> DevolveRegistos_OrPendentesTempos(List<int> estados, List<string> documentos, string pesquisa, int filial, DateTime dataFim, int funcionario)
        {
            // Unlike the other searches, this one uses the orPendentesTempos.sql file from the
            // same folder.
            string caminhoQuery = pastaFicheirosSql + "orPendentesTempos.sql";
            return tbVendasCabecalhosDal.DevolveRegistos_OrPendentesTempos(estados, documentos, pesquisa, filial, dataFim, funcionario, caminhoQuery);
        }

        /// <summary>
        /// Obtem o último documento de venda pelo id do artigo
        /// </summary>
        public VendasDocMaisRecenteModel DevolveDocVendaMaisRecenteIdArtigo(int idArtigo, int byArmazem, int idEntidade)
        {
            // Passes the article, warehouse and entity ids to the DAL lookup and returns its
            // single result.
            return tbVendasCabecalhosDal.DevolveDocVendaMaisRecenteIdArtigo(idArtigo, byArmazem, idEntidade);
        }

        /// <summary>
        /// Vai verificar quais os doc numero de documentos de venda que vieram de determinadas compras
        /// </summary>
        public List<int> DevolveNrDocumentoQueVieramCompras(string tipoDoc, List<int> listaNrDocs, string docCompras)
        {
            // Passes the type, the list of numbers and the purchase document type unchanged to the
            // DAL, which returns the matching numbers.
            return tbVendasCabecalhosDal.DevolveNrDocumentoQueVieramCompras(tipoDoc, listaNrDocs, docCompras);
        }

        /// <summary>
        /// Vai verificar quais os documentos de compras de encomendas foram satisfeitos
        /// </summary>
        public List<Tuple<int, string, string>> DevolveDocumentosEncomendasComprasSatisfeita(string documentoComprasEncomenda, List<string> tiposDoc, List<int> numerosDoc, int inEstadoSatisfeito)
        {
            // Passes the purchase order document, the types, the numbers and the satisfied state
            // value to the DAL; each result tuple comes from it unchanged.
            return tbVendasCabecalhosDal.DevolveDocumentosEncomendasComprasSatisfeita(documentoComprasEncomenda, tiposDoc, numerosDoc, inEstadoSatisfeito);
        }

        public bool GuardaUrlFaturaTornevan(int inDocNumero, string teDocTipo, string url, out string saiMensagem)
        {
            // Stores the given URL on the header identified by number and type.
            return tbVendasCabecalhosDal.GuardaUrlFaturaTornevan(inDocNumero, teDocTipo, url, out saiMensagem);
        }

        public List<VendasOrsFaturadasModel> DevolveFaturasOrsFaturadas(
            string cliente, string nif, DateTime? dataEmissaoInicial, DateTime? dataEmissaoFinal,
            List<string> docsfaturacao, string docFaturacao, int? nrDocFaturacao, string docGiaf, int? page, int? nRegistos, out int totalRegistos)
        {
            // Paged search over invoices tied to ORs; totalRegistos comes from the DAL.
            return tbVendasCabecalhosDal.DevolveFaturasOrsFaturadas(cliente, nif, dataEmissaoInicial, dataEmissaoFinal, docsfaturacao, docFaturacao, nrDocFaturacao, docGiaf, page, nRegistos, out totalRegistos);
        }

        /// <summary>
        /// Vai devolver os documentos que provocaram o fecho
        /// </summary>
        public List<Tuple<string, int>> DevolveDocumentosPeloFecho(string tefechoTipo, int inFechoNumero)
        {
            // Returns type and number pairs for the documents whose closing type and number match
            // the arguments.
            return tbVendasCabecalhosDal.DevolveDocumentosPeloFecho(tefechoTipo, inFechoNumero);
        }
    }
}
