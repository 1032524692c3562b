/*
 * Builds a 15-day series of document counts with chart colours. The order document types come from
 * configuration unless the third constructor receives them. The Dal gets the connection string.
 * EncomendasUltimos15Dias runs the Documentos_Ultimos15Dias script through the Dal and creates one
 * entry per day from today back 14 days, each holding the matching count or the default. It
 * assigns palette colours in that newest-first order and returns the list sorted oldest first.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.AnaliseGrafica;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Logic.Zensazo
{
    public class ClientesDocumentos_Logic
    {

        private readonly Dal.Zensazo.ClientesDocumentos_Dal ClientesDocumentosDal;

        private string documentosEncomendas = "";

        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/AnaliseGrafica/");
        private readonly string ficheiroCoresXml = System.Web.HttpContext.Current.Server.MapPath("~/Configuracoes/Graficos/CoresGraficos.xml");
        private readonly Configuracoes_Logic ConfiguracoesLogic = new Configuracoes_Logic();
        #region CTOR

        /// <summary>
        /// Construtor da Class
        /// </summary>
        public ClientesDocumentos_Logic()
        {
            documentosEncomendas = new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_DocumentoEncomendas").Valor;
            ClientesDocumentosDal = new Dal.Zensazo.ClientesDocumentos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public ClientesDocumentos_Logic(string con)
        {
            documentosEncomendas = new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_DocumentoEncomendas").Valor;
            ClientesDocumentosDal = new Dal.Zensazo.ClientesDocumentos_Dal(con);
        }

        public ClientesDocumentos_Logic(string con, string documentoEncomendas)
        {
            documentosEncomendas = documentoEncomendas;
            ClientesDocumentosDal = new Dal.Zensazo.ClientesDocumentos_Dal(con);
        }
        #endregion

        /// <summary>
        /// Loads every Cores/Cor element of the colour file on each call, keeping file order, which
        /// decides which day gets which colour.
        /// </summary>
        internal List<CoresGraficos_Model> ListaCoresXml()
        {
            XDocument document = XDocument.Load(ficheiroCoresXml);
            return (from el in document.Elements("Cores").Elements("Cor")
                    select new CoresGraficos_Model
                    {
                        Backgroung = el.Element("Backgroung").Value,
                        Border = el.Element("Border").Value
                    }).ToList();
        }

        public List<DocumentosClientesUltimos15Dias_Model> EncomendasUltimos15Dias()
        {
            List<CoresGraficos_Model> cores = ListaCoresXml();
            string ficheiroSql = pastaFicheirosSql + "/Documentos_Ultimos15Dias.sql";
            List<DocumentosClientesUltimos15Dias_Model> lista = ClientesDocumentosDal.DocumentosUltimos15Dias(ficheiroSql, documentosEncomendas);

            List<DocumentosClientesUltimos15Dias_Model> listaAux = new List<DocumentosClientesUltimos15Dias_Model>();
            // Round-tripping through the short date string drops the time part, giving today at
            // midnight for comparison with DataDocumento. It relies on Parse reading back the
            // current culture's short date format.
            DateTime dataAtual = DateTime.Parse(DateTime.Now.ToShortDateString());

            // p = 0 is today and p = 14 is fourteen days back, so exactly 15 entries are produced
            // whatever lista holds.
            for (int p = 0; p < 15; p++)
            {
                // Matching uses exact DateTime equality, so a row whose DataDocumento carries a
                // time part never matches. A day with no matching row gets the default value of
                // NumeroRegistos from FirstOrDefault.
                DocumentosClientesUltimos15Dias_Model aux = new DocumentosClientesUltimos15Dias_Model()
                {
                    DataDocumento = dataAtual.AddDays(p * -1),

                    NumeroRegistos = lista.Where(x => x.DataDocumento == dataAtual.AddDays(p * -1)).Select(x => x.NumeroRegistos).FirstOrDefault()
                };
                listaAux.Add(aux);
            }
            // Colours are assigned while the list is newest first, so today gets the first palette
            // colour. The later sort moves each entry together with its colours.
            int u = 0;
            foreach (DocumentosClientesUltimos15Dias_Model dia in listaAux)
            {
                if (u >= cores.Count)
                    u = 0;
                dia.GafricoBackgroung = cores[u].Backgroung;
                dia.GafricoBorder = cores[u].Border;
                u++;
            }


            var listaFinal = listaAux.OrderBy(x => x.DataDocumento).ToList();

            return listaFinal;
        }
    }
}
