/*
 * Reads, adds and updates check-up document headers, identified by document number and type,
 * through a DAL whose connection string comes from the Global_ConnectionGestoc configuration
 * entry.
 */
using System.Collections.Generic;
using System.Web;
using Dal.RececaoAtiva;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.RececaoAtiva;

namespace Logic.RececaoAtiva
{
    public class tbWeb_DocumentoCheckUpcab_Logic
    {
        private readonly tbWeb_DocumentoCheckUpcab_Dal tbWeb_DocumentoCheckUpcabDal = new tbWeb_DocumentoCheckUpcab_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        /// <summary>
        /// Both fields are set at construction, and MapPath goes through HttpContext.Current, so an
        /// instance needs a live web request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RececaoAtiva/");

        /// <summary>
        /// Devolve registos na tabela tbWeb_DocumentoCheckUpcab
        /// </summary>
        /// <param name="docNumero">Número do documento</param>
        /// <param name="docTipo">Tipo de documento</param>
        /// <returns>Lista de documentos</returns>
        public List<tbWeb_DocumentoCheckUpcab_Model> DevolveRegistos(int docNumero, string docTipo)
        {
            string pathFicheiroSql = pastaFicheirosSql + "tbWeb_DocumentoCheckUpcab.sql";
            return tbWeb_DocumentoCheckUpcabDal.DevolveRegistos(docNumero, docTipo, pathFicheiroSql);
        }

        /// <summary>
        /// Add and update pass straight to the DAL, which supplies the outcome and the message;
        /// only the read uses the SQL file.
        /// </summary>
        public bool AdicionaRegisto(tbWeb_DocumentoCheckUpcab_Model modelo, out string saiMensagem)
        {
            return tbWeb_DocumentoCheckUpcabDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool AtualizaRegisto(tbWeb_DocumentoCheckUpcab_Model modelo, out string saiMensagem)
        {
            return tbWeb_DocumentoCheckUpcabDal.AtualizaRegisto(modelo, out saiMensagem);
        }
    }
}
