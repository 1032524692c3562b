/*
 * Reads and updates document series through tbDocumentos_Serie_Dal, which is built from either the
 * configured connection string or one the caller supplies.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbDocumentos_Serie_Logic
    {
        tbDocumentos_Serie_Dal tbDocumentosSeriesDal;
        public tbDocumentos_Serie_Logic()
        {
            tbDocumentosSeriesDal = new tbDocumentos_Serie_Dal(new Configuracoes_Logic().
                DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }
        public tbDocumentos_Serie_Logic(string con)
        {
            tbDocumentosSeriesDal = new tbDocumentos_Serie_Dal(con);
        }

        /// <summary>
        /// The DAL call takes tipoEntidade before tipoDocumento, the reverse of this method's
        /// parameter order.
        /// </summary>
        public tbDocumentos_Serie_Model DevolveRegistos(string tipoDocumento, string tipoEntidade,int byFilial)
        {
            return tbDocumentosSeriesDal.DevolveSerieDocumento(tipoEntidade, tipoDocumento, byFilial)   ;
        }

        /// <summary>
        /// Returns the DAL's result, and saiMensagem carries its message back to the caller.
        /// </summary>
        public bool AlteraRegisto(tbDocumentos_Serie_Model modelo, out string saiMensagem)
        {
            return tbDocumentosSeriesDal.AlteraRegisto(modelo, out saiMensagem);
        }
    }
}
