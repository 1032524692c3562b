/*
 * Produces two seller figures. DevolveVendedoresVendas reads a semicolon-separated list of
 * document types from configuration and passes it, with the seller id and a script path, to
 * Vendedores_Dal. Vendedores_DevolvePendentes first fetches the seller's clients with
 * tbClientes_Dal and a Zensazo script. It then asks tbCCCliPendentes_Logic for accumulated totals
 * of those clients for three caller-given document-type lists, and returns the first accumulated
 * value of each. Both Dals and the helper logic share one connection string, from configuration or
 * the caller.
 */
using Dal.AnaliseGrafica;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.AnaliseGrafica;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Logic.AnaliseGrafica
{
    public class Vendedores_Logic
    {

        private Vendedores_Dal vendedoresDal;
        private tbClientes_Dal clientesDal;

        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/AnaliseGrafica/");
        /// <summary>
        /// Falls back to the application base directory joined with Querys/Zensazo/ when
        /// HttpContext.Current is null.
        /// </summary>
        private readonly string pastaFicheirosZensazoSql = System.Web.HttpContext.Current != null ? System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/") : AppDomain.CurrentDomain.BaseDirectory + "Querys/Zensazo/";
        private readonly string ficheiroCoresXml = System.Web.HttpContext.Current.Server.MapPath("~/Configuracoes/Graficos/CoresGraficos.xml");
        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();


        private string con = "";
        #region CTOR

        /// <summary>
        /// Construtor da Class
        /// </summary>
        public Vendedores_Logic()
        {
            con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            vendedoresDal = new Vendedores_Dal(con);
            clientesDal = new tbClientes_Dal(con);
        }

        public Vendedores_Logic(string con)
        {
            this.con = con;
            vendedoresDal = new Vendedores_Dal(con);
            clientesDal = new tbClientes_Dal(con);
        }
        #endregion

        public List<VendedoresTotais_Model> DevolveVendedoresVendas(int byVendedor)
        {

            string docs = new Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_TipoDocumentosAnaliseFilial").Valor;
            var docsList = docs.Split(';').ToList();

            return vendedoresDal.DevolveTotaisVendasbyVendedor(byVendedor, docsList, pastaFicheirosSql + "/Vendedores_TotaisbyVendedor.sql");
        }

        public VendedoresTotaisPendentes_Model Vendedores_DevolvePendentes(string designacao, int id, string nif,
            int? pagina, bool? inativo, int idFilial, int? numeroRegistos,
            string campoOrdenacao, string documentosFa, string documentosFr, string documentosGuias, bool vencido,
            int idVendedor)
        {
            //Vou ler os clientes deste vendedor
            string ficheiroSql = pastaFicheirosZensazoSql + "tbClientes.sql";
            // idVendedor, pagina and numeroRegistos are passed through, and the totals below are
            // built only from the clients this call returns, for example a single page of them.
            List<Model.Zensazo.tbClientes_Model> listaClientes = clientesDal.DevolveRegistos(designacao, id, nif, pagina, numeroRegistos, inativo,
                "", campoOrdenacao, "", null, null, idVendedor,
                ficheiroSql);
            // Built on the same connection string as the Dals of this instance.
            Logic.Zensazo.tbCCCliPendentes_Logic ccCliPendentesLogic = new Zensazo.tbCCCliPendentes_Logic(con);
            Logic.GestocOnline.Data.Pendentes.Classes.GuiasPendentes_Logic guiasPendentesLogic = new GestocOnline.Data.Pendentes.Classes.GuiasPendentes_Logic(con);
            //Vou ler os acumulados de faturas, FR e GR destes clientes
            List<Model.Zensazo.tbCCCliPendentesAcumulados_Model> listaAcummuladosFa = new List<Model.Zensazo.tbCCCliPendentesAcumulados_Model>();
            List<Model.Zensazo.tbCCCliPendentesAcumulados_Model> listaAcummuladosFr = new List<Model.Zensazo.tbCCCliPendentesAcumulados_Model>();
            List<Model.Zensazo.tbCCCliPendentesAcumulados_Model> listaAcummuladosGuias = new List<Model.Zensazo.tbCCCliPendentesAcumulados_Model>();
            // With no clients the three lists stay empty, so each FirstOrDefault below yields the
            // default of TotalAcumulado and DevolveAcumulados is never called with an empty code
            // list.
            if (listaClientes.Any())
            {
                // Each document-type string is split on ';' with empty pieces dropped, so "FA;FT;"
                // becomes [FA, FT]. The three calls differ only in that list.
                listaAcummuladosFa = ccCliPendentesLogic.DevolveAcumulados(listaClientes.Select(x => x.inCodigo).ToList(), documentosFa.Split(';').Where(x => !string.IsNullOrEmpty(x)).ToList(), vencido, idFilial);
                listaAcummuladosFr = ccCliPendentesLogic.DevolveAcumulados(listaClientes.Select(x => x.inCodigo).ToList(), documentosFr.Split(';').Where(x => !string.IsNullOrEmpty(x)).ToList(), vencido, idFilial);
                listaAcummuladosGuias = ccCliPendentesLogic.DevolveAcumulados(listaClientes.Select(x => x.inCodigo).ToList(), documentosGuias.Split(';').Where(x => !string.IsNullOrEmpty(x)).ToList(), vencido, idFilial);
            }
            // Only the first row of each accumulated list is read; any further rows returned by
            // DevolveAcumulados are ignored.
            VendedoresTotaisPendentes_Model totais = new VendedoresTotaisPendentes_Model()
            {
                TotalFa = listaAcummuladosFa.Select(x => x.TotalAcumulado).FirstOrDefault(),
                TotalFR = listaAcummuladosFr.Select(x => x.TotalAcumulado).FirstOrDefault(),
                TotalGuias = listaAcummuladosGuias.Select(x => x.TotalAcumulado).FirstOrDefault()
            };


            return totais;
        }
    }
}
