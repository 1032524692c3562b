/*
 * Sends HTML mail over SMTP and assembles HTML bodies from XML templates. Recipient strings are
 * semicolon-separated lists that are split, filtered and deduplicated before AdicionaDestinatarios
 * routes them into the message. The body builders look up a main template by numeric id and can
 * append a second block from the Filial or Pendentes template file. The result is wrapped in a
 * fixed HTML page whose title stays as the #TITULO# placeholder. Template paths come from
 * HttpContext.Current, so the template methods need an ASP.NET request, and each lookup reparses
 * its XML file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Web;
using System.Xml.Linq;
using Logic.GestocOnline.Model.Configuracoes;

namespace Logic
{
    public class Email_Logic
    {
        #region Metodos

        /// <summary>
        /// Every exception is caught and reported only as false. This includes a null destinatario
        /// or destinatarioBcc, which fails at Split, and malformed addresses. True means
        /// SmtpServer.Send returned without throwing.
        /// </summary>
        public static bool SendEmail(string nomeEnvio, string corpo, string assunto, string destinatario, string destinatarioBcc, string emailEnvio,string servidorEnvio, string password, int porta, bool usaSsl)
        {
            string[] destinatariosTo, destinatariosBcc;
            try
            {
                var titulo = assunto;
                var mensagem = corpo;
                // Entries are compared as exact strings, so an address repeated once with a
                // leading space is kept twice. Empty segments, such as the one after a trailing
                // semicolon, are dropped.
                destinatariosTo = destinatario.Split(';').Where(x => !string.IsNullOrWhiteSpace(x)).Distinct().ToArray();
                destinatariosBcc = destinatarioBcc.Split(';').Where(x => !string.IsNullOrWhiteSpace(x)).Distinct().ToArray();

                /* Inicializar */
                MailMessage mail = new MailMessage();

                SmtpClient SmtpServer = new SmtpClient(servidorEnvio);
                // The SMTP login uses the sender address itself as the user name.
                SmtpServer.Credentials = new NetworkCredential(emailEnvio, password);
                SmtpServer.Port = porta;
                SmtpServer.EnableSsl = usaSsl;

                // The body is added only as an HTML alternate view; Body itself is never set.
                var htmlView = AlternateView.CreateAlternateViewFromString(mensagem, null, System.Net.Mime.MediaTypeNames.Text.Html);

                mail = new MailMessage();
                mail.AlternateViews.Add(htmlView);
                mail.From = new MailAddress(emailEnvio, nomeEnvio);
                mail.Subject = titulo;

                AdicionaDestinatarios(destinatariosTo, mail, "TO");
                AdicionaDestinatarios(destinatariosBcc, mail, "BCC");


                /* Enviar Mail*/
                SmtpServer.Send(mail);
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Each non-empty entry goes to the collection chosen by tipoEnvio, compared
        /// case-insensitively. Any value other than TO, BCC or CC falls back to To.
        /// MailAddressCollection.Add parses the string and throws on a malformed address, which the
        /// caller's catch turns into false.
        /// </summary>
        private static void AdicionaDestinatarios(string[] destinatarios, MailMessage m, string tipoEnvio)
        {
            for (int i = 0; i < destinatarios.Length; i++)
            {
                if (!string.IsNullOrEmpty(destinatarios[i]))
                {
                    switch (tipoEnvio.ToUpper())
                    {
                        case "TO":
                            {
                                m.To.Add(destinatarios[i]);
                                break;
                            }
                        case "BCC":
                            {
                                m.Bcc.Add(destinatarios[i]);
                                break;
                            }
                        case "CC":
                            {
                                m.CC.Add(destinatarios[i]);
                                break;
                            }
                        default:
                            {
                                m.To.Add(destinatarios[i]);
                                break;
                            }
                    }
                }
            }
        }
        /// <summary>
        /// Unlike SendEmail, this logs in as utilizadordEnvio, which need not be the visible
        /// sender. It reports the outcome through SaiMensagem: "OK" on success, otherwise the text
        /// of the exception that stopped it.
        /// </summary>
        public static bool SendEmailWithAttach(string nomeEnvio, string corpo, string assunto, string destinatario, string destinatarioBcc, string utilizadordEnvio, string servidorEnvio, string password, int porta, string caminhoAnexo, string emailEnvio, string operadorEnvio, bool? usaSSL, out string SaiMensagem)
        {
            try
            {
                var titulo = assunto;
                // A null usaSSL throws here, so the method returns false with that exception's
                // message before anything is sent.
                var usarSsl = usaSSL.Value;
                var mensagem = corpo;
                string[] destinatariosTo = destinatario.Split(new char[] { ';' }).Where(x => !string.IsNullOrWhiteSpace(x)).Distinct().ToArray();
                string[] destinatariosBcc = destinatarioBcc.Split(new char[] { ';' }).Where(x => !string.IsNullOrWhiteSpace(x)).Distinct().ToArray();

                /* Inicializar */
                MailMessage mail = new MailMessage();

                SmtpClient SmtpServer = new SmtpClient(servidorEnvio);
                SmtpServer.Credentials = new NetworkCredential(utilizadordEnvio, password);
                SmtpServer.Port = porta;
                SmtpServer.EnableSsl = usarSsl;

                var htmlView = AlternateView.CreateAlternateViewFromString(mensagem, null, System.Net.Mime.MediaTypeNames.Text.Html);

                mail = new MailMessage();
                mail.AlternateViews.Add(htmlView);
                // The From address switches to emailEnvio, with operadorEnvio as display name,
                // only when both are non-empty. Otherwise the authenticated user is shown with
                // nomeEnvio.
                if (string.IsNullOrEmpty(emailEnvio) || string.IsNullOrEmpty(operadorEnvio))
                {
                    mail.From = new MailAddress(utilizadordEnvio, nomeEnvio);
                }
                else
                {
                    mail.From = new MailAddress(emailEnvio, operadorEnvio);
                }
                mail.Subject = titulo;

                // An empty path means no attachment, and the mail is still sent. A null path is
                // not equal to "", so it reaches the Attachment constructor, whose exception ends
                // in the outer catch.
                if (caminhoAnexo != "")
                {
                    try
                    {
                        Attachment a = new Attachment(caminhoAnexo);
                        ContentDisposition disposition = a.ContentDisposition;
                        // Copies the file's creation, last-write and last-access times into the
                        // attachment's Content-Disposition header.
                        disposition.CreationDate = System.IO.File.GetCreationTime(caminhoAnexo);
                        disposition.ModificationDate = System.IO.File.GetLastWriteTime(caminhoAnexo);
                        disposition.ReadDate = System.IO.File.GetLastAccessTime(caminhoAnexo);

                        mail.Attachments.Add(a);
                    }
                    catch (Exception ex)
                    {
                        SaiMensagem = "Erro ao anexar ficheiro.  EX: " + ex.Message;
                        // Rethrown so the outer catch makes the method return false, which
                        // replaces this message with the exception's own text.
                        throw;
                    }

                }
                else
                {
                    // Out parameters must be assigned on every returning path. This value is later
                    // overwritten by "OK" or by an exception message.
                    SaiMensagem = "Erro ao criar caminho do anexo";
                }


                AdicionaDestinatarios(destinatariosTo, mail, "TO");
                AdicionaDestinatarios(destinatariosBcc, mail, "BCC");

                /* Enviar Mail*/
                SmtpServer.Send(mail);

                SmtpServer.Dispose();
                // Disposing the attachments releases the file stream that Attachment opened on
                // caminhoAnexo.
                mail.Attachments.Dispose();
            }
            catch (Exception ex)
            {
                SaiMensagem = ex.Message;
                return false;
            }

            SaiMensagem = "OK";
            return true;
        }

        /// <summary>
        /// Parses the whole file on each call and builds a model for every template element under
        /// the root before filtering. Each template needs id and origem attributes and titulo,
        /// opcoes and conteudo child elements, otherwise reading Value throws. Ids are matched as
        /// strings, so an id attribute written as "07" does not match 7. No match returns null.
        /// </summary>
        public static TemplatesEmail_Model DevolveTemplateEmail(int id)
        {
            var ficheiroListaXml = HttpContext.Current.Server.MapPath("~/Configuracoes/Templates/TemplatesEmail.xml");
            var lista = new List<TemplatesEmail_Model>();
            TemplatesEmail_Model template;


            /*read xml*/
            XDocument doc = XDocument.Parse(File.ReadAllText(ficheiroListaXml));
            var elements = doc.Elements();
            foreach (var element in elements.Elements("template"))
            {
                template = new TemplatesEmail_Model();
                template.Id = element.Attribute("id").Value;
                template.Origem = element.Attribute("origem").Value.ToString();
                template.Titulo = element.Element("titulo").Value;
                template.Opcoes = element.Element("opcoes").Value;
                template.Conteudo = element.Element("conteudo").Value;

                lista.Add(template);
            }

            var getIdLista = lista.Where(x => x.Id == id.ToString()).FirstOrDefault();

            return getIdLista;
        }
        /// <summary>
        /// Same lookup as DevolveTemplateEmail, but against TemplatesEmailFilial.xml, whose
        /// templates carry no titulo element. An unmatched id returns null.
        /// </summary>
        public static TemplatesEmailFilial_Model DevolveTemplateEmailFilial(int id)
        {
            var ficheiroListaXml = HttpContext.Current.Server.MapPath("~/Configuracoes/Templates/TemplatesEmailFilial.xml");
            var lista = new List<TemplatesEmailFilial_Model>();
            TemplatesEmailFilial_Model template;


            /*read xml*/
            XDocument doc = XDocument.Parse(File.ReadAllText(ficheiroListaXml));
            var elements = doc.Elements();
            foreach (var element in elements.Elements("template"))
            {
                template = new TemplatesEmailFilial_Model();
                template.Id = element.Attribute("id").Value;
                template.Origem = element.Attribute("origem").Value.ToString();
                template.Opcoes = element.Element("opcoes").Value;
                template.Conteudo = element.Element("conteudo").Value;

                lista.Add(template);
            }

            var getIdLista = lista.Where(x => x.Id == id.ToString()).FirstOrDefault();

            return getIdLista;
        }
        /// <summary>
        /// Reads TemplatesEmailPendentes.xml with the same shape and rules as
        /// DevolveTemplateEmailFilial and returns the same model type.
        /// </summary>
        public static TemplatesEmailFilial_Model DevolveTemplateEmailPendentes(int id)
        {
            var ficheiroListaXml = HttpContext.Current.Server.MapPath("~/Configuracoes/Templates/TemplatesEmailPendentes.xml");
            var lista = new List<TemplatesEmailFilial_Model>();
            TemplatesEmailFilial_Model template;


            /*read xml*/
            XDocument doc = XDocument.Parse(File.ReadAllText(ficheiroListaXml));
            var elements = doc.Elements();
            foreach (var element in elements.Elements("template"))
            {
                template = new TemplatesEmailFilial_Model();
                template.Id = element.Attribute("id").Value;
                template.Origem = element.Attribute("origem").Value.ToString();
                template.Opcoes = element.Element("opcoes").Value;
                template.Conteudo = element.Element("conteudo").Value;

                lista.Add(template);
            }

            var getIdLista = lista.Where(x => x.Id == id.ToString()).FirstOrDefault();

            return getIdLista;
        }

        /// <summary>
        /// Wraps the template's conteudo in a fixed HTML page styled as Verdana 12px. #TITULO# is
        /// left as literal text, and nothing here replaces it. An id with no template makes
        /// getTemplateEmail null, so reading Conteudo throws.
        /// </summary>
        public static string ConstoiCorpoEmail(int id)
        {
            var getTemplateEmail = DevolveTemplateEmail(id);

            string email = "";
            email = "<!DOCTYPE html>";
            email += "<html lang=\"en\" xmlns=\"http://www.w3.org/1999/xhtml\">";
            email += "<head>";
            email += "<meta charset=\"utf-8\" />";
            email += "<title>#TITULO#</title>";
            email += "</head>";
            email += "<body style=\"font-family:Verdana,sans-serif; font-size:12px; color:black;\">";
            email += "<br />";
            email += getTemplateEmail.Conteudo;
            email += "</body>";
            email += "</html>";

            return email;
        }
        /// <summary>
        /// The second template is looked up only for a positive idTemplateEmailFilial and is
        /// appended after a line break when found. A missing Filial template is skipped silently,
        /// while a missing main template still throws at templateEmail.Conteudo. For example, ids 3
        /// and 0 produce the same page as ConstoiCorpoEmail(3).
        /// </summary>
        public static string ConstoiCorpoEmailComAssinatura(int idTemplateEmail, int idTemplateEmailFilial)
        {
            var templateEmail = DevolveTemplateEmail(idTemplateEmail);

            string email = "";
            string emailFilial = "";
            if (idTemplateEmailFilial > 0)
            {
                var templateEmailFilial = DevolveTemplateEmailFilial(idTemplateEmailFilial);
                if (templateEmailFilial != null)
                {
                    emailFilial += "<br />";
                    emailFilial += templateEmailFilial.Conteudo;
                }
            }

            email = "";
            email = "<!DOCTYPE html>";
            email += "<html lang=\"en\" xmlns=\"http://www.w3.org/1999/xhtml\">";
            email += "<head>";
            email += "<meta charset=\"utf-8\" />";
            email += "<title>#TITULO#</title>";
            email += "</head>";
            email += "<body style=\"font-family:Verdana,sans-serif; font-size:12px; color:black;\">";
            email += "<br />";
            email += templateEmail.Conteudo;
            email += emailFilial;
            email += "</body>";
            email += "</html>";

            return email;
        }
        /// <summary>
        /// Assembles the page the same way as ConstoiCorpoEmailComAssinatura, but the appended
        /// block comes from the Pendentes template file.
        /// </summary>
        public static string ConstoiCorpoEmailPendentes(int idTemplateEmail, int idTemplateEmailFilial)
        {
            var templateEmail = DevolveTemplateEmail(idTemplateEmail);

            string email = "";
            string emailFilial = "";
            if (idTemplateEmailFilial > 0)
            {
                var templateEmailFilial = DevolveTemplateEmailPendentes(idTemplateEmailFilial);
                if (templateEmailFilial != null)
                {
                    emailFilial += "<br />";
                    emailFilial += templateEmailFilial.Conteudo;
                }
            }

            email = "";
            email = "<!DOCTYPE html>";
            email += "<html lang=\"en\" xmlns=\"http://www.w3.org/1999/xhtml\">";
            email += "<head>";
            email += "<meta charset=\"utf-8\" />";
            email += "<title>#TITULO#</title>";
            email += "</head>";
            email += "<body style=\"font-family:Verdana,sans-serif; font-size:12px; color:black;\">";
            email += "<br />";
            email += templateEmail.Conteudo;
            email += emailFilial;
            email += "</body>";
            email += "</html>";

            return email;
        }
        #endregion
    }
}
