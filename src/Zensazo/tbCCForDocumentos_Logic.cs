/*
 * Wraps tbCCForDocumentos_Dal for supplier document types. DevolveRegistos,
 * DevolveRegistosNumeradores and DevolveRegistosIntegracaoInterna all send the path of the same
 * tbCCForDocumentos.sql file along with the code. The lock check, unlock, level lookup and update
 * pass only their arguments to the Dal. The SQL folder is taken from the web app or, without a
 * request, from the application base directory. Either constructor fixes the connection for the
 * object's lifetime.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;

namespace Logic.Zensazo
{
    public class tbCCForDocumentos_Logic
    {
        private readonly Dal.Zensazo.tbCCForDocumentos_Dal tbCCForDocumentosDal;
        /// <summary>
        /// This is computed once per instance during construction, so each method appends only the
        /// file name.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current == null ? System.AppDomain.CurrentDomain.BaseDirectory + "Querys/Zensazo/" : System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public tbCCForDocumentos_Logic()
        {
            tbCCForDocumentosDal = new Dal.Zensazo.tbCCForDocumentos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbCCForDocumentos_Logic(string con)
        {
            tbCCForDocumentosDal = new Dal.Zensazo.tbCCForDocumentos_Dal(con);
        }

        public List<tbCCForDocumentos_Model> DevolveRegistos(string teCodigo)
        {
            //O código só pode ser referente a uma listagem ou consulta neste caso
            string sIniFile = pastaFicheirosSql + "tbCCForDocumentos.sql";
            return tbCCForDocumentosDal.DevolveRegistos(teCodigo, sIniFile);
        }
        
        /// <summary>
        /// No SQL file is passed here. The lock check and DesbloqueiaDocumento rely on the Dal
        /// alone, and the bool is the Dal's result unchanged.
        /// </summary>
        public bool ValidaDocumentoBloqueado(string codigo)
        {
            return tbCCForDocumentosDal.ValidaDocumentoBloqueado(codigo);
        }

        public List<tbCCForDocumentos_Model> DevolveRegistosNumeradores(string teCodigo)
        {
            //O código só pode ser referente a uma listagem ou consulta neste caso
            string sIniFile = pastaFicheirosSql + "tbCCForDocumentos.sql";
            return tbCCForDocumentosDal.DevolveRegistosNumeradores(teCodigo, sIniFile);
        }

        public int DevolveNivelDocumento_PorCodigo(string teCodigo)
        {
            return tbCCForDocumentosDal.DevolveNivelDocumento_PorCodigo(teCodigo);
        }

        public bool DesbloqueiaDocumento(string codigo)
        {
            return tbCCForDocumentosDal.DesbloqueiaDocumento(codigo);
        }

        /// <summary>
        /// saiMensagem is filled by the Dal, and this method returns the Dal's success flag without
        /// checking it.
        /// </summary>
        public bool AlteraRegisto(tbCCForDocumentos_Model modelo, out string saiMensagem)
        {
            return tbCCForDocumentosDal.AlteraRegisto(modelo, out saiMensagem);
        }
        public List<tbCCForDocumentos_Model> DevolveRegistosIntegracaoInterna(string teCodigo)
        {
            //O código só pode ser referente a uma listagem ou consulta neste caso
            string sIniFile = pastaFicheirosSql + "tbCCForDocumentos.sql";
            return tbCCForDocumentosDal.DevolveRegistosIntegracaoInterna(teCodigo, sIniFile);
        }
    }
}
