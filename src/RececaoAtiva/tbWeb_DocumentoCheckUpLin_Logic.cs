/*
 * Reads, adds, updates and deletes the lines of a check-up document through a DAL whose connection
 * string comes from the Global_ConnectionGestoc configuration entry. Only the read passes a SQL
 * file path, taken from the application's Querys/RececaoAtiva folder.
 */
using System.Collections.Generic;
using System.Web;
using Dal.RececaoAtiva;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.RececaoAtiva;

namespace Logic.RececaoAtiva
{
    public class tbWeb_DocumentoCheckUpLin_Logic
    {
        private readonly tbWeb_DocumentoCheckUpLin_Dal tbWeb_DocumentoCheckUpLinDal = new tbWeb_DocumentoCheckUpLin_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        /// <summary>
        /// This is resolved through HttpContext.Current at construction, so an instance needs a
        /// live web request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RececaoAtiva/");

        /// <summary>
        /// Devolve registos na tabela tbWeb_DocumentoCheckUpLin
        /// </summary>
        /// <param name="docNumero">Número do documento</param>
        /// <param name="docTipo">Tipo de documento</param>
        /// <param name="idCheckUpItem">Id do item de CheckUp</param>
        /// <returns>Lista de linhas</returns>
        public List<tbWeb_DocumentoCheckUpLin_Model> DevolveRegistos(int docNumero, string docTipo, int idCheckUpItem)
        {
            string pathFicheiroSql = pastaFicheirosSql + "tbWeb_DocumentoCheckUpLin.sql";
            return tbWeb_DocumentoCheckUpLinDal.DevolveRegistos(docNumero, docTipo, idCheckUpItem, pathFicheiroSql);
        }

        public bool AdicionaRegisto(tbWeb_DocumentoCheckUpLin_Model modelo, out string saiMensagem)
        {
            return tbWeb_DocumentoCheckUpLinDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool AtualizaRegisto(tbWeb_DocumentoCheckUpLin_Model modelo, out string saiMensagem)
        {
            return tbWeb_DocumentoCheckUpLinDal.AtualizaRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// Removes the lines linked to one check-up item. tbWeb_CheckUpItem_Logic.ApagaRegisto
        /// calls this first and deletes the item only if it returns true.
        /// </summary>
        public bool ApagaRegisto_IdCheckUpItem(int idCheckUpItem,out string saiMensagem)
        {
            return tbWeb_DocumentoCheckUpLinDal.ApagaRegisto_IdCheckUpItem(idCheckUpItem, out saiMensagem);
        }
    }
}
