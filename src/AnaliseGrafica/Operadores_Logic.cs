/*
 * Fetches operator sales rankings and per-operator totals through one Operadores_Dal, using SQL
 * script files from the Querys/AnaliseGrafica folder. The two ranking methods also read a colour
 * palette from CoresGraficos.xml. They stamp each returned row with a background and border
 * colour, cycling through the palette by row position. The totals method first reads a
 * semicolon-separated list of document types from configuration and passes it to the Dal with the
 * script path. Paths are resolved via HttpContext.Current when fields initialise, so instances
 * need an active request.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.AnaliseGrafica;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dal.AnaliseGrafica;

namespace Logic.AnaliseGrafica
{
    public class Operadores_Logic
    {

        private Operadores_Dal operadoresDal;

        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/AnaliseGrafica/");
        private readonly string ficheiroCoresXml = System.Web.HttpContext.Current.Server.MapPath("~/Configuracoes/Graficos/CoresGraficos.xml");
        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();
        private string con = "";
        #region CTOR

        /// <summary>
        /// Construtor da Class
        /// </summary>
        public Operadores_Logic()
        {
            con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            operadoresDal = new Operadores_Dal(con);
        }

        public Operadores_Logic(string con)
        {
            this.con = con;
            operadoresDal = new Operadores_Dal(con);
        }
        #endregion


        /// <summary>
        /// Reads every Cores/Cor element of the colour file on each call, in document order. A Cor
        /// without a Backgroung or Border child makes .Value throw a NullReferenceException.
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

        public List<OperadoresTop10_Model> TopVendasAnoAtual(int numeroRegistos)
        {
            List<CoresGraficos_Model> cores = ListaCoresXml();
            string ficheiroSql =
                pastaFicheirosSql + "/Operadores_Top10Vendas_AnoAtual.sql";


            List<OperadoresTop10_Model> lista = operadoresDal.TopVendasAnoAtual(ficheiroSql, numeroRegistos);
            // p wraps to 0 once it reaches the end of the palette. With 4 colours and 10 rows, the
            // rows get colours 0,1,2,3,0,1,2,3,0,1. If the palette is empty and there is at least
            // one row, cores[0] throws ArgumentOutOfRangeException.
            int p = 0;
            foreach (OperadoresTop10_Model operador in lista)
            {
                if (p >= cores.Count)
                    p = 0;
                operador.GafricoBackgroung = cores[p].Backgroung;
                operador.GafricoBorder = cores[p].Border;
                p++;
            }
            return lista;
        }
        public List<OperadoresTop10_Model> TopVendasUltimos6Meses(int numeroRegistos)
        {
            List<CoresGraficos_Model> cores = ListaCoresXml();
            string ficheiroSql =
                pastaFicheirosSql + "/Operadores_Top10Vendas_Ultimos6meses.sql";


            List<OperadoresTop10_Model> lista = operadoresDal.TopVendasUltimos6Meses(ficheiroSql, numeroRegistos);
            int p = 0;
            foreach (OperadoresTop10_Model operador in lista)
            {
                if (p >= cores.Count)
                    p = 0;
                operador.GafricoBackgroung = cores[p].Backgroung;
                operador.GafricoBorder = cores[p].Border;
                p++;
            }
            return lista;
        }


        public List<OperadoresTotais_Model> DevolveOperadorVendas(int byOperador)
        {
            string docs = new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_TipoDocumentosAnaliseFilial").Valor;
            // Split keeps empty entries, so a trailing ';' in the setting adds an empty document
            // type to the list sent to the Dal.
            var docsList = docs.Split(';').ToList();

            return operadoresDal.DevolveTotaisVendasbyOperador(byOperador, docsList, pastaFicheirosSql + "/Operadores_TotaisbyOperador.sql");
        }
    }
}
