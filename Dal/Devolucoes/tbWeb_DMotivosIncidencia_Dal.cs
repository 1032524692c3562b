/*
 * Maintains the reasons in tbWeb_DMotivosIncidencia, each tied to an incident type, with an
 * unpaged read by Id or by type, plus insert, update and delete by Id.
 */
using System.Collections.Generic;
using Model.Devolucoes;

namespace Dal.Devolucoes
{
    public class tbWeb_DMotivosIncidencia_Dal
    {
        private readonly string con;

        public tbWeb_DMotivosIncidencia_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0 and type 0 filter nothing.
        /// </summary>
        public List<tbWeb_DMotivosIncidencia_Model> DevolveRegistos(int id, int tipoIncidencia)
        {
            // Passing only a type gives that type's reasons: id 0 and type 3 return every reason
            // whose TipoIncidencia is 3, ordered by Id.
            return BaseDados.DevolveLista<tbWeb_DMotivosIncidencia_Model>(con, "SELECT Id, TipoIncidencia, Descricao FROM tbWeb_DMotivosIncidencia " +
                "WHERE (@id = 0 OR Id = @id) AND (@tipoIncidencia = 0 OR TipoIncidencia = @tipoIncidencia) ORDER BY Id",
                BaseDados.Parametros(("id", id), ("tipoIncidencia", tipoIncidencia)));
        }

        public bool NovoMotivoIncidencia(tbWeb_DMotivosIncidencia_Model model, out string saiMensagem)
        {
            // Id is left to the table; TipoIncidencia and Descricao come from the model.
            return BaseDados.Escreve(con, "INSERT INTO tbWeb_DMotivosIncidencia (TipoIncidencia, Descricao) VALUES (@TipoIncidencia, @Descricao)", BaseDados.Parametros(model), out saiMensagem);
        }

        public bool AlteraMotivoIncidencia(tbWeb_DMotivosIncidencia_Model model, out string saiMensagem)
        {
            // Rewrites both the type and the description of the row chosen by Id, so a reason can
            // be moved to another incident type.
            return BaseDados.Escreve(con, "UPDATE tbWeb_DMotivosIncidencia SET TipoIncidencia = @TipoIncidencia, Descricao = @Descricao WHERE Id = @Id",
                BaseDados.Parametros(model), out saiMensagem, "Registo inexistente");
        }

        public bool ApagaMotivoIncidencia(int id, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_DMotivosIncidencia WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Registo inexistente");
        }
    }
}
