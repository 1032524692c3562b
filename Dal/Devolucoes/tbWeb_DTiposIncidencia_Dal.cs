/*
 * Maintains the incident types in tbWeb_DTiposIncidencia, each just an Id and a description: read
 * one or all, insert, rename, and delete by Id.
 */
using System.Collections.Generic;
using Model.Devolucoes;

namespace Dal.Devolucoes
{
    public class tbWeb_DTiposIncidencia_Dal
    {
        private readonly string con;

        public tbWeb_DTiposIncidencia_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0 gives every type.
        /// </summary>
        public List<tbWeb_DTiposIncidencia_Model> DevolveRegistos(int id)
        {
            // Unpaged and ordered by Id; an Id with no row gives an empty list.
            return BaseDados.DevolveLista<tbWeb_DTiposIncidencia_Model>(con, "SELECT Id, Descricao FROM tbWeb_DTiposIncidencia WHERE (@id = 0 OR Id = @id) ORDER BY Id",
                BaseDados.Parametros(("id", id)));
        }

        public bool NovoTipoIncidencia(tbWeb_DTiposIncidencia_Model model, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbWeb_DTiposIncidencia (Descricao) VALUES (@Descricao)", BaseDados.Parametros(model), out saiMensagem);
        }

        public bool AlteraTipoIncidencia(tbWeb_DTiposIncidencia_Model model, out string saiMensagem)
        {
            // Only the description changes; the row is found by Id.
            return BaseDados.Escreve(con, "UPDATE tbWeb_DTiposIncidencia SET Descricao = @Descricao WHERE Id = @Id", BaseDados.Parametros(model), out saiMensagem, "Registo inexistente");
        }

        public bool ApagaTipoIncidencia(int id, out string saiMensagem)
        {
            // Deletes the type row alone; reasons and incidents holding its Id are not touched by
            // this statement.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_DTiposIncidencia WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Registo inexistente");
        }
    }
}
