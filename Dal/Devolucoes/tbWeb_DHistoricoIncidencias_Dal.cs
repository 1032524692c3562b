/*
 * Records each incident's state history in tbWeb_DHistoricoIncidencias, with a read filtered by
 * row or by incident, an insert and a delete by Id. There is no update.
 */
using System.Collections.Generic;
using Model.Devolucoes;

namespace Dal.Devolucoes
{
    public class tbWeb_DHistoricoIncidencias_Dal
    {
        private readonly string con;

        public tbWeb_DHistoricoIncidencias_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0 and incident 0 filter nothing; oldest first.
        /// </summary>
        public List<tbWeb_DHistoricoIncidencias_Model> DevolveRegistos(int id, int idIncidencia)
        {
            // Without paging, incident 0 returns the whole table in one list.
            return BaseDados.DevolveLista<tbWeb_DHistoricoIncidencias_Model>(con, "SELECT Id, IdIncidencia, Estado, DataCriacao, UtilizadorCriacao, DataAlteracao, UtilizadorAlteracao " +
                "FROM tbWeb_DHistoricoIncidencias WHERE (@id = 0 OR Id = @id) AND (@idIncidencia = 0 OR IdIncidencia = @idIncidencia) ORDER BY Id",
                BaseDados.Parametros(("id", id), ("idIncidencia", idIncidencia)));
        }

        public bool NovoRegisto(tbWeb_DHistoricoIncidencias_Model model, out string saiMensagem)
        {
            // Both dates come from the model, unlike tbWeb_DIncidencias_Dal, whose insert stamps
            // them with NOW(); the caller must fill DataCriacao and DataAlteracao.
            return BaseDados.Escreve(con, "INSERT INTO tbWeb_DHistoricoIncidencias (IdIncidencia, Estado, DataCriacao, UtilizadorCriacao, DataAlteracao, UtilizadorAlteracao) " +
                "VALUES (@IdIncidencia, @Estado, @DataCriacao, @UtilizadorCriacao, @DataAlteracao, @UtilizadorAlteracao)", BaseDados.Parametros(model), out saiMensagem);
        }

        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            // Deletes one history row by Id; the incident row itself is not touched by this
            // statement.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_DHistoricoIncidencias WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Registo inexistente");
        }
    }
}
