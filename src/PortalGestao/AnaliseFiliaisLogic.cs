/*
 * Builds branch analysis lists. Each method pairs a SQL script from the site's Querys/PortalGestao
 * folder with a semicolon-separated list of document types read from configuration, then hands
 * both, together with five dates, to AnaliseFiliaisDal. Each instance owns one Dal bound to the
 * connection string chosen at construction. The unfiltered query reads its types from the
 * PortalGestao_TipoDocumentosAnaliseFilial entry. The per-client, per-salesperson and per-operator
 * variants all share the PortalVendedores_TipoDocumentosAnaliseFilial entry.
 */
using Dal.PortalGestao;
using Model.PortalGestao;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.PortalGestao
{
    public class AnaliseFiliaisLogic
    {
        AnaliseFiliaisDal _analiseFiliaisDal;
        /// <summary>
        /// Resolved to a physical folder when the object is built, before either constructor body
        /// runs, so an instance can only be created while HttpContext.Current holds a live request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/PortalGestao/");

        private string con = "";

        public AnaliseFiliaisLogic()
        {
            // Reads the connection string from the Global_ConnectionGestoc configuration record
            // each time an instance is made.
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            _analiseFiliaisDal = new AnaliseFiliaisDal(con);
        }

        public AnaliseFiliaisLogic(string con)
        {
            this.con = con;
            _analiseFiliaisDal = new AnaliseFiliaisDal(con);
        }

        public List<AnaliseFiliaisModel> GetFiliais(DateTime dataDe, DateTime dataAte, DateTime dataPeriodoDe, DateTime dataPeriodoAte, DateTime dataPeriodoFim)
        {
            // The local name shadows the field, so this. is needed to reach the folder path, which
            // the script name is appended to.
            string pastaFicheirosSql = this.pastaFicheirosSql + "AnaliseFiliais.sql";
            // Split keeps empty entries, so a value such as "A;B;" yields A, B and an empty
            // string, and all three are passed to the Dal.
            List<string> listaTipoDoc = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("PortalGestao_TipoDocumentosAnaliseFilial").Valor.Split(';').ToList();

            return _analiseFiliaisDal.GetAnalisePorFilial(dataDe, dataAte, dataPeriodoDe, dataPeriodoAte, dataPeriodoFim, listaTipoDoc, pastaFicheirosSql);
        }

        public List<AnaliseFiliaisModel> GetFiliaisbyCliente(DateTime dataDe, DateTime dataAte, DateTime dataPeriodoDe, DateTime dataPeriodoAte, DateTime dataPeriodoFim, int inCliente)
        {
            var pastaFicheirosSql = this.pastaFicheirosSql + "AnaliseFiliaisbyCliente.sql";
            var listaTipoDoc = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_TipoDocumentosAnaliseFilial").Valor.Split(';').ToList();

            return _analiseFiliaisDal.GetAnalisePorFilialbyCliente(dataDe, dataAte, dataPeriodoDe, dataPeriodoAte, dataPeriodoFim, listaTipoDoc, inCliente, pastaFicheirosSql);
        }

        public List<AnaliseFiliaisModel> GetFiliaisbyVendedor(DateTime dataDe, DateTime dataAte, DateTime dataPeriodoDe, DateTime dataPeriodoAte, DateTime dataPeriodoFim, int byVendedor)
        {
            var pastaFicheirosSql = this.pastaFicheirosSql + "AnaliseFiliaisbyVendedor.sql";
            var listaTipoDoc = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_TipoDocumentosAnaliseFilial").Valor.Split(';').ToList();

            return _analiseFiliaisDal.GetAnalisePorFilialbyVendedor(dataDe, dataAte, dataPeriodoDe, dataPeriodoAte, dataPeriodoFim, listaTipoDoc, byVendedor, pastaFicheirosSql);
        }

        public List<AnaliseFiliaisModel> GetFiliaisbyOperador(DateTime dataDe, DateTime dataAte, DateTime dataPeriodoDe, DateTime dataPeriodoAte, DateTime dataPeriodoFim, int byOperador)
        {
            var pastaFicheirosSql = this.pastaFicheirosSql + "AnaliseFiliaisbyOperador.sql";
            var listaTipoDoc = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("PortalVendedores_TipoDocumentosAnaliseFilial").Valor.Split(';').ToList();

            return _analiseFiliaisDal.GetAnalisePorFilialbyOperador(dataDe, dataAte, dataPeriodoDe, dataPeriodoAte, dataPeriodoFim, listaTipoDoc, byOperador, pastaFicheirosSql);
        }
    }
}
