/*
 * Produces Crystal Reports PDFs and e-mails documents, statements and receipts. The report methods
 * load a .rpt from the Reports folder under the application's physical path, set its parameters,
 * delete any older PDF of the same name under ReportsTemp and export a new one named
 * tipoDoc_numDoc.pdf. They then return its local path, or, in ConstroiRelatorioDga, a web path
 * built from the "Portal_Online" setting. The e-mail methods read SMTP settings with
 * PortalVendedores_ keys, split the operator's e-mail field into a sender address and copy
 * addresses, and fill an HTML template obtained from Email_Logic. They then call
 * Email_Logic.SendEmailWithAttach with the attachment path given by the caller.
 */
using System;
using System.IO;
using System.Linq;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.ValdaZo.Utilizadores.Classes;
using Logic.GestocOnline.Model.Utilizadores;
using Model.Zensazo;
using Logic.Zensazo;

using System.Web;
using System.Collections.Generic;

namespace Logic.PortalVendedores
{
    public class Report_Logic
    {
        /// <summary>
        /// Uses the document builder, which sets Motivo_Anulacao to 1, and returns the absolute PDF
        /// path. The step string is passed by ref, so the inner builder updates it as it goes. For
        /// example, with tipoDoc "X" and numDoc 123 the file is ReportsTemp\X_123.pdf under the
        /// application path.
        /// </summary>
        public string ConstroiRelatorio(string nome, string tipoDoc, int numDoc, int numVias)
        {
            string step = "begin";
            string etapa = "";

            try
            {
                etapa = "1";
                // If the builder throws, its message already names its own step and etapa, and the
                // catch below wraps it again with etapa "1".
                ReportDocument cryRpt = this.GenerateReportInnerDocumento(nome, tipoDoc, numDoc, numVias, ref step);

                step = "Export to file";
                etapa = "3";
                string caminhoguardar = @"\ReportsTemp\" + tipoDoc + "_" + Convert.ToString(numDoc) + ".pdf";
                etapa = "4";
                // The relative part here starts with a backslash and is appended as is to the
                // physical application path.
                var saveFile = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + caminhoguardar;
                etapa = "5";

                step = "Delete Existing Files";
                etapa = "5.1";

                // Only an earlier PDF with this name is removed before the export, so files
                // returned to other callers stay in place.
                string[] exitingFiles = Directory.GetFiles(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + "\\ReportsTemp\\", Path.GetFileName(saveFile));
                foreach (string fileName in exitingFiles)
                {
                    System.IO.File.Delete(fileName);
                }
                step = "Export to file: " + saveFile;
                etapa = "6 - " + saveFile;
                // The export must come after the cleanup above, or the new file would be deleted.
                cryRpt.ExportToDisk(ExportFormatType.PortableDocFormat, saveFile);
                // Close is reached only after the PDF has been written; the returned path points
                // to that file on disk.
                cryRpt.Close();

                return saveFile;
            }
            catch (Exception e)
            {
                // GetBaseException gives the innermost message, so a failure while deleting reads
                // "(erro: 5.1): Delete Existing Files; Exception: ..." and the original exception
                // is kept as the inner one.
                string stepErro = "Excepção no GenerateReport @step (erro: " + etapa + "): " + step + "; Exception: " + e.GetBaseException().Message;
                throw new Exception(stepErro, e);
            }
        }

