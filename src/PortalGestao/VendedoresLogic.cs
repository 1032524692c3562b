/*
 * Builds a salesperson analysis for a date range, chosen salespeople and a family. It reads three
 * document lists from configuration and passes them, with the path to Vendedores.sql, to
 * VendedoresDal. The DAL is created once in a constructor, on the configured
 * "Global_ConnectionGestoc" connection or a supplied one.
 */
using Model.PortalGestao;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Logic.PortalGestao
{
    public class VendedoresLogic
    {
        Dal.PortalGestao.VendedoresDal _vendededoresDal;
        /// <summary>
        /// No HttpContext.Current null check here, unlike the OfiMaster classes, so an instance can
        /// only be created during an HTTP request; outside one this initializer throws.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/PortalGestao/");
        string con = "";

        public VendedoresLogic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            _vendededoresDal = new Dal.PortalGestao.VendedoresDal(con);
        }

        public VendedoresLogic(string con)
        {
            this.con = con;
            _vendededoresDal = new Dal.PortalGestao.VendedoresDal(con);
        }

        /// <summary>
        /// The three configuration settings are read again on every call, each through a new
        /// Configuracoes_Logic.
        /// </summary>
        public List<VendedoresModel> GetAnaliseVendedores(DateTime dataDe, DateTime dataAte, List<int> idVendedor, int idFamilia)
        {
            string caminhoFicheiroQuery = pastaFicheirosSql + "Vendedores.sql";

            List<string> documentosEncomendas = new List<string>();
            List<string> documentosBonus = new List<string>();
            // Splits the setting on ';' and drops empty entries, so "A;B;;C;" becomes [A, B, C].
            // An empty setting gives an empty list.
            documentosEncomendas = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("PortalGestao_DocumentosCustosPreparacao").Valor.Split(';').ToList<string>().Where(x => !string.IsNullOrEmpty(x)).ToList();
            documentosBonus = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("PortalGestao_DocumentosBonus").Valor.Split(';').ToList<string>().Where(x => !string.IsNullOrEmpty(x)).ToList();
            // Unlike the other two settings, this value is passed as one unsplit string.
            string documentoCSU = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("PortalGestao_DocumentosCSU").Valor;
            return _vendededoresDal.GetAnaliseVendedores(dataDe, dataAte, idVendedor, idFamilia, documentosEncomendas, documentoCSU,  documentosBonus, caminhoFicheiroQuery);
        }
    }
}
