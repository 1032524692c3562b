/*
 * Loads the active notification definitions with one parameterless query.
 */
using System.Collections.Generic;
using Model.Notificacoes;

namespace Dal.Notificacoes
{
    public class NotificacoesDal
    {
        private readonly string con;

        public NotificacoesDal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The active notifications; employees, groups and extra addresses are ';'-separated texts.
        /// </summary>
        public List<NotificacoesModel> DevolveNotificacoes()
        {
            // Columns are aliased to the NotificacoesModel property names (Id, Nome, Funcionarios,
            // Grupos, EmailGeral, Html, ModeloHtml), so renaming either side breaks the mapping.
            // Rows come ordered by code.
            return BaseDados.DevolveLista<NotificacoesModel>(con,
                "SELECT inCodigo AS Id, teNome AS Nome, teFuncionarios AS Funcionarios, teGrupos AS Grupos, teEmail_Geral AS EmailGeral, " +
                "loHtml AS Html, teModelo_Html AS ModeloHtml FROM tbNotificacoes WHERE loActiva = 1 ORDER BY inCodigo");
        }
    }
}
