using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    /// <summary>
    /// Business layer linking predefined tasks to groups; expands stored durations into hours,
    /// minutes and seconds.
    /// </summary>
    public class tbTarefas_Predefinidas_Grupos_Logic
    {
        #region Variaveis

        private tbTarefas_Predefinidas_Grupos_Dal tbTarefas_Predefinidas_Grupos_Dal;
        /// <summary>
        /// Needs HttpContext.Current at construction.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        #endregion

        /// <summary>
        /// Construtor por defeito da classe
        /// </summary>
        public tbTarefas_Predefinidas_Grupos_Logic()
        {
            tbTarefas_Predefinidas_Grupos_Dal = new tbTarefas_Predefinidas_Grupos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbTarefas_Predefinidas_Grupos_Logic(string con)
        {
            tbTarefas_Predefinidas_Grupos_Dal = new tbTarefas_Predefinidas_Grupos_Dal(con);
        }

        /// <summary>
        /// Metodo para retornar os registos da BD
        /// </summary>        
        /// <returns>Model</returns>   
        public List<tbTarefas_Predefinidas_Grupos_Model> DevolveRegistos(int? inTarefa, int? inGrupo)
        {
            string queryPath = pastaFicheirosSql + "tbTarefas_Predefinidas_Grupos.sql";
            // Null task or group is passed through unchanged to the data layer.
            var registos = tbTarefas_Predefinidas_Grupos_Dal.DevolveRegistos(inTarefa, inGrupo, queryPath);
            return registos.Select(x =>
                {
                    // nmDuracao is taken as seconds; for example 3725 gives 1 h 2 min 5 s.
                    System.TimeSpan t = System.TimeSpan.FromSeconds(x.nmDuracao);
                    // TimeSpan.Hours drops whole days, so 90000 s gives Horas 1, not 25.
                    x.Horas = t.Hours;
                    x.Minutos = t.Minutes;
                    x.Segundos = t.Seconds;
                    // The same model objects are changed in place and returned.
                    return x;
                })
                .ToList();
        }

        /// <summary>
        /// Metodo para adicionar um novo regasito na BD
        /// </summary>
        /// <param name="modelo">tbTarefas_Predefinidas_Grupos_Model</param>
        /// <param name="saiMensagem">Variavel de saida com mensagem</param>
        /// <returns>Bool</returns>   
        public bool AdicionaRegisto(tbTarefas_Predefinidas_Grupos_Model modelo, out string saiMensagem)
        {
            return tbTarefas_Predefinidas_Grupos_Dal.AdicionaRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// Metodo para apagar um regasito na BD
        /// </summary>
        /// <param name="inTarefa">Identificador do regstio</param>
        /// <param name="inGrupo">Identificador do regstio</param>
        /// <param name="saiMensagem">Variavel de saida com mensagem</param>
        /// <returns>Bool</returns>   
        public bool ApagaRegisto(int inTarefa, int inGrupo, out string saiMensagem)
        {
            return tbTarefas_Predefinidas_Grupos_Dal.ApagaRegisto(inTarefa, inGrupo, out saiMensagem);
        }

        /// <summary>
        ///  Metodo para apagar os regsitos na BD pela tarefa
        /// </summary>
        /// <param name="inTarefa">Identificador do registo</param>       
        /// <param name="saiMensagem">Variavel de saida com mensagem</param>
        /// <returns>Bool</returns>   
        public bool ApagaRegistoInTarefa(int inTarefa, out string saiMensagem)
        {
            // Deletes every group link of the task at once.
            return tbTarefas_Predefinidas_Grupos_Dal.ApagaRegistoInTarefa(inTarefa, out saiMensagem);        
        }
    }
}
