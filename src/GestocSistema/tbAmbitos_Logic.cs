using System.Collections.Generic;
using System.Web;
using Configuracoes = Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic;

namespace Logic.GestocSistema
{
    using Dal.GestocSistema;
    using Model.GestocSistema;

    /// <summary>
    /// Reads scopes with the Global_ConnectionGestoc connection. It needs HttpContext.Current, so
    /// it can only be created inside a web request.
    /// </summary>
    public class tbAmbitos_Logic
    {
        #region CONFIGURAÇÕES INICIAIS

        // Obtem a informação do Gestoc Sistema
        private readonly tbAmbitos_Dal tbAmbitosDal = new tbAmbitos_Dal(new Configuracoes().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        // Ficheiros SQL da pasta Querys dentro da pasta GestocSistema
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/GestocSistema/");

        private readonly Configuracoes ConfiguracoesLogic = new Configuracoes();

        #endregion CONFIGURAÇÕES INICIAIS

        #region "DEVOLVE REGISTOS"
        /// <summary>
        /// pagina and numeroRegistos are passed straight to the DAL along with the code and
        /// description filters. The query text comes from tbAmbitos.sql.
        /// </summary>
        public List<tbAmbitos_Model> DevolveRegistos(int inCodigo, string teDescricao, int? pagina, int? numeroRegistos )
        {
            // Obtem o path do ficheiro da query que faz o pedido á base de dados
            var pathFicheiro = pastaFicheirosSql + "tbAmbitos.sql";

            // Devolve o resultado de acordo com o pedido á bd, a página e o número de registos
            return tbAmbitosDal.DevolveRegistos(inCodigo, teDescricao, pagina, numeroRegistos, pathFicheiro);
        }

        #endregion
    }
}