        /// <summary>
        /// Same flow as ConstroiRelatorio, but the report is built by the receipt builder, which
        /// sets Texto to 0 instead of Motivo_Anulacao. The file name uses the same
        /// tipoDoc_numDoc.pdf pattern.
        /// </summary>
        public string ConstroiRelatorioRecibos(string nome, string tipoDoc, int numDoc, int numVias)
        {

            string step = "begin";
            string etapa = "";

            try
            {
                etapa = "1";
                ReportDocument cryRpt = this.GenerateReportInnerDocumentoRecibo(nome, tipoDoc, numDoc, numVias, ref step);

                step = "Export to file";
                etapa = "3";
                string caminhoguardar = @"\ReportsTemp\" + tipoDoc + "_" + Convert.ToString(numDoc) + ".pdf";
                etapa = "4";
                var saveFile = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + caminhoguardar;
                etapa = "5";

                step = "Delete Existing Files";
                etapa = "5.1";

                // The search pattern is only the file name; when no earlier copy exists the array
                // is empty and nothing is deleted.
                string[] exitingFiles = Directory.GetFiles(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + "\\ReportsTemp\\", Path.GetFileName(saveFile));
                foreach (string fileName in exitingFiles)
                {
                    System.IO.File.Delete(fileName);
                }
                step = "Export to file: " + saveFile;
                etapa = "6 - " + saveFile;
                cryRpt.ExportToDisk(ExportFormatType.PortableDocFormat, saveFile);
                cryRpt.Close();

                return saveFile;
            }
            catch (Exception e)
            {
                string stepErro = "Excepção no GenerateReport @step (erro: " + etapa + "): " + step + "; Exception: " + e.GetBaseException().Message;
                throw new Exception(stepErro, e);
            }
        }

        /// <summary>
        /// Uses the receipt builder like ConstroiRelatorioRecibos, but joins ReportsTemp to the
        /// application path without a leading backslash; the result is still the local file path.
        /// </summary>
        public string ConstroiRelatorioRecibosDGA(string nome, string tipoDoc, int numDoc, int numVias)
        {
            string step = "begin";
            string etapa = "";

            try
            {
                etapa = "1";
                ReportDocument cryRpt = this.GenerateReportInnerDocumentoRecibo(nome, tipoDoc, numDoc, numVias, ref step);

                step = "Export to file";
                etapa = "3";
                var caminhoguardar = @"ReportsTemp\" + tipoDoc + "_" + Convert.ToString(numDoc) + ".pdf";
                etapa = "4";
                var saveFile = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + caminhoguardar;
                etapa = "5";

                step = "Delete Existing Files";
                etapa = "5.1";

                // The directory here matches the one in saveFile, so the old copy found is the one
                // the export below would replace.
                string[] exitingFiles = Directory.GetFiles(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + "ReportsTemp\\", Path.GetFileName(saveFile));
                foreach (string fileName in exitingFiles)
                {
                    System.IO.File.Delete(fileName);
                }


                step = "Export to file: " + saveFile;
                etapa = "6 - " + saveFile;
                cryRpt.ExportToDisk(ExportFormatType.PortableDocFormat, saveFile);
                cryRpt.Close();

                return saveFile;
            }
            catch (Exception e)
            {
                string stepErro = "Excepção no GenerateReport @step (erro: " + etapa + "): " + step + "; Exception: " + e.GetBaseException().Message;
                throw new Exception(stepErro, e);
            }
        }

