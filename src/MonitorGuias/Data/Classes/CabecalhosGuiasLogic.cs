/*
 * Serves the guide headers of the guides monitor by pairing the "CabecalhosGuias.sql" query file
 * with a data-access object and mapping its rows to logic models. Both fields are set when the
 * object is constructed: one reads the connection setting and the other resolves the query folder
 * through HttpContext.Current. An instance can therefore only be created during a web request.
 */
using System.Collections.Generic;
using Configuracoes = Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic;
using System.Web;
using Logic.MonitorGuias.Translates;

namespace Logic.MonitorGuias.Data.Classes
{
    public class CabecalhosGuiasLogic : Interfaces.ICabecalhosGuiasLogic
    {
        #region CONFIGURAÇÕES INICIAIS

        // Obtem os documentos do Monitor de Guias
        private readonly Dal.MonitorGS.Data.Classes.CabecalhosGuiasDal cabecalhosGuiasDal = new Dal.MonitorGS.Data.Classes.CabecalhosGuiasDal(new Configuracoes().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        // Ficheiros SQL da pasta Querys dentro da pasta MonitorGS
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/MonitorGS/");

        #endregion CONFIGURAÇÕES INICIAIS

        #region "DEVOLVE REGISTOS"
        public List<Model.CabecalhosGuiasModel> DevolveRegistos(List<string> tiposDocumento, int byFilial)
        {
            var pathFicheiro = pastaFicheirosSql + "CabecalhosGuias.sql";
            return cabecalhosGuiasDal.DevolveGuias(tiposDocumento, byFilial, pathFicheiro).ToLogicObject();
        }


        #endregion "DEVOLVE REGISTOS"
    }
}
