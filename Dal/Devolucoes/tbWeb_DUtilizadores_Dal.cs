/*
 * Maintains the web users in tbWeb_DUtilizadores. It offers a paged read joined to the client and
 * group names, an insert, a full update, a Filial-only update, a delete by Id and a name-existence
 * test. The read runs its SQL once inside COUNT(*) for the total and once paged for the rows.
 * Every write stamps DataAlteracao with the database's NOW(), and inserts stamp DataCriacao as
 * well.
 */
using System;
using System.Collections.Generic;
using Model.Devolucoes;

namespace Dal.Devolucoes
{
    public class tbWeb_DUtilizadores_Dal
    {
        private readonly string con;

        public tbWeb_DUtilizadores_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0 and an empty user name filter nothing (the name must match whole); the client's name and the group's
        /// description come with each user. totalRegistos counts every match, whatever the page.
        /// </summary>
        public List<tbWeb_DUtilizadores_Model> DevolveRegistos(int id, string utilizador, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            // Both joins are LEFT, so a user without a client or group row is still listed, with
            // Cliente or GrupoUtilizador null; results are sorted by user name.
            string sql = "SELECT u.Id, u.IdCliente, u.IdGrupoUtilizador, u.Utilizador, c.teNome AS Cliente, g.Descricao AS GrupoUtilizador, u.Ativo, u.SenhaAcesso, u.Filial, " +
                "u.DataCriacao, u.UtilizadorCriacao, u.DataAlteracao, u.UtilizadorAlteracao FROM tbWeb_DUtilizadores u " +
                "LEFT JOIN tbClientes c ON c.inCodigo = u.IdCliente LEFT JOIN tbWeb_DGruposUtilizadores g ON g.Id = u.IdGrupoUtilizador " +
                "WHERE (@id = 0 OR u.Id = @id) AND (@utilizador = '' OR u.Utilizador = @utilizador) ORDER BY u.Utilizador LIMIT @inicio, @numeroRegistos";
            var parametros = BaseDados.Parametros(("id", id), ("utilizador", utilizador ?? ""));
            // Counted on a copy of the parameters with null paging, so parametros keeps the page's
            // values.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            return BaseDados.DevolveLista<tbWeb_DUtilizadores_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// A user name already taken comes back false with the database's message.
        /// </summary>
        public bool NovoUtilizador(tbWeb_DUtilizadores_Model utilizador, out string saiMensagem)
        {
            // @UtilizadorCriacao fills both the creation and the alteration user, and NOW() fills
            // both dates, so a new row starts with matching audit pairs.
            return BaseDados.Escreve(con, "INSERT INTO tbWeb_DUtilizadores (IdCliente, IdGrupoUtilizador, Utilizador, SenhaAcesso, Ativo, Filial, DataCriacao, UtilizadorCriacao, " +
                "DataAlteracao, UtilizadorAlteracao) VALUES (@IdCliente, @IdGrupoUtilizador, @Utilizador, @SenhaAcesso, @Ativo, @Filial, NOW(), @UtilizadorCriacao, NOW(), @UtilizadorCriacao)",
                BaseDados.Parametros(utilizador), out saiMensagem);
        }

        public bool AlteraUtilizador(tbWeb_DUtilizadores_Model utilizador, out string saiMensagem)
        {
            // Every editable column is rewritten, so the model must hold current values for fields
            // that should not change; the creation columns are left out of SET.
            return BaseDados.Escreve(con, "UPDATE tbWeb_DUtilizadores SET IdCliente = @IdCliente, IdGrupoUtilizador = @IdGrupoUtilizador, Utilizador = @Utilizador, " +
                "SenhaAcesso = @SenhaAcesso, Ativo = @Ativo, Filial = @Filial, DataAlteracao = NOW(), UtilizadorAlteracao = @UtilizadorAlteracao WHERE Id = @Id",
                BaseDados.Parametros(utilizador), out saiMensagem, "Registo inexistente");
        }

        public bool AlteraFilialUtilizador(tbWeb_DUtilizadores_Model utilizador, out string saiMensagem)
        {
            // Touches only Filial and the alteration stamp, so the model needs just Id, Filial and
            // UtilizadorAlteracao.
            return BaseDados.Escreve(con, "UPDATE tbWeb_DUtilizadores SET Filial = @Filial, DataAlteracao = NOW(), UtilizadorAlteracao = @UtilizadorAlteracao WHERE Id = @Id",
                BaseDados.Parametros(utilizador), out saiMensagem, "Registo inexistente");
        }

        public bool ApagaUtilizador(int id, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_DUtilizadores WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Registo inexistente");
        }

        public bool ExisteUtilizador(string utilizador, out string saiMensagem)
        {
            // Always empty; only the count decides the result.
            saiMensagem = "";
            // Matches the whole name, as the read's filter does; a count above zero means the name
            // is taken.
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbWeb_DUtilizadores WHERE Utilizador = @utilizador", BaseDados.Parametros(("utilizador", utilizador)))) > 0;
        }
    }
}
