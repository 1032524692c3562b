using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    /// <summary>
    /// Business layer for sub-zones, filtered by zone with paging.
    /// </summary>
    public class tbSubZonas_Logic
    {
        #region Variaveis

        private tbSubZonas_Dal tbSubZonasDal;

        /// <summary>
        /// Needs HttpContext.Current at construction.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        #endregion

        /// <summary>
        /// Construtor por defeito da classe
        /// </summary>
        public tbSubZonas_Logic()
        {
            tbSubZonasDal =
                new tbSubZonas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbSubZonas_Logic(string con)
        {
            tbSubZonasDal = new tbSubZonas_Dal(con);
        }

        /// <summary>
        /// Metodo para retornar os registos da BD
        /// </summary>
        /// <param name="byCodigo">Filtro por código</param>
        /// <param name="descricao">Filtro por descrição</param>
        /// <param name="pagina">Pagina atual</param>
        /// <param name="numeroRegistos">Quantidadade de registos a apresentar por página</param>
        /// <param name="byZona">Filtro para selecionar as subzonas consoante a zona/região</param>
        /// <returns>Model tbSubzonas_Model</returns>
        public List<tbSubZonas_Model> DevolveRegistos(int byCodigo, string descricao,int? pagina,int? numeroRegistos, int byZona)
        {
            string queryPath = pastaFicheirosSql + "tbSubZonas.sql";
            // Argument order differs from the signature: byZona is passed after paging, before the
            // path.
            return tbSubZonasDal.DevolveRegistos(byCodigo, descricao, pagina, numeroRegistos, byZona, queryPath);
        }
    }
}
