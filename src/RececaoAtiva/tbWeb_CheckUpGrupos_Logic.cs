/*
 * Reads check-up group records through a DAL built from the Global_ConnectionGestoc configuration
 * entry and a SQL file under the application's Querys/RececaoAtiva folder.
 */
using System.Collections.Generic;
using System.Web;
using Dal.RececaoAtiva;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.RececaoAtiva;

namespace Logic.RececaoAtiva
{
    public class tbWeb_CheckUpGrupos_Logic
    {
        private readonly tbWeb_CheckUpGrupos_Dal tbWeb_CheckUpGruposDal = new tbWeb_CheckUpGrupos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        /// <summary>
        /// MapPath goes through HttpContext.Current, so this class can only be built during a web
        /// request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RececaoAtiva/");

        /// <summary>
        /// Devolve registos na tabela tbWeb_CheckUpGrupos
        /// </summary>
        /// <param name="Id">Id grupo</param>
        /// <returns>Lista de grupos</returns>
        public List<tbWeb_CheckUpGrupos_Model> DevolveRegistos(int Id)
        {
            string pathFicheiroSql = pastaFicheirosSql + "tbWeb_CheckUpGrupos.sql";
            return tbWeb_CheckUpGruposDal.DevolveRegistos(Id, pathFicheiroSql);
        }
    }
}
