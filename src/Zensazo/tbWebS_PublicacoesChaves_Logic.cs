/*
 * Reads and updates publication keys through a Dal built in the constructor, using either the
 * configured Global_ConnectionGestoc connection string or one passed in.
 */
using Model.Gestoc;
using System.Collections.Generic;

namespace Logic.Zensazo
{
    public class tbWebS_PublicacoesChaves_Logic
    {
        private Dal.Gestoc.tbWebS_PublicacoesChaves_Dal tbWebSPublicacoesChavesDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");
        private string con = "";
        public tbWebS_PublicacoesChaves_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbWebSPublicacoesChavesDal = new Dal.Gestoc.tbWebS_PublicacoesChaves_Dal(con);
        }

        public tbWebS_PublicacoesChaves_Logic(string con)
        {
            this.con = con;
            tbWebSPublicacoesChavesDal = new Dal.Gestoc.tbWebS_PublicacoesChaves_Dal(con);
        }

        /// <summary>
        /// Filters by id and key together through the Dal's DevolveRegisto method, and returns a
        /// list even though that Dal method's name is singular.
        /// </summary>
        public List<tbWebS_PublicacoesChaves_Model> DevolveRegistos(int id, string chave)
        {
            return tbWebSPublicacoesChavesDal.DevolveRegisto(id, chave);
        }

        /// <summary>
        /// Returns the Dal's success flag; the Dal's message comes back in saiMensagem.
        /// </summary>
        public bool AtualizaRegisto(tbWebS_PublicacoesChaves_Model model, out string saiMensagem)
        {
            return tbWebSPublicacoesChavesDal.AtualizaRegisto(model, out saiMensagem);
        }
    }
}
