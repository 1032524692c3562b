using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    /// <summary>
    /// Business layer for services; it has no constructor taking a connection string.
    /// </summary>
    public class tbServicos_Efectuar_Logic
    {
        #region Variaveis

        /// <summary>
        /// Built from configuration in the field initialiser, so every instance reads the
        /// configured connection and cannot be pointed elsewhere.
        /// </summary>
        private readonly tbServicos_Efectuar_Dal tbServicos_EfectuarDal =
            new tbServicos_Efectuar_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);

        /// <summary>
        /// Requires HttpContext.Current when the object is created.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        #endregion

        /// <summary>
        /// Devolve registos
        /// </summary>
        /// <param name="inCodigo">Código do serviço</param>
        /// <param name="inGrupo">Grupo do serviço</param>
        /// <param name="teDesignacao">Designação do serviço</param>
        /// <returns>Lista com registos</returns>
        public List<tbServicos_Efectuar_Model> DevolveRegistos(int inCodigo, int inGrupo, string teDesignacao)
        {
            string queryPath = pastaFicheirosSql + "tbServicos_Efectuar.sql";
            return tbServicos_EfectuarDal.DevolveRegistos(inCodigo, inGrupo, teDesignacao, queryPath);
        }

        /// <summary>
        /// Método para adicionar um registo na base de dados
        /// </summary>
        /// <param name="model">Entidade/Model do registo</param>
        /// <param name="saiM">Mensagem de saída</param>
        /// <returns>Código do registo</returns>
        public int AdicionaRegisto(tbServicos_Efectuar_Model model, out string saiM)
        {
            // Returns the new record's code as an int; the message comes back in saiM.
            return tbServicos_EfectuarDal.AdicionaRegisto(model, out saiM);
        }

        /// <summary>
        /// Método para alterar um registo na base de dados
        /// </summary>
        /// <param name="model">Entidade/Model do registo</param>
        /// <param name="saiM">Mensagem de saída</param>
        /// <returns>Verdadeiro ou Falso se correu bem ou não</returns>
        public bool AlteraRegisto(tbServicos_Efectuar_Model model, out string saiM)
        {
            return tbServicos_EfectuarDal.AlteraRegisto(model, out saiM);
        }

        /// <summary>
        /// Método para apagar um registo da base de dados
        /// </summary>
        /// <param name="id">Código do registo a apagar</param>
        /// <param name="saiM">Mensagem de saída</param>
        /// <returns></returns>
        public bool ApagaRegisto(int id, out string saiM)
        {
            // Deletes by service code; the outcome message comes back in saiM.
            return tbServicos_EfectuarDal.ApagaRegisto(id, out saiM);
        }
    }
}
