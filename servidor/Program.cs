/*
 * Hosts an ASP.NET application in its own domain and serves it through HttpListener on 127.0.0.1.
 * Main passes each request's path and query across the domain to Processa, which runs the page
 * into a string and waits for the request's end before returning. Requests are handled one at a
 * time.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Servidor
{
    /// <summary>
    /// Serves web/ through ASP.NET for the example, in place of xsp4 (Debian's mono-xsp4 4.2 does not
    /// start on Mono 6.8). GET requests only: the page's output goes back with status 200.
    /// Usage: mono Servidor.exe [webRoot] [port]
    /// </summary>
    public class Programa : MarshalByRefObject
    {
        public static void Main(string[] args)
        {
            var raiz = Path.GetFullPath(args.Length > 0 ? args[0] : "web");
            var porta = args.Length > 1 ? args[1] : "8080";
            // Loads Programa into a new application domain rooted at raiz; calls on aplicacao are
            // remoted, hence MarshalByRefObject.
            var aplicacao = (Programa)ApplicationHost.CreateApplicationHost(typeof(Programa), "/", raiz);
            var ouvinte = new HttpListener();
            ouvinte.Prefixes.Add($"http://127.0.0.1:{porta}/");
            ouvinte.Start();
            Console.WriteLine($"A servir {raiz} em http://127.0.0.1:{porta}/Default.aspx");
            while (true)
            {
                var contexto = ouvinte.GetContext();
                // For example, "/x.aspx?a=1" gives "x.aspx" and "a=1"; an empty path becomes
                // Default.aspx in Processa.
                var corpo = aplicacao.Processa(contexto.Request.Url.AbsolutePath.TrimStart('/'), contexto.Request.Url.Query.TrimStart('?'));
                var bytes = System.Text.Encoding.UTF8.GetBytes(corpo);
                contexto.Response.ContentType = "text/html; charset=utf-8";
                contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
                contexto.Response.Close();
            }
        }

        public string Processa(string pagina, string consulta)
        {
            var saida = new StringWriter();
            var pedido = new Pedido(string.IsNullOrEmpty(pagina) ? "Default.aspx" : pagina, consulta, saida);
            HttpRuntime.ProcessRequest(pedido);
            // ProcessRequest may finish on another thread, so the output is read after
            // EndOfRequest or after 60 seconds; on a timeout, whatever was written so far is
            // returned.
            pedido.Fim.WaitOne(TimeSpan.FromSeconds(60));
            return saida.ToString();
        }

        /// <summary>
        /// A null lease keeps the remoted instance alive, so the proxy held by Main does not expire
        /// between requests.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        private class Pedido : SimpleWorkerRequest
        {
            public readonly ManualResetEvent Fim = new ManualResetEvent(false);

            public Pedido(string pagina, string consulta, TextWriter saida) : base(pagina, consulta, saida)
            {
            }

            public override void EndOfRequest()
            {
                base.EndOfRequest();
                Fim.Set();
            }
        }
    }
}
