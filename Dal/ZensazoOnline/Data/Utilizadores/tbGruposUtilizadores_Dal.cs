/*
 * Reads and writes the user-group table with inline SQL. Each method passes the stored connection
 * string to BaseDados, or to Existencia for the existence check. Insert, update and delete take a
 * model or an id and return BaseDados.Escreve's result, with its message in saiMensagem. The
 * existence check counts the rows that have one id.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Data;
using Dal.GestocOnline.Model.Utilizadores;

namespace Dal.ZensazoOnline.Data.Utilizadores.Classes
{
    /// <summary>
    /// The portal's user groups; id 0 and entity type 0 leave their filter open.
    /// </summary>
    public class tbGruposUtilizadores_Dal
    {
        private readonly string con;

        public tbGruposUtilizadores_Dal(string con)
        {
            this.con = con;
        }

        public List<tbGruposUtilizadores_Model> DevolveRegistos(int id, int idTipoEntidade)
        {
            // Each filter is written as (@x = 0 OR column = @x), so a zero parameter makes that
            // condition true for every row; results come sorted by Designacao.
            return BaseDados.DevolveLista<tbGruposUtilizadores_Model>(con, "SELECT Id, CodigoSoftware, Designacao, TipoEntidade, Ativo, UtilizadorCriacao, UtilizadorAlteracao, DataCriacao, DataAlteracao " +
                "FROM tbGruposUtilizadores WHERE (@id = 0 OR Id = @id) AND (@idTipoEntidade = 0 OR TipoEntidade = @idTipoEntidade) ORDER BY Designacao",
                BaseDados.Parametros(("id", id), ("idTipoEntidade", idTipoEntidade)));
        }

        public bool NovoGrupoUtilizador(tbGruposUtilizadores_Model registo, out string saiMensagem)
        {
            // Both user columns are filled from @UtilizadorCriacao and both dates from the
            // database's NOW(), so a new group starts with matching creation and change stamps; Id
            // is left to the database.
            return BaseDados.Escreve(con, "INSERT INTO tbGruposUtilizadores (CodigoSoftware, Designacao, TipoEntidade, Ativo, UtilizadorCriacao, UtilizadorAlteracao, DataCriacao, DataAlteracao) " +
                "VALUES (@CodigoSoftware, @Designacao, @TipoEntidade, @Ativo, @UtilizadorCriacao, @UtilizadorCriacao, NOW(), NOW())", BaseDados.Parametros(registo), out saiMensagem);
        }

        public bool AlteraGrupoUtilizador(tbGruposUtilizadores_Model registo, out string saiMensagem)
        {
            // Of the audit columns, only UtilizadorAlteracao and DataAlteracao change, so the
            // creation user and date stay as first written; the row is chosen by the model's Id.
            return BaseDados.Escreve(con, "UPDATE tbGruposUtilizadores SET CodigoSoftware = @CodigoSoftware, Designacao = @Designacao, TipoEntidade = @TipoEntidade, Ativo = @Ativo, " +
                "UtilizadorAlteracao = @UtilizadorAlteracao, DataAlteracao = NOW() WHERE Id = @Id", BaseDados.Parametros(registo), out saiMensagem);
        }

        public bool ApagaGrupoUtilizador(int id, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbGruposUtilizadores WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem);
        }

        public bool ExisteGrupoUtilizador(int id, out string saiMensagem)
        {
            return Existencia.Existe(con, "SELECT COUNT(*) FROM tbGruposUtilizadores WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem);
        }
    }
}
