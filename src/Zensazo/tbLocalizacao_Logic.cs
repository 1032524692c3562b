/*
 * Adds and looks up tbLocalizacao records through a tbLocalizacao_Dal bound to the
 * Global_ConnectionGestoc value or to one passed in. Neither method uses the SQL folder, and
 * lookups go by a single localizacao string.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
   public class tbLocalizacao_Logic
    {
        private 
            tbLocalizacao_Dal tbLocalizacaoDal;
        /// <summary>
        /// This is still evaluated at construction, so even the constructor taking a connection
        /// value needs a current HTTP request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        public tbLocalizacao_Logic()
        {
            tbLocalizacaoDal = new tbLocalizacao_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        }

        public tbLocalizacao_Logic(string con)
        {
         tbLocalizacaoDal = new tbLocalizacao_Dal(con);
        }

        public bool AdicionaRegisto(tbLocalizacao_Model model, out int saiId, out string saiMensagem)
        {
            return tbLocalizacaoDal.AdicionaRegisto(model, out saiId,out saiMensagem);
        }

        public List<tbLocalizacao_Model> DevolveRegistos(string localizacao)
        {
            return tbLocalizacaoDal.DevolveRegistos(localizacao);
        }
    }
}
