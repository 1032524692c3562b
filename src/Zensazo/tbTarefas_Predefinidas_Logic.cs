using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    /// <summary>
    /// Business layer for predefined tasks; splits the stored time into hours, minutes and seconds.
    /// </summary>
    public class tbTarefas_Predefinidas_Logic
    {
        #region Variaveis

        private tbTarefas_Predefinidas_Dal tbTarefas_Predefinidas_Dal;
        /// <summary>
        /// Needs HttpContext.Current at construction.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        #endregion

        /// <summary>
        /// Construtor por defeito da classe
        /// </summary>
        public tbTarefas_Predefinidas_Logic()
        {
            tbTarefas_Predefinidas_Dal = new tbTarefas_Predefinidas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbTarefas_Predefinidas_Logic(string con)
        {
            tbTarefas_Predefinidas_Dal = new tbTarefas_Predefinidas_Dal(con);
        }

        /// <summary>
        /// Metodo para retornar os registos da BD
        /// </summary>
        /// <param name="inCodigo">Filtro por código</param>
        /// <param name="teDescricao">Filtro por descrição</param>
        /// <param name="pagina">Pagina atual</param>
        /// <param name="numeroRegistos">Numero de registos a querer mostrar por página</param>
        /// <param name="totalRegistos">Variavel de saida com total de registos</param>
        /// /// <returns>Lsita de tbTarefas_Predefinidas_Model</returns>   
        public List<tbTarefas_Predefinidas_Model> DevolveRegistos(int? inCodigo, string teDescricao,int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            string queryPath = pastaFicheirosSql + "tbTarefas_Predefinidas.sql";
            // The total record count comes back through the out parameter; the argument order puts
            // the path before the paging values.
            List<tbTarefas_Predefinidas_Model> registos = tbTarefas_Predefinidas_Dal.DevolveRegistos(inCodigo, teDescricao, queryPath, pagina, numeroRegistos, out totalRegistos);
            return registos.Select(x =>
                {
                    // nuTempo is taken as seconds; for example 7384 gives 2 h 3 min 4 s.
                    System.TimeSpan t = System.TimeSpan.FromSeconds(x.nuTempo);
                    // Hours is the hours component only, so times of 24 hours or more lose whole
                    // days.
                    x.Horas = t.Hours;
                    x.Minutos = t.Minutes;
                    x.Segundos = t.Seconds;
                    // The models are changed in place before the list is returned.
                    return x;
                })
                .ToList();      
        }

        /// <summary>
        /// Metodo para adicionar um novo regasito na BD
        /// </summary>
        /// <param name="modelo">tbTarefas_Predefinidas_Model</param>
        /// <param name="saiId">Variavel de saida com id do registo criado</param>
        /// <param name="saiMensagem">Variavel de saida com mensagem do registo</param>
        /// <returns>Bool Verdadeiro ou Falso</returns>   
        public bool AdicionaRegisto(tbTarefas_Predefinidas_Model modelo, out int saiId, out string saiMensagem)
        {
            // The new id comes back in saiId and the message in saiMensagem.
            return tbTarefas_Predefinidas_Dal.AdicionaRegisto(modelo, out saiId, out saiMensagem);
        }
        /// <summary>
        /// Metodo para editar um novo regasito na BD
        /// </summary>
        /// <param name="modelo">tbTarefas_Predefinidas_Model</param>     
        /// <param name="saiMensagem">Variavel de saida com mensagem do registo</param>
        /// <returns>Bool Verdadeiro ou Falso</returns>   
        public bool EditaRegisto(tbTarefas_Predefinidas_Model modelo, out string saiMensagem)
        {
            return tbTarefas_Predefinidas_Dal.EditaRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// Metodo para apagar um regasito na BD
        /// </summary>
        /// <param name="inCodigo">Id do regsitos</param>    
        /// <param name="saiMensagem">Variavel de saida com mensagem do registo</param>
        /// <returns>Bool Verdadeiro ou Falso</returns>   
        public bool ApagaRegisto(int inCodigo , out string saiMensagem)
        {
            return tbTarefas_Predefinidas_Dal.ApagaRegisto(inCodigo, out saiMensagem);
        }
    }
}
