/*
 * Exposes tbFamilias records through a thin layer that forwards every call unchanged to a
 * tbFamilias_Dal built at construction. Lists, page counts, flags and messages come back exactly
 * as the DAL returns them. The DAL is bound either to the Valor of the Global_ConnectionGestoc
 * configuration record or to a value passed in by the caller.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbFamilias_Logic
    {
        /// <summary>
        /// When no HTTP request is current, this falls back to the application base directory, so
        /// the class can still be built outside a web request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current == null
            ? System.AppDomain.CurrentDomain.BaseDirectory + "Querys/Gestoc/"
            : HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        private tbFamilias_Dal tbFamiliasDal;

        public tbFamilias_Logic()
        {
            tbFamiliasDal = new tbFamilias_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        }

        public tbFamilias_Logic(string con)
        {
            tbFamiliasDal = new tbFamilias_Dal(con);
        }

        public List<tbFamilias_Model> DevolveRegistos(string designacao, int id, int? pagina, int? numeroRegistos, out int totalPaginas)
        {
            return tbFamiliasDal.DevolveRegistos(designacao, id, pagina, numeroRegistos, out totalPaginas);
        }

        public List<tbFamilias_Model> DevolveRegistosFiltro(string designacao, int id, int? pagina, int? numeroRegistos, out int totalPaginas)
        {
            return tbFamiliasDal.DevolveRegistosFiltro(designacao, id, pagina, numeroRegistos, out totalPaginas);
        }

        public List<tbFamilias_Model> DevolveRegistosPorGrupoArtigo(int grupo)
        {
            return tbFamiliasDal.DevolveRegistosPorGrupoArtigo(grupo);
        }

        public bool AlteraRegisto(tbFamilias_Model model, out string saiM)
        {
            return tbFamiliasDal.AlteraRegisto(model, out saiM);
        }
    }
}
