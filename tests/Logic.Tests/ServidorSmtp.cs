/*
 * Runs a one-shot SMTP server on the loopback interface for the e-mail tests. The constructor
 * binds the port and hands a single connection to a background task. That task answers each
 * command line by line and records the MAIL FROM sender, every RCPT TO recipient and the DATA
 * text. It stops on QUIT or when the client closes. Tests should wait on Recebido before reading
 * those fields, because they are filled on that task. Cabecalhos and Corpo then split the stored
 * message, and Termina stops the listener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Logic.Tests
{
    /// <summary>
    /// A small SMTP server on 127.0.0.1 for the e-mail tests: it takes one message and keeps the sender, the
    /// recipients and the message.
    /// </summary>
    internal class ServidorSmtp
    {
        private readonly TcpListener escuta;
        /// <summary>
        /// Completes when the single session ends; reading Remetente, Destinatarios or Mensagem
        /// before it completes races the background task.
        /// </summary>
        public readonly Task Recebido;
        public string Remetente;
        public readonly List<string> Destinatarios = new List<string>();
        public string Mensagem = "";

        /// <summary>
        /// Everything before the first blank line; a message with no blank line is returned whole,
        /// because Split then yields one element.
        /// </summary>
        public string Cabecalhos => Mensagem.Split(new[] { "\r\n\r\n" }, 2, StringSplitOptions.None)[0];

        public string Corpo
        {
            get
            {
                // Splits at every blank line, so a message with several MIME parts yields several
                // pieces after the headers.
                var partes = Mensagem.Split(new[] { "\r\n\r\n" }, StringSplitOptions.None);
                // Base64 is assumed when there is a body and the header text appears anywhere in
                // the message, not only in the top headers.
                var codificacao = partes.Length > 1 && Mensagem.Contains("Content-Transfer-Encoding: base64");
                // In the base64 case each piece after the first is decoded as UTF-8 and the
                // results are joined, and a piece that is not valid base64 is kept as is.
                // Otherwise quoted-printable soft breaks and =3D are undone over the whole
                // message, headers included; for example "a=3Db=\r\nc" becomes "a=bc".
                return codificacao
                    ? string.Join("", partes.Skip(1).Select(p => { try { return Encoding.UTF8.GetString(Convert.FromBase64String(p.Replace("\r\n", ""))); } catch (FormatException) { return p; } }))
                    : Mensagem.Replace("=\r\n", "").Replace("=3D", "=");
            }
        }

        public ServidorSmtp(int porta)
        {
            // The port is bound here, before the task starts, so a client that connects right
            // after construction is queued rather than refused.
            escuta = new TcpListener(IPAddress.Loopback, porta);
            escuta.Start();
            Recebido = Task.Run(() => Atende());
        }

        private void Atende()
        {
            // Only one client is ever accepted; a second connection is never answered.
            using (var cliente = escuta.AcceptTcpClient())
            using (var fluxo = cliente.GetStream())
            using (var leitor = new StreamReader(fluxo, Encoding.ASCII))
            using (var escritor = new StreamWriter(fluxo, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                escritor.WriteLine("220 localhost SMTP");
                string linha;
                while ((linha = leitor.ReadLine()) != null)
                {
                    // The upper-cased copy is used only for matching; Endereco gets the original
                    // line, so addresses keep their case.
                    var comando = linha.ToUpperInvariant();
                    if (comando.StartsWith("MAIL FROM:"))
                        Remetente = Endereco(linha);
                    else if (comando.StartsWith("RCPT TO:"))
                        Destinatarios.Add(Endereco(linha));
                    // This is not chained to the MAIL/RCPT branches, so those lines fall through
                    // to the final else and are answered 250.
                    if (comando.StartsWith("DATA"))
                    {
                        escritor.WriteLine("354 Fim com .");
                        var texto = new StringBuilder();
                        // Reads up to the lone dot and undoes dot-stuffing, so "..x" is stored as
                        // ".x". CRLF is appended because ReadLine strips it. If the client closes
                        // before the dot, the text read so far is kept.
                        while ((linha = leitor.ReadLine()) != null && linha != ".")
                            texto.Append(linha.StartsWith("..") ? linha.Substring(1) : linha).Append("\r\n");
                        Mensagem = texto.ToString();
                        escritor.WriteLine("250 OK");
                    }
                    else if (comando.StartsWith("QUIT"))
                    {
                        escritor.WriteLine("221 Adeus");
                        break;
                    }
                    else
                        escritor.WriteLine("250 OK");
                }
            }
        }

        private static string Endereco(string linha)
        {
            // Takes the text after the first colon, trims spaces, then trims angle brackets; for
            // example "RCPT TO: <x>" gives "x".
            var valor = linha.Substring(linha.IndexOf(':') + 1).Trim();
            return valor.Trim('<', '>');
        }

        public void Termina()
        {
            // If no client ever connected, the pending AcceptTcpClient in Atende throws when the
            // listener stops, and Recebido ends faulted.
            escuta.Stop();
        }
    }
}
