/*
 * Reads service group records through a DAL built from the Global_ConnectionGestoc configuration
 * entry and the tbWeb_ServicoGrupo.sql file.
 */
using System.Collections.Generic;
using System.Web;
using Dal.RececaoAtiva;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.RececaoAtiva;

namespace Logic.RececaoAtiva
{
    public class tbWeb_ServicoGrupo_Logic
    {
        private readonly tbWeb_ServicoGrupo_Dal tbWeb_ServicoGrupoDal = new tbWeb_ServicoGrupo_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RececaoAtiva/");

        /// <summary>
        /// Devolve registos na tabela tbWeb_ServicoGrupo
        /// </summary>
        /// <param name="Id">Id do grupo</param>
        /// <returns>Lista de grupo</returns>
        public List<tbWeb_ServicoGrupo_Model> DevolveRegistos(int Id)
        {
            // ServicoGrupos_Logic calls this with Id 0 and keeps only the groups marked Ativo.
            string pathFicheiroSql = pastaFicheirosSql + "tbWeb_ServicoGrupo.sql";
            return tbWeb_ServicoGrupoDal.DevolveRegistos(Id, pathFicheiroSql);
        }
    }
}
