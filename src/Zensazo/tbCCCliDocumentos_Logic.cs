using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;

namespace Logic.Zensazo
{
    /// <summary>
    /// Customer current-account document types: lookup, numbering, level, lock state and updates.
    /// </summary>
    public class tbCCCliDocumentos_Logic
    {
        private readonly Dal.Zensazo.tbCCCliDocumentos_Dal tbCCCliDocumentosDal;
        /// <summary>
        /// Falls back to the application base folder when there is no web request, so this class
        /// also works from non-web hosts. The two branches must point at the same Querys/Zensazo
        /// folder.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current == null ? System.AppDomain.CurrentDomain.BaseDirectory + "Querys/Zensazo/" : System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        /// <summary>
        /// Takes the connection from the global setting. The setting is read once per instance.
        /// </summary>
        public tbCCCliDocumentos_Logic()
        {
            tbCCCliDocumentosDal = new Dal.Zensazo.tbCCCliDocumentos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbCCCliDocumentos_Logic(string con)
        {
            tbCCCliDocumentosDal = new Dal.Zensazo.tbCCCliDocumentos_Dal(con);
        }

        public List<tbCCCliDocumentos_Model> DevolveRegistos(string teCodigo)
        {
            //O código só pode ser referente a uma listagem ou consulta neste caso
            string sIniFile = pastaFicheirosSql + "tbCCCliDocumentos.sql";
            return tbCCCliDocumentosDal.DevolveRegistos(teCodigo, sIniFile);
        }
        
        /// <summary>
        /// Lock check and unlock use only the code and no SQL file, so their queries live in the
        /// data layer itself.
        /// </summary>
        public bool ValidaDocumentoBloqueado(string codigo)
        {
            return tbCCCliDocumentosDal.ValidaDocumentoBloqueado(codigo);
        }

        public bool DesbloqueiaDocumento(string codigo)
        {
            return tbCCCliDocumentosDal.DesbloqueiaDocumento(codigo);
        }
        /// <summary>
        /// Shares tbCCCliDocumentos.sql with DevolveRegistos. The data layer picks the query for
        /// numbering.
        /// </summary>
        public List<tbCCCliDocumentos_Model> DevolveRegistosNumeradores(string teCodigo)
        {
            //O código só pode ser referente a uma listagem ou consulta neste caso
            string sIniFile = pastaFicheirosSql + "tbCCCliDocumentos.sql";
            return tbCCCliDocumentosDal.DevolveRegistosNumeradores(teCodigo, sIniFile);
        }

        /// <summary>
        /// Returns only document type codes for the given level, not full models.
        /// </summary>
        public List<string> DevolveTiposDocumentoPorNivel(int nivel)
        {
            return tbCCCliDocumentosDal.GetTiposDocumentoPorNivel(nivel);
        }

        public int DevolveNivelDocumento_PorCodigo(string teCodigo)
        {
            return tbCCCliDocumentosDal.DevolveNivelDocumento_PorCodigo(teCodigo);
        }

        /// <summary>
        /// Also uses tbCCCliDocumentos.sql, with the query for internal integration.
        /// </summary>
        public List<tbCCCliDocumentos_Model> DevolveRegistosIntegracaoInterna(string teCodigo)
        {
            //O código só pode ser referente a uma listagem ou consulta neste caso
            string sIniFile = pastaFicheirosSql + "tbCCCliDocumentos.sql";
            return tbCCCliDocumentosDal.DevolveRegistosIntegracaoInterna(teCodigo, sIniFile);
        }

        /// <summary>
        /// Result and message come straight from the data layer.
        /// </summary>
        public bool AlteraRegisto(tbCCCliDocumentos_Model modelo, out string saiMensagem)
        {
            return tbCCCliDocumentosDal.AlteraRegisto(modelo, out saiMensagem);
        }
    }

}
