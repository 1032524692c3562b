using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    /// <summary>
    /// Business layer for periods, with read, insert, update and delete.
    /// </summary>
    public class tbPeriodos_Logic
    {
        #region Variaveis

        private tbPeriodos_Dal tbPeriodosDal;
        /// <summary>
        /// Needs a live HttpContext at construction, whichever constructor is used.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        private string con = "";

        #endregion

        /// <summary>
        /// Construtor por defeito da classe
        /// </summary>
        public tbPeriodos_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbPeriodosDal = new tbPeriodos_Dal(con);
        }

        public tbPeriodos_Logic(string con)
        {
            this.con = con;
            tbPeriodosDal = new tbPeriodos_Dal(con);
        }

        /// <summary>
        /// Devolve os registos da BD
        /// </summary>
        /// <param name="inCodigo">Identificador</param>      
        /// <returns>Lista de tbPeriodos_Model</returns>
        public List<tbPeriodos_Model> DevolveRegistos(int inCodigo)
        {
            // Only the identifier filters this query; there is no paging.
            string queryPath = pastaFicheirosSql + "tbPeriodos.sql";
            return tbPeriodosDal.DevolveRegistos(inCodigo, queryPath);
        }

        /// <summary>
        /// Insere registo na BD
        /// </summary>
        /// <param name="modelo">tbPeriodos_Model</param>
        /// <param name="saiMensagem">variavel de saida com mensagem</param>
        /// <returns></returns>
        public int AdicionaRegisto(tbPeriodos_Model modelo, out string saiMensagem)
        {
            // Returns an int from the data layer rather than a bool, unlike the update and delete
            // methods.
            return tbPeriodosDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// Atualiza registo na BD
        /// </summary>
        /// <param name="modelo">tbPeriodos_Model</param>
        /// <param name="saiMensagem">variavel de saida com mensagem</param>
        /// <returns></returns>
        public bool AtualizaRegisto(tbPeriodos_Model modelo, out string saiMensagem)
        {
            return tbPeriodosDal.AtualizaRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// Apaga registo na BD
        /// </summary>
        /// <param name="inCodigo">Identificador do registo</param>
        /// <param name="saiM">variavel de saida com mensagem</param>
        /// <returns></returns>
        public bool ApagaRegisto(int inCodigo, out string saiM)
        {
            // Deletes by identifier; the outcome message comes back through the out parameter.
            return tbPeriodosDal.ApagaRegisto(inCodigo, out saiM);
        }

    }
}
