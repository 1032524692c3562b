/*
 * Returns objective analysis records for one branch between two dates. It sends the
 * AnaliseFilialObjetivos.sql path and the document types listed in the
 * PortalGestao_TipoDocumentosAnaliseObjetivosClassificacoes entry to AnaliseFilialObjetivosDal,
 * which is created once per instance from a supplied connection string or the one stored under
 * Global_ConnectionGestoc.
 */
using System;
using System.Linq;
using Dal.PortalGestao;
using Model.PortalGestao;
using System.Collections.Generic;
using System.Web;

namespace Logic.PortalGestao
{
    public class AnaliseFilialObjetivosLogic
    {
        private AnaliseFilialObjetivosDal _analiseFilialObjetivosDal;

        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/PortalGestao/");

        private string con = "";

        public AnaliseFilialObjetivosLogic()
        {
            con = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            _analiseFilialObjetivosDal = new AnaliseFilialObjetivosDal(con);
        }

        public AnaliseFilialObjetivosLogic(string con)
        {
            this.con = con;
            _analiseFilialObjetivosDal = new AnaliseFilialObjetivosDal(con);
        }

        public List<AnaliseFilialObjetivoModel> DevolveRegistos(int byFilial, DateTime dataDe, DateTime dataAte)
        {
            var pastaFicheirosSql = this.pastaFicheirosSql + "AnaliseFilialObjetivos.sql";
            var listaTipoDoc = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("PortalGestao_TipoDocumentosAnaliseObjetivosClassificacoes").Valor.Split(';').ToList();

            // ToList copies whatever sequence the Dal returns into a new list for the caller; the
            // types come from Split without removing empty entries.
            return _analiseFilialObjetivosDal.DevolveRegistos(byFilial, dataDe, dataAte, listaTipoDoc, pastaFicheirosSql).ToList();
        }
    }
}
