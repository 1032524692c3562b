/*
 * Lists, inserts and updates Web_Viatura_Documentos_Model records through
 * Web_Viaturas_Documentos_Dal. Only the read path needs the tbWeb_Viatura_Documentos.sql file from
 * ~/Querys/RotaMais/; inserts and updates hand the model to the Dal directly. The Dal is created
 * once per instance, from a given connection string or from the "Global_ConnectionGestoc" setting.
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
    public class Web_Viatura_Documentos_Logic
    {
        private Web_Viaturas_Documentos_Dal tbViaturaDocumentosDal;

        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RotaMais/");
        string con = "";
        public Web_Viatura_Documentos_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbViaturaDocumentosDal = new Web_Viaturas_Documentos_Dal(con);
        }
        public Web_Viatura_Documentos_Logic(string con)
        {
            this.con = con;
            tbViaturaDocumentosDal = new Web_Viaturas_Documentos_Dal(con);
        }

        /// <summary>
        /// Filters by inCodigo and byRegisto_Viatura as given; this layer applies no defaults or
        /// validation.
        /// </summary>
        public List<Web_Viatura_Documentos_Model> DevolveRegistos(int inCodigo, int byRegisto_Viatura)
        {
            string fileNameSql = pastaFicheirosSql + "tbWeb_Viatura_Documentos.sql";
            List<Web_Viatura_Documentos_Model> listaViatura = tbViaturaDocumentosDal.DevolveRegistos(inCodigo, byRegisto_Viatura, fileNameSql);
            return listaViatura;
        }

        public int AdicionaRegisto(Web_Viatura_Documentos_Model model, out string saiM)
        {
            return tbViaturaDocumentosDal.AdicionaRegisto(model, out saiM);
        }

        /// <summary>
        /// Returns the Dal's success flag and message unchanged.
        /// </summary>
        public bool AlteraRegisto(Web_Viatura_Documentos_Model model, out string saiM)
        {
            return tbViaturaDocumentosDal.AlteraRegisto(model, out saiM);
        }
    }
}
