/*
 * Returns workshop movement summaries for one branch and date range. It passes
 * MovimentosOficinas.sql and the semicolon-separated types from
 * PortalGestao_TipoDocumentosMovimentosOficna to MovimentosOficinasDal, which each instance builds
 * once from a supplied connection string or the Global_ConnectionGestoc record.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.PortalGestao;
using System.Web;
using Dal.PortalGestao;

namespace Logic.PortalGestao
{
    public class MovimentosOficinasLogic
    {
        private MovimentosOficinasDal _movimentosOficinasDal;

        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/PortalGestao/");

        private string con = "";

        public MovimentosOficinasLogic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            _movimentosOficinasDal = new MovimentosOficinasDal(con);
        }

        public MovimentosOficinasLogic(string con)
        {
            this.con = con;
            _movimentosOficinasDal = new MovimentosOficinasDal(con);
        }

        public List<MovimentosOficinasModel> GetResumoOficna(DateTime dataDe, DateTime dataAte, int idFilial)
        {
            var pastaFicheirosSql = this.pastaFicheirosSql + "MovimentosOficinas.sql";

            var listaTipoDocumentosConfig = new Configuracoes_Logic().DevolveRegistoUnico("PortalGestao_TipoDocumentosMovimentosOficna").Valor;
            // Empty entries are not filtered: a trailing semicolon in the setting produces an
            // empty type in the list sent to the Dal.
            var listaTipoDocumentos = listaTipoDocumentosConfig.Split(';').ToList();

            var result = _movimentosOficinasDal.GetMovimentos(dataDe, dataAte, listaTipoDocumentos, idFilial, pastaFicheirosSql);

            return result;
        }
    }
}
