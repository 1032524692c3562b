using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    /// <summary>
    /// Business layer for sub-families, with paged reads and updates.
    /// </summary>
    public class tbSubFamilias_Logic
    {
        #region Variaveis

        private tbSubFamilias_Dal tbSubFamiliasDal;
        /// <summary>
        /// Needs HttpContext.Current at construction.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        #endregion

        /// <summary>
        /// Construtor por defeito da classe
        /// </summary>
        public tbSubFamilias_Logic()
        {
            tbSubFamiliasDal = new tbSubFamilias_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbSubFamilias_Logic(string con)
        {
            tbSubFamiliasDal = new tbSubFamilias_Dal(con);
        }

        /// <summary>
        /// Metodo para retornar os registo da BD
        /// </summary>
        /// <param name="inCodigo">Filtro por código</param>
        /// <param name="teDescricao">Filtro por descricao</param>
        /// <param name="pagina">Pagina Atual</param>
        /// <param name="numeroRegistos">Quantidadade de registos a apresentar por página</param>
        /// <returns>Model</returns>   
        public List<tbSubFamilias_Model> DevolveRegistos(int inCodigo, string teDescricao, int inFamilia, int? pagina, int? numeroRegistos, out int totalPaginas)
        {
            string queryPath = pastaFicheirosSql + "tbSubFamilias.sql";
            // The total page count comes back through the out parameter alongside the page of
            // rows.
            return tbSubFamiliasDal.DevolveRegistos(inCodigo, teDescricao, inFamilia, pagina, numeroRegistos, queryPath, out totalPaginas);
        }

        /// <summary>
        /// Metodo para editar um regasito na BD
        /// </summary>
        /// <param name="model">tbSubFamilias_Model</param>
        /// <param name="saiM">Variavel de saida com codigo mensagem para o cliente</param>
        /// <returns>Bool</returns>   
        public bool AlteraRegisto(tbSubFamilias_Model model, out string saiM)
        {
            // Only update is offered here; the message comes back in saiM.
            return tbSubFamiliasDal.AlteraRegisto(model, out saiM);
        }
    }
}
