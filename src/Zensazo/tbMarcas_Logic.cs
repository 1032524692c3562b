/*
 * Reads, adds and updates tbMarcas records and fetches one by its idTecdoc. Each call is forwarded
 * to a tbMarcas_Dal bound to the Global_ConnectionGestoc value or to one supplied by the caller,
 * and only the list read builds a path, to tbMarcas.sql.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbMarcas_Logic
    {
        /// <summary>
        /// Because this is a field initializer, either constructor throws without a current HTTP
        /// request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        private tbMarcas_Dal tbMarcasDal;

        public tbMarcas_Logic()
        {
            tbMarcasDal = new tbMarcas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        }

        public tbMarcas_Logic(string con)
        {
            tbMarcasDal = new tbMarcas_Dal(con);
        }

        public List<tbMarcas_Model> DevolveRegistos(string designacao, int id, int? pagina, int? numeroRegistos, bool? tecdoc)
        {
            string fich = pastaFicheirosSql + "tbMarcas.sql";
            return tbMarcasDal.DevolveRegistos(designacao, id, pagina, numeroRegistos, tecdoc, fich);
        }

        /// <summary>
        /// AlteraMarca maps to the DAL's AlteraRegisto.
        /// </summary>
        public bool AlteraMarca(tbMarcas_Model modelo, out string saiMensagem)
        {
            return tbMarcasDal.AlteraRegisto(modelo, out saiMensagem);
        }
        public tbMarcas_Model DevolveMarcaIdTecdoc(int idTecdoc)
        {
            return tbMarcasDal.DevolveMarcaIdTecdoc(idTecdoc);
        }
        /// <summary>
        /// Returns the DAL's int as is.
        /// </summary>
        public int AdicionaRegisto(tbMarcas_Model modelo, out string saiMensagem)
        {
            return tbMarcasDal.AdicionaRegisto(modelo, out saiMensagem);
        }

    }
}