        /// <summary>
        /// Loads Reports\nome from the application folder and sets four parameters, the last being
        /// Texto with value 0. The caller's step is overwritten at each stage. On error the new
        /// exception carries only the message text, built from step, etapa and the innermost
        /// exception's message, and no inner exception.
        /// </summary>
        private ReportDocument GenerateReportInnerDocumentoRecibo(string nome, string tipoDoc, int numDoc, int numVias, ref string step)
        {
            string etapa = "";
            try
            {
                Logic.Auxiliar_Logic auxilar = new Logic.Auxiliar_Logic();

                string relatorio = "Reports\\" + nome;

                step = "Map Report Path";
                etapa = "1";
                string caminho = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + relatorio;

                step = "Instantiate ReportDocument";
                etapa = "2";
                ReportDocument cryRpt = new ReportDocument();

                step = "Load report file: " + caminho;
                etapa = "3";
                // Load must come before SetParameterValue, since the parameters belong to the
                // loaded report definition.
                cryRpt.Load(caminho);

                step = "Set parameters";
                etapa = "4";
                cryRpt.SetParameterValue("Documento_Tipo", tipoDoc);
                etapa = "5";
                cryRpt.SetParameterValue("Documento_Numero", numDoc);
                etapa = "6";
                cryRpt.SetParameterValue("Copia", numVias);
                etapa = "7";
                cryRpt.SetParameterValue("Texto", 0);



                etapa = "FIM";
                return cryRpt;
            }
            catch (Exception e)
            {
                throw new Exception("ERRO (step: " + step + ") (GenerateReportInner) > " + etapa + " > " + e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Identical to the receipt builder except that the fourth parameter is Motivo_Anulacao
        /// with value 1 rather than Texto with value 0.
        /// </summary>
        private ReportDocument GenerateReportInnerDocumento(string nome, string tipoDoc, int numDoc, int numVias, ref string step)
        {
            string etapa = "";
            try
            {
                Logic.Auxiliar_Logic auxilar = new Logic.Auxiliar_Logic();

                string relatorio = "Reports\\" + nome;

                step = "Map Report Path";
                etapa = "1";
                string caminho = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + relatorio;

                step = "Instantiate ReportDocument";
                etapa = "2";
                ReportDocument cryRpt = new ReportDocument();

                step = "Load report file: " + caminho;
                etapa = "3";
                cryRpt.Load(caminho);

                step = "Set parameters";
                etapa = "4";
                cryRpt.SetParameterValue("Documento_Tipo", tipoDoc);
                etapa = "5";
                cryRpt.SetParameterValue("Documento_Numero", numDoc);
                etapa = "6";
                cryRpt.SetParameterValue("Copia", numVias);
                etapa = "7";
                cryRpt.SetParameterValue("Motivo_Anulacao", 1);

                etapa = "FIM";

                return cryRpt;
            }
            catch (Exception e)
            {
                throw new Exception("ERRO (step: " + step + ") (GenerateReportInner) > " + etapa + " > " + e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Sends the sales document at caminhoAnexo to propostaDestinatarios. The subject is built
        /// from the document type's description and number, and the body comes from ConstroiHtml.
        /// saiMensagem stays "OK" unless the send fails, in which case it holds the sender's
        /// message.
        /// </summary>
        public bool EnviarEmail(tbVendas_Cabecalhos_Model cabecalhoModel, string propostaDestinatarios, string caminhoAnexo, string nomeOperador, out string saiMensagem)
        {
            Configuracoes_Logic configu = new Configuracoes_Logic();

            // Six settings are read; Porta is later parsed with int.Parse and UsaSSL is converted
            // with Convert.ToBoolean, so they must hold integer text and text such as True or
            // False.
            string saiNomeemail = configu.DevolveRegistoUnico("PortalVendedores_Nome").Valor;
            string saiServidorEnvio = configu.DevolveRegistoUnico("PortalVendedores_ServidorEnvio").Valor;
            string saiUtilizadorCliente = configu.DevolveRegistoUnico("PortalVendedores_Utilizador").Valor;
            string saiPassword = configu.DevolveRegistoUnico("PortalVendedores_Password").Valor;
            string saiPorta = configu.DevolveRegistoUnico("PortalVendedores_Porta").Valor;
            bool saiUltilizaSSL = Convert.ToBoolean(configu.DevolveRegistoUnico("PortalVendedores_UsaSSL").Valor);

            tbCCCliDocumentos_Logic tbCCCliDocumentoslogic = new tbCCCliDocumentos_Logic();

            tbCCCliDocumentos_Model documentos;
            // Only the first document-type record matching teDocumento_Tipo is used; its
            // description opens the subject.
            documentos = tbCCCliDocumentoslogic.DevolveRegistos(cabecalhoModel.teDocumento_Tipo).FirstOrDefault();

            // The "##" is replaced at send time by the document number, so for number 57 the
            // subject becomes "<descricao> Nº 57 ".
            string assuntoEmail = documentos.teDescricao + " Nº ## ";
            saiMensagem = "OK";
            string destinatario = propostaDestinatarios;
            string corpoEmail = "";
            string remetenteCopia = "";


            var tbUtilizadores_Logic = new tbUtilizadores_Logic();

            Utilizadores_Model utilizadorMOdel;
            // The operator is looked up by name with 0 as the first argument, and only the first
            // match is used.
            utilizadorMOdel = tbUtilizadores_Logic.DevolveRegistos(0, nomeOperador).FirstOrDefault();

            var nomeVendedor = utilizadorMOdel.Utilizador;

            string[] emails;
            emails = utilizadorMOdel.Email.Split(';');

            string remetente = "";

            // An address equal to the first entry becomes remetente; other non-blank ones are
            // appended with ";" to the copy list. For example "a@x;b@y;" gives remetente "a@x" and
            // remetenteCopia "b@y;", and the empty last piece is skipped.
            foreach (string email in emails)
            {
                if (!string.IsNullOrWhiteSpace(email))
                {
                    if (email == emails[0])
                        remetente = email;
                    else
                        remetenteCopia = remetenteCopia + email + ";";
                }
            }

            corpoEmail = ConstroiHtml(cabecalhoModel, saiNomeemail, remetente, nomeVendedor);

            string mensagemEnvio;
            // In this call the two arguments after caminhoAnexo are empty strings;
            // EnviarEmailRecibos passes remetente and nomeVendedor there instead.
            bool Recebido = Email_Logic.SendEmailWithAttach(saiNomeemail, corpoEmail, assuntoEmail.Replace("##", cabecalhoModel.inDocumento_Numero.ToString()), destinatario, remetenteCopia,
                saiUtilizadorCliente, saiServidorEnvio, saiPassword, int.Parse(saiPorta), caminhoAnexo, "", "", saiUltilizaSSL,
                out mensagemEnvio);

            if (!Recebido)
                saiMensagem = mensagemEnvio;

            return Recebido;
        }


        /// <summary>
        /// Fills template 10 for the header's filial. It inserts the client name from the header,
        /// the document type description, the number, the issue date as day-month-year with dashes,
        /// and the operator's name and e-mail. The contact placeholder is always cleared to an
        /// empty string.
        /// </summary>
        private string ConstroiHtml(tbVendas_Cabecalhos_Model cabecalho, string nomeEnvio, string mailFuncionario, string nomeFuncionario)
        {
            tbCCCliDocumentos_Logic tbCCCliDocumentoslogic = new tbCCCliDocumentos_Logic();

            tbCCCliDocumentos_Model documentos;
            documentos = tbCCCliDocumentoslogic.DevolveRegistos(cabecalho.teDocumento_Tipo).FirstOrDefault();

            string str = Logic.Email_Logic.ConstoiCorpoEmailPendentes(10, cabecalho.byFilial);

            str = str.Replace("##NOMECLIENTE##", cabecalho.teNome);
            str = str.Replace("##TIPODOCUMENTO##", documentos.teDescricao.ToString());
            str = str.Replace("##NUMERODOCUMENTO##", cabecalho.inDocumento_Numero.ToString());
            str = str.Replace("##DATAEMISSAO##", cabecalho.dhData_Emissao.ToString("dd-MM-yyyy"));
            str = str.Replace("##NOMEFUNCIONARIO##", nomeFuncionario);
            str = str.Replace("##EMAILFUNCIONARIO##", mailFuncionario);
            str = str.Replace("##CONTACTOFUNCIONARIO##", "");


            return str;
        }

        /// <summary>
        /// Sends a pending-items statement. The first element of pendentes drives the subject
        /// replacement and, in ConstroiHtmlPendentes, the document-type, client and filial lookups,
        /// so the list needs at least one entry.
        /// </summary>
        public bool EnviarEmailExtrato(List<tbCCCliPendentes_Model> pendentes, string propostaDestinatarios, string caminhoAnexo, string nomeOperador, out string saiMensagem)
        {
            Configuracoes_Logic configu = new Configuracoes_Logic();

            string saiNomeemail = configu.DevolveRegistoUnico("PortalVendedores_Nome").Valor;
            string saiServidorEnvio = configu.DevolveRegistoUnico("PortalVendedores_ServidorEnvio").Valor;
            string saiUtilizadorCliente = configu.DevolveRegistoUnico("PortalVendedores_Utilizador").Valor;
            string saiPassword = configu.DevolveRegistoUnico("PortalVendedores_Password").Valor;
            string saiPorta = configu.DevolveRegistoUnico("PortalVendedores_Porta").Valor;
            bool saiUltilizaSSL = Convert.ToBoolean(configu.DevolveRegistoUnico("PortalVendedores_UsaSSL").Valor);

            string assuntoEmail = "Extrato Pendentes";

            saiMensagem = "OK";
            string destinatario = propostaDestinatarios;
            string corpoEmail = "";
            string remetenteCopia = "";

            var tbUtilizadores_Logic = new tbUtilizadores_Logic();

            Utilizadores_Model utilizadorMOdel;
            utilizadorMOdel = tbUtilizadores_Logic.DevolveRegistos(0, nomeOperador).FirstOrDefault();

            var nomeVendedor = utilizadorMOdel.Utilizador;

            string[] emails;
            emails = utilizadorMOdel.Email.Split(';');

            string remetente = "";

            foreach (string email in emails)
            {
                if (!string.IsNullOrWhiteSpace(email))
                {
                    if (email == emails[0])
                        remetente = email;
                    else
                        remetenteCopia = remetenteCopia + email + ";";
                }
            }

            corpoEmail = ConstroiHtmlPendentes(pendentes, saiNomeemail, remetente, nomeVendedor);

            string mensagemEnvio;
            // The subject "Extrato Pendentes" has no "##", so Replace leaves it unchanged even
            // though the first entry's number is read.
            bool Recebido = Email_Logic.SendEmailWithAttach(saiNomeemail, corpoEmail, assuntoEmail.Replace("##", pendentes.FirstOrDefault().inDocNumero.ToString()), destinatario, remetenteCopia,
               saiUtilizadorCliente, saiServidorEnvio, saiPassword, int.Parse(saiPorta), caminhoAnexo, "", "", saiUltilizaSSL,
               out mensagemEnvio);
            if (!Recebido)
                saiMensagem = mensagemEnvio;

            return Recebido;
        }



        /// <summary>
        /// Fills template 11. It writes a client block, cuts one table row out of the template
        /// around the "LinhasProdutos" marker and repeats that row for each pending entry, keeping
        /// a running total. It then writes the total into ##VALORDIVIDA##. The operator name and
        /// e-mail placeholders become empty strings when null or empty.
        /// </summary>
        private string ConstroiHtmlPendentes(List<tbCCCliPendentes_Model> pendentes, string nomeEnvio, string mailFuncionario, string nomeFuncionario)
        {
            tbCCCliDocumentos_Logic tbCCCliDocumentoslogic = new tbCCCliDocumentos_Logic();

            tbCCCliDocumentos_Model documentos;
            documentos = tbCCCliDocumentoslogic.DevolveRegistos(pendentes.FirstOrDefault().teDocTipo).FirstOrDefault();

            tbUtilizadores_Logic tbUtilizadoreslogic = new tbUtilizadores_Logic();

            Utilizadores_Model tbUtilizamodel;
            tbUtilizamodel = tbUtilizadoreslogic.DevolveRegistos(0, nomeFuncionario).FirstOrDefault();

            tbClientes_Logic tbClienteslogic = new tbClientes_Logic();
            tbClientes_Model tbClientesmodel;
            // The client is taken from the first pending entry's inCliente, so all entries are
            // shown under that one client block.
            tbClientesmodel = tbClienteslogic.DevolveRegistos(string.Empty, pendentes.FirstOrDefault().inCliente, "", null, null, null, "", "", "", null, null).FirstOrDefault();

            string str = Logic.Email_Logic.ConstoiCorpoEmailPendentes(11, pendentes.FirstOrDefault().byFilial);

            // Name, address and taxpayer number are joined with <br/> so they appear on separate
            // lines of the HTML.
            string dadosEnvio = tbClientesmodel.teNome + "<br/>";
            dadosEnvio = dadosEnvio + tbClientesmodel.teMorada + "<br/>";
            dadosEnvio = dadosEnvio + tbClientesmodel.teContribuinte + "<br/>";
            // ##DATAHORA## gets the server's current local time as day/month/year hours:minutes.
            str = str.Replace("##DADOSENVIO##", dadosEnvio); str = str.Replace("##DATAHORA##", DateTime.Now.ToString("dd/MM/yyyy HH:mm"));

            int iPosicao = str.IndexOf("LinhasProdutos");
            int indexLastRow = -1;
            string templateLinha = "";

            if (iPosicao > -1)
            {
                // The cut starts 8 characters before the marker text; 150 is the starting length
                // of the search window.
                iPosicao = iPosicao - 8;
                int tamanhoBuscar = 150;

                // The window grows by 20 characters per pass, starting at 170, until it contains
                // "</tr>". If "</tr>" starts at offset 300 of the window, it is first found at
                // length 310, since it needs 305 characters. The template must therefore have a
                // "</tr>" after the marker, or Substring runs past the end and throws.
                do
                {
                    tamanhoBuscar = tamanhoBuscar + 20;
                    string t = str.Substring(iPosicao, tamanhoBuscar);

                    indexLastRow = t.IndexOf("</tr>");
                } while (indexLastRow < 0);

                // Adding 5, the length of "</tr>", makes the cut include the closing tag; in the
                // example above the row template is 305 characters long.
                indexLastRow = indexLastRow + 5;

                templateLinha = str.Substring(iPosicao, indexLastRow);

                str = str.Remove(iPosicao, indexLastRow);
                // The extracted row is replaced by a single placeholder, so the generated rows
                // land exactly where the template row was.
                str = str.Insert(iPosicao, "####LINHASPRODUTOS####");
            }

            // Row expansion runs only when the marker was found; otherwise ##VALORDIVIDA## and the
            // row placeholders stay in the text.
            if (iPosicao > -1)
            {
                string todasLinhas = "";
                string linhaTemp = "";
                decimal acumulado = 0;
                foreach (tbCCCliPendentes_Model linha in pendentes)
                {
                    linhaTemp = templateLinha;
                    // The total is increased before the row is filled, so each row's ##ACUMULADO##
                    // includes itself: pending amounts 10.00 and 5.50 show 10.00 then 15.50, and
                    // ##VALORDIVIDA## becomes 15.50.
                    acumulado = acumulado + linha.moPendente;
                    linhaTemp = linhaTemp.Replace("##DOCUMENTO##", linha.teDocTipo + "-" + linha.inDocNumero);
                    linhaTemp = linhaTemp.Replace("##DATADOCUMENTO##", linha.dhDatEmissao.ToString("dd-MM-yyyy"));
                    linhaTemp = linhaTemp.Replace("##DATAVENCIMENTO##", linha.dhDatVencimento.ToString("dd-MM-yyyy"));
                    // The "f" format uses the culture's default number of decimals, while the
                    // running totals always use two decimals with "0.00".
                    linhaTemp = linhaTemp.Replace("##VALORDOCUMENTO##", linha.moValor.ToString("f"));
                    linhaTemp = linhaTemp.Replace("##VALORPAGO##", linha.moPago.ToString("f"));
                    linhaTemp = linhaTemp.Replace("##VALORPENDENTE##", linha.moPendente.ToString("f"));
                    linhaTemp = linhaTemp.Replace("##ACUMULADO##", acumulado.ToString("0.00"));
                    todasLinhas = todasLinhas + linhaTemp;
                }

                str = str.Replace("####LINHASPRODUTOS####", todasLinhas);
                str = str.Replace("##VALORDIVIDA##", acumulado.ToString("0.00"));
            }

            str = str.Replace("##NOMEFUNCIONARIO##", !string.IsNullOrEmpty(nomeFuncionario) ? nomeFuncionario : "");
            str = str.Replace("##EMAILFUNCIONARIO##", !string.IsNullOrEmpty(mailFuncionario) ? mailFuncionario : "");
            str = str.Replace("##CONTACTOFUNCIONARIO##", "");


            return str;
        }

        /// <summary>
        /// Same flow as EnviarEmail, but the document type, number and client come from a history
        /// record and the body from ConstroiHtmlRecibo.
        /// </summary>
        public bool EnviarEmailRecibos(tbCCCliHistorico_Model historicoModel, string propostaDestinatarios, string caminhoAnexo, string nomeOperador, out string saiMensagem)
        {
            Configuracoes_Logic configu = new Configuracoes_Logic();

            string saiNomeemail = configu.DevolveRegistoUnico("PortalVendedores_Nome").Valor;
            string saiServidorEnvio = configu.DevolveRegistoUnico("PortalVendedores_ServidorEnvio").Valor;
            string saiUtilizadorCliente = configu.DevolveRegistoUnico("PortalVendedores_Utilizador").Valor;
            string saiPassword = configu.DevolveRegistoUnico("PortalVendedores_Password").Valor;
            string saiPorta = configu.DevolveRegistoUnico("PortalVendedores_Porta").Valor;
            bool saiUltilizaSSL = Convert.ToBoolean(configu.DevolveRegistoUnico("PortalVendedores_UsaSSL").Valor);

            tbCCCliDocumentos_Logic tbCCCliDocumentoslogic = new tbCCCliDocumentos_Logic();

            tbCCCliDocumentos_Model documentos;
            documentos = tbCCCliDocumentoslogic.DevolveRegistos(historicoModel.teDocTipo).FirstOrDefault();

            string assuntoEmail = documentos.teDescricao + " Nº ## ";
            saiMensagem = "OK";
            string destinatario = propostaDestinatarios;
            string corpoEmail = "";
            string remetenteCopia = "";


            var tbUtilizadores_Logic = new tbUtilizadores_Logic();

            Utilizadores_Model utilizadorMOdel;
            utilizadorMOdel = tbUtilizadores_Logic.DevolveRegistos(0, nomeOperador).FirstOrDefault();

            var nomeVendedor = utilizadorMOdel.Utilizador;

            string[] emails;
            emails = utilizadorMOdel.Email.Split(';');

            string remetente = "";

            foreach (string email in emails)
            {
                if (!string.IsNullOrWhiteSpace(email))
                {
                    if (email == emails[0])
                        remetente = email;
                    else
                        remetenteCopia = remetenteCopia + email + ";";
                }
            }
            corpoEmail = ConstroiHtmlRecibo(historicoModel, saiNomeemail, remetente, nomeVendedor);

            string mensagemEnvio;
            // Unlike the other two senders, this call passes remetente and nomeVendedor in the two
            // arguments after caminhoAnexo.
            bool Recebido = Email_Logic.SendEmailWithAttach(saiNomeemail, corpoEmail, assuntoEmail.Replace("##", historicoModel.inDocNumero.ToString()), destinatario, remetenteCopia,
               saiUtilizadorCliente, saiServidorEnvio, saiPassword, int.Parse(saiPorta), caminhoAnexo, remetente, nomeVendedor, saiUltilizaSSL,
               out mensagemEnvio);

            if (!Recebido)
                saiMensagem = mensagemEnvio;

            return Recebido;
        }


        /// <summary>
        /// Uses template 10 like ConstroiHtml. The client name comes from tbClientes, looked up by
        /// historico.inCliente with 1 as the fourth argument, and only the first match is used. The
        /// issue date comes from the history record.
        /// </summary>
        private string ConstroiHtmlRecibo(tbCCCliHistorico_Model historico, string nomeEnvio, string mailFuncionario, string nomeFuncionario)
        {
            tbCCCliDocumentos_Logic tbCCCliDocumentoslogic = new tbCCCliDocumentos_Logic();

            tbCCCliDocumentos_Model documentos;
            documentos = tbCCCliDocumentoslogic.DevolveRegistos(historico.teDocTipo).FirstOrDefault();

            tbClientes_Logic tbClienteslogic = new tbClientes_Logic();
            tbClientes_Model tbClientesmodel;
            tbClientesmodel = tbClienteslogic.DevolveRegistos(string.Empty, historico.inCliente, string.Empty, 1, null, null, "", "", "", null, null).FirstOrDefault();

            string str = Logic.Email_Logic.ConstoiCorpoEmailPendentes(10, historico.byFilial);

            str = str.Replace("##NOMECLIENTE##", tbClientesmodel.teNome);
            str = str.Replace("##TIPODOCUMENTO##", documentos.teDescricao.ToString());
            str = str.Replace("##NUMERODOCUMENTO##", historico.inDocNumero.ToString());
            str = str.Replace("##DATAEMISSAO##", historico.dhDatEmissao.ToString("dd-MM-yyyy"));
            str = str.Replace("##NOMEFUNCIONARIO##", nomeFuncionario);
            str = str.Replace("##EMAILFUNCIONARIO##", mailFuncionario);
            str = str.Replace("##CONTACTOFUNCIONARIO##", "");


            return str;
        }

        /// <summary>
        /// Builds the report with the document builder, exports it under ReportsTemp like the
        /// others and returns a path joined onto the "Portal_Online" setting instead of the local
        /// file path.
        /// </summary>
        public string ConstroiRelatorioDga(string nome, string tipoDoc, int numDoc, int numVias)
        {
            var step = "begin";
            var etapa = "";

            try
            {
                etapa = "1";
                var cryRpt = this.GenerateReportInnerDocumento(nome, tipoDoc, numDoc, numVias, ref step);

                step = "Export to file";
                etapa = "3";
                var caminhoguardar = @"ReportsTemp\" + tipoDoc + "_" + Convert.ToString(numDoc) + ".pdf";
                etapa = "4";
                string saveFile = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + caminhoguardar;
                etapa = "5";

                step = "Delete Existing Files";
                etapa = "5.1";

                string[] exitingFiles = Directory.GetFiles(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + "ReportsTemp\\", Path.GetFileName(saveFile));
                foreach (string fileName in exitingFiles)
                {
                    System.IO.File.Delete(fileName);
                }

                step = "Export to file: " + saveFile;
                etapa = "6 - " + saveFile;
                cryRpt.ExportToDisk(ExportFormatType.PortableDocFormat, saveFile);
                cryRpt.Close();

                // The setting is read only after the PDF is written, so an empty value still
                // leaves the file on disk. The exception thrown here is wrapped by the catch with
                // etapa "6 - " plus the file path.
                var localIp = new Configuracoes_Logic().DevolveRegistoUnico("Portal_Online").Valor;
                if(string.IsNullOrEmpty(localIp))
                {
                    throw new Exception(
                        "Unable to determine local IP address.");
                }

                // Backslashes become forward slashes, so with setting value B, tipoDoc "X" and
                // numDoc 123 the result is "B/ReportsTemp/X_123.pdf".
                var saiReportOut = localIp + "/" + caminhoguardar.Replace('\\', '/');

                return saiReportOut;
            }
            catch (Exception e)
            {
                string stepErro = "Excepção no GenerateReport @step (erro: " + etapa + "): " + step + "; Exception: " + e.GetBaseException().Message;
                throw new Exception(stepErro, e);
            }
        }
    }
}
