/*
 * Provides the vehicle operations behind the web layer: filtered and paged lookups of vehicles and
 * of registration-tax, road-tax and extras articles, sending a proposal by email, and updating
 * order lines, guide lines and proposal states. Each lookup joins a SQL file name to a folder
 * mapped on the web server and passes that path, with its filters, to one shared data-access
 * object. The email path reads SMTP settings from configuration, resolves the sender through the
 * operator and its employee, and fills an HTML template with the proposal header and one table row
 * per line. The line-update methods load the stored line, copy over only the link, flag and stock
 * fields, and hand it back to the data layer.
 */
using Dal.Viaturas;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.Zensazo;
using Logic.GestocSistema;
using Model.Viaturas;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Model.GestocSistema;

namespace Logic.Viaturas
{
    public class Viaturas_Logic
    {
        /// <summary>
        /// Resolved through HttpContext.Current when the object is built, so this class can only be
        /// created while a web request is being handled.
        /// </summary>
        private readonly string _pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Viaturas/");

        #region Constantes

        /// <summary>
        /// One data-access object per instance, on the connection string stored under the global
        /// configuration key; every method in this class reaches the database through it.
        /// </summary>
        private readonly Viaturas_Dal _viaturas_Dal =
            new Viaturas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);

        #endregion
        #region Métodos Públicos

        public List<Model.Viaturas.Viaturas_Model> DevolveRegistos(
            string matricula,

            int inEstado,
            bool stock,
            int inArtigo,
            int inMarca,
            int inModelo,
            string teChassi,
            string teCilindrada, 
            string teTipo,
            string teCombustivel,
            decimal? moPrecoInicial,
            decimal? moPrecoFinal,
            int pagina,
            int registosPPagina,
            int byFilial)
        {
            // The query text lives in a file that the data layer reads; only its path is built
            // here, and all filters and the page number and size pass through unchanged.
            string caminhoFicheiro = _pastaFicheirosSql + "Viaturas_DevolveRegistos.sql";

            return _viaturas_Dal.DevolveRegistos(matricula, inEstado, stock, inArtigo, inMarca, inModelo, teChassi, teCilindrada, teTipo, teCombustivel, moPrecoInicial, moPrecoFinal, pagina, registosPPagina, byFilial, caminhoFicheiro);
        }

        public List<ViaturasArtigos_Model> DevolveRegistos_Artigos(string teReferencia, int inArtigo, bool stock, int inArtigoDiversos, int? pagina, int? numeroRegistos, int? inMarca, int? inModelo)
        {
            // Same pattern as the vehicle search; the nullable page, count, brand and model values
            // are handed on as they are.
            string arquivoSql = _pastaFicheirosSql + "Arigos_Viaturas_DevolveRegistos.sql";

            return _viaturas_Dal.DevolveRegistos_Artigos(teReferencia, inArtigo, stock, inArtigoDiversos, pagina, numeroRegistos, inMarca, inModelo, arquivoSql);
        }

        public List<ArtigosISV_Model> DevolveRegistos_ArtigosISV(int inArtigoISV, int? cilindrada)
        {
            // Cilindrada is nullable, so callers can query the registration-tax articles with or
            // without an engine size.
            string arquivoSql = _pastaFicheirosSql + "Artigos_ISV.sql";

            return _viaturas_Dal.DevolveRegistos_Artigosisv(inArtigoISV, cilindrada, arquivoSql);
        }

        public List<ArtigosIUC_Model> DevolveRegistos_ArtigosIUC(int inArtigoIUC, int? cilindrada)
        {
            // Mirrors the registration-tax lookup but with the road-tax query file.
            string arquivoSql = _pastaFicheirosSql + "Artigos_IUC.sql";

            return _viaturas_Dal.DevolveRegistos_ArtigosIUC(inArtigoIUC, cilindrada, arquivoSql);
        }

        public List<ArtigosExtras_Model> DevolveRegistos_Extras(string referencia, bool? referenciaContida, int? pagina, int? numeroRegistos)
        {
            // ReferenciaContida is passed as is and decides how the data layer matches the
            // reference.
            string arquivoSql = _pastaFicheirosSql + "Artigos_Extras.sql";

            return _viaturas_Dal.DevolveRegistos_Extras(referencia, referenciaContida, pagina, numeroRegistos, arquivoSql);
        }

