/*
 * Reads, adds and closes vehicle alerts. Each method creates a fresh data-layer object from the
 * stored connection string, so no data-layer state carries over between calls. All three queries
 * use the same SQL file; only the filters passed with it differ.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    /// <summary>
    /// Description: tbViaturas_Alertas_Logic
    /// </summary>
    public class tbViaturas_Alertas_Logic
    {
        /// <summary>
        /// Connection string given to each new data-layer object.
        /// </summary>
        private string con = "";
        /// <summary>
        /// With no current web request, the SQL folder is built under the application base
        /// directory; otherwise the site path is mapped to disk.
        /// </summary>
        private readonly string pastaFicheirosSql = (HttpContext.Current == null ? System.AppDomain.CurrentDomain.BaseDirectory + @"Querys/Zensazo/" : HttpContext.Current.Server.MapPath("~/Querys/Zensazo/"));
        public tbViaturas_Alertas_Logic()
        {
            // Reads the connection string from the Global_ConnectionZensazo setting.
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
        }
        public tbViaturas_Alertas_Logic(string connection)
        {
            con = connection;
        }

        /// <summary>
        /// The nullable filters are passed on unchanged; how null is treated depends on the data
        /// layer and the SQL file.
        /// </summary>
        public List<tbViaturas_Alertas_Model> DevolveRegistos(string teMatricula, string teNatureza, int? inCliente, bool? loActivo)
        {
            var alertasDal = new tbViaturas_Alertas_Dal(con);
            string caminhoSql = pastaFicheirosSql + "tbViaturas_Alertas.sql";
            return alertasDal.DevolveRegistos(teMatricula, teNatureza, inCliente, loActivo, caminhoSql);
        }
        /// <summary>
        /// Looks up alerts by document type and number, optionally filtered by loActivo.
        /// </summary>
        public List<tbViaturas_Alertas_Model> DevolveRegistosTipoNrDoc(string tipoDoc, int? nrDoc, bool? loActivo)
        {
            var alertasDal = new tbViaturas_Alertas_Dal(con);
            string caminhoSql = pastaFicheirosSql + "tbViaturas_Alertas.sql";
            return alertasDal.DevolveRegistosTipoNrDoc(tipoDoc, nrDoc, loActivo, caminhoSql);
        }
        /// <summary>
        /// Returns the alerts whose ids are in listaIds.
        /// </summary>
        public List<tbViaturas_Alertas_Model> DevolveRegistosListaIds(List<int> listaIds)
        {
            var alertasDal = new tbViaturas_Alertas_Dal(con);
            string caminhoSql = pastaFicheirosSql + "tbViaturas_Alertas.sql";
            return alertasDal.DevolveRegistosListaIds(listaIds, caminhoSql);
        }


        public bool AdicionaLinha(tbViaturas_Alertas_Model modelo, out string saiMensagem)
        {
            var alertasDal = new tbViaturas_Alertas_Dal(con);
            return alertasDal.AdicionaLinha(modelo, out saiMensagem);
        }

        /// <summary>
        /// Same inputs as AdicionaLinha, and also returns the new alert's id through saiId.
        /// </summary>
        public bool AdicionaLinhaV2(tbViaturas_Alertas_Model modelo, out int saiId, out string saiMensagem)
        {
            var alertasDal = new tbViaturas_Alertas_Dal(con);
            return alertasDal.AdicionaLinhaV2(modelo, out saiId, out saiMensagem);
        }

        /// <summary>
        /// Marks one alert, found by inCodigo, as handled.
        /// </summary>
        public bool ColocaComoTratado(int inCodigo, out string saiMensagem)
        {
            var alertasDal = new tbViaturas_Alertas_Dal(con);
            return alertasDal.ColocaComoTratado(inCodigo, out saiMensagem);
        }
    }
}
