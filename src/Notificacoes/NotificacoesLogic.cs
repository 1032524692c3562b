/*
 * Sends the pending e-mail notifications. It loads the notifications, resolves each one's
 * employees, groups and general addresses into a recipient list, and for HTML notifications builds
 * a body from a named template and sends it over SMTP. ProcuraNotificacoes drives the flow, and
 * DevolveEmail fills the template from DevolveHtmlEmail with the current day's sales rows.
 * EnviaEmail builds and sends the message, using AdicionaDestinatarios for the recipient lists.
 * The SMTP server, port, user and password are read from the configuration store for each
 * notification sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using Configuracoes = Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic;
using Dal.Notificacoes;
using Model.Notificacoes;
using System.Data;

namespace Logic.Notificacoes

{

    public class NotificacoesLogic
    {
        /// <summary>
        /// Returns false with encontrou false only when there are no notifications; otherwise both
        /// are true and saiMensagem is empty, whatever the outcome of each send.
        /// </summary>
        public bool ProcuraNotificacoes(string con, out string saiMensagem, out bool encontrou)
        {
            // obter notificações  
            // obter lista de empresas e de grupos
            var notificacoesDal = new NotificacoesDal(con);
            var notificacoes = notificacoesDal.DevolveNotificacoes();
            if (!notificacoes.Any())
            {
                encontrou = false;
                saiMensagem = "";
                return false;
            }
            var empresasDal = new EmpresasDal(con);
            var empresasIds = empresasDal.DevolveEmpresas();
            var gruposFuncionariosDal = new GrupoFuncionariosDal(con);
            var gruposFuncionariosIds = gruposFuncionariosDal.DevolveGruposFuncionarios();
            var funcionariosDal = new FuncionariosDal(con);
            // The filters below read each employee as a tuple: the id in Item1, the e-mail in
            // Item2 and the group id in Item3.
            var funcionarios = funcionariosDal.DevolveFuncionarios();

            // para cada notificação obter lista de emails com base nos funcionarios e grupos da notificação ( nos de dados orginais ) 
            foreach (var notificacao in notificacoes)
            {
                //obter lista de mails em dados originais
                var mailsEnvio = new List<string>();
                // Ids are matched as text: Item1.ToString() is compared with each token of the
                // semicolon-separated field, so "12;7" selects employees 12 and 7, while a token
                // with a space such as " 7" matches nothing.
                var funcionariosIds = notificacao.Funcionarios.Split(';');
                if (funcionarios.Any())
                    mailsEnvio.AddRange(funcionarios.Where(x =>
                        funcionariosIds.Contains(x.Item1.ToString())).Select(x => x.Item2).ToList());
                // Group ids select every employee whose Item3 matches, so one employee can be
                // added both by id and by group.
                var gruposIds = notificacao.Grupos.Split(';');
                if (gruposIds.Any())
                    mailsEnvio.AddRange(funcionarios.Where(x => gruposIds.Contains(x.Item3.ToString())).Select(x => x.Item2));
                var emailsGerais = notificacao.EmailGeral.Split(';');
                mailsEnvio.AddRange(emailsGerais);
                // Drops empty tokens, for example from a trailing ";", and removes repeats, so an
                // employee chosen twice gets one address; the comparison is case-sensitive.
                mailsEnvio = mailsEnvio.Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList();

                // Only notifications flagged Html are sent; the others only have their recipient
                // list built.
                if (notificacao.Html)
                {
                    string address = new Configuracoes().DevolveRegistoUnico("Notificacoes_Email_Utilizador").Valor;
                    string password = new Configuracoes().DevolveRegistoUnico("Notificacoes_Email_Password").Valor;

                    string smtpServer = new Configuracoes().DevolveRegistoUnico("Notificacoes_Email_ServidorEnvio").Valor;
                    // int.Parse throws FormatException on a non-numeric port setting, and that
                    // exception leaves ProcuraNotificacoes, since it is outside EnviaEmail's try.
                    int port = int.Parse(new Configuracoes().DevolveRegistoUnico("Notificacoes_Email_Porta").Valor);
                    const bool ssl = false;
                    var corpo = DevolveEmail(con, notificacao.ModeloHtml);
                    // The user setting is both the SMTP login and the sender; since operadorEnvio
                    // is empty, EnviaEmail uses that address with the display name "Notificações
                    // Gestoc", and the notification's name becomes the subject.
                    var resultadoEnvioMail = EnviaEmail("Notificações Gestoc",
                            corpo, notificacao.Nome, string.Join(";", mailsEnvio), "", address, smtpServer, password, port,
                            "", address, "", ssl,
                            out var saiMensagemMail);


                }


            }

            saiMensagem = "";
            encontrou = true;
            return true;

        }

        // devolve o html do email a ser enviado... com as substituições necessárias feitas
        private string DevolveEmail(string con, string modelo)
        {
            var vendasDocumentosDal = new VendasDal(con);
            var documentos = vendasDocumentosDal.DevolveVendasDocumento(DateTime.Now);


            // Only the "VENDASDOCUMENTOS" model is filled; any other name returns an empty body.
            if (modelo == "VENDASDOCUMENTOS")
            {
                var modeloHtml = DevolveHtmlEmail(modelo);

                var posicao = modeloHtml.IndexOf("LinhasProdutos");
                var posicaoFim = -1;
                var tabela = "";
                if (posicao > -1)
                {
                    // Steps back over the 8 characters of <tr id=" so posicao lands on the row's
                    // "<". In the built-in template "</tr>" sits at offset 137 of the first
                    // 170-character window, so posicaoFim becomes 142 below and the whole row is
                    // cut out.
                    posicao = posicao - 8;
                    var distancia = 150;
                    // Widens the window 20 characters at a time, starting at 170, until it holds
                    // the closing "</tr>", or up to the end of the template.
                    do
                    {
                        distancia = distancia + 20;
                        var altera = modeloHtml.Substring(posicao, Math.Min(distancia, modeloHtml.Length - posicao));
                        posicaoFim = altera.IndexOf("</tr>");

                    } while (posicaoFim < 0);

                    // Adds the length of "</tr>" so the cut row includes its closing tag;
                    // posicaoFim is a length counted from posicao, which is why it serves as the
                    // count in Substring and Remove.
                    posicaoFim = posicaoFim + 5;
                    tabela = modeloHtml.Substring(posicao, posicaoFim);
                    // Only the product row is taken out, so the header row and the table wrapper
                    // stay as they were around the placeholder.
                    modeloHtml = modeloHtml.Remove(posicao, posicaoFim);

                    // concluo que ha campos a substituir
                    modeloHtml = modeloHtml.Insert(posicao, "####LINHASPRODUTOS####");
                }

                // preciso de enviar a partir da tabela e substituiro ####LINHASPRODUTOS####

                if (posicao > -1)
                {
                    // tenho de fazer sobre os documentos...
                    var htmlPreenchido = "";
                    var linhaCopiada = "";
                    // Each sales document yields one copy of the cut row with its code,
                    // description and total filled in; with no documents the placeholder becomes
                    // empty and only the header row remains.
                    foreach (var documento in documentos)
                    {
                        linhaCopiada = tabela;
                        linhaCopiada = linhaCopiada.Replace("##REFPRODUTO##", documento.teCodigo);
                        linhaCopiada = linhaCopiada.Replace("##DESPRODUTO##", documento.teDescricao);
                        // "f" gives fixed-point text in the current culture with its default
                        // decimal digits, for example 12.5 as "12.50" under an English culture.
                        linhaCopiada = linhaCopiada.Replace("##QTDPRODUTO##", documento.Total.ToString("f"));
                        htmlPreenchido = htmlPreenchido + linhaCopiada;
                    }


                    // substituir

                    modeloHtml = modeloHtml.Replace("####LINHASPRODUTOS####", htmlPreenchido);







                }



                return modeloHtml;
            }
            else
            {
                return string.Empty;
            }
        }

        // devolve o email...
        private string DevolveHtmlEmail(string modelo)
        {
            switch (modelo)
            {
                case "VENDASDOCUMENTOS":

                    return
                        "<table border=\"0\" cellpadding=\"1\" cellspacing=\"1\">" +
                        "    <tbody>" +
                        "        <tr>" +
                        "            <td><strong>Codigo</strong></td>" +
                        "            <td><strong>Descrição</strong></td>" +
                        "            <td><strong>Total</strong></td>" +
                        "        </tr>" +
                        "        <tr id=\"LinhasProdutos\">" +
                        "            <td>##REFPRODUTO##</td>" +
                        "            <td>##DESPRODUTO##</td>" +
                        "            <td>##QTDPRODUTO##</td>" +
                        "        </tr>" +
                        "    </tbody>" +
                        "</table>";

            }

            return string.Empty;
        }


        /// <summary>
        /// Returns true with "OK" in SaiMensagem after a send. Any exception inside, including a
        /// null usaSSL, a malformed address or a failed attachment, returns false with the
        /// exception's message.
        /// </summary>
        private bool EnviaEmail(string nomeEnvio, string corpo, string assunto, string destinatario, string destinatarioBcc, string utilizadordEnvio, string servidorEnvio, string password, int porta, string caminhoAnexo, string emailEnvio, string operadorEnvio, bool? usaSSL, out string SaiMensagem)
        {
            try
            {

                var titulo = assunto;

                var usaSsl = usaSSL.Value;
                var message = corpo;

                // Recipients are split on ";", blank entries dropped and repeats removed, so
                // "a@x;;a@x" yields one address.
                var lista = destinatario.Split(';').Where(x => !string.IsNullOrWhiteSpace(x)).Distinct().ToArray();
                var listaBcc = destinatarioBcc.Split(';').Where(x => !string.IsNullOrWhiteSpace(x)).Distinct().ToArray();

                var m = new MailMessage();
                var smtp = new SmtpClient(servidorEnvio)
                {
                    Credentials = new NetworkCredential(utilizadordEnvio, password),
                    Port = porta,
                    EnableSsl = usaSsl
                };


                // The body goes in as an HTML alternate view rather than as Body, with no content
                // encoding given.
                AlternateView htmlView = AlternateView.CreateAlternateViewFromString(message, null, "text/html");

                m = new MailMessage();
                m.AlternateViews.Add(htmlView);

                // The explicit sender pair is used only when both address and name are non-empty;
                // otherwise the SMTP login is the sender address.
                if (string.IsNullOrEmpty(emailEnvio) || string.IsNullOrEmpty(operadorEnvio))
                {
                    m.From = new MailAddress(utilizadordEnvio, nomeEnvio);
                }
                else
                {
                    m.From = new MailAddress(emailEnvio, operadorEnvio);
                }



                m.Subject = titulo;

                if (caminhoAnexo != "")
                {
                    try
                    {

                        var file = new Attachment(caminhoAnexo);

                        // Get a reference to the attachment's ContentDisposition.
                        var disposition = file.ContentDisposition;

                        // Set the date to the file's creation date.
                        disposition.CreationDate = System.IO.File.GetCreationTime(caminhoAnexo);

                        // Set the date to the file's last write date.
                        disposition.ModificationDate = System.IO.File.GetLastWriteTime(caminhoAnexo);

                        // Set the date to the file's last access date.
                        disposition.ReadDate = System.IO.File.GetLastAccessTime(caminhoAnexo);

                        // Add the file attachment to this e-mail message.
                        m.Attachments.Add(file);
                    }
                    catch (Exception ex)
                    {
                        // Error
                        SaiMensagem = "Erro ao anexar ficheiro.  EX: " + ex.Message;
                        // Rethrows so the outer catch returns false; that catch also replaces this
                        // message with the bare exception text.
                        throw;
                    }

                }
                else
                {
                    SaiMensagem = "Erro ao criar caminho do anexo";
                }

                // o destinatario pode ser uma lista separada por ;
                AdicionaDestinatarios(lista, m, "TO");
                AdicionaDestinatarios(listaBcc, m, "BCC");



                smtp.Send(m);
                smtp.Dispose();
                m.Attachments.Dispose();

            }
            catch (Exception ex)
            {
                SaiMensagem = ex.Message;
                return false;
            }
            SaiMensagem = "OK";
            return true;
        }

        // adiciona os destinatarios consoante os tipos
        private void AdicionaDestinatarios(string[] destinatarios, MailMessage m, string tipoEnvio)
        {
            for (int i = 0; i < destinatarios.Length; i++)
            {
                if (!string.IsNullOrEmpty(destinatarios[i]))
                {
                    // The type is matched case-insensitively by upper-casing, and an unknown type
                    // falls back to To. MailAddressCollection.Add throws FormatException on a
                    // malformed address, which EnviaEmail turns into a false result.
                    switch (tipoEnvio.ToUpper())
                    {
                        case "TO":
                            m.To.Add(destinatarios[i]);
                            break;

                        case "BCC":
                            m.Bcc.Add(destinatarios[i]);
                            break;



                        case "CC":
                            m.CC.Add(destinatarios[i]);
                            break;

                        default:
                            m.To.Add(destinatarios[i]);
                            break;




                    }

                }
            }
        }
    }
}
