/*
 * Passes restriction reads, single inserts and batch updates to tbRestricoes_Dal, adding only the
 * path of tbRestricoes.sql for reads. The query folder falls back to the application base
 * directory when there is no current HTTP request. That fallback lets the string constructor,
 * which skips the configuration lookup, work outside a web request.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbRestricoes_Logic
    {
        #region Variaveis

        private tbRestricoes_Dal tbRestricoesDal;
        private tbArtigos_Dal tbArtigoDal;
        /// <summary>
        /// Without a request, BaseDirectory, which normally ends with a separator, is joined to the
        /// relative folder: "C:\app\" becomes "C:\app\Querys/Zensazo/".
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current == null ? AppDomain.CurrentDomain.BaseDirectory + "Querys/Zensazo/" : HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        #endregion

        /// <summary>
        /// Construtor por defeito da classe
        /// </summary>
        public tbRestricoes_Logic()
        {
            tbRestricoesDal = new tbRestricoes_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);

        }

        public tbRestricoes_Logic(string con)
        {
            tbRestricoesDal = new tbRestricoes_Dal(con);

        }

        /// <summary>
        /// Método para devolver a lista de Restriçoes do Artigos
        /// </summary> 		
        /// <returns>Model</returns> 
        public List<tbRestricoes_Model> DevolveRegistos(int inCodigo, int inEntidade, int byTipo, string teEntidade_Tipo)
        {
            string queryPath = pastaFicheirosSql + "tbRestricoes.sql";
            return tbRestricoesDal.DevolveRegistos(inCodigo, inEntidade, byTipo, teEntidade_Tipo, queryPath);
        }

        /// <summary>
        /// Adiciona uma restrição na BD
        /// </summary>		
        /// <returns>Model</returns> 
        public int NovaRestricao(tbRestricoes_Model modelo, out string saiMensagem)
        {
            // The returned int and saiMensagem come straight from the data layer, and this method
            // adds no checks on the model.
            return tbRestricoesDal.NovaRestricao(modelo, out saiMensagem);
        }

        /// <summary>
        /// Atualiza as restrições da BD
        /// </summary>		
        /// <returns>Model</returns> 
        public List<int> AtualizaRestricoes(List<tbRestricoes_Model> modelo, out List<string> saiMensagem)
        {
            // The list of ints and the list of messages are returned exactly as the data layer
            // builds them. Nothing here matches them to the input models or checks their counts.
            return tbRestricoesDal.AtualizaRestricoes(modelo, out saiMensagem);
        }
    }
}
