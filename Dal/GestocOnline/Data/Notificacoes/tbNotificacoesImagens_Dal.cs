/*
 * Lists, adds and removes the image paths attached to notifications in tbNotificacoesImagens. One
 * listing filters by id and by notification, with 0 leaving a filter open. The other compares one
 * named column to a value, with the column checked by Parametro.Coluna.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Notificacoes;

namespace Dal.GestocOnline.Data.Notificacoes
{
    /// <summary>
    /// The image files attached to notifications (their paths).
    /// </summary>
    public class tbNotificacoesImagens_Dal
    {
        private readonly string con;

        public tbNotificacoesImagens_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0 and notification 0 leave their filter open.
        /// </summary>
        public List<tbNotificacoesImagens_Model> DevolveRegistos(int id, int idNotificacao)
        {
            return BaseDados.DevolveLista<tbNotificacoesImagens_Model>(con, "SELECT Id, IdNotificacao, Imagem FROM tbNotificacoesImagens " +
                "WHERE (@id = 0 OR Id = @id) AND (@idNotificacao = 0 OR IdNotificacao = @idNotificacao) ORDER BY Id", BaseDados.Parametros(("id", id), ("idNotificacao", idNotificacao)));
        }

        public List<tbNotificacoesImagens_Model> DevolveRegistosParametro(string parametro, string pesquisa)
        {
            // Parametro.Coluna turns "idnotificacao" into "IdNotificacao", matching the model's
            // property names regardless of case. It throws ArgumentException for any other text,
            // so only a property name reaches the SQL.
            return BaseDados.DevolveLista<tbNotificacoesImagens_Model>(con, "SELECT Id, IdNotificacao, Imagem FROM tbNotificacoesImagens WHERE " +
                Parametro.Coluna<tbNotificacoesImagens_Model>(parametro) + " = @pesquisa ORDER BY Id", BaseDados.Parametros(("pesquisa", pesquisa)));
        }

        public bool AdicionaRegisto(tbNotificacoesImagens_Model modelo, out string saiMensagem)
        {
            // Id is not inserted, so the database assigns it.
            return BaseDados.Escreve(con, "INSERT INTO tbNotificacoesImagens (IdNotificacao, Imagem) VALUES (@IdNotificacao, @Imagem)", BaseDados.Parametros(modelo), out saiMensagem);
        }

        public bool RemoveRegisto(int id, out string saiMensagem)
        {
            // Removes by image id only; an absent id 8 gives "A imagem 8 não existe."
            return BaseDados.Escreve(con, "DELETE FROM tbNotificacoesImagens WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "A imagem " + id + " não existe.");
        }
    }
}
