/*
 * Reads, inserts and deletes Web_Viaturas_Documentos_Temp_Model records through
 * Web_Viaturas_Documentos_Temp_Dal. Reads run tbWeb_Viaturas_Documentos_Temp.sql from
 * ~/Querys/RotaMais/, filtered by inCodigo, byOperador, inDocumento_Numero, teDocumento_Tipo and
 * dataCriacao. Inserts and deletes go to the Dal directly. The Dal is made once per instance, from
 * a given connection string or from the "Global_ConnectionGestoc" setting.
 */
using Dal.GestocOnline.Data;
using Dal.RotaMais;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.PelneRex;
using Model.RotaMais;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Hosting;

namespace Logic.PelneRex
{
    public class Web_Viaturas_Documentos_Temp_Logic
    {
        private Web_Viaturas_Documentos_Temp_Dal WebViaturasDocumentosTempDal;

        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RotaMais/");
        string con = "";
        public Web_Viaturas_Documentos_Temp_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            WebViaturasDocumentosTempDal = new Web_Viaturas_Documentos_Temp_Dal(con);
        }
        public Web_Viaturas_Documentos_Temp_Logic(string con)
        {
            this.con = con;
            WebViaturasDocumentosTempDal = new Web_Viaturas_Documentos_Temp_Dal(con);
        }

        /// <summary>
        /// dataCriacao is a non-nullable DateTime, so a caller always passes some date; how that
        /// date filters is decided by the Dal and its query.
        /// </summary>
        public List<Web_Viaturas_Documentos_Temp_Model> DevolveRegistos(int inCodigo, short byOperador, int inDocumento_Numero, string teDocumento_Tipo, DateTime dataCriacao)
        {
            string fileNameSql = pastaFicheirosSql + "tbWeb_Viaturas_Documentos_Temp.sql";
            List<Web_Viaturas_Documentos_Temp_Model> listatbWeb_Viaturas_Documentos_Temp = WebViaturasDocumentosTempDal.DevolveRegistos(inCodigo, byOperador, inDocumento_Numero, teDocumento_Tipo, dataCriacao, fileNameSql);
            return listatbWeb_Viaturas_Documentos_Temp;
        }

        public int AdicionaRegisto(Web_Viaturas_Documentos_Temp_Model model, out string saiM)
        {
            return WebViaturasDocumentosTempDal.AdicionaRegisto(model, out saiM);
        }

        /// <summary>
        /// Deletes by inCodigo alone and returns the Dal's success flag and message.
        /// </summary>
        public bool ApagaRegisto(int inCodigo, out string saiM)
        {
            return WebViaturasDocumentosTempDal.ApagaRegisto(inCodigo, out saiM);
        }
    }
}
