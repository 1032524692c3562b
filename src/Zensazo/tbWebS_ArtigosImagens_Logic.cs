/*
 * Forwards image-record reads, inserts and deletes to one Dal instance created in a constructor.
 * The parameterless constructor looks up the Global_ConnectionGestoc connection string in
 * configuration, while the other uses the connection string it is given. In both cases the SQL
 * folder field is read from HttpContext.Current, so construction needs an active request.
 */
using Model.Gestoc;
using System.Collections.Generic;

namespace Logic.Zensazo
{
    public class tbWebS_ArtigosImagens_Logic
    {
        private Dal.Gestoc.tbWebS_ArtigosImagens_Dal tbWebSArtigosImagensDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");
        private string con = "";
        public tbWebS_ArtigosImagens_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbWebSArtigosImagensDal = new Dal.Gestoc.tbWebS_ArtigosImagens_Dal(con);
        }

        public tbWebS_ArtigosImagens_Logic(string con)
        {
            this.con = con;
            tbWebSArtigosImagensDal = new Dal.Gestoc.tbWebS_ArtigosImagens_Dal(con);
        }

        /// <summary>
        /// This id overload calls the Dal's single-record method but still returns a list.
        /// </summary>
        public List<tbWebS_ArtigosImagens_Model> DevolveRegistos(int id)
        {
            return tbWebSArtigosImagensDal.DevolveRegisto(id);
        }

        public List<tbWebS_ArtigosImagens_Model> DevolveRegistos()
        {
            return tbWebSArtigosImagensDal.DevolveRegistos();
        }

        public bool AdicionaRegisto(tbWebS_ArtigosImagens_Model model, out string saiMensagem)
        {
            return tbWebSArtigosImagensDal.AdicionaRegisto(model, out saiMensagem);
        }

        /// <summary>
        /// A row is deleted by the pair of article and order number together, not by the article
        /// alone.
        /// </summary>
        public bool ApagaRegisto(int inArtigo, int inOrdem, out string saiMensagem)
        {
            return tbWebSArtigosImagensDal.ApagaRegisto(inArtigo, inOrdem, out saiMensagem);
        }
    }
}
