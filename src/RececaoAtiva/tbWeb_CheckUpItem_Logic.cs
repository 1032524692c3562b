using Dal.RececaoAtiva;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.RececaoAtiva;
using System.Collections.Generic;
using System.Web;

namespace Logic.RececaoAtiva
{
    /// <summary>
    /// Check-up item logic. The constructor needs an HttpContext and the Global_ConnectionGestoc
    /// setting.
    /// </summary>
    public class tbWeb_CheckUpItem_Logic
    {
        private readonly tbWeb_CheckUpItem_Dal tbWeb_CheckUpItemDal = new tbWeb_CheckUpItem_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RececaoAtiva/");

        /// <summary>
        /// Devolve registos na tabela tbWeb_CheckUpItem
        /// </summary>
        /// <param name="Id">Id do item</param>
        /// <param name="IdGrupo">Id do grupo</param>
        /// <returns>Lista de itens</returns>
        public List<tbWeb_CheckUpItem_Model> DevolveRegistos(int Id, int IdGrupo)
        {
            string pathFicheiroSql = pastaFicheirosSql + "tbWeb_CheckUpItem.sql";
            return tbWeb_CheckUpItemDal.DevolveRegistos(Id, IdGrupo, pathFicheiroSql);
        }

        public List<tbWeb_DocumentoCheckUpLin_Model> DevolveLinhas(string docTipo, int docNum)
        {
            return tbWeb_CheckUpItemDal.DevolveLinhas(docTipo, docNum);
        }

        /// <summary>
        /// The result is the value returned by the DAL; its meaning on failure is shown through
        /// saiMensagem.
        /// </summary>
        public int AdicionaRegisto(tbWeb_CheckUpItem_Model modelo, out string saiMensagem)
        {
            return tbWeb_CheckUpItemDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool AlteraRegisto(tbWeb_CheckUpItem_Model modelo, out string saiMensagem)
        {
            return tbWeb_CheckUpItemDal.AlteraRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(int Id, out string saiMensagem)
        {
            // Document lines that refer to the item are deleted first. If that fails the item is
            // kept.
            if (!new tbWeb_DocumentoCheckUpLin_Logic().ApagaRegisto_IdCheckUpItem(Id, out saiMensagem))
                return false;
            return tbWeb_CheckUpItemDal.ApagaRegisto(Id, ref saiMensagem);
        }

        /// <summary>
        /// Devolve os valores de um CheckUp
        /// </summary>
        /// <param name="docNumero">Número do documento</param>
        /// <param name="docTipo">Tipo de documento</param>
        /// <param name="idGrupo">Id do grupo</param>
        /// <returns>String FormUrlEncoded com os dados para serem enviadas para o 'view'</returns>
        public string GetValores(int docNumero, string docTipo, int idGrupo)
        {
            // The result is a form-url-encoded string that the view parses.
            return tbWeb_CheckUpItemDal.GetValores(docNumero, docTipo, idGrupo);
        }
    }
}
