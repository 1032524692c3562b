/*
 * Wraps a data-access object for article storage records, passing add, update, delete and lookup
 * calls straight to it and returning its result and out message unchanged. The connection is
 * either read from configuration or given by the caller.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Web;

namespace Logic.Zensazo
{
    public class tbArtigos_Arrumo_Logic
    {
        tbArtigos_Arrumo_Dal arrumoDal;
        /// <summary>
        /// Field initializers run before either constructor body, so this needs a current HTTP
        /// request even when a connection string is passed in.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        public tbArtigos_Arrumo_Logic()
        {
            // The connection comes from the configuration record "Global_ConnectionZensazo" on
            // every construction.
            arrumoDal = new tbArtigos_Arrumo_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbArtigos_Arrumo_Logic(string con)
        {
            arrumoDal = new tbArtigos_Arrumo_Dal(con);
        }

        public bool AdicionaRegisto(tbArtigos_Arrumo_Model model, out string saiMensagem)
        {
            return arrumoDal.AdicionaRegisto(model, out saiMensagem);
        }
        public bool AtualizaRegisto(tbArtigos_Arrumo_Model model, out string saiMensagem)
        {
            return arrumoDal.AtualizaRegisto(model, out saiMensagem);
        }
        public bool ApagaRegisto(tbArtigos_Arrumo_Model model, out string saiMensagem)
        {
            return arrumoDal.ApagaRegisto(model, out saiMensagem);
        }
        /// <summary>
        /// Looks up one record by the three-part key of article, warehouse and location.
        /// </summary>
        public tbArtigos_Arrumo_Model DevolveRegisto(int inArtigo, int byArmazem, int inLocalizacao)
        {
            return arrumoDal.DevolveRegisto(inArtigo, byArmazem, inLocalizacao);
        }
    }
}
