/*
 * Maintains the user groups in tbWeb_DGruposUtilizadores: an unpaged read sorted by description,
 * insert, update, delete, and an existence test by Id.
 */
using System;
using System.Collections.Generic;
using Model.Devolucoes;

namespace Dal.Devolucoes
{
    public class tbWeb_DGruposUtilizadores_Dal
    {
        private readonly string con;

        public tbWeb_DGruposUtilizadores_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0 gives every group.
        /// </summary>
        public List<tbWeb_DGruposUtilizadores_Model> DevolveRegistos(int id)
        {
            // Sorted by Descricao, unlike tbWeb_DEstados and tbWeb_DTiposIncidencia here, which
            // sort by Id.
            return BaseDados.DevolveLista<tbWeb_DGruposUtilizadores_Model>(con, "SELECT Id, Descricao FROM tbWeb_DGruposUtilizadores WHERE (@id = 0 OR Id = @id) ORDER BY Descricao",
                BaseDados.Parametros(("id", id)));
        }

        public bool NovoGrupoUtilizador(tbWeb_DGruposUtilizadores_Model grupoUtilizador, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbWeb_DGruposUtilizadores (Descricao) VALUES (@Descricao)", BaseDados.Parametros(grupoUtilizador), out saiMensagem);
        }

        public bool AlteraGrupoUtilizador(tbWeb_DGruposUtilizadores_Model grupoUtilizador, out string saiMensagem)
        {
            // Only the description changes; Id picks the row.
            return BaseDados.Escreve(con, "UPDATE tbWeb_DGruposUtilizadores SET Descricao = @Descricao WHERE Id = @Id", BaseDados.Parametros(grupoUtilizador), out saiMensagem, "Registo inexistente");
        }

        public bool ApagaGrupoUtilizador(int id, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_DGruposUtilizadores WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Registo inexistente");
        }

        /// <summary>
        /// An unknown group comes back false with an empty message, for the caller to fill.
        /// </summary>
        public bool ExisteGrupoUtilizador(int id, out string saiMensagem)
        {
            // Set before the query so the out parameter has a value whatever the count; this
            // method never writes any other message.
            saiMensagem = "";
            // The COUNT(*) result is converted to int, and any count above zero means the group
            // exists.
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbWeb_DGruposUtilizadores WHERE Id = @id", BaseDados.Parametros(("id", id)))) > 0;
        }
    }
}
