/*
 * Reads and writes promotions through PromocoesDal and attaches each promotion's file names. The
 * list methods fetch one page of promotions, then make one extra data call per promotion to fill
 * nmFicheiros from its Ficheiro entries. A page of N items therefore costs N+1 data calls. Writes
 * are forwarded unchanged.
 */
using Dal.PortalOficinasV2;
using Model.PortalOficinasV2;
using System.Collections.Generic;
using System.Linq;

namespace Logic.PortalOficinasV2
{
    public class PromocoesLogic
    {
        /// <summary>
        /// id is passed to the data layer's filter argument alongside the paging values. For a page
        /// of 10 promotions, DevolveFicheiros runs 10 times.
        /// </summary>
        public List<PromocoesModel> DevolveTodos(int id, int pagina, int numeroRegistos, out int totalRegistos)
        {
            PromocoesDal dal = new PromocoesDal();

            var data = dal.DevolveTodos(pagina, numeroRegistos, id, out totalRegistos);

            foreach (var item in data)
            {
                item.nmFicheiros = dal.DevolveFicheiros(item.Id).Select(x => x.Ficheiro).ToList();
            }

            return data;
        }

        /// <summary>
        /// Same flow as DevolveTodos, but the page comes from DevolveAtivas.
        /// </summary>
        public List<PromocoesModel> DevolveAtivas(int id, int pagina, int numeroRegistos, out int totalRegistos)
        {
            PromocoesDal dal = new PromocoesDal();

            var data = dal.DevolveAtivas(pagina, numeroRegistos, id, out totalRegistos);

            foreach (var item in data)
            {
                item.nmFicheiros = dal.DevolveFicheiros(item.Id).Select(x => x.Ficheiro).ToList();
            }

            return data;
        }

        public PromocoesModel DevolveId(int id)
        {
            PromocoesDal dal = new PromocoesDal();

            int numTotal;

            // Reuses the list query with pagina 1 and numeroRegistos 1, passing id in the filter
            // position; numTotal is discarded.
            var datas = dal.DevolveTodos( 1, 1, id, out numTotal);

            foreach (var item in datas)
            {
                item.nmFicheiros = dal.DevolveFicheiros(item.Id).Select(x => x.Ficheiro).ToList();
            }

            // FirstOrDefault yields null when the query returned no promotion.
            PromocoesModel data = datas.FirstOrDefault();
            return data;
        }

        public bool AdicionaRegisto(PromocoesModel model, out int idPromocao, out string saiMensagem)
        {
            PromocoesDal dal = new PromocoesDal();

            return dal.AdicionaRegisto(model, out idPromocao, out saiMensagem);
        }

        public bool AlterarRegisto(PromocoesModel model, out string saiMensagem)
        {
            PromocoesDal dal = new PromocoesDal();

            return dal.AlterarRegisto(model, out saiMensagem);
        }

        public bool ApagaRegisto(PromocoesModel model, out string saiMensagem)
        {
            PromocoesDal dal = new PromocoesDal();

            return dal.ApagaRegisto(model, out saiMensagem);
        }


    }
}
