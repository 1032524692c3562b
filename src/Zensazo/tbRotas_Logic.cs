/*
 * Returns every route record by giving tbRotas_Dal the path of tbRotas.sql, since DevolveRegistos
 * takes no filters. The query folder is resolved through HttpContext.Current at construction, so
 * either constructor needs an active web request.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbRotas_Logic
    {
        #region Variaveis
        private tbRotas_Dal tbRotasDal;
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        #endregion

        /// <summary>
        /// Construtor por defeito da classe
        /// </summary>
        public tbRotas_Logic()
        {
            tbRotasDal = new tbRotas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        /// <summary>
        /// Only skips the Global_ConnectionZensazo configuration lookup. The web request is still
        /// required.
        /// </summary>
        public tbRotas_Logic(string con)
        {
            tbRotasDal = new tbRotas_Dal(con);
        }

        /// <summary>
        /// Metodo para retornar os registos da BD
        /// </summary>
        /// <returns>Model</returns>   
        public List<tbRotas_Model> DevolveRegistos()
        {
            string queryPath = pastaFicheirosSql + "tbRotas.sql";
            return tbRotasDal.DevolveRegistos(queryPath);
        }
    }
}
