/*
 * Wraps tbCCCliHistorico_Dal for client history. The listing and single-record reads add the path
 * of tbCCCliHistorico.sql and pass their filters through unchanged. Totals, the highest code and
 * inserts go straight to the Dal. The SQL folder comes from the web app during a request and from
 * the application base directory otherwise, so the class can also be built without one. Inserts
 * choose between two Dal methods based on a global setting.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Model.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.Zensazo
{
    public class tbCCCliHistorico_Logic
    {
        Dal.Zensazo.tbCCCliHistorico_Dal tbCCCliHistoricoDal;
        /// <summary>
        /// This initializer runs before either constructor body. Both branches append
        /// Querys/Zensazo/ to the application's root folder, one through MapPath and one through
        /// BaseDirectory.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current == null ? System.AppDomain.CurrentDomain.BaseDirectory + "Querys/Zensazo/" : System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public tbCCCliHistorico_Logic()
        {
            tbCCCliHistoricoDal = new Dal.Zensazo.tbCCCliHistorico_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }
        public tbCCCliHistorico_Logic(string con)
        {
            tbCCCliHistoricoDal = new Dal.Zensazo.tbCCCliHistorico_Dal(con);
        }

        public List<tbCCCliHistorico_Model> DevolveRegistos(int inCliente, List<string> tiposDoc, DateTime? dataInicio, DateTime? dataFim, int idFilial, int? pagina, int? numeroRegistos)
        {
            string sIniFile = pastaFicheirosSql + "tbCCCliHistorico.sql";
            return tbCCCliHistoricoDal.DevolveRegistos(inCliente, tiposDoc, dataInicio,dataFim,idFilial, pagina, numeroRegistos, sIniFile);
        }

        /// <summary>
        /// This is the same as DevolveRegistos but filters by inEntidade instead of a client id,
        /// and it reads the same SQL file.
        /// </summary>
        public List<tbCCCliHistorico_Model> DevolveRegistosEntidade(int inEntidade, List<string> tiposDoc, DateTime? dataInicio, DateTime? dataFim, int idFilial, int? pagina, int? numeroRegistos)
        {
            string sIniFile = pastaFicheirosSql + "tbCCCliHistorico.sql";
            return tbCCCliHistoricoDal.DevolveRegistosEntidade(inEntidade, tiposDoc, dataInicio, dataFim, idFilial, pagina, numeroRegistos,sIniFile);
        }

        public List<tbCCCliHistorico_Model> DevolveRegistoUnico(int inDocumento_Numero, string teDocumento_Tipo)
        {
            string sIniFile = pastaFicheirosSql + "tbCCCliHistorico.sql";
            return tbCCCliHistoricoDal.DevolveRegistoUnico(inDocumento_Numero, teDocumento_Tipo, sIniFile);
        }

        public bool AdicionaRegisto(tbCCCliHistorico_Model modelo, out string saiMensagem)
        {
            // Outside a web request the && short-circuits, so the setting is not read and the
            // older AdicionaRegisto is used. Inside a request, Convert.ToBoolean parses the value:
            // "True" in any case selects AdicionaRegistoV2, "False" selects AdicionaRegisto, and
            // any other text throws FormatException.
            bool atualizado = HttpContext.Current != null && Convert.ToBoolean(new Configuracoes_Logic().DevolveRegistoUnico("global_NumeradoresAtualizados").Valor);

            if (atualizado)
            {
                return tbCCCliHistoricoDal.AdicionaRegistoV2(modelo, out saiMensagem);
            }
            else
            {
                return tbCCCliHistoricoDal.AdicionaRegisto(modelo, out saiMensagem);

            }
        }
        
        /// <summary>
        /// Takes whole lists of client ids and document types and passes no SQL file path, unlike
        /// the listing methods.
        /// </summary>
        public List<tbCCCliHistoricoAcumulados_Model> DevolveAcumulados(List<int> idCliente, List<string> tipoDocumentos, bool vencido, int idFilial)
        {
            return tbCCCliHistoricoDal.DevolveAcumulados(idCliente,tipoDocumentos,vencido, idFilial);
        }

        public int GetMaxInCodigo()
        {
            return tbCCCliHistoricoDal.GetMaxInCodigo();
        }
    }
}
