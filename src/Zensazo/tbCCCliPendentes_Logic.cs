/*
 * Wraps tbCCCliPendentes_Dal for client pending items. Filtered and per-client listings add the
 * path of tbCCCliPendentes.sql, while totals, the highest code and inserts call the Dal directly.
 * The SQL folder falls back to the application base directory when there is no web request.
 * Inserts use the same switch on global_NumeradoresAtualizados as the history class.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Model.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.Zensazo
{
    public class tbCCCliPendentes_Logic
    {
        Dal.Zensazo.tbCCCliPendentes_Dal tbCCCliPendentesDal;
        private readonly string pastaFicheirosSql = HttpContext.Current == null ? System.AppDomain.CurrentDomain.BaseDirectory + "Querys/Zensazo/" : HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public tbCCCliPendentes_Logic()
        {
            tbCCCliPendentesDal = new Dal.Zensazo.tbCCCliPendentes_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }
        public tbCCCliPendentes_Logic(string con)
        {
            tbCCCliPendentesDal = new Dal.Zensazo.tbCCCliPendentes_Dal(con);
        }

        /// <summary>
        /// byTipo, the document type list, the optional date range and idFilial are all passed
        /// through unchanged, in the order the Dal expects, with the SQL file path last.
        /// </summary>
        public List<tbCCCliPendentes_Model> DevolveRegistos(int inCliente, int byTipo, List<string> tiposDoc, DateTime? dataInicio, DateTime? dataFim, int idFilial, int? pagina, int? numeroRegistos)
        {
            string sIniFile = pastaFicheirosSql + "tbCCCliPendentes.sql";
            return tbCCCliPendentesDal.DevolveRegistos(inCliente, byTipo, tiposDoc, dataInicio, dataFim, idFilial,pagina, numeroRegistos, sIniFile);
        }

        /// <summary>
        /// This is a narrower listing than DevolveRegistos: only the client id and paging are sent,
        /// against the same SQL file.
        /// </summary>
        public List<tbCCCliPendentes_Model> DevolveRegistosIdClienteDocs(int inCliente,int? pagina, int? numeroRegistos)
        {
            string sIniFile = pastaFicheirosSql + "tbCCCliPendentes.sql";
            return tbCCCliPendentesDal.DevolveRegistosIdClienteDocs(inCliente, pagina, numeroRegistos, sIniFile);
        }
        public List<tbCCCliPendentesAcumulados_Model> DevolveAcumulados(List<int> idCliente, List<string> tipoDocumentos, bool vencido, int idFilial)
        {
            return tbCCCliPendentesDal.DevolveAcumulados(idCliente, tipoDocumentos, vencido, idFilial);
        }

        public bool AdicionaRegisto(tbCCCliPendentes_Model modelo, out string saiMensagem)
        {
            // With no HttpContext, atualizado is false and the configuration is not read, so
            // non-web callers always reach the older AdicionaRegisto. Within a request, the text
            // "True" selects AdicionaRegistoV2, and text that is neither true nor false makes
            // Convert.ToBoolean throw.
            bool atualizado = System.Web.HttpContext.Current != null && Convert.ToBoolean(new Configuracoes_Logic().DevolveRegistoUnico("global_NumeradoresAtualizados").Valor);

            if (atualizado)
            {
                return tbCCCliPendentesDal.AdicionaRegistoV2(modelo, out saiMensagem);

            }
            else
            {
                return tbCCCliPendentesDal.AdicionaRegisto(modelo, out saiMensagem);

            }
        }

        public int GetMaxInCodigo()
        {
            return tbCCCliPendentesDal.GetMaxInCodigo();
        }
    }
}
