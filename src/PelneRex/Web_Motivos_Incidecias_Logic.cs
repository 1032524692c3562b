/*
 * Reads and inserts Web_Motivos_Incidencias_Model records through Web_Motivos_Incidencias_Dal.
 * Reads run the tbWeb_Motivos_Incidecias.sql file from ~/Querys/RotaMais/, while inserts hand the
 * model straight to the Dal. Both use one Dal, made in the constructor from the given connection
 * string or from the "Global_ConnectionGestoc" setting.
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
    public class Web_Motivos_Incidecias_Logic
    {
        private Web_Motivos_Incidencias_Dal tbWebMotivosIncidenciasDal;

        /// <summary>
        /// Mapped through HttpContext.Current during construction, so instances must be created
        /// inside an ASP.NET request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RotaMais/");
        string con = "";
        public Web_Motivos_Incidecias_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbWebMotivosIncidenciasDal = new Web_Motivos_Incidencias_Dal(con);
        }
        public Web_Motivos_Incidecias_Logic(string con)
        {
            this.con = con;
            tbWebMotivosIncidenciasDal = new Web_Motivos_Incidencias_Dal(con);
        }

        public List<Web_Motivos_Incidencias_Model> DevolveRegistos(int inRegisto)
        {
            string fileNameSql = pastaFicheirosSql + "tbWeb_Motivos_Incidecias.sql";
            List<Web_Motivos_Incidencias_Model> listatbWeb_Motivos_Incidecias = tbWebMotivosIncidenciasDal.DevolveRegistos(inRegisto, fileNameSql);
            return listatbWeb_Motivos_Incidecias;
        }

        /// <summary>
        /// Returns the Dal's integer result and message without looking at them.
        /// </summary>
        public int AdicionaRegisto(Web_Motivos_Incidencias_Model model, out string saiM)
        {
            return tbWebMotivosIncidenciasDal.AdicionaRegisto(model, out saiM);
        }
    }
}
