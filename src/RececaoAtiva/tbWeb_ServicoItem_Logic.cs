using System.Collections.Generic;
using System.Web;
using Dal.RececaoAtiva;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.RececaoAtiva;

namespace Logic.RececaoAtiva
{
    public class tbWeb_ServicoItem_Logic
    {
        private readonly tbWeb_ServicoItem_Dal tbWeb_ServicoItemDal = new tbWeb_ServicoItem_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RececaoAtiva/");

        /// <summary>
        /// Devolve registos na tabela tbWeb_ServicoItem
        /// </summary>
        /// <param name="Id">Id do servico</param>
        /// <param name="IdGrupo">Id do grupo</param>
        /// <param name="Referencias">Lista de referencia para ser filtrado</param>
        /// <returns>Lista de serviço</returns>
        public List<tbWeb_ServicoItem_Model> DevolveRegistos(int Id, int IdGrupo, List<string> Referencias)
        {
            string pathFicheiroSql = pastaFicheirosSql + "tbWeb_ServicoItem.sql";
            return tbWeb_ServicoItemDal.DevolveRegistos(Id, Referencias, IdGrupo, pathFicheiroSql);
        }
    }
}
