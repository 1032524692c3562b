/*
 * Wraps the catalogue-definition Dal, where records are keyed by family and sub-family. The
 * constructors either use the configured Global_ConnectionGestoc connection or one passed in.
 * Reads return a single record, a list for one pair, or a list for many pairs given as tuples.
 * Writes pass the model straight through and return the Dal's success flag along with a message.
 * Only the counter update adds logic of its own.
 */
using System;
using System.Collections.Generic;
using Model.Gestoc;

namespace Logic.Zensazo
{
    public class tbWebS_CatalogosDefinicoes_Logic
    {
        private Dal.Gestoc.tbWebS_CatalogosDefinicoes_Dal tbWebSCatalogosDefinicoesDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");
        private string con = "";
        public tbWebS_CatalogosDefinicoes_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbWebSCatalogosDefinicoesDal = new Dal.Gestoc.tbWebS_CatalogosDefinicoes_Dal(con);
        }

        public tbWebS_CatalogosDefinicoes_Logic(string con)
        {
            this.con = con;
            tbWebSCatalogosDefinicoesDal = new Dal.Gestoc.tbWebS_CatalogosDefinicoes_Dal(con);
        }

        public tbWebS_CatalogosDefinicoes_Model DevolveRegisto(int inFamilia, int inSubFamilia)
        {
            return tbWebSCatalogosDefinicoesDal.DevolveRegisto(inFamilia, inSubFamilia);
        }

        public List<tbWebS_CatalogosDefinicoes_Model> DevolveRegistos(int inFamilia, int inSubFamilia)
        {
            return tbWebSCatalogosDefinicoesDal.DevolveRegistos(inFamilia, inSubFamilia);
        }

        /// <summary>
        /// The whole tuple list goes to the Dal in one call; the Dal decides how the pairs are
        /// matched.
        /// </summary>
        public List<tbWebS_CatalogosDefinicoes_Model> DevolveRegistos(List<Tuple<int, int>> subfamilias)
        {
            return tbWebSCatalogosDefinicoesDal.DevolveRegistos(subfamilias);
        }

        public bool AdicionaRegisto(tbWebS_CatalogosDefinicoes_Model model, out string saiMensagem)
        {
            return tbWebSCatalogosDefinicoesDal.AdicionaRegisto(model, out saiMensagem);
        }

        public bool AtualizaRegisto(tbWebS_CatalogosDefinicoes_Model model, out string saiMensagem)
        {
            return tbWebSCatalogosDefinicoesDal.AtualizaRegisto(model, out saiMensagem);
        }

        public bool AlteraContador(int inFamilia, int inSubFamilia, out string saiMensagem)
        {
            // The message must be assigned before the call because the Dal takes it by ref rather
            // than out.
            saiMensagem = string.Empty;

            // For family 1 the caller's sub-family is replaced by 117, so AlteraContador(1, 5)
            // updates the counter of pair (1, 117). Every other family keeps the sub-family it was
            // given.
            if (inFamilia == 1)
                inSubFamilia = 117;

            return tbWebSCatalogosDefinicoesDal.AtualizaContador(inFamilia, inSubFamilia, ref saiMensagem);
        }

        public bool ApagaRegisto(int inFamilia, int inSubFamilia, out string saiMensagem)
        {
            return tbWebSCatalogosDefinicoesDal.ApagaRegisto(inFamilia, inSubFamilia, out saiMensagem);
        }
    }
}