        /// <summary>
        /// Returns the result of the send; saiMensagem stays "OK" on success and otherwise holds
        /// the message from the email sender.
        /// </summary>
        public bool EnviarEmailProposta(CabecalhoProposta_Model propostaCabecalho, List<LinhasProposta_Model> linhasProposta, string propostaDestinatarios, string caminhoAnexo, string nomeOperador, out string saiMensagem)
        {
            // Each setting is read with a new configuration object, so every send reads its values
            // again.
            string nomeAux =
                new Configuracoes_Logic().DevolveRegistoUnico("SydeLio_Email_Nome").Valor;
            string strNomeMailServer =
                new Configuracoes_Logic().DevolveRegistoUnico("SydeLio_Email_ServidorEnvio").Valor;
            string strUserName =
                new Configuracoes_Logic().DevolveRegistoUnico("SydeLio_Email_Utilizador").Valor;
            string strPassword =
                new Configuracoes_Logic().DevolveRegistoUnico("SydeLio_Email_Password").Valor;
            string strPort =
                new Configuracoes_Logic().DevolveRegistoUnico("SydeLio_Email_Porta").Valor;

            // Convert.ToBoolean accepts only "True" or "False", in any case, and throws on any
            // other stored text.
            var usarSSL = Convert.ToBoolean(new Configuracoes_Logic().DevolveRegistoUnico("SydeLio_Email_UsaSSL").Valor);
            
            // The ## marker is replaced by the document number, e.g. number 42 gives the subject
            // "Proposta Nr 42 ".
            string c_strSubject = "Proposta Nr ## ";

            saiMensagem = "OK";
            string auxEmailsDestinatarios = propostaDestinatarios;
            string strBody = "";

            tbOperadores_Logic opera = new tbOperadores_Logic();

            // The operator is looked up by name and the first match is used; its inFuncionario
            // links it to an employee record.
            var operador = opera.DevolveRegistos(nomeOperador, 0, 0).FirstOrDefault();

            tbFuncionarios_Logic fLogic = new tbFuncionarios_Logic();
            var funcionario = fLogic.DevolveRegistos(operador.inFuncionario, 0, "", 0, null, null, null, null).FirstOrDefault();

            var nomeEmissor = "";
            var emailEmissor = "";

            if (funcionario != null)
            {
                nomeEmissor = funcionario.teNome;
                // The sender address falls back in order: the employee's email, then the
                // operator's email, then the SMTP user name.
                emailEmissor = !string.IsNullOrEmpty(funcionario.teMail) ? funcionario.teMail : (!string.IsNullOrEmpty(operador.teMail) ? operador.teMail : strUserName);
            }
            else
            {
                // With no employee, the sender name is the one set in configuration.
                nomeEmissor = nomeAux;
                emailEmissor = !string.IsNullOrEmpty(operador.teMail) ? operador.teMail : strUserName;
            }

            // The employee, which may be null, is passed so the template can show the employee's
            // name, email and phone.
            strBody = ConstroiHtmlProposta(propostaCabecalho, linhasProposta, funcionario);

            string mensagemEnvio;
            // The display name from configuration and the chosen sender address and name are all
            // passed; the port text is parsed with int.Parse.
            bool enviarEmailInterno =
                Email_Logic.SendEmailWithAttach(nomeAux, strBody, c_strSubject.Replace("##", propostaCabecalho.inDocumentoNumero.ToString()), auxEmailsDestinatarios, "", strUserName, strNomeMailServer, strPassword, int.Parse(strPort), caminhoAnexo,
                    emailEmissor, nomeEmissor, usarSSL, out mensagemEnvio);

            if (!enviarEmailInterno)
            {
                saiMensagem = mensagemEnvio;
            }
            return enviarEmailInterno;
        }

