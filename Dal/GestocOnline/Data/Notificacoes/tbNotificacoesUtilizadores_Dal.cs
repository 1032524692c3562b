/*
 * Links notifications to users, one row per pair in tbNotificacoesUtilizadores. Rows come sorted
 * by notification, then user: either all of them, or those whose named column equals a value.
 * Adding and removing work on a pair.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Notificacoes;

namespace Dal.GestocOnline.Data.Notificacoes
{
    /// <summary>
    /// Which users each notification is for.
    /// </summary>
    public class tbNotificacoesUtilizadores_Dal
    {
        private readonly string con;

        public tbNotificacoesUtilizadores_Dal(string con)
        {
            this.con = con;
        }

        public List<tbNotificacoesUtilizadores_Model> DevolveRegistos()
        {
            // No filter: every link of every notification.
            return BaseDados.DevolveLista<tbNotificacoesUtilizadores_Model>(con, "SELECT IdNotificacao, IdUtilizador FROM tbNotificacoesUtilizadores ORDER BY IdNotificacao, IdUtilizador");
        }

        public List<tbNotificacoesUtilizadores_Model> DevolveRegistosParametro(string parametro, string pesquisa)
        {
            // Parametro.Coluna accepts only the model's property names, in any case, and throws
            // ArgumentException otherwise. The value goes in as a parameter.
            return BaseDados.DevolveLista<tbNotificacoesUtilizadores_Model>(con, "SELECT IdNotificacao, IdUtilizador FROM tbNotificacoesUtilizadores WHERE " +
                Parametro.Coluna<tbNotificacoesUtilizadores_Model>(parametro) + " = @pesquisa ORDER BY IdNotificacao, IdUtilizador", BaseDados.Parametros(("pesquisa", pesquisa)));
        }

        public bool AdicionaRegisto(tbNotificacoesUtilizadores_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbNotificacoesUtilizadores (IdNotificacao, IdUtilizador) VALUES (@IdNotificacao, @IdUtilizador)", BaseDados.Parametros(modelo), out saiMensagem);
        }

        public bool RemoveRegisto(int idNotificacao, int idUtilizador, out string saiMensagem)
        {
            // Both ids must match. The message names no ids, unlike the image and notification
            // deletes.
            return BaseDados.Escreve(con, "DELETE FROM tbNotificacoesUtilizadores WHERE IdNotificacao = @idNotificacao AND IdUtilizador = @idUtilizador",
                BaseDados.Parametros(("idNotificacao", idNotificacao), ("idUtilizador", idUtilizador)), out saiMensagem, "O registo não existe.");
        }
    }
}
