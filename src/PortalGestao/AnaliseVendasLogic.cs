/*
 * Serves sales analyses by pairing a script from the Querys/PortalGestao folder with a date range
 * and calling AnaliseVendasDal. The first three methods also read a document-type list from
 * configuration and, unlike the other PortalGestao logic classes shown, drop empty entries from
 * it. The two group methods share AnaliseVendasGrupo.sql and the
 * PortalGestao_DocumentosAnaliseVendasGrupo entry, while the two cost methods send no type list at
 * all.
 */
using Dal.PortalGestao;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.PortalGestao;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Logic.PortalGestao
{
    public class AnaliseVendasLogic
    {
        AnaliseVendasDal _analiseVendedoresDal;
        /// <summary>
        /// Resolved at construction through the current request, so instances need an active
        /// HttpContext.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/PortalGestao/");

        private string con = "";

        public AnaliseVendasLogic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            _analiseVendedoresDal = new AnaliseVendasDal(con);
        }

        public AnaliseVendasLogic(string con)
        {
            this.con = con;
            _analiseVendedoresDal = new AnaliseVendasDal(con);
        }

        public List<AnaliseVendasModel> GetAnaliseVendas(DateTime dataDe, DateTime dataAte, int idFilial)
        {
            var pastaFicheirosSql = this.pastaFicheirosSql + "AnaliseVendas.sql";
            var listaTipoDoc = new Configuracoes_Logic().DevolveRegistoUnico("PortalGestao_DocumentosAnaliseVendas").Valor;
            // Empty pieces are discarded, so "A;;B;" becomes A and B, and an empty setting yields
            // an empty list rather than one blank type.
            var docs = listaTipoDoc.Split(';').Where(x => !string.IsNullOrEmpty(x)).ToList();
            return _analiseVendedoresDal.GetAnaliseVendas(dataDe, dataAte, docs, idFilial, pastaFicheirosSql);
        }

        public List<AnaliseVendasGrupoModel> GetAnaliseVendasGrupo(DateTime dataDe, DateTime dataAte, int idFilial, int idCliente)
        {
            var pastaFicheirosSql = this.pastaFicheirosSql + "AnaliseVendasGrupo.sql";
            var listaTipoDoc = new Configuracoes_Logic().DevolveRegistoUnico("PortalGestao_DocumentosAnaliseVendasGrupo").Valor;
            var docs = listaTipoDoc.Split(';').Where(x => !string.IsNullOrEmpty(x)).ToList();
            var dados =_analiseVendedoresDal.GetAnaliseVendasGrupo(dataDe, dataAte, docs, idFilial, idCliente, pastaFicheirosSql);
            return dados;
        }

        /// <summary>
        /// Paged variant filtered by group name. pagina and numeroRegistos pass straight to the
        /// Dal, which fills totalRegistos through the out parameter.
        /// </summary>
        public List<AnaliseVendasGrupoModel> GetAnaliseVendasGrupoPorGrupo(DateTime dataDe, DateTime dataAte, int idFilial, string grupo, int pagina, int numeroRegistos, out int totalRegistos)
        {
            var pastaFicheirosSql = this.pastaFicheirosSql + "AnaliseVendasGrupo.sql";
            var listaTipoDoc = new Configuracoes_Logic().DevolveRegistoUnico("PortalGestao_DocumentosAnaliseVendasGrupo").Valor;
            var docs = listaTipoDoc.Split(';').Where(x => !string.IsNullOrEmpty(x)).ToList();
            var dados = _analiseVendedoresDal.GetAnaliseVendasGrupoPorGrupo(dataDe, dataAte, docs, idFilial, grupo, pastaFicheirosSql, pagina, numeroRegistos, out totalRegistos);
            return dados;
        }

        /// <summary>
        /// Only the date range and script path are sent; no document-type configuration is read for
        /// the cost queries.
        /// </summary>
        public List<AnaliseVendasCustoModel> GetAnaliseVendasCustos(DateTime dataDe, DateTime dataAte)
        {
            var pastaFicheirosSql = this.pastaFicheirosSql + "AnaliseVendasCustos.sql";
            var dados = _analiseVendedoresDal.GetAnaliseVendasCustos(dataDe, dataAte, pastaFicheirosSql);
            return dados;
        }


        public List<AnaliseVendasSubFamiliasModel> GetAnaliseVendasSubfamiliaCustos(DateTime dataDe, DateTime dataAte)
        {
            var pastaFicheirosSql = this.pastaFicheirosSql + "AnaliseVendasSubFamilia.sql";
            var dados = _analiseVendedoresDal.GetAnaliseVendasSubFamiliasCustos(dataDe, dataAte, pastaFicheirosSql);
            return dados;
        }
    }
}