        /// <summary>
        /// Builds the email body from template 3 of the proposal's branch: it fills the header
        /// markers, cuts the product-row template out of the body, repeats it for each line and
        /// puts the rows back where it was.
        /// </summary>
        private string ConstroiHtmlProposta(CabecalhoProposta_Model cabecalho, List<LinhasProposta_Model> linhasProposta, Model.Gestoc.tbFuncionarios_Model funcionario)
        {
            string moradaEnvio;

            string body =
                        Email_Logic.ConstoiCorpoEmailComAssinatura(3, cabecalho.byFilial );

            // Client name, address and tax number, each ending in a line break, replace the
            // ##DADOSENVIO## marker.
            moradaEnvio = cabecalho.teNomeCliente + "<br/>";
            moradaEnvio = moradaEnvio + cabecalho.teMoradaCliente + "<br/>";
            moradaEnvio = moradaEnvio + cabecalho.teNifCliente + "<br/>";
            
            body = body.Replace("##DADOSENVIO##", moradaEnvio);
            body = body.Replace("##NUMEROENCOMENDA##", cabecalho.inDocumentoNumero.ToString());
            // The "f" format prints fixed-point with the current culture's default decimals, e.g.
            // 12.5 gives "12.50" where that default is two.
            body = body.Replace("##TOTALILIQUIDO##", cabecalho.moSubTotal.ToString("f"));
            body = body.Replace("##TOTALDESCONTO##", cabecalho.moDescontoTotal.ToString("f"));
            body = body.Replace("##TOTALLIQUIDO##", cabecalho.moTotalComDesconto.ToString("f"));
            body = body.Replace("##TOTAL##", cabecalho.moValorFinal.ToString("f"));
            body = body.Replace("##OBSERVACOES##", cabecalho.teObservacoesCliente);
            body = body.Replace("##DATAHORA##", DateTime.Now.ToString("dd/MM/yyyy HH:mm"));

            // The product row is found by the text "LinhasProdutos" inside it; when that text is
            // absent, no lines are written.
            int posicaoInicialLinhas = body.IndexOf("LinhasProdutos");
            int tamanhoBloco = -1;
            string linhasDescricao = "";

            if (posicaoInicialLinhas > -1)
            {
                // Moves the start back eight characters, so the cut begins before the marker text.
                posicaoInicialLinhas = posicaoInicialLinhas - 8;
                int contagem = 150;

                // The window grows by 20 characters per pass, starting at 170, until it holds the
                // first "</tr>" after the start.
                do
                {
                    contagem = contagem + 20;
                    var auxText = body.Substring((posicaoInicialLinhas), contagem);
                    tamanhoBloco = auxText.IndexOf("</tr>");
                } while (tamanhoBloco < 0);

                // Adding 5, the length of "</tr>", makes the block end after that tag; e.g. a tag
                // found at offset 180 gives a 185-character block.
                tamanhoBloco = tamanhoBloco + 5;
                linhasDescricao = body.Substring(posicaoInicialLinhas, tamanhoBloco);
                body = body.Remove(posicaoInicialLinhas, tamanhoBloco);
                // The block is swapped for a single marker, so the filled rows go back in the same
                // place.
                body = body.Insert(posicaoInicialLinhas, "####LINHASPRODUTOS####");
            }

            if (posicaoInicialLinhas > -1)
            {
                string linhasHtml = "";
                string auxDescricao = "";

                foreach (var linha in linhasProposta)
                {
                    // Each line starts from a fresh copy of the row template, so markers filled
                    // for one line never leak into the next.
                    auxDescricao = linhasDescricao;
                    auxDescricao = auxDescricao.Replace("##REFPRODUTO##", linha.teReferencia);
                    auxDescricao = auxDescricao.Replace("##DESPRODUTO##", linha.teDescricao);
                    auxDescricao = auxDescricao.Replace("##QTDPRODUTO##", linha.nuQuantidade.ToString("f"));
                    auxDescricao = auxDescricao.Replace("##IVAPRODUTO##", linha.nuIva_Taxa.ToString("f"));
                    auxDescricao = auxDescricao.Replace("##MISPRODUTO##", linha.inMotivo_Isencao.ToString("f"));
                    auxDescricao = auxDescricao.Replace("##PVPPRODUTO##", linha.moPreco_Unitario_Bruto.ToString("f"));
                    auxDescricao = auxDescricao.Replace("##DESCONTOPRODUTO##", linha.nuDesconto_Linha_Primeiro_Percentagem.ToString("f"));
                    auxDescricao = auxDescricao.Replace("##LIQUNITARIO##", linha.moPreco_Unitario_Liquido.ToString("f"));
                    auxDescricao = auxDescricao.Replace("##TOTALPRODUTO##", linha.moPreco_Total_Liquido.ToString("f"));
                    
                    // Rows are appended in list order; an empty list replaces the marker with
                    // nothing.
                    linhasHtml = linhasHtml + auxDescricao;
                }

                body = body.Replace("####LINHASPRODUTOS####", linhasHtml);
            }

            // Employee fields that are missing or empty become empty text, so no marker is left in
            // the body.
            body = body.Replace("##NOMEFUNCIONARIO##", funcionario != null && !string.IsNullOrEmpty(funcionario.teNome) ? funcionario.teNome : "");
            body = body.Replace("##EMAILFUNCIONARIO##", funcionario != null && !string.IsNullOrEmpty(funcionario.teMail) ? funcionario.teMail : "");
            body = body.Replace("##CONTACTOFUNCIONARIO##", funcionario != null && !string.IsNullOrEmpty(funcionario.teTelefone) ? funcionario.teTelefone : "");

            return body;
        }

