using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    /// <summary>
    /// Business layer for rebates; deleting a rebate first deletes its exceptions.
    /// </summary>
    public class tbRapel_Logic
    {
        #region Variaveis

        private tbRapel_Dal tbRapelDal;
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");
        /// <summary>
        /// Kept so the exceptions layer can be built on the same connection in ApagaRegisto.
        /// </summary>
        private string connection = "";

        #endregion

        /// <summary>
        /// Construtor por defeito da classe
        /// </summary>
        public tbRapel_Logic()
        {
            connection = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbRapelDal = new tbRapel_Dal(connection);
        }
        public tbRapel_Logic(string con)
        {
            connection = con;
            tbRapelDal = new tbRapel_Dal(connection);
        }

        /// <summary>
        /// Metodo que devolve os registos da tbRapel
        /// </summary>
        /// <param name="inCodigo">Identificador de registo</param>
        /// <param name="teEntidadeTipo">tipo de entidade: Fornecedor | Cliente</param>
        /// <param name="inEntidade">Identificador da entidade da base de dados(podendo ser: tbClientes.inCodigo ou tbFornecedores.inCodigo)</param>
        /// <param name="teCategoria">Categoria: Servicos | Produtos | Artigos</param>        
        /// <returns>Lista de tbRapel_Model</returns>
        public List<tbRapel_Model> DevolveTodos(int inCodigo, string teEntidadeTipo, int inEntidade, string teCategoria, DateTime dataInicio, DateTime dataFim)
        {            
            // Filters by entity type, entity, category and date range in one query.
            string queryPath = pastaFicheirosSql + "tbRapel.sql";
            return tbRapelDal.DevolveRegisto(inCodigo, teEntidadeTipo, inEntidade, teCategoria, dataInicio, dataFim, queryPath);
        }

        /// <summary>
        /// Metodo que adiciona um Rapel à BD
        /// </summary>
        /// <param name="modelo">tbRapel_Model</param>
        /// <param name="saiMensagem">variavel de saida com mensagem</param>
        /// <param name="saiId">variavel de saida com id do registo</param>
        /// <returns>bool</returns>
        public bool AdicionaRegisto(tbRapel_Model modelo, out string saiMensagem, out int saiId)
        {
            return tbRapelDal.AdicionaRegisto(modelo, out saiMensagem, out saiId);
        }

        /// <summary>
        /// Metodo para editar um Rapel da BD
        /// </summary>
        /// <param name="modelo">tbRapel_Model</param>
        /// <param name="saiMensagem">variavel de saida com mensagem</param>
        /// <returns>bool</returns>
        public bool AlteraRegisto(tbRapel_Model modelo, out string saiMensagem)
        {
            return tbRapelDal.AlteraRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// Metodo para apagar um Rapel da BD
        /// </summary>
        /// <param name="modelo">tbRapel_Model</param>
        /// <param name="saiMensagem">variavel de saida com mensagem</param>
        /// <returns>bool</returns>
        public bool ApagaRegisto(tbRapel_Model modelo, out string saiMensagem)
        {
            // Uses the same connection string as this instance, so both deletes hit the same
            // database.
            tbRapel_Excecao_Logic obj = new tbRapel_Excecao_Logic(connection);
            // Code 0 together with the rebate code lists every exception of this rebate.
            List<tbRapel_Excecao_Model> lstRapelExcecao = obj.DevolveTodos(0, modelo.inCodigo);
            bool val = true;
            saiMensagem = "";            
            if (lstRapelExcecao.Any())
            {
                foreach (tbRapel_Excecao_Model item in lstRapelExcecao)
                {
                    // The loop stops at the first exception that fails to delete, so the rebate
                    // is kept and saiMensagem holds that failure.
                    val = obj.ApagaRegisto(item, out saiMensagem);
                    if (!val)
                        break;
                }

            }

            // With no exceptions, val stays true and the rebate is deleted directly.
            if (val)
            {
                return tbRapelDal.ApagaRegisto(modelo, out saiMensagem);
            }
            else
                return false;
        }
    }
}
