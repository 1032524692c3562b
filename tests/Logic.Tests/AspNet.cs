using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

// The tests share one database and the settings files under web/, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Logic.Tests
{
    /// <summary>
    /// A real ASP.NET application domain on web/, as the portals host the library: inside it each
    /// job runs with an HttpContext, so Server.MapPath("~/...") reads web/.
    /// </summary>
    public class AspNet : MarshalByRefObject
    {
        private static AspNet dominio;

        public static string RaizWeb
        {
            get
            {
                var pasta = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!Directory.Exists(Path.Combine(pasta.FullName, "web", "Configuracoes"))) pasta = pasta.Parent;
                return Path.Combine(pasta.FullName, "web");
            }
        }

        /// <summary>
        /// Runs the job in the web domain; the job captures nothing and returns what the test checks.
        /// </summary>
        public static T Executa<T>(Func<T> trabalho)
        {
            lock (typeof(AspNet))
            {
                if (dominio == null)
                    dominio = (AspNet)ApplicationHost.CreateApplicationHost(typeof(AspNet), "/", RaizWeb);
            }
            return dominio.ExecutaPedido(trabalho);
        }

        /// <summary>
        /// Each request runs in the culture of web/Web.config (system.web/globalization), as the
        /// request pipeline sets it, and the thread gets its culture back afterwards.
        /// </summary>
        public T ExecutaPedido<T>(Func<T> trabalho)
        {
            var cultura = System.Threading.Thread.CurrentThread.CurrentCulture;
            var culturaUI = System.Threading.Thread.CurrentThread.CurrentUICulture;
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("default.aspx", "", new StringWriter()));
            var globalizacao = (System.Web.Configuration.GlobalizationSection)System.Web.Configuration.WebConfigurationManager.GetSection("system.web/globalization");
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(globalizacao.Culture);
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(globalizacao.UICulture);
            try
            {
                return trabalho();
            }
            finally
            {
                HttpContext.Current = null;
                System.Threading.Thread.CurrentThread.CurrentCulture = cultura;
                System.Threading.Thread.CurrentThread.CurrentUICulture = culturaUI;
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
