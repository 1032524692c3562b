/*
 * Lists tbMarcas_Descontos records by forwarding the code, brand, paging and teCodigoContido
 * filters, plus the tbMarcas_Descontos.sql path, to a tbMarcas_Descontos_Dal. The DAL is bound to
 * the configured or supplied connection value.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbMarcas_Descontos_Logic
    {
        /// <summary>
        /// This runs before both constructors, so an HTTP request must be current.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        private tbMarcas_Descontos_Dal tbMarcasDescontos_Dal;

        public tbMarcas_Descontos_Logic()
        {
            tbMarcasDescontos_Dal = new tbMarcas_Descontos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        }

        public tbMarcas_Descontos_Logic(string con)
        {
            tbMarcasDescontos_Dal = new tbMarcas_Descontos_Dal(con);
        }

        /// <summary>
        /// The nullable teCodigoContido is forwarded unchanged, null included.
        /// </summary>
        public List<tbMarcas_Descontos_Model> DevolveRegistos(string teCodigo, int inMarca, int? pagina, int? numeroRegistos, bool? teCodigoContido)
        {
            string fich = pastaFicheirosSql + "tbMarcas_Descontos.sql";
            return tbMarcasDescontos_Dal.DevolveRegistos(teCodigo, inMarca, pagina, numeroRegistos, teCodigoContido, fich);
        }
    }
}
