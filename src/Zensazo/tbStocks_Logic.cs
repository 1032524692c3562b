using System;
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    /// <summary>
    /// Business layer for article stock levels per warehouse.
    /// </summary>
    public class tbStocks_Logic
    {
        #region Variaveis

        private tbStocks_Dal tbStocksDal;
        /// <summary>
        /// Uses the application base directory when HttpContext is absent, so it also works outside
        /// a web request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current == null ? AppDomain.CurrentDomain.BaseDirectory + "Querys/Zensazo/" : HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        #endregion

        /// <summary>
        /// Construtor por defeito da classe
        /// </summary>
        public tbStocks_Logic()
        {
            tbStocksDal = new tbStocks_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbStocks_Logic(string con)
        {
            tbStocksDal = new tbStocks_Dal(con);
        }

        /// <summary>
        /// Método para devolver os Stocks do Artigo
        /// </summary>
        /// <param name="inArtigo">Id do artigo</param>
        /// <param name="byArmazem">Filtro para saber se todos os registos ou o de um armazem em concreto</param>		
        /// <returns>Lista de tIpos</returns> 
        public List<tbStocks_Model> DevolveRegistos(int inArtigo, int byArmazem)
        {
            // byArmazem chooses between all warehouses and a single one, as the parameter doc
            // states.
            string queryPath = pastaFicheirosSql + "tbStocks.sql";
            return tbStocksDal.DevolveRegistos(inArtigo, byArmazem, queryPath);
        }

        /// <summary>
        /// Método para criar registos na BD
        /// </summary>		
        /// <param name="modelo">tbStocks_Model</param>	
        /// <param name="saiMensagem">Mensagem de retorno</param>
        /// <returns>Bool</returns> 
        public bool NovoRegisto(tbStocks_Model modelo, out string saiMensagem)
        {
            return tbStocksDal.NovoRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// Método para actualizar registos na BD
        /// </summary>		
        /// <param name="modelo">tbStocks_Model</param>	
        /// <param name="saiMensagem">Mensagem de retorno</param>
        /// <returns>Bool</returns> 
        public bool AtualizaRegisto(tbStocks_Model modelo, out string saiMensagem)
        {
            return tbStocksDal.AtualizaRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// Método para apagar Stocks da BD pelo artigo
        /// </summary>		
        /// <param name="inArtigo">Código do Artigo</param>		
        /// <param name="saiMensagem">Mensagem de retorno</param>
        /// <returns>Bool</returns> 
        public bool ApagaStocksPeloArtigo(int inArtigo, out string saiMensagem)
        {
            // Deletes every stock row of the article, not a single warehouse.
            return tbStocksDal.ApagaStocksPeloArtigo(inArtigo, out saiMensagem);
        }

    }
}
