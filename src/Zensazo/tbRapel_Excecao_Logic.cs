using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    /// <summary>
    /// Business layer for rebate exceptions; tbRapel_Logic uses it to remove exceptions before
    /// deleting a rebate.
    /// </summary>
    public class tbRapel_Excecao_Logic
    {
        #region Variaveis

        private tbRapel_Excecao_Dal tbRapelExcecaoDal;
        /// <summary>
        /// The verbatim string makes no difference here; the path is the same Querys/Zensazo folder.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");

        #endregion

        /// <summary>
        /// Construtor por defeito da classe
        /// </summary>
        public tbRapel_Excecao_Logic()
        {
            // Reads the connection from configuration when none is given.
            tbRapelExcecaoDal = new tbRapel_Excecao_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbRapel_Excecao_Logic(string con)
        {
            tbRapelExcecaoDal = new tbRapel_Excecao_Dal(con);
        }

        /// <summary>
        /// Método que devolve os registos da tbRapel_Excecao
        /// </summary>
        /// <param name="inCodigo">Identificador de registo</param>
        /// <returns>Lista de tbRapel_Excecao_Model</returns>
        public List<tbRapel_Excecao_Model> DevolveTodos(int inCodigo, int inRapel)
        {            
            // Both the record code and the rebate code are passed; tbRapel_Logic calls this with
            // code 0 and a rebate code to list every exception of one rebate.
            string queryPath = pastaFicheirosSql + "tbRapel_Excecao.sql";
            return tbRapelExcecaoDal.DevolveRegisto(inCodigo, inRapel, queryPath);
        }
        /// <summary>
        /// Método que adiciona uma exceção de rapel à BD
        /// </summary>
        /// <param name="modelo">tbRapel_Excecao_Model</param>
        /// <param name="saiMensagem">variavel de saida com mensagem</param>
        /// <param name="saiId">variavel de saida com id do registo</param>
        /// <returns>bool</returns>
        public bool AdicionaRegisto(tbRapel_Excecao_Model modelo, out string saiMensagem, out int saiId)
        {
            // The new record's id comes back in saiId alongside the message.
            return tbRapelExcecaoDal.AdicionaRegisto(modelo, out saiMensagem, out saiId);
        }

        /// <summary>
        /// Método para apagar uma exceção de rapel da BD
        /// </summary>
        /// <param name="modelo">tbRapel_Excecao_Model</param>
        /// <param name="saiMensagem">variavel de saida com mensagem</param>
        /// <returns>bool</returns>
        public bool ApagaRegisto(tbRapel_Excecao_Model modelo, out string saiMensagem)
        {
            // The whole model is passed, so the data layer decides which fields identify the row.
            return tbRapelExcecaoDal.ApagaRegisto(modelo, out saiMensagem);
        }
    }
}
