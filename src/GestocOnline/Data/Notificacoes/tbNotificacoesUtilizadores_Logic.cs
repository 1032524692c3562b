/*
 * Manages the links between notifications and users in the Gestoc Online database by passing each
 * call straight to its data layer. The connection string is read from
 * Global_ConnectionGestocOnline or given by the caller. Models go through unchanged, because this
 * layer and the data layer share the same model type.
 */
using System.Collections.Generic;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Dal.GestocOnline.Data.Notificacoes;
using Dal.GestocOnline.Model.Notificacoes;
using System.Web.Hosting;
using Logic.Zensazo;
using Model.Zensazo;
using Model.RececaoAtiva;

namespace Logic.GestocOnline.Data.Notificacoes
{
    public class tbNotificacoesUtilizadores_Logic
    {
        private readonly tbNotificacoesUtilizadores_Dal tbNotificacoesUtilizadoresDal;

        private string connectionString = "";

        public tbNotificacoesUtilizadores_Logic()
        {
            tbNotificacoesUtilizadoresDal =
                new tbNotificacoesUtilizadores_Dal(
                    new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor);

            connectionString = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor;
        }

        public tbNotificacoesUtilizadores_Logic(string connectionStrings)
        {
            connectionString = connectionStrings;
            tbNotificacoesUtilizadoresDal = new tbNotificacoesUtilizadores_Dal(connectionString);
        }

        public List<tbNotificacoesUtilizadores_Model> DevolveRegistos()
        {
            return tbNotificacoesUtilizadoresDal.DevolveRegistos();
        }

        /// <summary>
        /// parametro and pesquisa go to the data layer untouched, and how they filter is decided
        /// there.
        /// </summary>
        public List<tbNotificacoesUtilizadores_Model> DevolveRegistosParametro(string parametro, string pesquisa)
        {
            return tbNotificacoesUtilizadoresDal.DevolveRegistosParametro(parametro, pesquisa);
        }

        public bool AdicionaRegisto(tbNotificacoesUtilizadores_Model modelo, out string saiMensagem)
        {
            return tbNotificacoesUtilizadoresDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// The data layer receives both the notification id and the user id to identify the link to
        /// remove.
        /// </summary>
        public bool RemoveRegisto(int idNotificacao, int idUtilizador, out string saiMensagem)
        {
            return tbNotificacoesUtilizadoresDal.RemoveRegisto(idNotificacao, idUtilizador, out saiMensagem);
        }
    }
}
