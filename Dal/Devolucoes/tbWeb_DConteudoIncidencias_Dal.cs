/*
 * Reads and writes tbWeb_DConteudoIncidencias rows through BaseDados. The read treats 0 or an
 * empty text as "any" for each filter. The writes bind every public property of the model as an
 * @name parameter. They report a database error as false plus the message in saiMensagem instead
 * of throwing a MySqlException.
 */
using System.Collections.Generic;
using Model.Devolucoes;

namespace Dal.Devolucoes
{
    public class tbWeb_DConteudoIncidencias_Dal
    {
        private readonly string con;

        public tbWeb_DConteudoIncidencias_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0, incident 0 and an empty guid filter nothing.
        /// </summary>
        public List<tbWeb_DConteudoIncidencias_Model> DevolveRegistos(int id, int incidencia, string guid)
        {
            return BaseDados.DevolveLista<tbWeb_DConteudoIncidencias_Model>(con, "SELECT Id, Incidencia, Caminho, Observacoes, Estado, GuidUnico, DataCriacao, UtilizadorCriacao, " +
                "DataAlteracao, UtilizadorAlteracao FROM tbWeb_DConteudoIncidencias WHERE (@id = 0 OR Id = @id) AND (@incidencia = 0 OR Incidencia = @incidencia) " +
                "AND (@guid = '' OR GuidUnico = @guid) ORDER BY Id",
                BaseDados.Parametros(("id", id), ("incidencia", incidencia), ("guid", guid ?? "")));
        }

        public bool NovoConteudo(tbWeb_DConteudoIncidencias_Model model, out string saiMensagem)
        {
            // No semLinhas is passed, so only a database error makes this false. The new Id is not
            // read back into the model.
            return BaseDados.Escreve(con, "INSERT INTO tbWeb_DConteudoIncidencias (Incidencia, Caminho, Observacoes, Estado, GuidUnico, DataCriacao, UtilizadorCriacao, DataAlteracao, " +
                "UtilizadorAlteracao) VALUES (@Incidencia, @Caminho, @Observacoes, @Estado, @GuidUnico, @DataCriacao, @UtilizadorCriacao, @DataAlteracao, @UtilizadorAlteracao)",
                BaseDados.Parametros(model), out saiMensagem);
        }

        public bool AlteraConteudo(tbWeb_DConteudoIncidencias_Model model, out string saiMensagem)
        {
            // DataAlteracao is set by the server with NOW(), so the model's value is bound but
            // unused. When no row has that Id, the result is false with "Registo inexistente".
            return BaseDados.Escreve(con, "UPDATE tbWeb_DConteudoIncidencias SET Incidencia = @Incidencia, Caminho = @Caminho, Observacoes = @Observacoes, Estado = @Estado, " +
                "GuidUnico = @GuidUnico, DataAlteracao = NOW(), UtilizadorAlteracao = @UtilizadorAlteracao WHERE Id = @Id", BaseDados.Parametros(model), out saiMensagem, "Registo inexistente");
        }

        public bool ApagaConteudo(int id, out string saiMensagem)
        {
            // Deleting an id that does not exist gives false with "Registo inexistente", not
            // success.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_DConteudoIncidencias WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Registo inexistente");
        }
    }
}
