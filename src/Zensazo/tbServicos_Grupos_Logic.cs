using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    /// <summary>
    /// Business layer for service groups; like services, the connection always comes from
    /// configuration.
    /// </summary>
    public class tbServicos_Grupos_Logic
    {
        #region Variaveis

        /// <summary>
        /// The connection is fixed at construction from configuration, with no injection point.
        /// </summary>
        private readonly tbServicos_Grupos_Dal tbServicos_GruposDal =
            new tbServicos_Grupos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);

        /// <summary>
        /// Needs a live HttpContext when the object is created.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        #endregion

        /// <summary>
        /// Devolve registos
        /// </summary>
        /// <param name="inGrupo">Grupo do serviço</param>
        /// <param name="teCodigo">Código do serviço</param>
        /// <param name="teDesignacao">Designação do serviço</param>
        /// <returns>Lista com registos</returns>
        public List<tbServicos_Grupos_Model> DevolveRegistos(int inGrupo, string teCodigo, string teDesignacao)
        {
            string queryPath = pastaFicheirosSql + "tbServicos_Grupos.sql";
            // Filters by group, code and designation in one query.
            return tbServicos_GruposDal.DevolveRegistos(inGrupo, teCodigo, teDesignacao, queryPath);
        }

        /// <summary>
        /// Método para adicionar um registo na base de dados
        /// </summary>
        /// <param name="model">Entidade/Model do registo</param>
        /// <param name="saiM">Mensagem de saída</param>
        /// <returns>Código do registo</returns>
        public int AdicionaRegisto(tbServicos_Grupos_Model model, out string saiM)
        {
            // Returns the new group's code as an int; the message comes back in saiM.
            return tbServicos_GruposDal.AdicionaRegisto(model, out saiM);
        }

        /// <summary>
        /// Método para alterar um registo na base de dados
        /// </summary>
        /// <param name="model">Entidade/Model do registo</param>
        /// <param name="saiM">Mensagem de saída</param>
        /// <returns>Verdadeiro ou Falso se correu bem ou não</returns>
        public bool AlteraRegisto(tbServicos_Grupos_Model model, out string saiM)
        {
            return tbServicos_GruposDal.AlteraRegisto(model, out saiM);
        }

        /// <summary>
        /// Método para apagar um registo da base de dados
        /// </summary>
        /// <param name="inGrupo">Código do registo a apagar</param>
        /// <param name="saiM">Mensagem de saída</param>
        /// <returns>Verdadeiro ou Falso se correu bem ou não</returns>
        public bool ApagaRegisto(int inGrupo, out string saiM)
        {
            // Deletes by group code; the outcome message comes back in saiM.
            return tbServicos_GruposDal.ApagaRegisto(inGrupo, out saiM);
        }
    }
}
