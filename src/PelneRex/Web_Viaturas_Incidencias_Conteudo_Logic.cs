/*
 * Reads and inserts Web_Viaturas_Incidencias_Conteudo_Model records through
 * Web_Viaturas_Incidencias_Conteudo_Dal, filtering reads by inRegisto and inIncidencia with
 * tbWebViaturas_Incidencias_Conteudo.sql from ~/Querys/RotaMais/. Web_Viaturas_Incidencias_Logic
 * creates instances with the default constructor to insert a row after saving an attachment and to
 * read a row back to find a file. Both of those uses therefore go through the
 * "Global_ConnectionGestoc" setting.
 */
using Dal.GestocOnline.Data;
using Dal.RotaMais;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.PelneRex;
using Model.RotaMais;
using System.Collections.Generic;
using System.Web;
using System.Web.Hosting;

namespace Logic.PelneRex
{
    public class Web_Viaturas_Incidencias_Conteudo_Logic
    {
        private Web_Viaturas_Incidencias_Conteudo_Dal tbWebViaturasIncidenciasConteudoDal;

        /// <summary>
        /// Built from HttpContext.Current, so construction requires an active ASP.NET request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RotaMais/");
        string con = "";
        public Web_Viaturas_Incidencias_Conteudo_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbWebViaturasIncidenciasConteudoDal = new Web_Viaturas_Incidencias_Conteudo_Dal(con);
        }
        public Web_Viaturas_Incidencias_Conteudo_Logic(string con)
        {
            this.con = con;
            tbWebViaturasIncidenciasConteudoDal = new Web_Viaturas_Incidencias_Conteudo_Dal(con);
        }

        public List<Web_Viaturas_Incidencias_Conteudo_Model> DevolveRegistos(int inRegisto, int inIncidencia)
        {
            string fileNameSql = pastaFicheirosSql + "tbWebViaturas_Incidencias_Conteudo.sql";
            List<Web_Viaturas_Incidencias_Conteudo_Model> listatbWeb_Viaturas_Incidencias_Conteudo = tbWebViaturasIncidenciasConteudoDal.DevolveRegistos(inRegisto, inIncidencia, fileNameSql);
            return listatbWeb_Viaturas_Incidencias_Conteudo;
        }

        /// <summary>
        /// Returns the Dal's integer result; Web_Viaturas_Incidencias_Logic treats 0 as a failed
        /// insert.
        /// </summary>
        public int AdicionaRegisto(Web_Viaturas_Incidencias_Conteudo_Model model, out string saiM)
        {
            return tbWebViaturasIncidenciasConteudoDal.AdicionaRegisto(model, out saiM);
        }
    }
}
