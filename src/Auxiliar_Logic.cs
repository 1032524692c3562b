/*
 * Bundles small, independent helpers: turning DataAnnotations checks into error lists,
 * culture-aware number separators, lookups that read the hosting context, a text error log, day
 * ranges and chart colours loaded from XML. The instance methods share no state except the
 * colour-file path, which is fixed when an instance is constructed. Some helpers depend on the
 * ambient host. The IP lookup needs a current WCF OperationContext and the error log needs
 * HttpContext.Current, so each fails with a null reference outside its host.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml.Linq;
using Model;
using Model.AnaliseGrafica;
using System.Web;

namespace Logic
{
    public class Auxiliar_Logic
    {
        /// <summary>
        /// Returns an empty list when the model passes. A null model is not validated and instead
        /// yields exactly one error named after nomeObjecto.
        /// </summary>
        public List<Erros_Model> ValidaErros(string nomeObjecto, object modelo)
        {
            var listaErros = new List<Erros_Model>();

            if (modelo == null)
                listaErros.Add(new Erros_Model(nomeObjecto, "A entidade não pode ser nula"));
            else
            {
                var listaResultados = new List<ValidationResult>();
                var context = new ValidationContext(modelo, null, null);
                // Passing true for validateAllProperties runs every validation attribute, not only
                // Required, so each failing rule produces its own ValidationResult.
                var retorno = Validator.TryValidateObject(modelo, context, listaResultados, true);

                if (!retorno)
                {
                    foreach (var resultadoValidacao in listaResultados)
                    {
                        // A result with no member names gives a null Campo.
                        listaErros.Add(new Erros_Model(resultadoValidacao.MemberNames.FirstOrDefault(), resultadoValidacao.ErrorMessage));
                    }
                }
            }

            return listaErros;
        }
        /// <summary>
        /// The out values are the opposite of the current culture. When the culture uses a comma as
        /// its decimal mark, separadorDecimal comes back "." and separadorDigitos ","; otherwise
        /// they are reversed. ToDecimal relies on this to swap the foreign separator for the local
        /// one.
        /// </summary>
        public void SeparadorDecimal(out string separadorDecimal, out string separadorDigitos)
        {
            if (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",")
            {
                separadorDecimal = ".";
                separadorDigitos = ",";
            }
            else
            {
                separadorDecimal = ",";
                separadorDigitos = ".";
            }
        }
        public string DevolveIpPedido()
        {
            var contexto = OperationContext.Current;
            var propriedades = contexto.IncomingMessageProperties;
            // Read before the header check because it is the fallback when no forwarding header is
            // present.
            var endpointProperty = propriedades[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;

            string ip = string.Empty;

            // Only HTTP-bound requests carry this property. When the header is present its value
            // is taken verbatim, including any list of several addresses.
            if (propriedades.Keys.Contains(HttpRequestMessageProperty.Name))
            {
                var httpRequestProperty = propriedades[HttpRequestMessageProperty.Name] as HttpRequestMessageProperty;

                if (httpRequestProperty != null && httpRequestProperty.Headers["X-Forwarded-For"] != null)
                    ip = httpRequestProperty.Headers["X-Forwarded-For"];
            }

            if (string.IsNullOrEmpty(ip))
                ip = endpointProperty.Address;

            // Dots and colons become underscores. An empty lookup yields "".
            return string.IsNullOrEmpty(ip) ? "" : ip.Replace('.', '_').Replace(':', '_');
        }
        public void AdicionaErro(string aplicacao, string mensagem, string exMessage)
        {
            // The log path is resolved from the current request's mapped folder and goes one level
            // up into QuerysExecutadas. Every entry goes to the same info.txt.
            string caminhoFicheiroErros = HttpContext.Current.Server.MapPath("") + "\\..\\QuerysExecutadas\\" + "info.txt";

            // Valida se ficheiro existe
            if (!File.Exists(caminhoFicheiroErros))
                File.Create(caminhoFicheiroErros).Close();

            // The file is opened in append mode, so each call adds one line made of the time,
            // [application], message and exception text. It is written with Encoding.Default.
            using (StreamWriter writer = new StreamWriter(caminhoFicheiroErros, true, Encoding.Default))
            {
                writer.WriteLine(string.Format("{0} [{1}] ERRO - [Mensagem] ({2}): [Exception] {3}", DateTime.Now, aplicacao, mensagem, exMessage));
                writer.Close();
            }
        }
        /// <summary>
        /// Both ends are inclusive and times are dropped. From 23:00 on one day to 01:00 two days
        /// later gives three midnight values. If from falls after to, the list is empty.
        /// </summary>
        public List<DateTime> EachDay(DateTime from, DateTime to)
        {
            var retorno = new List<DateTime>();
            for (var day = from.Date; day.Date <= to.Date; day = day.AddDays(1))
                retorno.Add(day);
            return retorno;
        }
        public List<CoresGraficos_Model> ListaCoresXml()
        {
            // The root must be Cores with Cor children, each holding Backgroung and Border
            // elements. A Cor missing either element throws a NullReferenceException when its
            // Value is read.
            XDocument doc = XDocument.Load(ficheiroCoresXml);

            return doc.Elements("Cores").Elements("Cor").Select(xml => new CoresGraficos_Model
            {
                Backgroung = xml.Element("Backgroung").Value,
                Border = xml.Element("Border").Value
            }).ToList();
        }

        #region Fields

            // Ficheiro XML que contem as cores parametrizadas a usar nos gráficos de resultados
            private readonly string ficheiroCoresXml = System.Web.HttpContext.Current==null? AppDomain.CurrentDomain.BaseDirectory + "/Configuracoes/Graficos/" + "CoresGraficos.xml": System.Web.HttpContext.Current.Server.MapPath("~/Configuracoes/Graficos/CoresGraficos.xml");

        #endregion

    }
}
