/*
 * Builds the path to the tbActividades.sql query file and passes it, with the id, description and
 * paging arguments, to a tbActividades_Dal created once per instance from a given connection
 * string or from the Global_ConnectionGestoc configuration value.
 */
using Model.Gestoc;

using System.Collections.Generic;

namespace Logic.Zensazo
{
    public class tbActividades_Logic
    {
        private Dal.Gestoc.tbActividades_Dal tbActividadesDal;
        /// <summary>
        /// The field initializer runs in both constructors, so building this class needs
        /// HttpContext.Current to be set; outside a web request it throws.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        public tbActividades_Logic()
        {
            tbActividadesDal = new Dal.Gestoc.tbActividades_Dal(new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        }

        public tbActividades_Logic(string con)
        {
            tbActividadesDal = new Dal.Gestoc.tbActividades_Dal(con);
        }

        /// <summary>
        /// The page and page-size values, nulls included, are forwarded unchanged to the Dal.
        /// </summary>
        public List<tbActividades_Model> DevolveRegistos(int id, string descricao, int? pagina, int? numeroRegistos)
        {
            ///Carrega a Lista de Forma Dinâmica
            //Obter a Configuração
            string txtSql = pastaFicheirosSql + "tbActividades.sql";

            //1ª- Página | 2ª Registos por Página
            return tbActividadesDal.DevolveRegistos(id, descricao, pagina, numeroRegistos, txtSql);
        }
    }
}
