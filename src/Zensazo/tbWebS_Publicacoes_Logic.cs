/*
 * Reads one publication, reads a list of publications for an id, or updates a publication. Every
 * call is forwarded to a Dal created from the configured Global_ConnectionGestoc string or from a
 * connection string supplied by the caller.
 */
using Model.Gestoc;
using System.Collections.Generic;

namespace Logic.Zensazo
{
    public class tbWebS_Publicacoes_Logic
    {
        private Dal.Gestoc.tbWebS_Publicacoes_Dal tbWebSPublicacoesDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");
        private string con = "";
        public tbWebS_Publicacoes_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbWebSPublicacoesDal = new Dal.Gestoc.tbWebS_Publicacoes_Dal(con);
        }

        public tbWebS_Publicacoes_Logic(string con)
        {
            this.con = con;
            tbWebSPublicacoesDal = new Dal.Gestoc.tbWebS_Publicacoes_Dal(con);
        }

        /// <summary>
        /// Returns a single model, whereas DevolveRegistos below returns a list for the same id
        /// argument.
        /// </summary>
        public tbWebS_Publicacoes_Model DevolveRegisto(int id)
        {
            return tbWebSPublicacoesDal.DevolveRegisto(id);
        }

        public List<tbWebS_Publicacoes_Model> DevolveRegistos(int id)
        {
            return tbWebSPublicacoesDal.DevolveRegistos(id);
        }

        /// <summary>
        /// The update result is the Dal's flag, and its message is returned in saiMensagem.
        /// </summary>
        public bool AtualizaRegisto(tbWebS_Publicacoes_Model model, out string saiMensagem)
        {
            return tbWebSPublicacoesDal.AtualizaRegisto(model, out saiMensagem);
        }
    }
}