        /// <summary>
        /// Only the guide link, the integrated flag, the guide-exit flag and the stock flag come
        /// from the given model; all other columns keep their stored values.
        /// </summary>
        public bool Vendas_Encomendas_AlteraLinha(tbVendas_Encomendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {

            tbVendas_Encomendas_Linhas_Logic logic = new tbVendas_Encomendas_Linhas_Logic();

            // The stored line is found by its code, document number and document type.
            var registos = logic.DevolveRegistos(modelo.inCodigo, modelo.inDocumento_Numero, modelo.teDocumento_Tipo, "", "", 0);

            if (registos.Any())
            {
                tbVendas_Encomendas_Linhas_Model auxModelo = new tbVendas_Encomendas_Linhas_Model();
                // The new instance is replaced at once; the stored record is the one that is
                // changed.
                auxModelo = registos.First();

                auxModelo.inGuia_Numero = modelo.inGuia_Numero;
                auxModelo.inGuia_Codigo = modelo.inGuia_Codigo;
                auxModelo.teGuia_Tipo = modelo.teGuia_Tipo;
                
                auxModelo.loIntegrado = modelo.loIntegrado;
                
                auxModelo.loGuia_Saida = modelo.loGuia_Saida;
                auxModelo.loStock = modelo.loStock;
                
                return _viaturas_Dal.Vendas_Encomendas_AlteraLinha(auxModelo,apagaSeQuantidadeZero, out saiMensagem);
            }
            else
            {
                // Nothing reaches the data layer when the line does not exist.
                saiMensagem = "Linha inexistente";
                return false;
            }
        }

        /// <summary>
        /// Mirror of the order-line update: the guide line takes the order-document link, the
        /// integrated flag, the document-exit flag and the stock flag from the given model.
        /// </summary>
        public bool Vendas_Guias_AlteraLinha(tbVendas_Guias_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            tbVendas_Guias_Linhas_Logic logic = new tbVendas_Guias_Linhas_Logic();
            // Here the stored line is found by code, guide number and guide type.
            var registos = logic.DevolveRegistos(modelo.inCodigo, modelo.inGuia_Numero, modelo.teGuia_Tipo, "", "", 0);

            if (registos.Any())
            {
                tbVendas_Guias_Linhas_Model auxModelo = new tbVendas_Guias_Linhas_Model();
                auxModelo = registos.First();

                auxModelo.inDocumento_Codigo = modelo.inDocumento_Codigo;
                auxModelo.inDocumento_Numero = modelo.inDocumento_Numero;
                auxModelo.teDocumento_Tipo = modelo.teDocumento_Tipo;

                auxModelo.loIntegrado = modelo.loIntegrado;

                auxModelo.loDocumento_Saida = modelo.loDocumento_Saida;
                auxModelo.loStock = modelo.loStock;

                return _viaturas_Dal.Vendas_Guias_AlteraLinha(auxModelo, apagaSeQuantidadeZero, out saiMensagem);
            }
            else
            {
                saiMensagem = "Linha inexistente";
                return false;
            }
        }

        /// <summary>
        /// Passes the model straight to the data layer, which decides the result and the message.
        /// </summary>
        public bool Proposta_AlteraEstado(tbViatura_Propostas_Model modelo, out string saiMensagem)
        {
            return _viaturas_Dal.Proposta_AlteraEstado(modelo, out saiMensagem);
        }
        #endregion

        
    }
}
